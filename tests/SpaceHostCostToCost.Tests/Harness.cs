using UnityEngine;
using Xunit;

// The game keeps statics (singletons, MapSettings), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SpaceHostCostToCost.Tests
{
	static class Harness
	{
		static bool registered;

		// Loads a scene of the example as the game does (Application.LoadLevel, taking effect at the end of a frame),
		// from a clean engine, with the random numbers fixed by seed.
		public static void Load(string scene, int seed = 1)
		{
			// Scenes are registered once per process; the engine and game statics are still reset
			// on every load.
			if (!registered)
			{
				SpaceHostCostToCost.Example.Scenes.RegisterAll();
				registered = true;
			}
			EngineHost.Reset();
			GameController.ResetGame();
			MapSettings settings = MapSettings.GetInstance();
			settings.clientCount = 2;
			settings.planetCount = 8;
			settings.mapBounds = new Vector2(16, 16);
			settings.aiTypes = new AIType[8];
			settings.factionTypes = new FactionType[8];
			// The seed is set before the load so the scene's start draws the same numbers on every
			// run.
			Random.seed = seed;
			Application.LoadLevel(scene);
			EngineHost.Frame();
		}

		// Presses a mouse button at (x, y) for one frame and lets it go the next, as the example's click does.
		public static void Click(float x, float y, KeyCode button = KeyCode.Mouse0)
		{
			EngineHost.MoveMouse(x, y);
			EngineHost.PressKey(button);
			EngineHost.Frame();
			// The release comes a frame later so the press is seen on a frame of its own.
			EngineHost.ReleaseKey(button);
			EngineHost.Frame();
		}
	}
}
