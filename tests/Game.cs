// The started game for the tests: a fresh save folder, then the start as the example runs it.
using System.IO;
using UnityEngine;
using Yandere;

static class Game
{
	public static Main Start()
	{
		// A fresh random folder on each start, so no save from another test or run is read.
		string dir = Path.Combine(Path.GetTempPath(), "YandereTests", Path.GetRandomFileName());
		// Points the persistent data path at that folder before SaveData forgets what it held.
		System.Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dir);
		SaveData.Forget();
		EngineLoop.quiet = true;
		return Example.Host.Start();
	}

	// Runs the loading frames. The game seeds Random by the clock when loading ends: the test seeds it again so
	// that every run repeats.
	public static void Load(Main main)
	{
		while (!main.loadComplete) EngineLoop.Frame();
		Random.InitState(1);
	}
}
