/*
 * Checks how swipes hurt the chav: each swipe direction plays its own clip and costs health. A
 * cooldown swallows quick repeats, a short drag is no swipe, and death launches the ragdoll.
 */
using UnityEngine;
using Xunit;

public class HitTests : GameTest
{
	[Fact]
	public void SwipesBeatTheChavToDeathAndUnlockBeatDown()
	{
		game.Wait(1f);
		// Each hit costs 0.1 health, so nine up swipes leave 0.1. Spacing them 0.5 s apart clears
		// the cooldown, and the tenth swipe is fatal.
		for (int i = 0; i < 9; i++)
		{
			game.Swipe("up");
			game.Wait(0.5f);
		}
		Assert.False(PlayerData.achievement_BEATDOWN);
		game.Swipe("left");
		game.Wait(1f);
		Assert.True(PlayerData.achievement_BEATDOWN);
		Assert.True(Shown("RewardPopUp_Title: Beat Down"));
		Assert.True(Shown("MessageLabel: Your chav is taking a beating!."));
		// The fatal left swipe sets this exact velocity on the ragdoll's hips.
		Assert.Equal(new Vector3(25, 25, -5), Find("chav_rag").transform.Find("mixamorig:Hips").rigidbody.velocity);
		game.Wait(4f);
		Assert.True(game.gameOver.showPanel);
	}

	[Fact]
	public void EachSwipeDirectionPlaysItsOwnHurtClip()
	{
		game.Wait(1f);
		foreach (var (swipe, clip) in new[] { ("up", "PunchFace"), ("down", "PunchBack"), ("left", "PunchSideRight"), ("right", "PunchSideLeft") })
		{
			game.Swipe(swipe);
			Assert.True(Playing(clip), clip);
			game.Wait(0.6f);
		}
	}

	[Fact]
	public void ASwipeDuringTheHitCooldownIsIgnored()
	{
		game.Wait(1f);
		game.Swipe("up");
		// This swipe falls inside the cooldown, so health drops once, to 0.9.
		game.Swipe("up");
		Assert.Equal(0.9f, chav.stat_Health, 3);
		game.Wait(0.5f);
		game.Swipe("up");
		Assert.Equal(0.8f, chav.stat_Health, 3);
	}

	[Fact]
	public void ATapRaisesNoSwipe()
	{
		game.Wait(1f);
		var middle = new Vector3(400, 240, 0);
		Input.SetMouse(true, middle);
		game.Step();
		// A 20-pixel drag is too short to count as a swipe.
		Input.SetMouse(true, middle + new Vector3(20, 20, 0));
		game.Step();
		Input.SetMouse(false, middle);
		game.Step();
		Assert.Equal(1f, chav.stat_Health);
	}

	[Fact]
	public void AKillWhileDyingIsIgnored()
	{
		game.Wait(1f);
		chav.stat_Health = 0.1f;
		game.Swipe("down");
		// A kill after the fatal swipe must not relaunch the ragdoll; its hips keep the velocity
		// from the down swipe.
		chav.killChav();
		game.Wait(1f);
		Assert.Equal(new Vector3(0, 0, 10), Find("chav_rag").transform.Find("mixamorig:Hips").rigidbody.velocity);
	}
}
