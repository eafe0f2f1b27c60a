/*
 * Checks that saved progress survives a new run. Stock, high score and achievements are written as
 * hex strings and read back into a fresh Game built over the same prefs file. Also checks the
 * game-over score arithmetic and HexEncoding's handling of stray characters.
 */
using UnityEngine;
using Xunit;

public class SavedProgressTests : GameTest
{
	[Fact]
	public void StockScoreAndAchievementsAreKeptAsTeaHexBetweenRuns()
	{
		game.Wait(1f);
		game.Click("Action_Eat");
		PlayerData.HI_SCORE = 12300;
		PlayerData.achievement_PUNCHPED = true;
		foreach (var key in new[] { "consumable_BURGER", "HI_SCORE", "achievement_PUNCHPED" })
			Assert.Matches("^([0-9a-f]{16})+$", PlayerPrefs.GetString(key));

		// A second run reads the file again.
		PlayerPrefs.path = PlayerPrefs.path;
		// Eating spent one of the 5 starting burgers, so the new run must load 4.
		NewGame();
		game.Wait(0.1f);
		Assert.Equal(4, PlayerData.consumable_BURGER);
		Assert.Equal(12300, PlayerData.HI_SCORE);
		Assert.True(PlayerData.achievement_PUNCHPED);
		Assert.Contains("Burgers: 4", game.screen);
		Assert.NotNull(Find("EQUIP_HoodieUP"));
		Assert.Null(Find("EQUIP_Cap"));
	}
}

public class ScoreAndCipherTests : GameTest
{
	[Fact]
	public void TheGameOverPanelScoresWholeSecondsAndTheHighScoreOnlyRises()
	{
		PlayerData.HI_SCORE = 500;
		game.Wait(1f);
		// The score is whole seconds times 100: 3.9 s gives 3, so 300, below the stored 500. Then
		// 135.7 s gives 135, so 13500, shown as 2 minutes 15 seconds, and that raises the high
		// score.
		chav._aliveSeconds = 3.9f;
		game.gameOver.refreshUI();
		game.Step();
		Assert.True(Shown("Score: 00000300") && Shown("HIScore: 00000500"));
		chav._aliveSeconds = 135.7f;
		game.gameOver.refreshUI();
		game.Step();
		Assert.True(Shown("Summary: Your chav survived for / 2 MINUTES & 15 SECONDS"));
		Assert.True(Shown("Score: 00013500") && Shown("HIScore: 00013500"));
		Assert.Equal(13500, PlayerData.HI_SCORE);
	}

	[Fact]
	public void HexEncodingSkipsAndCountsWhatIsNotAHexPair()
	{
		// The pairs "0a" and "FF" parse. The '-', the space, the 'z' and the unpaired '1' are
		// skipped, which makes 4 discarded.
		Assert.Equal(new byte[] { 0x0a, 0xff }, HexEncoding.GetBytes("0a-FF z1", out int discarded));
		Assert.Equal(4, discarded);
	}
}
