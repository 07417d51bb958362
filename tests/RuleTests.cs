/*
 * Checks game rules through whole turns: how surplus cash feeds the share price, how the HUD shows
 * a turn's changes only once, and how neighbours are found on even rows.
 */
using Xunit;

public class RuleTests
{
	[Fact]
	public void WastedBurnTaxesEachFullTenAboveTenIntoSharePrice() {
		GameScene scene = GameScene.Load();
		Play.Card(scene, "Assembly Plant", 24, 25, 33); // 33 and 2 income: (35 - 10) / 10 = 2
		Assert.Equal(33, GameManager.current.money);
		// The $2m taken lowers cash from $35m to $33m and raises the share price from 1 to 3.
		Assert.Equal(3f, GameManager.current.shareValue);

		Play.Card(scene, "Sports Arena", 26, 25); // 1 + 1 - 3 = -1: below 10 nothing is taken
		Assert.Equal(-1, GameManager.current.money);
		Assert.Equal(8f, GameManager.current.shareValue);
	}

	[Fact]
	public void HudShowsTheTurnsDeltasOnceAndTheShareDropToItsFloor() {
		GameScene scene = GameScene.Load();
		Play.Card(scene, "Sweat Shop", 24, 25); // growth -1 takes the price from 1 to its floor
		Assert.Equal("Cash: $2m (<color=green>+2</color>)", scene.gameManager.txtCash.text);
		// The drop is shown as the full 0.99, landing on the $0.01 floor.
		Assert.Equal("Share Price: $0.01<color=red>▼-0.99</color>", scene.gameManager.txtShareValue.text);

		// A second refresh drops the deltas, leaving only a trailing space after the cash figure.
		scene.gameManager.UpdateTexts();
		Assert.Equal("Cash: $2m ", scene.gameManager.txtCash.text);
		Assert.Equal("Share Price: $0.01", scene.gameManager.txtShareValue.text);
	}

	[Fact]
	public void NeighboursOnAnEvenRowAreShiftedLeft() {
		GameScene scene = GameScene.Load();
		Play.Card(scene, "Assembly Plant", 25, 26);
		Assert.Contains(Play.At(scene, 25, 25), Play.At(scene, 25, 26).neighbours);

		GameManager.current.ChangeMoney(null, 10, false);
		scene.Click(scene.QueueCards()[0]);
		// These are the eight free cells around Headquarters at 25,25 and the plant at 25,26,
		// sorted.
		Assert.Equal(new[] { "24,25", "24,26", "24,27", "25,24", "25,27", "26,24", "26,25", "26,26" }, Play.ShownCells(scene));
	}
}
