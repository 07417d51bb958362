/*
 * Drives a freshly loaded game scene through simulated pointer input and checks how the card
 * queue, legal-cell highlights, board, HUD, bailout window and floating texts respond. Each test
 * loads its own scene, then works through GameManager.current and the scene helpers. Several tests
 * first cut cash from the $15m start to $5m so that some queue cards become unaffordable.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerActionTests
{
	// Around Headquarters at 25,25 and a card at 24,25, sorted.
	static readonly string[] cellsAroundPlacedCard = { "23,25", "24,24", "24,26", "25,24", "25,26", "26,24", "26,25", "26,26" };

	[Fact]
	public void HoveringAnUnaffordableCardShowsTheTooltipAtThePointer() {
		GameScene scene = GameScene.Load();
		GameManager.current.ChangeMoney(null, -10, false); // $5m: Strip Mall ($7m) is unaffordable

		// Queue index 1 is Strip Mall, which $5m cannot cover, so hovering it opens the tooltip,
		// while index 0 (Assembly Plant, $3m) is affordable and opens none.
		scene.Hover(scene.QueueCards()[1]);
		Assert.True(scene.tooltip.gameObject.activeSelf);
		// The tooltip follows the pointer: its anchored position must equal Input.mousePosition
		// reduced to x and y.
		Assert.Equal((Vector2)Input.mousePosition, scene.tooltip.GetComponent<RectTransform>().anchoredPosition);
		scene.Leave(scene.QueueCards()[1]);
		Assert.False(scene.tooltip.gameObject.activeSelf);
		scene.Hover(scene.QueueCards()[0]);
		Assert.False(scene.tooltip.gameObject.activeSelf);
	}

	[Fact]
	public void SelectingAQueueCardShowsTheLegalCellsOnlyWhenPlayableAndAffordable() {
		GameScene scene = GameScene.Load();
		GameManager.current.ChangeMoney(null, -10, false); // $5m

		scene.Click(scene.QueueCards()[0]); // Assembly Plant, $3m
		// Six legal cells: one for each free hex around the lone Headquarters.
		Assert.Equal(6, scene.LegalCells().Count);
		scene.Click(scene.QueueCards()[2]); // Quality Assurance, $10m, past the playable window: ignored
		Assert.Equal(6, scene.LegalCells().Count);
		scene.Click(scene.QueueCards()[1]); // Strip Mall, $7m
		// Selecting an unaffordable card clears the highlights left by Assembly Plant instead of
		// keeping them.
		Assert.Empty(scene.LegalCells());
	}

	[Fact]
	public void PlacingTheSelectedCardPlaysATurn() {
		GameScene scene = GameScene.Load();
		scene.Click(scene.QueueCards()[0]);
		// Dragging over a legal cell places nothing, so the board still holds only Headquarters;
		// the click below places the card.
		scene.Drag(scene.LegalCell(24, 25).gameObject);
		Assert.Single(scene.BoardCards());

		scene.Click(scene.LegalCell(24, 25).gameObject);
		// $15m - $3m cost + $2m income = $14m, the +2 being 1 from Headquarters and 1 from the
		// plant.
		Assert.Equal("Cash: $14m (<color=green>+2</color>)", scene.gameManager.txtCash.text);
		Assert.Equal("Turns Left: 24", scene.gameManager.txtTurnsLeft.text);
		HexCard headquarters = Play.At(scene, 25, 25);
		HexCard plant = Play.At(scene, 24, 25);
		Assert.Equal("Assembly Plant", plant.cardName);
		// Adjacency is recorded on both cards, not just on the newly placed one.
		Assert.Contains(headquarters, plant.neighbours);
		Assert.Contains(plant, headquarters.neighbours);
		// Assembly Plant left the queue, Strip Mall was discarded and two cards were drawn.
		Assert.Equal(4, scene.QueueCards().Count);
		Assert.Equal(new[] { "Quality Assurance", "Franchisee" }, scene.QueueCards().Take(2).Select(card => GameScene.CardBackText(card, "Card Title")));
		// Only the first two queue cards get green edges, marking the playable window; the later
		// ones stay grey.
		Assert.Equal(new[] { "green", "green", "grey", "grey" }, scene.QueueCards().Select(GameScene.EdgeColour));

		scene.Click(scene.QueueCards()[0]);
		// Quality Assurance costs $10m, which $14m covers, so the highlights are the eight free
		// cells around both placed cards.
		Assert.Equal(cellsAroundPlacedCard, Play.ShownCells(scene));
	}

	[Fact]
	public void BailoutIsOfferedWhenNoPlayableCardIsAffordable() {
		GameScene scene = GameScene.Load();
		Play.Card(scene, "Sweat Shop", 24, 25); // $2m; Strip Mall ($7m) and Quality Assurance ($10m) lead the queue
		// After the turn, only unaffordable cards sit in the playable window, so the bailout
		// window opens without any further input.
		Assert.True(scene.bailoutWindow.activeSelf);
		int queueLength = scene.QueueCards().Count;

		scene.ClickBailout();
		HexCard bailout = scene.BoardCards().Single(card => card.cardName == "Government Bailout!");
		// The bailout lands on one of the free cells around the two placed cards; which cell is
		// not asserted.
		Assert.Contains(bailout.x + "," + bailout.y, cellsAroundPlacedCard);
		Assert.Equal("Cash: $14m (<color=green>+2</color>)", scene.gameManager.txtCash.text);
		// Two turns have been used from 25: the Sweat Shop's and the bailout's.
		Assert.Equal("Turns Left: 23", scene.gameManager.txtTurnsLeft.text);
		// Strip Mall is discarded by the bailout and Quality Assurance by the turn.
		Assert.Equal(queueLength, scene.QueueCards().Count);
		Assert.Equal("Franchisee", GameScene.CardBackText(scene.QueueCards()[0], "Card Title"));
		Assert.False(scene.bailoutWindow.activeSelf);
	}

	[Fact]
	public void FloatingTextsShowEachTileChangeLargestXPlusYFirst() {
		GameScene scene = GameScene.Load();
		Play.Card(scene, "Sweat Shop", 24, 25);

		// The texts appear one per tile over successive frames, not all at once.
		scene.Frame();
		FloatingText headquarters = Assert.Single(Object.FindObjectsOfType<FloatingText>());
		Assert.Equal(scene.cardManager.CoordToWorld(25, 25).x, headquarters.transform.position.x);
		// Headquarters at 25,25 (x + y = 50) comes before Sweat Shop at 24,25 (x + y = 49).
		Assert.Equal("<color=green>1¤</color>", headquarters.GetComponent<TextMesh>().text);
		scene.Frame();
		Assert.Single(Object.FindObjectsOfType<FloatingText>());
		scene.Frame();
		FloatingText sweatShop = Object.FindObjectsOfType<FloatingText>()[1];
		Assert.Equal(scene.cardManager.CoordToWorld(24, 25).x, sweatShop.transform.position.x);
		// A tile with several changes shows them in one text: +1 income, then -1 growth in red.
		Assert.Equal("<color=green>1¤</color> <color=red>-1▼</color>", sweatShop.GetComponent<TextMesh>().text);

		// One second later, every text has been removed.
		scene.Wait(1f);
		Assert.Empty(Object.FindObjectsOfType<FloatingText>());
	}
}
