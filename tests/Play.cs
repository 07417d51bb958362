using System.Linq;
using UnityEngine;

/// <summary>
/// Plays a card straight from its prototype, through CardManager.SetCardNameToPlace and a click on
/// the legal cell. Cash is first set to the card's cost plus cashAfterCost, so the turn's figures
/// start from cashAfterCost.
/// </summary>
static class Play
{
	public static void Card(GameScene scene, string cardName, int x, int y, int cashAfterCost = 0) {
		HexCard prototype = scene.cardManager.transform.Find(cardName).GetComponent<HexCard>();
		GameManager.current.ChangeMoney(null, prototype.cost + cashAfterCost - GameManager.current.money, false);
		scene.cardManager.SetCardNameToPlace(prototype, null);
		scene.Click(scene.LegalCell(x, y).gameObject);
	}

	public static HexCard At(GameScene scene, int x, int y) {
		return scene.BoardCards().SingleOrDefault(card => card.x == x && card.y == y);
	}

	public static string[] ShownCells(GameScene scene) {
		return scene.LegalCells().Select(cell => cell.x + "," + cell.y).OrderBy(cell => cell).ToArray();
	}
}
