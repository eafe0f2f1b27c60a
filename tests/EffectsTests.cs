/*
 * Checks effects, cameras, the equipment examples, array helpers and the Facebook buttons by
 * running the game and reading its objects. Effect prefabs are found by their clone names and
 * watched over waits until each one turns, moves or grows and then destroys itself. The Facebook
 * test captures Console output, because posts are only checked through the lines they print.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class EffectsTests : GameTest
{
	[Fact]
	public void EffectsRunTheirCourseAndTakeThemselvesAway()
	{
		game.Wait(1f);
		// The respawn effect spawned at start rotates every frame.
		var respawn = Find("FX_Respawn(Clone)").transform;
		var turned = respawn.rotation;
		game.Step();
		Assert.NotEqual(turned, respawn.rotation);

		Find("Action_Eat").SendMessage("OnClick");
		var happy = Find("FX_Happy(Clone)").GetComponent<ParticleSystem>();
		// The happy particles start with emission off and switch it on after one step.
		Assert.False(happy.enableEmission);
		game.Step();
		Assert.True(happy.enableEmission);
		game.Wait(1.6f);
		Assert.True(respawn == null && happy == null);

		StepUntil(() => !chav.animBusy());
		// The seed is reset so the stars' random motion repeats from run to run.
		UnityEngine.Random.seed = 7;
		game.Click("Action_Dance");
		var stars = Find("FX_Star(Clone)").transform;
		var star = stars.GetChild(0);
		Vector3 start = star.position;
		game.Wait(0.5f);
		Assert.True(Vector3.Distance(start, star.position) > 0.5f);
		// Two stars of the same burst must turn differently.
		Assert.NotEqual(stars.GetChild(1).rotation, star.rotation);
		game.Wait(1.6f);
		Assert.True(stars == null);

		// The food pick-up effect is made straight from the chav's prefab field. Its first child
		// grows past half scale within a second and is gone about five seconds later.
		var pickUp = ((GameObject)UnityEngine.Object.Instantiate(chav.prefab_FX_GetFood)).transform.GetChild(0);
		game.Wait(1f);
		Assert.True(pickUp.localScale.x > 0.5f);
		game.Wait(4.1f);
		Assert.True(pickUp == null);
	}

	[Fact]
	public void TheDemoCameraCirclesTheChav()
	{
		var camera = Find("DemoCamera").transform;
		Vector3 start = camera.position, chavAt = Find("chav_mixamo").transform.position;
		game.Wait(1f);
		Assert.True(Vector3.Distance(start, camera.position) > 1f);
		// An equal distance to the chav, to three decimals, after moving over a unit shows the
		// camera circling it rather than drifting.
		Assert.Equal(Vector3.Distance(start, chavAt), Vector3.Distance(camera.position, chavAt), 3);
	}

	[Fact]
	public void EquipmentExamplesEquipByIdAtRandomAndSwapThroughTheSlot()
	{
		game.Step();
		// The EquipItems component is gone after one step, having put a Cap and a Bat of level 1
		// to 10 into the equipment.
		Assert.Null(Find("EquipItems").GetComponent<EquipItems>());
		var bat = game.equipment.GetItem(InvBaseItem.Slot.Weapon);
		var cap = game.equipment.GetItem(InvBaseItem.Slot.Head);
		Assert.Equal("Bat", bat.baseItem.name);
		Assert.InRange(bat.itemLevel, 1, 10);
		Assert.Equal("Cap", cap.baseItem.name);

		game.Click("EquipRandomItem");
		// A random equip changes at least one of the two slots.
		Assert.True(game.equipment.GetItem(InvBaseItem.Slot.Weapon) != bat || game.equipment.GetItem(InvBaseItem.Slot.Head) != cap);
		var weapon = game.equipment.GetItem(InvBaseItem.Slot.Weapon);
		// The first click on the slot lifts the weapon into carriedItem and empties the slot; the
		// second puts it back.
		game.Click("EquipmentSlot");
		Assert.Same(weapon, UIItemSlot.carriedItem);
		Assert.Null(game.equipment.GetItem(InvBaseItem.Slot.Weapon));
		game.Click("EquipmentSlot");
		Assert.Same(weapon, game.equipment.GetItem(InvBaseItem.Slot.Weapon));
	}

	[Fact]
	public void ArrayHelpersCompareGrowAndRemove()
	{
		// AreEqual treats the int 1 and the string "1" as equal, and arrays of different length as
		// unequal.
		Assert.True(ArrayHelper.AreEqual(new object[] { 1, "a" }, new object[] { "1", "a" }));
		Assert.False(ArrayHelper.AreEqual(new object[] { 1 }, new object[] { 1, 2 }));
		Assert.False(ArrayHelper.AreEqual(new object[] { 1, 2 }, new object[] { 1, 3 }));
		// ReDimPreserve pads a grown array with zeros and cuts a shrunk one from the end.
		Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 0, 0, 0 }, (byte[])ArrayHelper.ReDimPreserve(new byte[] { 1, 2, 3, 4, 5 }, 8));
		Assert.Equal(new[] { 1, 2 }, (int[])ArrayHelper.ReDimPreserve(new[] { 1, 2, 3 }, 2));
		Assert.Equal(new[] { 1, 3 }, (int[])ArrayHelper.RemoveElement(new[] { 1, 2, 3 }, 1));
		// With index 5 on three elements, the result still loses its last element.
		Assert.Equal(new[] { 1, 2 }, (int[])ArrayHelper.RemoveElement(new[] { 1, 2, 3 }, 5));
	}

	[Fact]
	public void FacebookPostsAScreenshotAndTheScoreEachUnlockingAReward()
	{
		var console = new StringWriter();
		var output = Console.Out;
		// The original writer is restored in finally so later tests print normally.
		Console.SetOut(console);
		try
		{
			game.Wait(1f);
			game.Click("FB_SS");
			// The screenshot post must report a positive byte count.
			Assert.Matches(@"Facebook: post photo, [1-9]\d* bytes", console.ToString());
			Assert.True(PlayerData.achievement_FACEBOOK_SHOT);
			Assert.True(Shown("RewardPopUp_Title: Bling"));

			chav.stat_Health = 0.2f;
			game.Click("FB_SC");
			Assert.Contains("Facebook: post message \"I played", console.ToString());
			Assert.Contains("and got a score of 0!", console.ToString());
			Assert.True(PlayerData.achievement_FACEBOOK_SCORE);
			Assert.True(Shown("RewardPopUp_Title: Callum (Character)"));
			// Posting the score leaves health at 1 although it was set to 0.2 first.
			Assert.Equal(1f, chav.stat_Health);
		}
		finally
		{
			Console.SetOut(output);
		}
	}
}
