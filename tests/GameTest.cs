using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a fresh start of the game would: empty saved prefs, a set random seed, and
/// the example's scene of its own (loading it destroys the last test's scene and its listeners).
/// </summary>
public abstract class GameTest : IDisposable
{
	protected Game game;
	protected ChavController chav => game.chav;

	protected GameTest()
	{
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
		UnityEngine.Random.seed = 7;
		NewGame();
	}

	protected void NewGame()
	{
		game = new Game();
	}

	public void Dispose() => File.Delete(PlayerPrefs.path);

	protected bool Shown(string line) => game.screen.Contains(line);
	protected bool Playing(string clip) => Find("chav_mixamo").animation.IsPlaying(clip);

	protected bool StepUntil(Func<bool> condition, float maxSeconds = 300f)
	{
		for (float t = 0; t < maxSeconds; t += Game.FrameTime)
		{
			if (condition()) return true;
			game.Step();
		}
		return condition();
	}

	/// <summary>Waits for a passing pedestrian to walk in front of the chav, where the fight prompt shows.</summary>
	protected PedController PedInFront()
	{
		Assert.True(StepUntil(() => game.pedManager.currentPed != null && Math.Abs(game.pedManager.currentPed.transform.position.x) < 0.8f));
		return game.pedManager.currentPed.GetComponent<PedController>();
	}
	protected static GameObject Find(string name) => GameObject.Find(name);
	protected static bool Shows(string mesh, string root = "chav_mixamo") =>
		((SkinnedMeshRenderer)Find(root).transform.FindInHierarchy(mesh).GetComponent(typeof(SkinnedMeshRenderer))).enabled;
}
