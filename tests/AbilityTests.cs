using Xunit;

public class AbilityTests
{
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
	}
}
