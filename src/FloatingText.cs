using UnityEngine;
public class FloatingText : MonoBehaviour
{
	public int income;
	public int growth;
	private const float riseSpeed = 0.5f;
	private const float lifetime = 1f;
	private float age = 0;

	/// <summary>
	/// GameManager sets income and growth just after instantiating, so the text is written here
	/// and not on enable. It reads like the cards' texts; a part that is 0 is left out.
	/// </summary>
	void Start() {
		string text = string.Empty;
		if (income != 0) {
			text += (income < 0 ? "<color=red>" : "<color=green>") + income + "¤</color>";
		}
		if (growth != 0) {
			text += (text.Length > 0 ? " " : string.Empty) + (growth < 0 ? "<color=red>" + growth + "▼" : "<color=green>" + growth + "▲") + "</color>";
		}
		GetComponent<TextMesh>().text = text;
	}

	// Rises, then goes away after about a second.
	void Update() {
		transform.position = transform.position + new Vector3(0f, riseSpeed * Time.deltaTime, 0f);
		age += Time.deltaTime;
		if (age >= lifetime) {
			Destroy(gameObject);
		}
	}
}
