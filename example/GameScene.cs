/*
 * Builds a scene in code and drives it the way the engine would. Load fills an inactive prefab
 * holder, creates the managers and wires them to those prefabs and to each other, then runs a
 * first frame. The pointer methods set Input's position and button, send mouse messages by name
 * and run one frame per step, so scripts' Update sees each button change. The query methods read
 * back the queue, the board, the legal cells and the labels into a text screen. Load clears the
 * previous scene, so objects held from an earlier GameScene compare equal to null.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part: holds the scene as the Unity scene would, built in code with blank art, and
/// turns the pointer's actions into the mouse events and frames that Unity sends.
/// </summary>
public class GameScene
{
	/// <summary>
	/// Wait turns seconds into whole frames: 0.12 s gives Round(2.4), so 2 frames, and a negative
	/// time gives none.
	/// </summary>
	public const float frameTime = 0.05f;
	private const int cardQueueLayer = 8;
	/// <summary>
	/// CardBackText finds these children by name under "HexCardBackground(Clone)", so a renamed
	/// entry breaks the lookups.
	/// </summary>
	private static readonly string[] cardBackTexts = { "Card Title", "Card Text", "Card Type Icon", "Keyword", "Card Cost", "Card Income", "Card Growth" };
	/// <summary>
	/// A hexagon of radius 0.5 with a point at the top; 0.433 is about 0.5 × sin 60°. The card back
	/// and the legal cell both use it.
	/// </summary>
	private static readonly Vector2[] hexOutline = {
		new Vector2(0f, 0.5f), new Vector2(0.433f, 0.25f), new Vector2(0.433f, -0.25f),
		new Vector2(0f, -0.5f), new Vector2(-0.433f, -0.25f), new Vector2(-0.433f, 0.25f)};

	public GameManager gameManager;
	public CardManager cardManager;
	public GameObject cardQueue;
	public GameObject bailoutWindow;
	public Button bailoutButton;
	public Tooltip tooltip;

	/// <summary>
	/// Clears the last scene, builds this one and runs its first frame, in which the scripts start.
	/// </summary>
	public static GameScene Load() {
		Host.ClearScene();
		GameScene scene = new GameScene();
		// Prefabs are not in the scene: under an inactive holder they never run, only their clones.
		Transform prefabs = new GameObject("Prefabs").transform;
		// The holder is made inactive before any script is added, so AddComponent sends no
		// OnEnable to the FloatingText or HexLegal prefabs.
		prefabs.gameObject.SetActive(false);

		GameObject floatingText = NewChild("FloatingText", prefabs);
		floatingText.AddComponent<TextMesh>();
		floatingText.AddComponent<FloatingText>();

		GameObject cardBack = NewChild("HexCardBackground", prefabs);
		cardBack.AddComponent<SpriteRenderer>();
		cardBack.AddComponent<PolygonCollider2D>().points = hexOutline;
		foreach (string part in cardBackTexts) {
			NewChild(part, cardBack.transform).AddComponent<TextMesh>();
		}
		NewChild("TileBackground-Edge", cardBack.transform).AddComponent<SpriteRenderer>();

		GameObject legalHex = NewChild("HexLegal", prefabs);
		legalHex.AddComponent<PolygonCollider2D>().points = hexOutline;
		legalHex.AddComponent<HexLegal>();

		scene.gameManager = new GameObject("GameManager").AddComponent<GameManager>();
		scene.gameManager.txtCash = new GameObject("txtCash").AddComponent<Text>();
		scene.gameManager.txtShareValue = new GameObject("txtShareValue").AddComponent<Text>();
		scene.gameManager.txtTurnsLeft = new GameObject("txtTurnsLeft").AddComponent<Text>();
		scene.gameManager.floatingTextPrefab = floatingText;

		scene.cardQueue = new GameObject("CardQueue");
		scene.cardQueue.layer = cardQueueLayer;
		scene.bailoutWindow = new GameObject("BailoutWindow");
		scene.bailoutButton = NewChild("Button", scene.bailoutWindow.transform).AddComponent<Button>();

		scene.cardManager = new GameObject("CardManager").AddComponent<CardManager>();
		scene.cardManager.cardBackPrefab = cardBack;
		scene.cardManager.legalHexPrefab = legalHex;
		scene.cardManager.cardQueueInstance = scene.cardQueue;
		scene.cardManager.bailoutWindow = scene.bailoutWindow;
		// ClickBailout invokes this onClick directly; no mouse message reaches the button.
		scene.bailoutButton.onClick.AddListener(scene.cardManager.PlaceBailout);

		GameObject tooltip = new GameObject("Tooltip");
		tooltip.AddComponent<RectTransform>();
		scene.tooltip = tooltip.AddComponent<Tooltip>();

		// This frame sends Start to every active, enabled script, which is GameManager,
		// CardManager and Tooltip; nothing under the holder starts.
		scene.Frame();
		return scene;
	}

	static GameObject NewChild(string name, Transform parent) {
		GameObject child = new GameObject(name);
		child.transform.SetParent(parent);
		return child;
	}

	// --------- what Unity sends ---------
	public void Frame() {
		Host.RunFrame(frameTime);
	}

	public void Wait(float seconds) {
		for (int i = 0; i < System.Math.Round(seconds / frameTime); ++i) {
			Frame();
		}
	}

	public void Hover(GameObject target) {
		PointAt(target);
		// The pointer is set first, so a script that reads mousePosition in OnMouseEnter sees the
		// target.
		target.SendMessage("OnMouseEnter");
		Frame();
	}

	public void Leave(GameObject target) {
		target.SendMessage("OnMouseExit");
		Frame();
	}

	/// <summary>
	/// A press frame and a release frame; Unity sends OnMouseUp before the release frame's Update.
	/// </summary>
	public void Click(GameObject target) {
		// The press frame is the first with the button held, so GetMouseButtonDown is true in its
		// Update; the release frame clears it.
		Press(target);
		Release(() => target.SendMessage("OnMouseUp"));
	}

	/// <summary>
	/// Like a click, but the pointer moves while the button is held.
	/// </summary>
	public void Drag(GameObject target) {
		Press(target);
		// The pointer moves by (0.5, 0.5). This frame's Update sees the button held but not newly
		// down, because the press frame ended with it held.
		Input.mousePosition = Input.mousePosition + new Vector3(0.5f, 0.5f, 0f);
		Frame();
		Release(() => target.SendMessage("OnMouseUp"));
	}

	public void ClickBailout() {
		Press(bailoutButton.gameObject);
		Release(bailoutButton.onClick.Invoke);
	}

	void Press(GameObject target) {
		PointAt(target);
		Input.SetMouseButton(true);
		Frame();
	}

	void Release(System.Action mouseUp) {
		Input.SetMouseButton(false);
		mouseUp();
		Frame();
	}

	// Nothing is drawn, so the pointer goes to where the target is stored.
	void PointAt(GameObject target) {
		// Example: position (2, 3, 0) and localPosition (0.5, 0, 0) give a pointer at (2.5, 3, 0).
		Input.mousePosition = target.transform.position + target.transform.localPosition;
	}

	// --------- what the screen shows ---------
	public List<GameObject> QueueCards() {
		List<GameObject> cards = new List<GameObject>();
		// The indexes follow the order in which children were parented; Program's "hover N" and
		// "click N" use them.
		for (int i = 0; i < cardQueue.transform.childCount; ++i) {
			cards.Add(cardQueue.transform.GetChild(i).gameObject);
		}
		return cards;
	}

	public List<HexCard> BoardCards() {
		// Queue cards sit under the queue object and have a parent, so only cards with no parent
		// count as the board. Inactive objects are skipped.
		return Object.FindObjectsOfType<HexCard>().Where(card => card.transform.parent == null).ToList();
	}

	public List<HexLegal> LegalCells() {
		return Object.FindObjectsOfType<HexLegal>().ToList();
	}

	public HexLegal LegalCell(int x, int y) {
		// Returns null when no shown cell has these coordinates; if two match, the first found
		// wins.
		return LegalCells().FirstOrDefault(cell => cell.x == x && cell.y == y);
	}

	public static string CardBackText(GameObject card, string part) {
		// A missing part makes Find return null, and the GetComponent call then throws a
		// NullReferenceException.
		return card.transform.Find("HexCardBackground(Clone)/" + part).GetComponent<TextMesh>().text;
	}

	public static string EdgeColour(GameObject card) {
		Color edge = card.transform.Find("HexCardBackground(Clone)/TileBackground-Edge").GetComponent<SpriteRenderer>().color;
		// Color is compared field by field, so any colour other than exactly one of the three,
		// alpha 1 included, reads "other".
		return edge.Equals(Color.green) ? "green" : edge.Equals(Color.red) ? "red" : edge.Equals(Color.grey) ? "grey" : "other";
	}

	public string Screen() {
		List<string> lines = new List<string>();
		lines.Add(gameManager.txtCash.text + " | " + gameManager.txtShareValue.text + " | " + gameManager.txtTurnsLeft.text);
		List<GameObject> queue = QueueCards();
		for (int i = 0; i < queue.Count; ++i) {
			string texts = string.Join(" | ", new string[] { "Card Title", "Card Cost", "Card Income", "Card Growth", "Card Text" }.Select(part => CardBackText(queue[i], part)));
			// Card texts may contain line breaks, which are flattened so that each card keeps to
			// one screen line.
			lines.Add("  queue " + i + ": " + texts.Replace("\n", " ") + " | edge " + EdgeColour(queue[i]));
		}
		lines.Add("Board: " + string.Join(", ", BoardCards().Select(card => card.cardName + " " + card.x + "," + card.y)));
		List<HexLegal> cells = LegalCells();
		lines.Add("Legal cells shown: " + (cells.Count == 0 ? "none" : string.Join(" ", cells.Select(cell => cell.x + "," + cell.y))));
		lines.Add("Tooltip " + (tooltip.gameObject.activeSelf ? "shown" : "hidden") + ", bailout window " + (bailoutWindow.activeSelf ? "shown" : "hidden"));
		List<FloatingText> floating = Object.FindObjectsOfType<FloatingText>().ToList();
		lines.Add("Floating texts: " + (floating.Count == 0 ? "none" : string.Join(", ", floating.Select(text => text.GetComponent<TextMesh>().text))));
		return string.Join("\n", lines);
	}
}
