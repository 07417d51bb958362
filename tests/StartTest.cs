/*
 * Checks the state of a fresh game before any input: starting HUD values, Headquarters alone at
 * 25,25, the first four queue cards with their edge colours and card-back texts, and hidden
 * highlights, bailout window and tooltip.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts keep static state, so tests run one at a time, each in a fresh scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTest
{
	[Fact]
	public void StartingAGameLaysOutBoardQueueAndHud() {
		GameScene scene = GameScene.Load();

		Assert.Equal("Cash: $15m ", scene.gameManager.txtCash.text);
		Assert.Equal("Share Price: $1", scene.gameManager.txtShareValue.text);
		Assert.Equal("Turns Left: 25", scene.gameManager.txtTurnsLeft.text);
		HexCard headquarters = Assert.Single(scene.BoardCards());
		Assert.Equal(("Headquarters", 25, 25), (headquarters.cardName, headquarters.x, headquarters.y));
		Assert.Equal(new[] { "Assembly Plant", "Strip Mall", "Quality Assurance", "Franchisee" }, scene.QueueCards().Select(card => GameScene.CardBackText(card, "Card Title")));
		// The first two cards are green, marking the playable window; the other two are grey.
		Assert.Equal(new[] { "green", "green", "grey", "grey" }, scene.QueueCards().Select(GameScene.EdgeColour));
		GameObject assemblyPlant = scene.QueueCards()[0];
		Assert.Equal(("$3m", "1¤", "0▲"), (GameScene.CardBackText(assemblyPlant, "Card Cost"), GameScene.CardBackText(assemblyPlant, "Card Income"), GameScene.CardBackText(assemblyPlant, "Card Growth")));
		// Six HexLegal cells sit at the scene root, all inactive; passing true to
		// FindObjectsOfType makes it also return inactive objects, so they can be counted.
		Assert.Equal(6, Object.FindObjectsOfType<HexLegal>(true).Count(cell => cell.transform.parent == null && !cell.gameObject.activeSelf));
		Assert.Empty(scene.LegalCells());
		Assert.False(scene.bailoutWindow.activeSelf);
		Assert.False(scene.tooltip.gameObject.activeSelf);
	}
}
