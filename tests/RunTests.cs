using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests
{
	static MainPlayer P => MainPlayer.instance;
	static ChildPlayer C => ChildPlayer.instance;
	static GameManager G => GameManager.instance;
	static PlayerProfile Pr => Global.playerProfile;
	static PlatformSet Ps => PlatformSet.instance;
	static InGameHud Hud => Play.Get<InGameHud>("MenuSystem");
	static float X => C.transform.localPosition.x;
	static string Platform => P.currentPlatform.transform.parent.parent.name + "/" + P.currentPlatform.name;
	static void F(int n) => Play.Do("frames " + n);

	static void Revive()
	{
		G.isGamestarted = false;
		Pr.isPlayerResetForRevive = true;
	}

	// A fresh run to the splitter platform; act there, then return just after the branch is chosen.
	static void AtSplitter(Action act)
	{
		Play.Start();
		Play.Run();
		F(400);
		Assert.Equal("Set8/TrackSplitter", Platform);
		act();
		F(95);
	}

	// Job 3: the first touch run waits on the tutorial, then flies on, places Set8 with obstacles and coins, speeds up; score = distance / 10.
	[Fact]
	public void RunShowsTutorialThenFliesPlacesNextSetSpeedsUpAndScoresDistance()
	{
		Play.Start();
		Play.Do("click MenuSystem PlayButton");
		Assert.Equal(StateID.Pause, Play.State);
		Assert.True(Play.Active("touchTutorial"));
		Assert.False(G.isGamestarted);
		Play.Do("click MenuSystem TutorialTouchPlayed", "frames 65");
		Assert.Equal(StateID.InGame, Play.State);
		Assert.True(Play.Active("InGame") && G.isGamestarted && Pr.isTouchTutorialPlayed);
		Assert.Equal(100f, P.playerCurrentSpeed);
		Assert.Equal(1.3, G.playerStrafeDist, 3);
		F(130);
		Assert.Equal("Set0/Platform1", Platform);
		Assert.Equal(100.5f, P.playerCurrentSpeed);
		Assert.Equal(1.31, G.playerStrafeDist, 3);
		var set = Play.Object("Set8");
		Assert.True(set.activeSelf);
		Assert.Equal(new Vector3(0, 0, 1040), set.transform.position);
		Assert.Equal("Set8", Pr.trackSet);
		var ts = set.GetComponent<TestState>();
		Assert.Single(ts.obstacles, o => o.activeSelf);
		Assert.Single(ts.coins, o => o.activeSelf);
		F(120);
		Assert.Equal("Set8/Platform0", Platform);
		Assert.Equal(101f, P.playerCurrentSpeed);
		Assert.Equal(1.32, G.playerStrafeDist, 3);
		Assert.Equal((P.transform.position.z - 180) / 10, int.Parse(Hud.Score.text), 1.0);
		Assert.Equal("0", Hud.Coins.text);
	}

	// Job 4: the right lane at the splitter takes the right branch (rightSwipeValue x 10, the ship moves there).
	[Fact]
	public void SplitterRightLaneTakesTheRightBranch()
	{
		AtSplitter(() => Play.Do("swipe right"));
		Assert.True(Ps.isRightTrack);
		Assert.Equal(10f, C.rightSwipeValue.x);
		Assert.Equal(10f, X, 2);
		F(20);
		Assert.Equal("RightTrackPlatform0", P.currentPlatform.name);
		Assert.True(P.transform.position.x > 5);
	}

	// Rules: at the splitter the left lane goes left, x just inside (-2, 2) goes to the crash point, a head start forces left at exactly 0.
	[Fact]
	public void SplitterThresholdsAndForcedBranch()
	{
		AtSplitter(() => Play.Do("swipe left"));
		Assert.True(Ps.isLeftTrack);
		Assert.Equal(-10f, X, 2);
		foreach (float x in new[] { -1.9f, 1.9f })
		{
			AtSplitter(() => C.transform.localPosition = new Vector3(x, 0, 0));
			Assert.Equal(Play.Object("CrashPoint").transform.position, P.target);
			Assert.False(Ps.isLeftTrack || Ps.isRightTrack);
			Assert.Equal(x, X);
		}
		AtSplitter(() => { Assert.Equal(0f, X); Pr.isHeadStartActivated = true; });
		Assert.True(Ps.isLeftTrack);
		Assert.Equal(-10f, C.leftSwipeValue.x);
		Assert.Equal(-10f, X, 2);
	}

	// Job 5: swipes change lane (left, then right back), TargetPlayer moves the ship and CameraTest follows; swipe up jumps and lands.
	[Fact]
	public void SwipesChangeLaneAndJump()
	{
		Play.Start();
		Play.Run();
		var rig = Play.Object("CameraRig").transform;
		var pivot = Play.Object("Pivot").transform;
		Play.Do("swipe left", "frames 10");
		Assert.Equal(MainPlayer.PlayerState.LEFT, P.playerState);
		Assert.Equal(-5f, X, 2);
		Assert.Equal(X, rig.localPosition.x);
		Play.Do("swipe right", "frames 10");
		Assert.Equal(MainPlayer.PlayerState.CENTER, P.playerState);
		Assert.InRange(X, -0.11f, 0.11f);
		Assert.Equal(X, rig.localPosition.x);
		Play.Do("swipe up", "frames 3");
		Assert.True(pivot.localPosition.y > 0);
		F(20);
		Assert.Equal(0f, pivot.localPosition.y);
	}

	// Job 6: an owned head start is offered at a fresh run; used, it is spent, its effect and shield come on and the ship gains 10 a platform.
	[Fact]
	public void HeadStartIsOfferedSpentAndSpeedsTheShip()
	{
		Play.Start();
		Pr.headStartCounter = 1;
		Play.Run();
		Assert.True(Play.Active("headStart"));
		Assert.Equal("1", Hud.headStartText.text);
		Play.Do("click MenuSystem EnableHeadStart");
		Assert.False(Play.Active("headStart"));
		Assert.Equal(0, Pr.headStartCounter);
		Assert.True(C.headStartEffect.activeSelf && C.currentShield.activeSelf && Pr.isHeadStartActivated);
		F(124);
		Assert.Equal(110f, P.playerCurrentSpeed);
		F(175);
		Assert.Equal(120f, P.playerCurrentSpeed);
	}

	// Rules: the booster window shows owned boosters until 3 s after Play and then hides them; while the game is stopped it restarts.
	[Fact]
	public void BoosterWindowLastsThreeSecondsAndRestartsWhileStopped()
	{
		Play.Start();
		Pr.headStartCounter = Pr.megaStartCounter = 1;
		Play.Run();
		F(20);
		Assert.True(Play.Active("headStart") && Play.Active("megaStart"));
		F(6);
		Assert.False(Play.Active("headStart") || Play.Active("megaStart"));
		Play.Do("click MenuSystem PauseButton", "click MenuSystem MainMenuButton", "frames 3", "click MenuSystem PlayButton", "frames 60");
		Assert.Equal(StateID.InGame, Play.State);
		Assert.True(Play.Active("megaStart"));
		Revive();
		F(150);
		Assert.Equal(StateID.InGame, Play.State);
		Assert.True(Play.Active("megaStart"));
		F(30);
		Assert.False(Play.Active("megaStart"));
	}

	// Rules: speed caps: normal play stops at playerMaxSpeed, a head start at max-10, a mega start at max (held at the next platform).
	[Fact]
	public void SpeedCapsWithAndWithoutBoosters()
	{
		Play.Start();
		Play.Run();
		P.playerCurrentSpeed = P.playerPrevSpeed = 139.5f;
		F(100);
		Assert.Equal("Set0/Platform1", Platform);
		Assert.Equal(140f, P.playerCurrentSpeed);
		F(100);
		Assert.Equal("Set8/Platform0", Platform);
		Assert.Equal(140f, P.playerCurrentSpeed);
		foreach (var (use, frames, platform, cap) in new[] { ("EnableHeadStart", 440, "LeftTrackPlatform0", 130f), ("EnableMegaStart", 540, "LeftTrackPlatform1", 140f) })
		{
			Play.Start();
			Pr.headStartCounter = Pr.megaStartCounter = 1;
			Play.Run();
			Play.Do("click MenuSystem " + use);
			F(frames);
			Assert.Equal(platform, P.currentPlatform.name);
			Assert.Equal(cap, P.playerCurrentSpeed);
		}
	}

	// Job 13: revive reset with the game stopped rewinds the ship through its last ten waypoints, then Pause with the shield on, then play resumes.
	[Fact]
	public void ReviveRewindsLastTenWaypointsThenResumesShielded()
	{
		Play.Start();
		Play.Run();
		F(100);
		float z = P.transform.position.z, back = P.target.z - 180;
		Revive();
		F(30);
		Assert.InRange(P.transform.position.z, back + 1, z - 1);
		Assert.Equal(StateID.InGame, Play.State);
		F(45);
		Assert.Equal(back, P.transform.position.z, 1);
		Assert.Equal(StateID.Pause, Play.State);
		Assert.True(G.isGamepaused && C.currentShield.activeSelf);
		Assert.False(Pr.isPlayerResetForRevive);
		F(62);
		Assert.Equal(StateID.InGame, Play.State);
		Assert.True(G.isGamestarted && !G.isGamepaused && C.currentShield.activeSelf);
		Assert.True(P.transform.position.z > back);
		F(95);
		Assert.False(C.currentShield.activeSelf);
	}
}
