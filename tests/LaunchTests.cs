using UnityEngine;
using Xunit;

public class LaunchTests
{
	[Fact]
	public void SplashThenFadeThenGameSceneWithTheMainMenu()
	{
		Launcher.Start(dataPath: System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-tests", "launch"));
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
