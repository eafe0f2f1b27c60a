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
