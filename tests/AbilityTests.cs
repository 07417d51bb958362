using Xunit;

public class AbilityTests
{
	// Cash is set so that each turn's figures start from 0: the cash after the turn is its income.
	// At 25,26 the card also touches Headquarters, which matches none of them.
	[Theory]
	[InlineData("Assembly Plant", "Mine", 3)] // Headquarters 1, plant 1, Mine +1 per adjacent Manufacturing
	[InlineData("Pharmaceuticals", "Chemical Plant", 4)] // 1, 1, Chemical Plant 1 and +1 per adjacent [Chemical]
	[InlineData("Cosmetics Co.", "Celebrity Endorsement", 4)] // 1, 1, Celebrity Endorsement +2 per adjacent Cosmetics Co.
	public void AdjacencyAbilitiesPayForEachMatchingNeighbour(string neighbour, string card, int cash) {
		GameScene scene = GameScene.Load();
		Play.Card(scene, neighbour, 24, 25);
		Play.Card(scene, card, 25, 26);
		Assert.Equal(cash, GameManager.current.money);
	}

	[Fact]
	public void EachOtherAbilitiesCountEveryOtherMatchingCardInPlay() {
		GameScene scene = GameScene.Load();
		Play.Card(scene, "IT Dept.", 24, 25); // Headquarters 1, IT Dept. -1 and +1 for Headquarters' [Office]
		Assert.Equal(1, GameManager.current.money);
		Play.Card(scene, "Hostile Takeover", 26, 25);
		Play.Card(scene, "Hostile Takeover", 25, 26); // 1, 0, and each Hostile Takeover 1 and +1 for the other
		Assert.Equal(5, GameManager.current.money);
	}

	[Theory]
	[InlineData("Finance Dept.", 49, 10f)] // cash 50 at its turn gives +5, and the wasted burn of 50 gives 4
	[InlineData("Viral Video", 0, 11f)]
	public void SharePriceAbilities(string card, int cashAfterCost, float sharePrice) {
		GameScene scene = GameScene.Load();
		Play.Card(scene, card, 24, 25, cashAfterCost);
		Assert.Equal(sharePrice, GameManager.current.shareValue, 3);
	}

	[Fact]
	public void ViralVideoRaisesTheSharePriceOnlyOnce() {
		GameScene scene = GameScene.Load();
		Play.Card(scene, "Viral Video", 24, 25);
		Play.Card(scene, "Meme Team", 26, 25); // growth 1
		Assert.Equal(12f, GameManager.current.shareValue, 3);
	}

	[Fact]
	public void ResearchDeptMakesThreeCardsPlayable() {
		GameScene scene = GameScene.Load();
		Play.Card(scene, "Research Dept.", 24, 25);
		// Played from its prototype, no card left the queue: 4, less the front, 2 drawn and 1 more.
		Assert.Equal(6, scene.QueueCards().Count);
		Assert.True(scene.QueueCards()[2].GetComponent<PlaceHexButton>().enabled);
		Assert.NotEqual("grey", GameScene.EdgeColour(scene.QueueCards()[2]));
		Assert.Equal("grey", GameScene.EdgeColour(scene.QueueCards()[3]));
	}

	[Fact]
	public void TaxShelterAddsTwoTurns() {
		GameScene scene = GameScene.Load();
		Play.Card(scene, "Tax Shelter", 24, 25);
		Assert.Equal("Turns Left: 26", scene.gameManager.txtTurnsLeft.text);
	}

	[Fact]
	public void NuclearReactorSpawnsToxicWasteOnItsFirstEmptyNeighbourEachTurn() {
		GameScene scene = GameScene.Load();
		Play.Card(scene, "Nuclear Reactor", 24, 25);

		Assert.Equal("Turns Left: 24", scene.gameManager.txtTurnsLeft.text);
		Assert.Equal("Cash: $4m (<color=green>+4</color>)", scene.gameManager.txtCash.text);
		HexCard reactor = Play.At(scene, 24, 25);
		HexCard waste = Play.At(scene, 23, 25);
		Assert.Equal("Toxic Waste", waste.cardName);
		Assert.Contains(waste, reactor.neighbours);
		Assert.Contains(reactor, waste.neighbours);

		// Left is taken and right is Headquarters, so the next goes up-left.
		Play.Card(scene, "Sweat Shop", 26, 25);
		Assert.Equal("Toxic Waste", Play.At(scene, 24, 26).cardName);
		Assert.Equal("Turns Left: 23", scene.gameManager.txtTurnsLeft.text);

		// Neither waste cell keeps a legal cell, so no card can be placed over the waste.
		scene.cardManager.SetCardNameToPlace(Play.At(scene, 26, 25), null);
		Assert.DoesNotContain("23,25", Play.ShownCells(scene));
		Assert.DoesNotContain("24,26", Play.ShownCells(scene));
	}
}
