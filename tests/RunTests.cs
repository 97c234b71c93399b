using System;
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
	static void UntilCrash() => Play.Until(() => !G.isGamestarted);

	// A fresh run to the splitter platform in the centre lane; act there, then return just after the branch is chosen.
	static void AtSplitter(Action act)
	{
		Play.Run();
		F(400);
		Assert.Equal("Set8/TrackSplitter", Platform);
		act();
		F(95);
	}

	// The first touch run waits on the tutorial, flies on, places Set8, speeds up per platform, counts the coins
	// flown through (doubled by the start set's 2x on the right lane), scores distance / 10 and ends at an obstacle.
	[Fact]
	public void RunShowsTutorialThenFliesCountsCoinsAndEndsAtAnObstacle()
	{
		Play.Start();
		Play.Do("click MenuSystem PlayButton");
		Assert.Equal(StateID.Pause, Play.State);
		Assert.True(Play.Active("touchTutorial") && !G.isGamestarted);
		Play.Do("click MenuSystem TutorialTouchPlayed", "frames 65", "swipe right");
		Assert.True(Play.Active("InGame") && G.isGamestarted && Pr.isTouchTutorialPlayed);
		Assert.Equal((100f, 1.3f), (P.playerCurrentSpeed, G.playerStrafeDist));
		F(130);
		Assert.Equal("Set0/Platform1", Platform);
		Assert.Equal((100.5f, 1.31f), (P.playerCurrentSpeed, G.playerStrafeDist));
		var set = Play.Object("Set8").GetComponent<TestState>();
		Assert.Equal(new Vector3(0, 0, 1040), set.transform.position);
		Assert.Single(set.obstacles, o => o.activeSelf);
		Assert.Single(set.coins, o => o.activeSelf);
		F(210);
		Assert.Equal("10", Hud.Coins.text);
		Assert.Equal((P.transform.position.z - 180) / 10, int.Parse(Hud.Score.text), 1.0);
		F(30);
		Assert.False(G.isGamestarted);
		Assert.False(C.parentShip.activeSelf || C.childPlayerCollider.enabled);
		Assert.Equal(StateID.GameOver, Play.State);
	}

	// The right lane at the splitter takes the right branch (rightSwipeValue x 10, the ship moves there).
	[Fact]
	public void SplitterRightLaneTakesTheRightBranch()
	{
		Play.Start();
		AtSplitter(() => Play.Do("swipe right"));
		Assert.True(Ps.isRightTrack);
		Assert.Equal(10f, C.rightSwipeValue.x);
		Assert.Equal(10f, X, 0.1f);
		F(20);
		Assert.Equal("RightTrackPlatform0", P.currentPlatform.name);
		Assert.True(P.transform.position.x > 5);
	}

	// Rules: at the splitter the left lane goes left, the centre flies to the crash point and crashes, and a head start
	// forces a branch (left, from the centre).
	[Fact]
	public void SplitterLeftCentreAndForcedBranch()
	{
		Play.Start();
		AtSplitter(() => Play.Do("swipe left"));
		Assert.True(Ps.isLeftTrack);
		Assert.Equal(-10f, X, 0.1f);
		Play.Start();
		AtSplitter(() => { });
		Assert.Equal(Play.Object("CrashPoint").transform.position, P.target);
		F(10);
		Assert.Equal(StateID.GameOver, Play.State);
		Play.Start();
		Play.Buy("HeadStart");
		AtSplitter(() => Play.Do("click MenuSystem EnableHeadStart"));
		Assert.True(Ps.isLeftTrack);
		Assert.Equal(-10f, X, 0.1f);
	}

	// Swipes change lane (left, then right back; right from the left lane after a platform end), TargetPlayer moves
	// the ship and CameraTest follows; swipe up jumps and lands.
	[Fact]
	public void SwipesChangeLaneAndJump()
	{
		Play.Start();
		Play.Run();
		var rig = Play.Object("CameraRig").transform;
		var pivot = Play.Object("Pivot").transform;
		Play.Do("swipe left", "frames 10");
		Assert.Equal(MainPlayer.PlayerState.LEFT, P.playerState);
		Assert.Equal(-5f, X, 0.1f);
		Assert.Equal(X, rig.localPosition.x);
		Play.Do("swipe right", "frames 10");
		Assert.Equal(MainPlayer.PlayerState.CENTER, P.playerState);
		Assert.InRange(X, -0.11f, 0.11f);
		Assert.Equal(X, rig.localPosition.x);
		Play.Do("swipe up", "frames 3");
		Assert.True(pivot.localPosition.y > 0);
		F(20);
		Assert.Equal(0f, pivot.localPosition.y);
		// In the left lane past a platform end (lane state back to centre), a right swipe eases to the right lane at once.
		Play.Do("swipe left");
		Play.Until(() => P.playerState == MainPlayer.PlayerState.CENTER);
		Play.Do("swipe right");
		Assert.True(X > 0);
	}

	// A head start bought is offered at a fresh run; used, it is spent, its effect and shield come on and the ship
	// gains 10 a platform; after Home the next run has none of it.
	[Fact]
	public void HeadStartIsOfferedSpentSpeedsTheShipAndIsGoneNextRun()
	{
		Play.Start();
		Play.Buy("HeadStart");
		Play.Run();
		Assert.True(Play.Active("headStart"));
		Assert.Equal("1", Hud.headStartText.text);
		Play.Do("click MenuSystem EnableHeadStart");
		Assert.False(Play.Active("headStart"));
		Assert.Equal(0, Pr.headStartCounter);
		Assert.True(C.headStartEffect.activeSelf && C.currentShield.activeSelf && Pr.isHeadStartActivated);
		F(124);
		Assert.Equal(110f, P.playerCurrentSpeed);
		Play.Do("click MenuSystem PauseButton", "click MenuSystem MainMenuButton", "frames 2", "click MenuSystem PlayButton", "frames 130");
		Assert.False(Pr.isHeadStartActivated || C.headStartEffect.activeSelf || Play.Active("headStart"));
		Assert.Equal(100.5f, P.playerCurrentSpeed);
	}

	// Rule: the booster window shows the owned boosters until 3 s after Play and then hides them.
	[Fact]
	public void BoosterWindowLastsThreeSeconds()
	{
		Play.Start();
		Play.Buy("HeadStart", "MegaStart");
		Play.Run();
		F(20);
		Assert.True(Play.Active("headStart") && Play.Active("megaStart"));
		F(6);
		Assert.False(Play.Active("headStart") || Play.Active("megaStart"));
	}

	// Rules: a head start caps the speed at max - 10 and ends 500 points after it was used, a mega start caps it at the
	// max and ends after 1000: the flag, the effect and the shield go off.
	[Fact]
	public void BoostersCapTheSpeedAndEndAfterTheirDistance()
	{
		foreach (var (use, cap, points, effect) in new[] { ("HeadStart", 130f, 500, "headStartEffect"), ("MegaStart", 140f, 1000, "megaStartEffect") })
		{
			Play.Start();
			Play.Buy(use);
			Play.Run();
			Play.Do("click MenuSystem Enable" + use);
			while (G.score < Pr.distance + points - 1) F(1);
			Assert.Equal(cap, P.playerCurrentSpeed);
			Assert.True(Play.Active(effect) && C.currentShield.activeSelf);
			while (G.score < Pr.distance + points) F(1);
			Assert.False(Pr.isHeadStartActivated || Pr.isMegaStartActivated);
			Assert.False(Play.Active(effect) || C.currentShield.activeSelf);
		}
	}

	// A crash with a resurrection bought opens Revive; its button uses it up, the ship moves back through its last
	// waypoints (back meanwhile is ignored), Pause resumes after 2 s shielded for 3; the next crash ends on the game-over
	// screen with the score and the best score, reported to Game Center, record 15 queued with the run's seconds.
	[Fact]
	public void CrashRevivesOnceThenTheRunIsOver()
	{
		Play.Start();
		Play.Buy("Resurrection");
		Play.Run();
		UntilCrash();
		Assert.Equal(StateID.Revive, Play.State);
		Assert.True(Play.Active("Revive"));
		float z = P.transform.position.z;
		Play.Do("click MenuSystem ReviveButton", "frames 20", "back");
		Assert.False(Pr.isResurrectionActivated);
		Play.Until(() => Play.State == StateID.Pause);
		Assert.InRange(P.transform.position.z, z - 260, z - 180);
		Assert.True(C.parentShip.activeSelf && C.currentShield.activeSelf);
		Play.Do("frames 61");
		Assert.Equal(StateID.InGame, Play.State);
		Assert.True(G.isGamestarted && C.childPlayerCollider.enabled);
		F(90);
		Assert.False(C.currentShield.activeSelf);
		UntilCrash();
		Assert.Equal(StateID.GameOver, Play.State);
		var over = Play.Get<GameOverState>("MenuSystem");
		Assert.Equal(G.score.ToString(), over.scoreText.text);
		Assert.Equal(G.score.ToString(), over.highScoreText.text);
		Assert.Equal(G.score, Social.ReportedScores[0].value);
		Assert.StartsWith(TypeUsed.GAMEPLAY_Over + "," + (Time.time - Pr.timeTakenGameQuit) + ",", Global.flurryEventList[^1]);
	}

	// Rules: back on Revive gives up (game over); Retry starts a fresh run through Pause with the boosters offered;
	// Home goes to the main menu; the best score is kept over a lower one and saved.
	[Fact]
	public void GameOverRetriesGoesHomeAndKeepsTheBestScore()
	{
		Play.Start();
		Play.Buy("Resurrection", "HeadStart");
		Play.Run();
		UntilCrash();
		Play.Do("back");
		Assert.Equal(StateID.GameOver, Play.State);
		Assert.True(Pr.isResurrectionActivated);
		int best = Pr.highScore;
		Assert.True(best > 150);
		Play.Do("click MenuSystem RetryButton", "frames 2");
		Assert.Equal(StateID.Pause, Play.State);
		Assert.Equal(0, G.score);
		Play.Do("frames 61");
		Assert.Equal(StateID.InGame, Play.State);
		Assert.True(Play.Active("headStart"));
		UntilCrash();
		Play.Do("back");
		Assert.Equal(StateID.GameOver, Play.State);
		Assert.Equal(best.ToString(), Play.Get<GameOverState>("MenuSystem").highScoreText.text);
		Play.Do("click MenuSystem MainMenuButton", "frames 2");
		Assert.Equal(StateID.MainMenu, Play.State);
		Play.Restart();
		Assert.Equal(best, Pr.highScore);
	}
}
