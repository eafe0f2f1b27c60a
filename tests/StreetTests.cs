/*
 * Runs the street scene over long waits to check the parts that move around the chav. Pedestrians
 * are watched and mugged. Weather turns and lightning strikes. The camera drifts and the bus laps.
 * Most tests step until a condition holds, through StepUntil and PedInFront, rather than assume
 * exact timings.
 */
using System;
using UnityEngine;
using Xunit;

public class StreetTests : GameTest
{
	[Fact]
	public void APassingPedIsWatchedAndMuggedForSuppliesUnlockingGbh()
	{
		// Six seconds gives the first pedestrian time to appear before PedInFront waits for one
		// near the centre.
		game.Wait(6f);
		var ped = PedInFront();
		// The chav and the pedestrian each aim their head at the other.
		Assert.Same(ped.gameObject, chav.headController.target);
		Assert.Same(Find("chav_mixamo"), ped.GetComponent<HeadController>().target);
		int stock = PlayerData.consumable_BEER + PlayerData.consumable_BURGER + PlayerData.consumable_SMOKES + PlayerData.consumable_PHONECREDIT;
		game.Click("ContextFighting");
		game.Wait(1f);
		Assert.Equal(PedController.enPedState.beingHit, ped.pedState);
		Assert.Equal(HeadController.enHeadControllerMode.DISABLED, ped.GetComponent<HeadController>().headMode);
		// A successful mugging must raise the total of all four stocks.
		Assert.True(PlayerData.consumable_BEER + PlayerData.consumable_BURGER + PlayerData.consumable_SMOKES + PlayerData.consumable_PHONECREDIT > stock);
		Assert.True(PlayerData.achievement_PUNCHPED);
		Assert.NotNull(Find("ped_blood(Clone)"));
		game.Wait(3f);
		Assert.Contains(game.screen, l => l.StartsWith("MessageLabel: Your chav has mugged a pedestrian! / You got some "));
		game.Wait(12f);
		// The beaten pedestrian is destroyed within the next twelve seconds.
		Assert.True(ped == null);
	}

	[Fact]
	public void MuggingTakesTheEmptyStockFirst()
	{
		PlayerData.consumable_SMOKES = 0;
		PlayerData.consumable_BURGER = 0;
		game.Wait(6f);
		PedInFront();
		game.Click("ContextFighting");
		game.Wait(4f);
		Assert.Equal(0, PlayerData.consumable_SMOKES);
		// With smokes and burgers both at zero, the mugging fills burgers and leaves smokes at
		// zero, so the message names food.
		Assert.True(PlayerData.consumable_BURGER > 0);
		Assert.True(Shown("MessageLabel: Your chav has mugged a pedestrian! / You got some food!"));
	}

	[Fact]
	public void PunchingAPedOutOfLineHitsFreshAir()
	{
		game.Wait(6f);
		var ped = PedInFront();
		// Waiting until the pedestrian is past 1.3 from the centre makes the punch miss.
		Assert.True(StepUntil(() => Math.Abs(ped.transform.position.x) > 1.3f, 2f));
		game.Click("ContextFighting");
		game.Wait(3f);
		Assert.Equal(PedController.enPedState.walking, ped.pedState);
		Assert.False(PlayerData.achievement_PUNCHPED);
		Assert.True(Shown("MessageLabel: Your chav is punching fresh air. / What a fucking hero."));
	}

	[Fact]
	public void WeatherTurnsAndAStormsLightningElectrocutesTheChav()
	{
		// A content chav has nothing to say, so the weather's messages are not pushed out.
		Func<WeatherController.enWeather, bool> turns = weather =>
		{
			// Topping up the needs on every check keeps the chav's complaints from crowding out
			// the weather messages.
			chav.stat_Hunger = chav.stat_Thirst = chav.stat_Smoke = 1f;
			return game.weather._weather == weather;
		};
		Assert.True(StepUntil(() => turns(WeatherController.enWeather.raining)));
		game.Wait(3f);
		Assert.True(Find("RainSound").GetComponent<AudioSource>().isPlaying);
		Assert.NotNull(Find("rain_light(Clone)"));
		Assert.True(Shown("MessageLabel: It has started raining."));
		// Ambient light takes the raining colour, checked on red to two decimals, and the skybox
		// tint follows the ambient light.
		Assert.Equal(game.weather.ambient_raining.r, RenderSettings.ambientLight.r, 2);
		Assert.Equal(RenderSettings.ambientLight, RenderSettings.skybox.GetColor("_Tint"));

		Assert.True(StepUntil(() => turns(WeatherController.enWeather.stormy)));
		Assert.True(StepUntil(() => Shown("MessageLabel: A storm is closing in!"), 12f));
		// The lightning button fades in during a storm; any alpha above zero means it can be
		// clicked.
		Assert.True(StepUntil(() => Find("ContextLightning_Background").GetComponent<UISprite>().color.a > 0f, 5f));
		game.Click("ContextLightning");
		Assert.True(Playing("Electrocute"));
		// The Electrocute clip ends in death, which unlocks the achievement and opens the
		// game-over panel.
		game.Wait(6.5f);
		Assert.True(PlayerData.achievement_LIGHTNING);
		Assert.True(Shown("RewardPopUp_Title: Dumb Struck"));
		Assert.True(game.gameOver.showPanel);
	}

	[Fact]
	public void AStormNeverClearsStraightToSunshine()
	{
		// Changing weather every 0.1 s makes 3000 steps cover many transitions, and none of them
		// may go from stormy straight to clearSky.
		game.weather.changeWeatherSeconds = 0.1f;
		var last = game.weather._weather;
		for (int i = 0; i < 3000; i++)
		{
			game.Step();
			Assert.False(last == WeatherController.enWeather.stormy && game.weather._weather == WeatherController.enWeather.clearSky);
			last = game.weather._weather;
		}
	}

	[Fact]
	public void TheCameraDriftsAroundItsPlaceAndLooksAtTheChav()
	{
		var camera = Find("Main Camera").transform;
		game.Wait(10f);
		// The camera's rest point is (0, 2.5, 8); after ten seconds it must be off that point but
		// within the x and y bounds checked below.
		Vector3 drift = camera.position - new Vector3(0, 2.5f, 8);
		Assert.True(drift.magnitude > 0.1f);
		Assert.InRange(drift.x, -2f, 3f);
		Assert.InRange(drift.y, -1.5f, 1.5f);
		Vector3 toChav = (new Vector3(0, 2, -1) - camera.position).normalized, forward = camera.rotation * Vector3.forward;
		// A dot product above 0.97 keeps the view within about 14 degrees of the chav.
		Assert.True(forward.x * toChav.x + forward.y * toChav.y + forward.z * toChav.z > 0.97f);
	}

	[Fact]
	public void TheBusStopsForFiveSecondsThenLeavesAndLaps()
	{
		var bus = Find("Bus").transform;
		bus.position = new Vector3(-20, 0, -8);
		// The bus starts at x = -20 on its lane at z = -8 and must pass x = -5 within a minute.
		Assert.True(StepUntil(() => bus.position.x > -5f, 60f));
		game.Wait(4.6f);
		float stopped = bus.position.x;
		game.Wait(0.3f);
		// After 4.6 s it has stopped, so it moves less than 0.02 over 0.3 s; five seconds later it
		// has moved on.
		Assert.True(bus.position.x - stopped < 0.02f);
		game.Wait(5f);
		Assert.True(bus.position.x - stopped > 1f);
		bus.position = new Vector3(99.9f, 0, -8);
		game.Wait(0.2f);
		// Near x = 100 the bus wraps to about -100 and keeps its lane.
		Assert.True(bus.position.x < -99f);
		Assert.Equal(-8f, bus.position.z, 3);
	}
}
