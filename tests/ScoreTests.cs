/*
 * Tests for scoring and the HUD: each test starts a round with Play.Round (sometimes seeding
 * PlayerPrefs first), advances time via Time.deltaTime or Host.Wait, then checks ScoreManager
 * fields, HUD text, the warning, the loaded level or saved prefs.
 */
using UnityEngine;
using Xunit;

public class ScoreTests {
	[Theory]
	[InlineData(3, 3, 3, 100)]
	[InlineData(1, 2, 7, 10)]
	[InlineData(7, 1, 2, 5)]
	[InlineData(4, 4, 2, 2)]
	[InlineData(5, 4, 1, 1)]
	public void EveryFifteenSecondsTheMixSetsTheMultiplier(int plants, int herbs, int carns, float multiplier) {
		ScoreManager score = Play.Round().scoreManager;
		int[] left = { 1 };
		Time.deltaTime = 14;
		score.setText(plants, herbs, carns, 10, left, left, left);
		Assert.Equal(0, score.score);
		// Fourteen plus one second reaches fifteen, so only this second call applies the
		// multiplier; for 3,3,3 it is 100, giving score 10 * 100 = 1000.
		Time.deltaTime = 1;
		score.setText(plants, herbs, carns, 10, left, left, left);
		Assert.Equal(multiplier, score.multiplier);
		Assert.Equal((int)(10 * multiplier), score.score);
	}

	[Fact]
	public void HudTextShowsMoneyPercentsAliveTimerAndLevel() {
		GuiManager gui = Play.Round(() => PlayerPrefs.SetInt("score", 20000));
		gui.entityManager.AddHervivore(new Vector3(), 0, false);
		gui.entityManager.AddCarnivore(new Vector3(5, 0.5f, 5), 0, false);
		Host.Wait(16);
		// Expects lines for money, kind percentages with multiplier, two alive entities, a
		// sixteen-second timer and level.
		Assert.Equal("6\n0% 50% 50% x1\nAlive 2\nTimer: 00:16\nLv 2", gui.scoreManager.txt.text);
	}

	[Fact]
	public void WarningShowsWhenAKindEmpties() {
		GuiManager gui = Play.Round();
		gui.entityManager.AddHervivore(new Vector3(), 0, false);
		Host.Frames(2);
		Assert.False(gui.warning.gameObject.activeSelf);
		gui.entityManager.hervivores[0].ToDie = true;
		// Output is captured only during the 5.2 seconds after the herbivore is marked to die.
		Assert.Contains("sound warning", Play.Output(() => Host.Wait(5.2f)));
		Assert.True(gui.warning.gameObject.activeSelf);
	}

	[Fact]
	public void GameOverWhenAKindIsGoneWithNoneLeftToPlace() {
		GuiManager gui = Play.Round(() => PlayerPrefs.SetInt("money", 100));
		// A zeroed five-slot array leaves no carnivores to place.
		gui.entityManager.carnsLeft = new int[5];
		Host.Wait(14.5f);
		Assert.Equal(1, Player.loadedLevel);
		Host.Wait(1);
		Assert.Equal(2, Player.loadedLevel);
		Assert.Equal(100, PlayerPrefs.GetInt("money"));
	}

	[Fact]
	public void ExitSavesTheMoneyAndTheLifetimeScoreGrowsByItsChange() {
		GuiManager gui = Play.Round(() => {
			PlayerPrefs.SetInt("money", 100);
			PlayerPrefs.SetInt("score", 1000);
		});
		gui.scoreManager.score = 350;
		Host.Tap("btnExit");
		Assert.True(Player.quit);
		Play.Start(keepSave: true);
		Assert.Equal(350, PlayerPrefs.GetInt("money"));
		// Lifetime score grows by the money change: 1000 + (350 - 100) = 1250.
		Assert.Equal(1250, PlayerPrefs.GetInt("score"));
	}
}
