/*
 * Tests that run the game frame by frame through the GameTest base class. Each one first lets one
 * or two seconds pass for start-up. It then sets the chav's stats directly, clicks buttons or
 * presses keys, and waits again. Finally it checks the text log on screen, which animations are
 * playing, where objects sit, the game-over panel and the unlocked achievements.
 */
using UnityEngine;
using Xunit;

public class ChavLifeTests : GameTest
{
	[Fact]
	public void StartUpFadesTheSplashDressesTheChavAndGreetsHim()
	{
		// After 2 s the greeting and base outfit are already up. At 4.5 s the splash background
		// has started fading while the logo is still opaque, and by 5.5 s the logo is fading too.
		game.Wait(2f);
		Assert.True(Shown("MessageLabel: Another day, another chav!"));
		Assert.True(Shows("chav_head") && Shows("chav_torso") && Shows("chav_legs"));
		Assert.False(Shows("chav_Head2") || Shows("chav_hoodie_up") || Shows("chav_jeans") || Shows("Bling_2"));
		Assert.True(Playing("Idle_Normal"));
		game.Wait(2.5f);
		Assert.True(Find("Splash_BG").GetComponent<UISprite>().color.a < 0.95f);
		Assert.Equal(1f, Find("Splash_Logo").GetComponent<UISprite>().color.a);
		game.Wait(1f);
		Assert.True(Find("Splash_Logo").GetComponent<UISprite>().color.a < 1f);
	}

	[Fact]
	public void NeedsDecayAndTheChavSaysSoAndSulks()
	{
		game.Wait(1f);
		float smoke = chav.stat_Smoke;
		// Thirst is set low and boredom high together, so one run checks both warnings. Bored_Sigh
		// is playing by 5.5 s, and by 17.5 s smoke has dropped from its starting value and health
		// is below 1.
		chav.stat_Thirst = 0.2f;
		chav.stat_Bored = 0.8f;
		game.Wait(4.5f);
		Assert.True(Playing("Bored_Sigh"));
		game.Wait(12f);
		Assert.True(chav.stat_Smoke < smoke);
		Assert.True(chav.stat_Health < 1f);
		Assert.True(Shown("MessageLabel: Your chav is dying for a drink!"));
		Assert.True(Shown("MessageLabel: Your chav is bored."));
	}

	[Fact]
	public void DrunkSwitchesTheIdleAndAngerComesBeforeBoredom()
	{
		game.Wait(1f);
		// With drunk, angry and bored all set high, the drunk idle replaces the normal one.
		// Anger's stomp and message appear and boredom's never do, so anger takes precedence.
		chav.stat_Drunk = 0.6f;
		chav.stat_Anger = 0.8f;
		chav.stat_Bored = 0.8f;
		game.Wait(4.5f);
		Assert.True(Playing("Idle_Drunk") && !Playing("Idle_Normal"));
		Assert.True(Playing("Angry_Stomp") && !Playing("Bored_Sigh"));
		game.Wait(10f);
		Assert.True(Shown("MessageLabel: Your chav is drunk.") && Shown("MessageLabel: Your chav is angry!"));
		Assert.False(Shown("MessageLabel: Your chav is bored."));
	}

	[Fact]
	public void StatsStayBetweenTheFloorAndOne()
	{
		game.Wait(1f);
		// Out-of-range values are clamped on the next step: 3 becomes 1, and −2 becomes 0.05
		// rather than 0, so the floor is 0.05.
		chav.stat_Hunger = 3f;
		chav.stat_Anger = -2f;
		game.Step();
		Assert.Equal(1f, chav.stat_Hunger);
		Assert.Equal(0.05f, chav.stat_Anger);
	}

	[Fact]
	public void DeathShowsTheGameOverPanelAndRestartBringsANewChav()
	{
		game.Wait(1f);
		chav.killChav();
		// One second after killChav the model already sits at x 8, but the panel appears only
		// after a further four seconds.
		game.Wait(1f);
		Assert.Equal(new Vector3(8, 0, -1), Find("chav_mixamo").transform.position);
		Assert.False(game.gameOver.showPanel);
		game.Wait(4f);
		Assert.True(game.gameOver.showPanel);
		Assert.True(Shown("MessageLabel: Your chav has died!"));
		Assert.True(Shown("Summary: Your chav survived for / 0 MINUTES & 0 SECONDS"));
		Assert.True(Shown("Score: 00000000") && Shown("HIScore: 00000000"));
		Assert.StartsWith("Tip: ", game.screen.FindLast(l => l.StartsWith("Tip: ")));
		Assert.True(Find("GameOverPanel").transform.localPosition.y < 10f);

		// Hunger is lowered first so the test shows that Restart raises it back to at least 0.5.
		// Restart also restores health to 1, hides the panel and returns the model to x 0; the
		// greeting then shows a second time.
		chav.stat_Hunger = 0.1f;
		game.Click("Restart");
		Assert.False(game.gameOver.showPanel);
		Assert.Equal(1f, chav.stat_Health);
		Assert.True(chav.stat_Hunger >= 0.5f);
		Assert.Equal(new Vector3(0, 0, -1), Find("chav_mixamo").transform.position);
		game.Wait(4f);
		Assert.Equal(2, game.screen.FindAll(l => l == "MessageLabel: Another day, another chav!").Count);
	}

	[Fact]
	public void TooMuchBeerMakesHimSpewAndUnlocksPavementPizza()
	{
		game.Wait(1f);
		// Drink is clicked only on steps when animBusy is false, until DrunkSpew plays. Once the
		// spew is playing, Drunk is below 0.8.
		Assert.True(StepUntil(() =>
		{
			if (!chav.animBusy()) game.Click("Action_Drink");
			return Playing("DrunkSpew");
		}, 30f));
		Assert.True(chav.stat_Drunk < 0.8f);
		Assert.True(PlayerData.achievement_THROWUP);
		Assert.True(Shown("RewardPopUp_Title: Pavement Pizza"));
		game.Wait(1f);
		Assert.NotNull(Find("spew(Clone)"));
		game.Wait(4f);
		Assert.True(Shown("MessageLabel: Your chav is shit-faced!."));
	}

	[Fact]
	public void SpewingOnAPassingPedUnlocksTechnicolourCoat()
	{
		game.Wait(1f);
		Assert.True(StepUntil(() =>
		{
			// Drunk and health are held at 1 on every step so the chav keeps spewing until the
			// on-ped achievement unlocks. At that point the ped's x is within 1 of the origin.
			chav.stat_Drunk = chav.stat_Health = 1f;
			return PlayerData.achievement_THROWUP_ONPED;
		}));
		Assert.True(Playing("DrunkSpew"));
		Assert.True(Mathf.Abs(game.pedManager.currentPed.transform.position.x) <= 1f);
		Assert.True(Shown("RewardPopUp_Title: Technicolour Coat"));
	}

	[Fact]
	public void DebugKeysRedressResetAndRagdoll()
	{
		game.Wait(1f);
		// F10 redresses both the live model and the ragdoll with the head set here. F12 moves the
		// model to x 8 and gives the ragdoll's hips a velocity of (0, 25, −25); F11 moves it back
		// to x 0 and resets health to 1.
		chav.Style_Head = Enums.enChavHead.HeadB;
		game.Key(KeyCode.F10);
		Assert.True(Shows("chav_Head2") && Shows("chav_Head2", "chav_rag") && !Shows("chav_head"));

		game.Key(KeyCode.F12);
		Assert.Equal(8f, Find("chav_mixamo").transform.position.x);
		Assert.Equal(new Vector3(0, 25, -25), Find("chav_rag").transform.Find("mixamorig:Hips").rigidbody.velocity);

		chav.stat_Health = 0.5f;
		game.Key(KeyCode.F11);
		Assert.Equal(0f, Find("chav_mixamo").transform.position.x);
		Assert.Equal(1f, chav.stat_Health);
	}
}
