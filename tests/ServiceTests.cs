using System.IO;
using System.Linq;
using Facebook.Unity;
using UnityEngine;
using Xunit;

public class ServiceTests
{
	static bool On(string name) => Play.Object(name).activeSelf;
	static Transform T(string path) => Play.Object(path.Split('/')[0]).transform.Find(string.Join("/", path.Split('/').Skip(1)));
	static string LastRecord => Global.flurryEventList.LastOrDefault() ?? "";

	[Fact] // Blockers set their flags when the ship comes near, BM1/BM4 freeze in pause; BlockMovement swings
	public void BlockersAnimateNearTheShipAndFreezeInPause()
	{
		Play.Start();
		Play.Buy("HeadStart");
		string[] n = { "Block00A", "Block01A", "Block10A", "Block11A", "Block20A" }, f = { "isLoopScale", "isLeft", "isLeft", "isForward", "isUp" };
		foreach (var b in n) { var t = Play.Object(b).transform; t.root.gameObject.SetActive(true); t.parent.gameObject.SetActive(true); }
		Animator A(int i) => i == 2 ? Play.Get<BlockerMoves3>(n[2]).leftAnimator : Play.Get<Animator>(n[i]);
		Play.Run();
		Assert.All(Enumerable.Range(0, 5), i => Assert.False(A(i).GetBool(f[i])));
		// The head start's shield carries the ship through the blocks on its lane.
		Play.Do("click MenuSystem EnableHeadStart", "frames 30");
		Assert.All(Enumerable.Range(0, 5), i => Assert.True(A(i).GetBool(f[i])));
		var x = Enumerable.Range(0, 170).Select(i => { Play.Do("frames 1"); return T("Set0/Obstacles1/Block00B").localPosition.x; }).ToList();
		Assert.True(x.Max() > 13 && x.Max() < 13.5f && x.Min() < -2 && x.Min() > -2.5f);
		Play.Do("click MenuSystem PauseButton");
		Assert.False(A(0).enabled || A(3).enabled);
		Play.Do("click MenuSystem ResumeButton", "frames 70");
		Assert.True(A(0).enabled && A(3).enabled);
	}

	[Fact] // The ship picks up the magnet on its lane; the next lane's coins are pulled to it and counted
	public void MagnetPickedUpPullsCoinsToTheShip()
	{
		Play.Start();
		Play.Run();
		Play.Do("frames 300");
		Assert.False(T("Set8/magnet").gameObject.activeSelf);
		Assert.True(Global.playerProfile.isMagnetActive);
		Play.Do("frames 40");
		Assert.Equal(0f, ChildPlayer.instance.transform.position.x);
		Assert.Equal(5, GameManager.instance.coins);
		Assert.Equal("5", Play.Get<InGameHud>("MenuSystem").Coins.text);
		Assert.All(T("Set8/Coins1").Cast<Transform>(), slot => Assert.False(slot.GetChild(0).gameObject.activeSelf));
	}

	[Fact] // 15 rule: a power-up lasts 5 s of play at level -1 (paused time not counted) and 2 s more a level bought: the
	       // shield at level 4 lasts 15 s and carries the ship through the Set8 block, which the collector behind counts
	public void PowerUpTimeGrowsWithTheLevel()
	{
		var shield = new System.Func<bool>(() => ChildPlayer.instance.currentShield.activeSelf);
		Play.Start();
		Play.Run();
		Play.Do("swipe left");
		Play.Until(shield);
		Play.Do("frames 100", "click MenuSystem PauseButton", "frames 100", "click MenuSystem ResumeButton", "frames 61");
		Assert.Equal(StateID.InGame, Play.State);
		Play.Do("frames 46");
		Assert.True(shield());
		Play.Do("frames 3");
		Assert.False(shield());

		Play.Start();
		Play.Buy(Enumerable.Repeat("ShieldUpgrade", 5).ToArray());
		Play.Run();
		Play.Do("swipe left");
		Play.Until(shield);
		Play.Do("frames 447");
		Assert.True(shield() && GameManager.instance.isGamestarted);
		Assert.Equal(1, Global.achievements.obstacleAvoidedCounter);
		Play.Do("frames 3");
		Assert.False(shield());
	}

	[Fact] // 15 rule (Player1): Player1 reacts to End, Start, Coin and Block triggers
	public void Player1ReactsToItsTriggers()
	{
		Play.Start();
		var p = Player1.instance;
		GameObject Put(string name) { var g = new GameObject(name); g.AddComponent<Collider>().isTrigger = true; g.transform.position = p.transform.position; return g; }
		p.transform.position = T("Straight/End").position;
		Play.Do("frames 1");
		Assert.Equal(4, PlatformGenerator.instance.platformArray.Count);
		p.transform.position = T("Left/Start").position;
		Play.Do("frames 2");
		Assert.Equal("Left", p.currentPlatform.name);
		Assert.True(p.waypointsCenter[0] == T("Left/WaypointCenter").GetChild(0).gameObject);
		Assert.True(p.target == p.waypointsCenter[0].transform.position);
		var c = Put("Coin");
		Play.Do("frames 1");
		Assert.Equal(1, GameManager.instance.score);
		Assert.True(c != null);
		Play.Do("frames 16");
		Assert.True(c == null);
		Put("Block");
		Play.Do("frames 1");
		Assert.True(Player1.instance == null);
	}

	[Fact] // Pooled platforms chain end to end; past four the oldest is freed with its grid slots
	public void PlatformPoolChainsAndFreesTheOldestWithItsGrid()
	{
		Play.Start();
		var g = PlatformGenerator.instance;
		var grid = PatternGeneration.instance.gridData[0].downPattern;
		int Used() => new[] { grid.left, grid.center, grid.right }.SelectMany(s => s).Count(d => d.name != "empty");
		Play.Do("click PatternGeneration GenerateCoins Straight", "click PatternGeneration GenerateObstacles Straight", "click PatternGeneration GeneratePowerUps Straight");
		Assert.Equal(9, Used());
		Assert.Equal(5, Play.Object("Straight").GetComponentsInChildren<Transform>().Count(t => t.name == "coin(Clone)"));
		var end = T("Right/PlatformDirection").position;
		Play.Do("click PlatformGenerator ChangeCurrentPlatform");
		Assert.Equal("Left", MainPlayer.instance.currentPlatform.name);
		Assert.True(((GameObject)g.platformArray[3]).transform.position == end);
		Play.Do("click PlatformGenerator ChangeCurrentPlatform");
		Assert.Equal(4, g.platformArray.Count);
		Assert.False(Play.Get<WaypointManager>("Straight").isUsed);
		Assert.Equal(0, Used());
		Assert.Equal("Right", MainPlayer.instance.currentPlatform.name);
	}

	[Fact] // 16 rule (generators): CoinGeneration, RandomGenerator, CreateCoins and CoinManager place or hand out coins, power-ups and obstacles
	public void GeneratorsPlaceCoinsPowerUpsAndObstacles()
	{
		Play.Start();
		Play.Do("frames 5");
		Assert.Equal(5, EngineHost.FindAll("coin(Clone)").Count);
		Assert.Single(EngineHost.FindAll("Block(Clone)"));
		var rg = Play.Object("RandomGenerator").transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name).ToList();
		Assert.Equal(new[] { "CoinGroup", "Block" }, rg.Where(s => s == "CoinGroup" || s == "Block"));
		Assert.Single(rg, s => s == "shield" || s == "magnet" || s == "2x");
		Play.Do("click CreateCoins GenerateCoin");
		var cc = Play.Object("CreateCoins").transform.Cast<Transform>().Where(t => t.childCount > 0).ToList();
		Assert.Equal(4, cc.Count);
		Assert.Single(cc.Select(t => t.position.x).Distinct());
		var got = CoinManager.instance.GetCoins(3);
		Assert.Equal(3, got.Distinct().Count(c => c != null && !c.activeSelf));
		Assert.Null(CoinManager.instance.GetCoins(12)[11]);
	}

	[Fact] // PTest trails behind and above; FollowTarget damping grows with speed; MoveTest slides on its swipe flags
	public void CamerasFollowAndMoveTestSlides()
	{
		Play.Start();
		Play.Run();
		Play.Do("frames 130");
		Vector3 s = MainPlayer.instance.transform.position, c = Play.Object("SubCamera").transform.position;
		Assert.Equal(s.z - 10, c.z, 1);
		Assert.Equal(s.y + 5, c.y, 1);
		Assert.Equal(100.5f, MainPlayer.instance.playerCurrentSpeed);
		Assert.Equal(3.015f, FollowTarget.instance.heightDamping, 3);
		Assert.Equal(3.025f, FollowTarget.instance.rotationDamping, 3);
		var m = MoveTest.instance;
		float x0 = m.transform.localPosition.x;
		m.currentValue = x0 + 5;
		m.isRightSwiped = true;
		Play.Do("frames 2");
		Assert.Equal(2, m.animator.GetInteger("Direction"));
		Play.Do("frames 10");
		Assert.True(m.transform.localPosition.x > x0 + 5 && !m.isRightSwiped);
		m.currentValue = x0 - 5;
		m.isLeftSwiped = true;
		Play.Do("frames 2");
		Assert.Equal(1, m.animator.GetInteger("Direction"));
		Play.Do("frames 20");
		Assert.True(m.transform.localPosition.x < x0 - 5 && !m.isLeftSwiped);
		Assert.Equal(0, m.animator.GetInteger("Direction"));
	}

	[Fact] // A shield upgrade queues an eight-field record; app pause delivers it with seven parameters
	public void AnalyticsRecordsAreDeliveredOnAppPause()
	{
		Play.Start();
		int sent = AnalyticsService.Events.Count;
		Global.playerProfile.totalCoins = 5000;
		Play.Do("click MenuSystem StoreButton", "click MenuSystem ShieldUpgrade");
		Assert.Equal(8, LastRecord.Split(',').Length);
		Play.Do("pause on");
		var e = AnalyticsService.Events.Skip(sent).Single(x => x.Name == "Spend GC - Coins");
		Assert.Equal(7, e.Parameters.Count);
		Assert.Equal("Shield", e.Parameters["product_detail_2"]);
		Assert.Empty(Global.flurryEventList);
	}

	[Fact] // Opened from reminder 2, its coins are added and record 30 queued once a start, also after Home; each start
	       // schedules the five alarms again
	public void ReminderGrantsCoinsOnceAStartAndAlarmsAreRescheduled()
	{
		int sent = AnalyticsService.Events.Count;
		Play.Start(reminder: "2");
		Assert.Equal(5, AndroidDevice.Alarms.Count);
		Assert.Equal(30, Global.playerProfile.totalCoins);
		Assert.StartsWith("Get GC - Coins - Notification - Nudge", LastRecord);
		Assert.Contains("day_7", LastRecord);
		Play.Run();
		Play.Do("click MenuSystem PauseButton", "click MenuSystem MainMenuButton", "frames 2");
		Assert.Equal(30, Global.playerProfile.totalCoins);
		Assert.Single(AnalyticsService.Events.Skip(sent).Select(e => e.Name).Concat(Global.flurryEventList), r => r.Contains("Nudge"));
		Assert.Equal(5, AndroidDevice.Alarms.Count);
		Play.Restart();
		Assert.Equal(5, AndroidDevice.Alarms.Count);
		Assert.Equal(30, Global.playerProfile.totalCoins);
	}

	[Fact] // Rate opens the store and queues 27; like, feedback and share
	public void RateLikeFeedbackAndShare()
	{
		Play.Start();
		Play.Do("click Share rateTheApp");
		Assert.Contains("play.google.com", EngineHost.OpenedUrls.Last());
		Assert.StartsWith("Rate Us - Start - MainScreen", LastRecord);
		Play.Do("click Share facebookLike", "click Share OnSendClick", "click Share ShareScreenshot");
		Assert.Contains("facebook.com", EngineHost.OpenedUrls[1]);
		Assert.StartsWith("mailto:", EngineHost.OpenedUrls[2]);
		Assert.True(File.Exists(Path.Combine(Play.DataPath, "splash.png")));
		var it = AndroidDevice.StartedIntents.Single();
		Assert.Equal("android.intent.action.SEND", it.Action);
		Assert.EndsWith("splash.png", it.Extras["android.intent.extra.STREAM"].ToString());
	}

	[Fact] // The SDK is initialised and activated; a post logs in and shares, a second post shares as logged in
	public void FacebookPostLogsInAndShares()
	{
		Play.Start();
		Assert.True(FB.IsInitialized && FB.Activated);
		Play.Do("click Share postonFB");
		Assert.True(FB.IsLoggedIn);
		Assert.Equal("https://store.example/app/aero-drive", FB.SharedLinks.Single().ToString());
		Play.Do("click Share postonFB");
		Assert.Equal(2, FB.SharedLinks.Count);
		Assert.True(Global.playerProfile.isFbLoggedIn);
		Assert.StartsWith("FB Share", LastRecord);
	}

	[Fact] // Log in when online, the leaderboard loads, the two UIs open
	public void GameCenterLogsInLoadsTheLeaderboardAndShowsItsUIs()
	{
		Play.Start();
		Assert.True(Social.localUser.authenticated);
		Assert.Contains("Received 0 scores", EngineHost.Log);
		Play.Do("click GameManager DisplayLeaderboard", "click GameManager DisplayAchievement");
		Assert.Equal(1, Social.LeaderboardUIShown);
		Assert.Equal(1, Social.AchievementsUIShown);
	}

	[Fact] // rule: offline, rate and post open their no-internet pop-ups and do nothing else; Game Center does not log in
	public void OfflineOpensNoInternetPopUps()
	{
		Play.Start(offline: true);
		int n = Global.flurryEventList.Count;
		Play.Do("click Share rateTheApp", "click Share postonFB");
		Assert.True(On("noInternetPopUp") && Play.Get<FBShare>("Share").noInternet.activeSelf);
		Assert.Empty(EngineHost.OpenedUrls);
		Assert.Empty(FB.SharedLinks);
		Assert.False(FB.IsLoggedIn || Social.localUser.authenticated);
		Assert.Equal(n, Global.flurryEventList.Count);
	}

	[Fact] // Memory decides the device label, the quality level and the side scenery
	public void DeviceMemoryDecidesQualityAndScenery()
	{
		try
		{
			EngineHost.MemoryMB = 512;
			Play.Start();
			Assert.Equal("512 Ram Device...", Play.Get<DeviceOptimization>("GameManager").CurrentDevice);
			Assert.Equal(2, QualitySettings.GetQualityLevel());
			Assert.False(On("SideObject"));
			EngineHost.MemoryMB = 1024;
			Play.Start();
			Assert.Equal("Greater then 512MB...", Play.Get<DeviceOptimization>("GameManager").CurrentDevice);
			Assert.Equal(3, QualitySettings.GetQualityLevel());
			Assert.True(On("SideObject"));
		}
		finally { EngineHost.MemoryMB = null; }
	}

	[Fact] // The frame count of each second is drawn as a label
	public void FpsLabelShowsFramesPerSecond()
	{
		Play.Start();
		Assert.Contains("0", EngineHost.Labels);
		Play.Do("frames 35");
		Assert.Contains("31", EngineHost.Labels);
	}

	[Fact] // Child meshes are merged per material into new children, the originals hidden; those without one left out
	public void MeshesCombinePerMaterial()
	{
		Play.Start();
		var root = Play.Object("MeshCombine").transform;
		var made = root.Cast<Transform>().Where(t => t.name == "Combined mesh").ToList();
		Assert.Equal(new[] { "Hull", "Glass" }, made.Select(t => t.GetComponent<MeshRenderer>().sharedMaterial.name));
		Assert.All(Enumerable.Range(1, 4), i => Assert.False(Play.Get<MeshRenderer>("Mesh" + i).enabled));
		var v = made[0].GetComponent<MeshFilter>().sharedMesh.vertices;
		Assert.Equal(6, v.Length);
		Assert.True(v[4] == new Vector3(5, 0, 0));
		// A child mesh with no renderer or an empty first material slot is left out; the others are still combined.
		var box = new GameObject("MoreMeshes");
		foreach (var mats in new[] { null, new Material[] { null }, new[] { new Material("Hull") } })
		{
			var part = new GameObject("Part");
			part.transform.parent = box.transform;
			part.AddComponent<MeshFilter>().sharedMesh = Play.Get<MeshFilter>("Mesh1").sharedMesh;
			if (mats != null) part.AddComponent<MeshRenderer>().sharedMaterials = mats;
		}
		box.AddComponent<meshcombine>();
		Play.Do("frames 1");
		Assert.Single(box.transform.Cast<Transform>(), t => t.name == "Combined mesh");
	}
}
