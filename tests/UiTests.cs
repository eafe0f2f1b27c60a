/*
 * Clicks the HUD to check its rules. Care actions spend stock, post messages and are refused while
 * the chav is busy or dead. Reward and stats panels slide in and out and close each other. The
 * action bar pages and the message bar queue. Counts depend on the fresh start's stock, 5 burgers
 * and 10 smokes, and most checks wait a few seconds for messages and slides to finish.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Action = UIButtonController.enUIButtonAction;

public class UiTests : GameTest
{
	[Fact]
	public void CareActionsSpendStockAndSaySo()
	{
		game.Wait(1f);
		float hunger = chav.stat_Hunger;
		game.Click("Action_Eat");
		Assert.True(chav.stat_Hunger > hunger);
		foreach (var action in new[] { "Action_Drink", "Action_Smoke", "Action_PhoneCall", "Action_Dance" })
		{
			// Each action waits for the last one's clip, since a busy chav refuses care buttons.
			StepUntil(() => !chav.animBusy());
			game.Click(action);
		}
		game.Wait(3f);
		// One use each: burgers from 5 and smokes from 10 drop by one, along with beer and phone
		// credit.
		Assert.Equal(new[] { 4, 5, 9, 4 }, new[] { PlayerData.consumable_BURGER, PlayerData.consumable_BEER, PlayerData.consumable_SMOKES, PlayerData.consumable_PHONECREDIT });
		Assert.True(Shown("Burgers: 4") && Shown("Beers: 5") && Shown("Fags: 9") && Shown("Credit: 4"));
		foreach (var message in new[] { "eating a burger.", "drinking a beer.", "smoking a fag.", "chatting to his bruv.", "dancing!" })
			Assert.True(Shown("MessageLabel: Your chav is " + message), message);
	}

	[Fact]
	public void NoStockLeftChangesNothingButTheMessage()
	{
		PlayerData.consumable_BEER = 0;
		game.Wait(1f);
		float thirst = chav.stat_Thirst;
		game.Click("Action_Drink");
		Assert.Equal(0, PlayerData.consumable_BEER);
		// With no beer, nothing is spent, thirst does not rise and no clip starts.
		Assert.True(chav.stat_Thirst <= thirst);
		Assert.False(chav.animBusy());
		game.Wait(3f);
		Assert.True(Shown("MessageLabel: Your chav has no beers left! / Try mugging a passing pedestrian."));
	}

	[Fact]
	public void AFinishedActionNoLongerBlocksTheCareButtons()
	{
		game.Wait(1f);
		game.Click("Action_Dance");
		// Once the dance clip stops, Eat goes through and spends a burger.
		Assert.True(StepUntil(() => !Playing("Action_Dance")));
		game.Click("Action_Eat");
		Assert.Equal(4, PlayerData.consumable_BURGER);
	}

	[Fact]
	public void ABusyChavAsksToTryAgainButScrollAndRestartDoNot()
	{
		game.Wait(1f);
		game.Click("Action_Eat");
		// Space posts "Message!", and neither it nor the scroll and restart clicks made while the
		// chav is eating may answer with "try again".
		game.Key(KeyCode.Space);
		game.Click("Action_ScrollRight");
		game.Click("Restart");
		game.Wait(6f);
		Assert.True(Shown("MessageLabel: Message!"));
		Assert.DoesNotContain(game.screen, l => l.Contains("try again"));
		chav.stat_Health = 1f;
		game.Click("Action_Eat");
		game.Click("Action_Smoke");
		game.Wait(3f);
		// Smoke clicked during the eat clip is refused, so smokes stay at 10 and the busy message
		// names the eating.
		Assert.Equal(10, PlayerData.consumable_SMOKES);
		Assert.True(Shown("MessageLabel: Your chav is eating a burger, try again in a few seconds."));
	}

	[Fact]
	public void AReloadedSceneKeepsNoListenerOfTheOldOne()
	{
		game.Wait(1f);
		// A second Game reloads the scene, and one Eat must spend one burger, not one per scene.
		game = new Game();
		game.Wait(1f);
		game.Click("Action_Eat");
		Assert.Equal(4, PlayerData.consumable_BURGER);
		foreach (var type in new[] { typeof(ChavController), typeof(UIButtonController), typeof(ContextButton), typeof(TouchDetector) })
			foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.NonPublic))
				if (field.GetValue(null) is System.Delegate handlers)
					Assert.All(handlers.GetInvocationList(), handler => Assert.True((Object)handler.Target != null));
	}

	[Fact]
	public void ADeadChavIgnoresCareButtonsAndSwipes()
	{
		game.Wait(1f);
		chav.killChav();
		game.Wait(1f);
		game.Click("Action_Eat");
		game.Swipe("up");
		game.Wait(6f);
		// After death the Eat click spends nothing from the 5 burgers and posts no eating message.
		Assert.Equal(5, PlayerData.consumable_BURGER);
		Assert.DoesNotContain(game.screen, l => l.StartsWith("MessageLabel") && l.Contains("eating"));
	}

	[Fact]
	public void RewardsShowLockedOrEquippableAndThePanelToggles()
	{
		game.Step();
		// HeadA is unlocked from the start, so its star is hidden and its EQUIP button exists; the
		// locked cap shows its star, its icon and no button.
		Assert.False(Find("Reward_HeadA_Star").GetComponent<UISprite>().enabled);
		Assert.NotNull(Find("EQUIP_HeadA"));
		Assert.True(Find("Reward_Cap_Star").GetComponent<UISprite>().enabled);
		Assert.Null(Find("EQUIP_Cap"));
		Assert.Equal("ui_cap", Find("Reward_Cap_Icon").GetComponent<UISprite>().spriteName);

		game.Click("ShowRewards");
		game.Wait(1f);
		Assert.True(Find("RewardsPanel").transform.localPosition.y < 40f);
		game.Click("ShowRewards");
		game.Wait(1f);
		// Each ShowRewards click toggles the panel between on screen (y below 40) and off screen
		// (y above 990).
		Assert.True(Find("RewardsPanel").transform.localPosition.y > 990f);

		game.Click("FB_SS");
		game.Wait(1f);
		Assert.False(Find("Reward_Bling_Star").GetComponent<UISprite>().enabled);
		Assert.NotNull(Find("EQUIP_Bling"));
		// The Bling reward unlocked by the screenshot shows a pop-up without an Equip button,
		// which slides away after five seconds.
		Assert.Null(Find("RewardPopUp_Equip"));
		Assert.True(Find("RewardPopUp").transform.localPosition.y < 950f);
		game.Wait(5f);
		Assert.True(Find("RewardPopUp").transform.localPosition.y > 1490f);
	}

	[Fact]
	public void StatsPanelTogglesAndItsBarsFollowTheStats()
	{
		game.Wait(1f);
		game.Click("ShowStats");
		game.Wait(1f);
		Assert.True(Find("StatsPanel").transform.localPosition.y < 5f);
		chav.stat_Anger = 0.25f;
		game.Step();
		var anger = Find("bar_Anger").GetComponent<UISlicedSprite>();
		// Bars are 246 units wide at full stat. Anger 0.25 gives 61.5, and its colour is Lerp(red,
		// green, 0.75), greener as anger falls.
		Assert.Equal(246 * chav.stat_Anger, anger.transform.localScale.x, 3);
		Assert.Equal(Color.Lerp(Color.red, Color.green, 1f - chav.stat_Anger), anger.color);
		Assert.Equal(246 * chav.stat_Health, Find("bar_Health").transform.localScale.x, 3);
		game.Click("ShowStats");
		game.Wait(1f);
		Assert.True(Find("StatsPanel").transform.localPosition.y > 990f);
	}

	[Fact]
	public void AnotherButtonClosesTheStatsAndRewardsPanels()
	{
		game.Wait(1f);
		game.Click("ShowRewards");
		game.Click("ShowStats");
		game.Wait(1f);
		// Opening the stats panel sends the rewards panel away.
		Assert.True(Find("RewardsPanel").transform.localPosition.y > 990f);
		Assert.True(Find("StatsPanel").transform.localPosition.y < 5f);
		game.Click("Action_Eat");
		game.Wait(1f);
		// A care button closes the stats panel too.
		Assert.True(Find("StatsPanel").transform.localPosition.y > 990f);
	}

	[Fact]
	public void TheActionBarScrollsBetweenItsPagesOnlyFromTheMatchingPage()
	{
		game.Step();
		// The first page has no left-scroll button, and the second page has no right-scroll
		// button.
		Assert.Null(Find("Action_ScrollLeft"));
		game.Click("Action_ScrollRight");
		game.Wait(2f);
		Assert.True(Shown("PanelDescription: Toys"));
		Assert.Null(Find("Action_ScrollRight"));
		Assert.Equal(-1000f, Find("Buttons").transform.localPosition.x, 0);
		var actionBar = Find("ActionBar").GetComponent<ActionBarController>();
		// A right scroll sent straight to the controller on the last page must not move the bar,
		// so the following left scroll lands back at x = 0.
		actionBar.buttonEvent(Action.Action_ScrollRight);
		game.Click("Action_ScrollLeft");
		game.Wait(2f);
		Assert.Equal("PanelDescription: Food & Drink", game.screen.FindLast(l => l.StartsWith("PanelDescription")));
		Assert.Equal(0f, Find("Buttons").transform.localPosition.x, 0);
		// Scrolling left from the first page leaves the bar at x = 0.
		actionBar.buttonEvent(Action.Action_ScrollLeft);
		game.Wait(2f);
		Assert.Equal(0f, Find("Buttons").transform.localPosition.x, 0);
	}

	[Fact]
	public void TheMessageBarShowsEachMessageForTwoSecondsWithoutRepeatsAndKeepsFour()
	{
		game.Wait(4.2f);
		game.Key(KeyCode.Space);
		game.Wait(1.5f);
		Assert.Equal("MessageLabel: Message!", game.screen.Last());
		// The bar is still up 1.5 s after the message and down a second later.
		Assert.True(Find("MessageBar").transform.localPosition.y > 70f);
		game.Wait(1f);
		Assert.True(Find("MessageBar").transform.localPosition.y < 20f);

		var bar = Find("MessageBar").GetComponent<MessageBarController>();
		int shown = game.screen.Count;
		foreach (var message in new[] { "A", "B", "A", "C", "D", "E" }) bar.addMessage(message);
		game.Wait(13f);
		// The repeated A is not queued again and only four messages are kept, so the first A is
		// dropped and B, C, D, E show in order within the 13 s.
		Assert.Equal(new[] { "B", "C", "D", "E" }, game.screen.Skip(shown).Take(4).Select(l => l.Substring("MessageLabel: ".Length)));
	}
}
