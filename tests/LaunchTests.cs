/*
 * Runs a full launch through the engine host and checks the path from splash, through the second
 * splash, into the game scene and its main menu. Frame counts are pinned at 61 and then 60 frames,
 * and the run must log no exceptions.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class LaunchTests
{
	[Fact] // Splash, then fade, then the game scene with the main menu
	public void SplashThenFadeThenGameSceneWithTheMainMenu()
	{
		Launcher.Start(dataPath: Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N")));
		// Pins Application.internetReachability to online, so the result does not depend on the
		// machine's network interfaces.
		EngineHost.Network = true;
		Assert.Equal("splash", EngineHost.CurrentScene);
		EngineHost.Step(61);
		Assert.Equal("aeroDriveSplash", EngineHost.CurrentScene);
		EngineHost.Step(60);
		Assert.Equal("spaceRun", EngineHost.CurrentScene);
		EngineHost.Step(2);
		Assert.Equal(StateID.MainMenu, Play.State);
		Assert.True(Play.Active("MainMenu"));
		Assert.Empty(EngineHost.Log.FindAll(l => l.StartsWith("Exception")));
	}
}
