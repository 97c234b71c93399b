// Drives the example's scenes for the tests: a fresh start, commands as the player types them, and lookups.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
	public static string DataPath;

	// A first start on a new device (its own empty data folder); the game scene is reached through splash and fade.
	public static void Start(bool offline = false, string reminder = null, int seed = 1)
	{
		DataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Restart(offline, reminder, seed);
	}

	// The next start on the same device: what was saved is there.
	public static void Restart(bool offline = false, string reminder = null, int seed = 1)
	{
		Launcher.Start(reminder, offline, DataPath, seed);
		// The tests do not depend on this machine's network: online unless asked otherwise.
		EngineHost.Network = !offline;
		while (EngineHost.CurrentScene != "spaceRun" && EngineHost.FrameCount < 300) EngineHost.Step(1);
		EngineHost.Step(2);
	}

	// Runs commands as typed into the example; returns what they printed.
	public static string Do(params string[] commands)
	{
		var output = new StringWriter();
		foreach (string command in commands) Commands.Execute(command, output);
		return output.ToString();
	}

	// Play from the main menu, through the first-run touch tutorial, until the ship flies.
	public static void Run()
	{
		Do("click MenuSystem PlayButton", "click MenuSystem TutorialTouchPlayed", "frames 65");
	}

	// Runs frames until done holds (at most 1500).
	public static void Until(Func<bool> done)
	{
		for (int i = 0; i < 1500 && !done(); i++) EngineHost.Step(1);
	}

	// A returning player's coins, spent in the upgrade shop on the buttons named; back at the main menu.
	public static void Buy(params string[] buttons)
	{
		Global.playerProfile.totalCoins = 100000;
		Do("click MenuSystem StoreButton");
		foreach (string button in buttons) Do("click MenuSystem " + button);
		Do("back");
	}

	public static T Get<T>(string objectName) where T : Component
	{
		return EngineHost.Find(objectName).GetComponent<T>();
	}

	public static GameObject Object(string name)
	{
		return EngineHost.Find(name);
	}

	public static StateID State => Get<MenuSystem>("MenuSystem").current.stateID;

	public static bool Active(string name) => EngineHost.Find(name).activeSelf;
}
