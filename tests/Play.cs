using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game afresh with the example's builder and plays it through the host's input.
/// </summary>
static class Play
{
	public static string folder()
	{
		return Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
	}

	/// <summary>
	/// A new start of the program: a fresh engine, the game's statics as a new process has them.
	/// </summary>
	public static SceneBuilder start(string data = null, string account = null, float boot = 0.5f)
	{
		Host.reset();
		Application.persistentDataPath = data ?? folder();
		Environment.SetEnvironmentVariable("GAME_ACCOUNT", account);
		GameManager.Reset();
		GameManager.Level = 0;
		GameManager.Score = 0;
		GameManager.Speed = 1;
		GameManager.Coin = 0;
		GameManager.BestScore = 0;
		GameManager.Lv2ArrivedCount = 0;
		GameManager.Sound = true;
		GameManager.Music = true;
		GameColor.Reset();
		SceneBuilder scene = SceneBuilder.build();
		GameLayout.Reset();
		Host.run(boot);
		return scene;
	}

	public static void tapToStart(SceneBuilder scene)
	{
		scene.command("tap 0 0");
		scene.command("wait 0.6");
	}

	public static GameRoot[] games()
	{
		return Host.findAll<GameRoot>().ToArray();
	}

	/// <summary>
	/// Runs frames, tapping a game whenever a hurdle comes near its player, until done or game over.
	/// </summary>
	public static void playUntil(Func<bool> done, float seconds = 60)
	{
		for (int frames = (int)(seconds / Host.FrameTime); 0 < frames && !done() && UI.CurrentScene != UI.Scene.GameOver; frames--)
		{
			foreach (GameRoot game in games())
			{
				Transform parent = SceneBuilder.hurdles(game);
				for (int i = 0; i < parent.childCount; i++)
				{
					// In seconds: the circle turns 40 degrees a second, dash hurdles come 1.5 units a second.
					float ahead = SceneBuilder.ahead(game, parent.GetChild(i)) / (game.platform is Circle ? 40 : 1.5f);
					if (0.35f < ahead && ahead < 0.6f)
						Host.touch(game.transform.position);
				}
			}
			Host.step(Host.FrameTime);
		}
	}

	/// <summary>
	/// Puts a hurdle from the pool just ahead of the main game's player, then runs until it is hit;
	/// a hurdle lifted by height is hit in the air.
	/// </summary>
	public static void hitHurdle(SceneBuilder scene, float height = 0)
	{
		Circle circle = (Circle)scene.mainGame.platform;
		GameObject hurdle = ObjectPool.Clone(circle.hurdleTemplete, SceneBuilder.hurdles(scene.mainGame));
		hurdle.transform.localEulerAngles = new Vector3(0, 0, circle.playerPivot.transform.localEulerAngles.z + 15);
		hurdle.transform.GetChild(0).localPosition = new Vector3(0, 0.7f + height, 0);
		if (0 < height)
			scene.mainGame.player.jump();
		for (int i = 0; i < 200 && UI.CurrentScene != UI.Scene.GameOver; i++)
			Host.step(Host.FrameTime);
		Assert.Equal(UI.Scene.GameOver, UI.CurrentScene);
	}
}
