/*
 * Drives the game through its buttons and clock to check how clothes and props attach to the chav.
 * Unlocked clothing buttons switch skinned meshes on both the live chav and its chav_rag ragdoll.
 * Hats and held props hang from named bones. Props then leave with their clip or on death, or stay
 * behind in the world. Bone finds a bone under chav_mixamo by name again at each call, so it
 * always reads the current scene.
 */
using UnityEngine;
using Xunit;

public class DressTests : GameTest
{
	static Transform Bone(string name) => Find("chav_mixamo").transform.FindInHierarchy(name);

	[Fact]
	public void UnlockedClothesDressTheChavAndHisRagdollAlike()
	{
		// These achievement flags are set before the first step, so the rewards whose EQUIP
		// buttons the loop clicks are already unlocked when the game starts acting on them.
		PlayerData.achievement_FACEBOOK_SCORE = PlayerData.achievement_PUNCHPED = PlayerData.achievement_BEATDOWN = true;
		PlayerData.achievement_FACEBOOK_SHOT = PlayerData.achievement_THROWUP = PlayerData.achievement_THROWUP_ONPED = PlayerData.achievement_LIGHTNING = true;
		game.Step();
		foreach (var (button, mesh) in new[] { ("EQUIP_HeadB", "chav_Head2"), ("EQUIP_HoodieUP", "chav_hoodie_up"), ("EQUIP_Jeans", "chav_jeans"), ("EQUIP_Bling", "Bling_2") })
		{
			game.Click(button);
			// Each piece must show on the live chav and on its ragdoll; the mesh name is the
			// failure message.
			Assert.True(Shows(mesh) && Shows(mesh, "chav_rag"), mesh);
		}
		// The equipped pieces replace the default head, torso and ragdoll legs, so those meshes
		// must be off.
		Assert.False(Shows("chav_head") || Shows("chav_torso") || Shows("chav_legs", "chav_rag"));
		game.Click("EQUIP_HoodieDOWN");
		Assert.True(Shows("chav_hoodie_down") && !Shows("chav_hoodie_up"));

		game.Click("EQUIP_Cap");
		var cap = Find("cap(Clone)");
		Assert.Same(Bone("mixamorig:Head"), cap.transform.parent);
		game.Click("EQUIP_Beanie");
		Assert.Null(Find("cap(Clone)"));
		Assert.Same(Bone("mixamorig:Head"), Find("beanie(Clone)").transform.parent);
		game.Click("EQUIP_Cap");
		// Find could not see the cap while the beanie was on, yet the same instance comes back, so
		// a swapped-out hat is deactivated rather than destroyed.
		Assert.Same(cap, Find("cap(Clone)"));
		Assert.Null(Find("beanie(Clone)"));
	}

	[Fact]
	public void APropComesOnAndOffWithItsClipAndIsHiddenOnDeathWhenAsked()
	{
		game.Wait(1f);
		game.Click("Action_Drink");
		game.Wait(0.5f);
		var can = Find("can(Clone)");
		Assert.Same(Bone("mixamorig:RightHand"), can.transform.parent);
		game.Wait(2.5f);
		// Unity's == reports a destroyed object as null, which Assert.Null would not see, so the
		// test compares with == instead.
		Assert.True(can == null);

		// A second action is refused while a clip is still playing.
		StepUntil(() => !chav.animBusy());
		game.Click("Action_Drink");
		game.Wait(0.5f);
		Assert.True(game.can.IsEnabled);
		chav.killChav();
		game.Wait(0.5f);
		Assert.False(game.can.IsEnabled);
		Assert.Null(Find("can(Clone)"));
	}

	[Fact]
	public void ASpawnedPropIsLeftBehindInTheWorld()
	{
		game.Wait(1f);
		chav.stat_Drunk = 1f;
		// A full drunk stat makes the chav throw up within ten seconds; the spew is left
		// unparented at the head's position.
		Assert.True(StepUntil(() => Find("spew(Clone)") != null, 10f));
		var spew = Find("spew(Clone)").transform;
		Assert.Null(spew.parent);
		Assert.Equal(Bone("mixamorig:Head").position, spew.position);
		game.Wait(3.5f);
		Assert.True(spew == null);
	}

	[Fact]
	public void APropThatIsDestroyedOnDisableComesBackAsAFreshInstance()
	{
		game.Step();
		// The C key toggles the can: on, off, on. Turning it off destroys the first instance, so
		// the third press creates a new one.
		game.Key(KeyCode.C);
		var first = Find("can(Clone)");
		game.Key(KeyCode.C);
		game.Key(KeyCode.C);
		Assert.True(first == null);
		Assert.NotNull(Find("can(Clone)"));
		Assert.True(game.can.IsEnabled);
	}

	[Fact]
	public void TheHeadFollowsItsTargetUnlessTheClipDisablesIt()
	{
		game.Wait(1f);
		var head = Bone("mixamorig:Head");
		// At rest the head faces mostly along +z.
		Assert.True((head.rotation * Vector3.forward).z > 0.5f);
		game.Click("Action_Eat");
		// The Eat clip switches head following off, so a rotation set by hand holds until the clip
		// ends and the head turns back.
		head.rotation = Quaternion.identity;
		game.Wait(1f);
		Assert.Equal(Quaternion.identity, head.rotation);
		game.Wait(2.5f);
		Assert.NotEqual(Quaternion.identity, head.rotation);
	}
}
