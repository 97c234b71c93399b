// The scenes the game loads by name, built in code as their scene files would hold them.
using System;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game scene's builders share the static fields below, so each builder must run after the ones
/// that set what it reads.
/// </summary>
public static class Scenes
{
	// Objects that a real scene keeps hidden until a script shows them.
	static readonly Regex Hidden = new Regex("PopUp|noInternet|notEnough|[Tt]utorial|Maxed|BoughtText|ActiveText|loadingScreen|GCError|Level\\d|Effect$|^(currentShield|headStart|megaStart|ressurection)$");
	/// <summary>
	/// The only field types Fill creates objects for; fields of other types are left alone.
	/// </summary>
	static readonly Type[] Kinds = { typeof(GameObject), typeof(Transform), typeof(Text), typeof(Image), typeof(Animator), typeof(AudioSource),
		typeof(Camera), typeof(Collider), typeof(ParticleSystem), typeof(ScrollRect), typeof(RectTransform) };
	/// <summary>
	/// The x positions of the left, centre and right lanes, shared by coins, obstacles, power-ups
	/// and pool rows.
	/// </summary>
	static readonly float[] Lanes = { -5, 0, 5 };
	/// <summary>
	/// Set by earlier builders in GameScene and read by later ones; each load of the game scene
	/// overwrites them.
	/// </summary>
	static GameObject player, mainCamGo, selCam, strip, coinPf, blockPf;
	static GameObject[] powerPfs;
	static Camera mainCam;

	public static void Register()
	{
		// Each name maps to a builder that creates that scene's objects when it loads. The splash
		// holds only a SplashHandler, and the second splash holds a white Image with FadeOut.
		EngineHost.RegisterScene("splash", () => Add<SplashHandler>(Go("SplashHandler")));
		EngineHost.RegisterScene("aeroDriveSplash", () => { var g = Go("FadeImage"); Add<Image>(g).color = Color.white; Add<FadeOut>(g); });
		EngineHost.RegisterScene("spaceRun", GameScene);
	}

	/// <summary>
	/// The order matters: Prefabs fills coinPf, blockPf and powerPfs for TrackSets and Pools.
	/// SelectionCamera makes selCam and strip for Player and Menu. Player makes player and mainCam,
	/// which Menu then reads.
	/// </summary>
	static void GameScene()
	{
		Prefabs();
		GameManagerObject();
		SelectionCamera();
		Player();
		Menu();
		TrackSets();
		Pools();
	}

	/// <summary>
	/// The parent is set with worldPositionStays false and the position is applied afterwards, so
	/// x, y and z are always relative to the parent.
	/// </summary>
	static GameObject Go(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		go.transform.localPosition = new Vector3(x, y, z);
		if (!active) go.SetActive(false);
		return go;
	}

	static T Add<T>(GameObject go) where T : Component => go.AddComponent<T>();

	/// <summary>
	/// Adds a Collider of the given size; trigger colliders are used below for pickups and markers.
	/// </summary>
	static Collider Box(GameObject go, float sx, float sy, float sz, bool trigger = false)
	{
		var c = Add<Collider>(go);
		c.size = new Vector3(sx, sy, sz);
		c.isTrigger = trigger;
		return c;
	}

	static Collider Box(GameObject go, float s, bool trigger = false) => Box(go, s, s, s, trigger);

	// Gives every still-empty public reference field of c a fresh child named after the field, as a scene holds them;
	// arrays only when a length is given. Pop-ups and the like start hidden.
	public static void Fill(Component c, Transform parent = null, params (string name, int n)[] arrays)
	{
		// Without a parent, the new children go under the component's own object.
		parent = parent ?? c.transform;
		foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			var t = f.FieldType;
			// Handles array fields and fields of a single Kinds type. For an array, the length
			// comes from the arrays list by field name, and elements get 1-based suffixes, so
			// ("buttons", 4) makes buttons1 to buttons4. An array with no listed length, or one
			// that already has elements, is skipped, and a single field is filled only while it is
			// null.
			if (t.IsArray && Kinds.Contains(t.GetElementType()))
			{
				int n = arrays.FirstOrDefault(a => a.name == f.Name).n;
				if (n == 0 || (f.GetValue(c) as Array)?.Length > 0) continue;
				var arr = Array.CreateInstance(t.GetElementType(), n);
				for (int i = 0; i < n; i++) arr.SetValue(Make(t.GetElementType(), f.Name + (i + 1), parent), i);
				f.SetValue(c, arr);
			}
			else if (Kinds.Contains(t) && f.GetValue(c) == null) f.SetValue(c, Make(t, f.Name, parent));
		}
	}

	static object Make(Type t, string name, Transform parent)
	{
		// The name decides visibility: shieldLevel3 matches Level\d and notEnoughCoinsPopUp
		// matches PopUp, so both start inactive, while currentShield is hidden only under that
		// exact name.
		var go = Go(name, parent, active: !Hidden.IsMatch(name));
		if (t == typeof(GameObject)) return go;
		if (t == typeof(Transform)) return go.transform;
		return go.AddComponent(t);
	}

	/// <summary>
	/// A positioned object with a cube collider, used for coins, blocks and power-ups.
	/// </summary>
	static GameObject Thing(string name, Transform parent, float x, float y, float z, bool active = true, float size = 1)
	{
		var g = Go(name, parent, x, y, z, active);
		Box(g, size);
		return g;
	}

	static GameObject Coin(Transform parent)
	{
		var g = Thing("coin", parent, 0, 0, 0);
		Add<CoinMovement>(g);
		return g;
	}

	static void Prefabs()
	{
		// Power-up prefabs are kept in the order shield, magnet, 2x, so powerPfs[0] is the shield
		// used by CreateCoins.
		coinPf = EngineHost.Prefab("coin");
		Box(coinPf, 1);
		Add<CoinMovement>(coinPf);
		blockPf = EngineHost.Prefab("Block");
		Box(blockPf, 2);
		powerPfs = new[] { "shield", "magnet", "2x" }.Select(n => { var p = EngineHost.Prefab(n); Box(p, 1); return p; }).ToArray();
	}

	static void GameManagerObject()
	{
		var g = Go("GameManager");
		Add<GameManager>(g);
		var am = Add<AudioManager>(g);
		Add<MyIap>(g);
		Add<AlarmManagerScript>(g);
		Add<FbInit>(g);
		var gc = Add<iosGameCenter>(g);
		Add<DeviceOptimization>(g);
		Add<qualitysettingsadjuster>(g);
		// The FPS display is given its GUIStyle here, because it is not one of the Kinds that Fill
		// supplies.
		Add<FPSDisplayScript>(g).textStyle = new GUIStyle();
		Fill(am);
		Fill(gc);
	}

	// The classic ship strip: made before the game camera, so that while it is shown it is Camera.main.
	static void SelectionCamera()
	{
		// Both the camera and the strip start inactive, at z 168 just behind the player's start at
		// 180.
		selCam = Go("SelectionCraftCamera", null, 0, 5, 168, false);
		Add<Camera>(selCam);
		var holder = Go("StripHolder", selCam.transform, 0, 0, 20);
		strip = Go("SpaceCraftSelection", holder.transform, active: false);
		var sm = Add<scrollmove>(strip);
		// ChildWidth 10 equals the spacing of the five crafts placed below at x 0, 10, 20, 30 and
		// 40.
		sm.ChildWidth = 10;
		sm.Movebypixel = 2;
		sm.startX = 0;
		for (int i = 0; i < 5; i++)
		{
			var s = Go("SpaceCraft" + (i + 1), strip.transform, i * 10);
			Box(s, 6);
			Go("Model" + (i + 1), s.transform);
		}
	}

	static void Player()
	{
		// The hierarchy is Player > Pivot > ChildPlayer, with the ship models, colliders, trail
		// and camera rig under it.
		player = Go("Player", null, 0, 0, 180);
		var mp = Add<MainPlayer>(player);
		mp.playerAudio = Add<AudioSource>(player);
		mp.reviveRewind = Add<AudioSource>(Go("reviveRewind", player.transform));
		var pivot = Go("Pivot", player.transform);
		var cgo = Go("ChildPlayer", pivot.transform);
		var child = Add<ChildPlayer>(cgo);
		Add<PlayerInput>(cgo);
		Add<TargetPlayer>(cgo).parentPlayerObject = player.transform;
		Add<Test>(cgo);
		// Long enough that the ship can't step over a coin within one frame.
		child.childPlayerCollider = Box(cgo, 2, 2, 6, true);
		mp.childAnimator = Add<Animator>(cgo);
		var ships = child.parentShip = Go("parentShip", cgo.transform);
		mp.shipAnimator = Add<Animator>(ships);
		for (int i = 1; i <= 5; i++) Go("Ship" + i, ships.transform);
		// FollowTarget's trigger trails the ship at its distance and height, so it meets what the ship missed.
		var col = Go("Collector", cgo.transform);
		var ft = Add<FollowTarget>(col);
		ft.target = ships.transform;
		// FollowTarget's height and distance are read just after AddComponent, so the collector is
		// placed from their initial values.
		col.transform.localPosition = new Vector3(0, ft.height, -ft.distance);
		Box(col, 3, 4, 10, true);
		child.splitterCollider = Box(Go("SplitterCollider", cgo.transform), 2, true);
		child.trailObj = mp.playerTrail = Go("Trail", cgo.transform);
		var rig = Go("CameraRig", player.transform);
		Add<CameraTest>(rig).childPlayer = cgo.transform;
		mainCamGo = Go("MainCamera", rig.transform, 0, 5, -12);
		child.mainCamera = mainCam = Add<Camera>(mainCamGo);
		child.mainCamAnimator = mp.camAnimator = Add<Animator>(mainCamGo);
		var sub = Go("SubCamera", null, 0, 5, 170);
		child.subCamera = Add<Camera>(sub);
		// The sub camera starts disabled, so only the main camera renders at first.
		child.subCamera.enabled = false;
		child.subCamAnimator = Add<Animator>(sub);
		Add<PTest>(sub).target = player.transform;
		// Runs after the explicit assignments, so Fill only creates objects for ChildPlayer fields
		// still left null.
		Fill(child, cgo.transform);
		var sc = Add<SelectionCraft>(strip);
		sc.ScrollView = strip;
		// SelectionCraft has two fields for each camera and the player, and both are pointed at
		// the same objects.
		sc.MainCamera = sc.mainCamera = mainCamGo;
		sc.selectionCamera = sc.scrollCamera = selCam;
		sc.player = sc.Gameplayer = player;
	}

	/// <summary>
	/// Panels are created inactive under the menu, so only the screen a state shows is visible.
	/// </summary>
	static GameObject Panel(GameObject menu, string name) => Go(name, menu.transform, active: false);

	static void Menu()
	{
		var ms = Go("MenuSystem");
		var main = Add<MainMenuState>(ms);
		var hud = Add<InGameHud>(ms);
		var pause = Add<PauseState>(ms);
		var set = Add<SettingsState>(ms);
		var up = Add<UpgradeState>(ms);
		var share = Add<ShareState>(ms);
		var sel = Add<SpaceSelectionState>(ms);
		var exit = Add<ExitState>(ms);
		var revive = Add<ReviveState>(ms);
		var over = Add<GameOverState>(ms);
		// All ten states and the MenuSystem sit on one object, with the MenuSystem added after the
		// states.
		Add<MenuSystem>(ms);
		exit.stateID = StateID.Exit;
		// Each panel is passed as the parent, so the objects Fill creates for a state are children
		// of that state's panel.
		Fill(main, (main.MainMenu = Panel(ms, "MainMenu")).transform);
		Fill(hud, (hud.InGame = Panel(ms, "InGame")).transform);
		Fill(pause, (pause.Pause = Panel(ms, "Pause")).transform, ("buttons", 4));
		Fill(set, (set.Setting = Panel(ms, "Setting")).transform);
		// Five objects per power-up level, matching the five level prices in the profile; the six
		// price labels go under the Upgrade panel.
		Fill(up, (up.Upgrade = Panel(ms, "Upgrade")).transform, ("priceList", 6), ("shieldLevel", 5), ("magnetLevel", 5), ("doubleLevel", 5));
		// The coin label is created by the Fill above, so this line must come after it.
		up.totalCoins.text = "0";
		// The share, exit and revive states get only their panel; Fill is not run for them.
		share.Share = Panel(ms, "SharePanel");
		exit.Exit = Panel(ms, "Exit");
		revive.Revive = Panel(ms, "Revive");
		Fill(over, (over.GameOver = Panel(ms, "GameOver")).transform);
		// Ship selection: the carousel panel, the classic strip, and the cameras they swap.
		var menu = sel.spaceShipMenu = Panel(ms, "spaceShipMenu");
		var ss = Add<ShipSelection>(Go("ShipSelection", menu.transform));
		var grid = Go("grid", ss.transform);
		ss.grid = grid.transform;
		// Five grid ships are placed 15.1 apart on x, from 0 to 60.4.
		ss.shipAnimators = Enumerable.Range(0, 5).Select(i => Add<Animator>(Go("GridShip" + (i + 1), grid.transform, i * 15.1f))).ToArray();
		Fill(ss);
		// Must follow Fill(ss), so that the selection state and ShipSelection share the same
		// not-enough-coins pop-up.
		sel.notEnoughCoins = ss.notEnoughCoinsPopUp;
		sel.SpaceCraftSelection = strip;
		sel.mainCamera = mainCam;
		sel.SelectionCraftCamera = selCam;
		sel.player = player;
		Fill(sel, menu.transform);
		// A top-level object named Share, which Show also searches for pop-ups.
		var sh = Go("Share");
		Fill(Add<Share>(sh));
		Fill(Add<FBShare>(sh));
		Add<AppRating>(sh);
	}

	/// <summary>
	/// n waypoints sit 20 apart from local z 0, with PlatformDirection one step past the last. With
	/// n 20, the waypoints run from 0 to 380 and the direction is at 400.
	/// </summary>
	static GameObject Platform(string name, Transform parent, float x, float z, int n)
	{
		var p = Go(name, parent, x, 0, z);
		var wm = Add<WaypointManager>(p);
		// The side waypoint arrays are left empty; only the splitter gets branches.
		wm.waypoints = Enumerable.Range(0, n).Select(i => Go("Waypoint", p.transform, 0, 0, i * 20)).ToArray();
		wm.leftWaypoints = wm.rightWaypoints = new GameObject[0];
		Go("PlatformDirection", p.transform, 0, 0, n * 20);
		return p;
	}

	// Set k: a track of platforms along +z from the set's origin, two coin groups, two obstacle groups, three power-ups,
	// side scenery. Set8 ends in the splitter; its branches run at x -10 and +10 and the next set is placed at a branch end.
	static GameObject TrackSet(int k)
	{
		// Only Set0 starts active.
		var s = Go("Set" + k, null, active: k == 0);
		var ts = Add<TestState>(s);
		var track = ts.track = Go("Track", s.transform);
		ts.leftTrack = ts.rightTrack = ts.obstacles1Pos = ts.obstacles2Pos = new GameObject[0];
		float z = 0;
		// Set8 gets one platform and every other set gets two. Set0's first platform has 32
		// waypoints (640 long), so Set0's track ends at z 1040 and the others at 800. Set8's
		// single platform ends at 400, where the splitter starts.
		for (int p = 0; p < (k == 8 ? 1 : 2); p++)
		{
			int n = k == 0 && p == 0 ? 32 : 20;
			Platform("Platform" + p, track.transform, 0, z, n);
			z += n * 20;
		}
		if (k == 8)
		{
			var sp = Platform("TrackSplitter", track.transform, 0, z, 20);
			var wm = sp.GetComponent<WaypointManager>();
			// The four branch waypoints sit at splitter z 400, 420, 440 and 460, stepping 2.5
			// further out each time, so each side ends at x -10 or +10.
			wm.leftWaypoints = Enumerable.Range(1, 4).Select(i => Go("BranchLeft", sp.transform, -2.5f * i, 0, 380 + 20 * i)).ToArray();
			wm.rightWaypoints = Enumerable.Range(1, 4).Select(i => Go("BranchRight", sp.transform, 2.5f * i, 0, 380 + 20 * i)).ToArray();
			ts.crashPosition = Go("CrashPoint", sp.transform, 0, 0, 460);
			Thing("BlockCrash", sp.transform, 0, 0, 440, size: 3);
			Go("PlatformDirection1", sp.transform, -10, 0, 1280);
			Go("PlatformDirection2", sp.transform, 10, 0, 1280);
			GameObject[] Branch(string side, float x)
			{
				// Set8's z is 400 here, so each branch holder sits at set z 880, with its two
				// platforms at local z 0 and 400.
				var h = Go(side, s.transform, x, 0, z + 480);
				return new[] { Platform(side + "Platform0", h.transform, 0, 0, 20), Platform(side + "Platform1", h.transform, 0, 400, 20) };
			}
			ts.leftTrack = Branch("LeftTrack", -10);
			ts.rightTrack = Branch("RightTrack", 10);
		}
		ts.coins = new GameObject[2];
		ts.obstacles = new GameObject[2];
		for (int g = 0; g < 2; g++)
		{
			// The coin group's lane is Lanes[(k + g) % 3]: for k 1, group 0 gets x 0 and group 1
			// gets x 5. Each group starts hidden at z 220 and holds five coins 20 apart.
			var cg = ts.coins[g] = Go("Coins" + (g + 1), s.transform, Lanes[(k + g) % 3], 0, 220, false);
			var pos = Enumerable.Range(0, 5).Select(i => Coin(Go("CoinSlot", cg.transform, 0, 0, 20 * i).transform)).ToArray();
			if (g == 0) ts.coinPos1 = pos; else ts.coinPos2 = pos;
			// The obstacle lane is one past the coin group's lane. The blocker kind (2k + g) % 5 +
			// 1 cycles from 1 to 5; for k 3 and g 1 it is 7 % 5 + 1 = 3, on an object named
			// Block31A.
			var og = ts.obstacles[g] = Go("Obstacles" + (g + 1), s.transform, Lanes[(k + g + 1) % 3], 0, 340, false);
			Blocker(og.transform, "Block" + k + g + "A", (2 * k + g) % 5 + 1, 0);
			// The second block is offset to x -2 and z 40 within the group and is given side left.
			Add<BlockMovement>(Thing("Block" + k + g + "B", og.transform, -2, 0, 40, size: 3)).side = "left";
		}
		// Lanes[(i + 1) % 3] puts magnet at x 0, shield at x 5 and 2x at x -5, all hidden at z
		// 120.
		ts.powerUps1 = new[] { "magnet", "shield", "2x" }.Select((n, i) => Thing(n, s.transform, Lanes[(i + 1) % 3], 0, 120, false)).ToArray();
		// The start set shows a shield on the left lane and a 2x on the right one.
		if (k == 0) { Thing("shield", s.transform, -5, 0, 400); Thing("2x", s.transform, 5, 0, 900); }
		ts.sideObjects = new[] { Go("SideObject", s.transform, -20, 0, 100), Go("SideObject", s.transform, 20, 0, 300) };
		// One Animator is added per side object, in the same order as sideObjects.
		ts.objAnimator = ts.sideObjects.Select(Add<Animator>).ToArray();
		return s;
	}

	static void Blocker(Transform parent, string name, int kind, float z)
	{
		var b = Thing(name, parent, 0, 0, z, size: 3);
		var a = Add<Animator>(b);
		Component m = null;
		switch (kind)
		{
			// Each mover is given its direction flag and a distance of 100; BlockerMoves3 gets no
			// animator reference.
			case 1: var m1 = Add<BlockerMoves1>(b); m1.animator = a; m1.isBottomToTop = true; m1.distance = 100; m = m1; break;
			case 2: var m2 = Add<BlockerMoves2>(b); m2.animator = a; m2.isLeft = true; m2.distance = 100; m = m2; break;
			case 3: var m3 = Add<BlockerMoves3>(b); m3.isLeftToRight = true; m3.distance = 100; m = m3; break;
			case 4: var m4 = Add<BlockerMoves4>(b); m4.animator = a; m4.isForward = true; m4.distance = 100; m = m4; break;
			case 5: var m5 = Add<BlockerMoves5>(b); m5.animator = a; m5.isUp = true; m5.distance = 100; m = m5; break;
		}
		// Fill then creates any remaining reference fields of the chosen mover under the block.
		Fill(m);
	}

	static void TrackSets()
	{
		var ps = Add<PlatformSet>(Go("PlatformSet"));
		// Ten sets, Set0 to Set9, each built at the origin; only Set0 is active.
		ps.sets = Enumerable.Range(0, 10).Select(TrackSet).ToArray();
		ps.coin = coinPf;
		ps.powerUps = powerPfs;
	}

	/// <summary>
	/// Places n objects at x, starting at z0 and stepping dz along z; with dz 0, they all share one
	/// spot.
	/// </summary>
	static GameObject[] Row(Transform parent, string name, int n, float x, float dz, bool active = true, float z0 = 0) =>
		Enumerable.Range(0, n).Select(i => Go(name, parent, x, 0, z0 + dz * i, active)).ToArray();

	static Transform[] Marks(Transform parent, string name, int n, float x) => Row(parent, name, n, x, 10).Select(g => g.transform).ToArray();

	/// <summary>
	/// Makes an inactive holder at x with n children spaced 5 apart on z.
	/// </summary>
	static GameObject Group(Transform parent, string name, float x, int n, string child)
	{
		var g = Go(name, parent, x, 0, 0, false);
		Row(g.transform, child, n, 0, 5);
		return g;
	}

	// Pools and generators, off the main track at x 1000 so they work without touching the run.
	static void Pools()
	{
		string[] names = { "Straight", "Left", "Right", "Up", "Down", "Straight1", "Left1", "Right1", "Up1", "Down1" };
		var pgGo = Go("PlatformGenerator", null, 1000);
		var patGo = Go("PatternGeneration", null, 1000);
		var pat = Add<PatternGeneration>(patGo);
		Add<RuleDefinitions>(patGo);
		pat.coin = coinPf;
		pat.obstacle = blockPf;
		pat.powerUps = powerPfs;
		var plats = new GameObject[names.Length];
		for (int k = 0; k < names.Length; k++)
		{
			// Each pool platform has 12 waypoints (240 long) and sits at z k * 240, so the ten
			// platforms follow one another without overlap.
			var p = plats[k] = Platform(names[k], null, 1000, k * 240, 12);
			pat.tracks[k] = new Tracks();
			pat.gridData[k] = new Grid();
			// The lane order is left, right, centre, so the index j == 2 ? 1 : j * 2 maps the
			// lanes to x -5, 5 and 0.
			var lanes = new[] { pat.tracks[k].downPattern.left, pat.tracks[k].downPattern.right, pat.tracks[k].downPattern.center };
			string[] side = { "Left", "Right", "Center" };
			for (int j = 0; j < 3; j++)
			{
				Row(Go("Waypoint" + side[j], p.transform).transform, "Waypoint", 4, Lanes[j == 2 ? 1 : j * 2], 60);
				var slots = Row(Go("Slots" + side[j], p.transform).transform, "Slot", 20, Lanes[j == 2 ? 1 : j * 2], 12);
				// Twenty slots 12 apart (z 0 to 228) fill each lane's pattern positions.
				for (int i = 0; i < 20; i++) lanes[j][i] = slots[i].transform;
			}
			// Trigger boxes mark each platform's start at z 0 and its end at z 230.
			Box(Go("Start", p.transform), 2, true);
			Box(Go("End", p.transform, 0, 0, 230), 2, true);
		}
		var cc = Add<CreateCoins>(Go("CreateCoins", null, 1000, 0, -300));
		// Three coin marks 10 apart and one power-up mark for each lane.
		cc.coinPositionsLeft = Marks(cc.transform, "CoinPosition", 3, -5);
		cc.coinPositionsCenter = Marks(cc.transform, "CoinPosition", 3, 0);
		cc.coinPositionsRight = Marks(cc.transform, "CoinPosition", 3, 5);
		cc.powerUpsLeft = Marks(cc.transform, "PowerUpPosition", 1, -5);
		cc.powerUpsCenter = Marks(cc.transform, "PowerUpPosition", 1, 0);
		cc.powerUpsRight = Marks(cc.transform, "PowerUpPosition", 1, 5);
		cc.coin = coinPf;
		cc.shield = powerPfs[0];
		var pg = Add<PlatformGenerator>(pgGo);
		pg.platforms = plats;
		pg.createCoins = new[] { cc };
		var p1 = Add<Player1>(Go("Player1", null, 1000));
		Box(p1.gameObject, 1);
		// Player1 starts on the first pool platform.
		p1.currentPlatform = plats[0];
		var cgen = Add<CoinGeneration>(Go("CoinGeneration", null, 1000, 0, -600));
		cgen.coin = coinPf;
		cgen.obstacles = new[] { blockPf };
		cgen.leftWaypoints = Row(cgen.transform, "Waypoint", 3, -5, 20);
		cgen.centerWaypoints = Row(cgen.transform, "Waypoint", 3, 0, 20);
		cgen.rightWaypoints = Row(cgen.transform, "Waypoint", 3, 5, 20);
		cgen.currentPosition = Go("currentPosition", cgen.transform).transform;
		var rg = Add<RandomGenerator>(Go("RandomGenerator", null, 1000, 0, -900));
		// Builds two inactive coin groups per lane, each with three coins.
		GameObject[] Groups(string n, float x, int count, string child) => Enumerable.Range(0, 2).Select(i => Group(rg.transform, n, x, count, child)).ToArray();
		rg.leftCoins = Groups("CoinGroup", -5, 3, "coin");
		rg.centerCoins = Groups("CoinGroup", 0, 3, "coin");
		rg.rightCoins = Groups("CoinGroup", 5, 3, "coin");
		// A single hidden power-up per lane, at z 40.
		rg.leftPowerUps = Row(rg.transform, "shield", 1, -5, 0, false, 40);
		rg.centerPowerUps = Row(rg.transform, "magnet", 1, 0, 0, false, 40);
		rg.rightPowerUps = Row(rg.transform, "2x", 1, 5, 0, false, 40);
		rg.obstacles = Row(rg.transform, "Block", 2, 0, 20, false, 60);
		var cm = Add<CoinManager>(Go("CoinManager", null, 1000, 0, -1200));
		// Ten hidden coins, shared by CoinManager and SetTrack.
		cm.coins = Row(cm.transform, "coin", 10, 0, 5, false);
		var st = Add<SetTrack>(Go("SetTrack", null, 1000, 0, -1300));
		st.tracks = plats;
		st.coins = cm.coins;
		// SetTrack uses the pool platforms, the CoinManager coins and the RandomGenerator blocks,
		// so it must come after all three.
		st.obstacles = rg.obstacles;
		var mt = Add<MoveTest>(Go("MoveTest", null, 1000, 0, -1500));
		mt.animator = Add<Animator>(mt.gameObject);
		MeshCombine();
		var misc = Go("Misc", null, 1000, 0, -2000);
		Add<glassrotate>(misc);
		Add<GAnalytics>(misc);
		Add<App42leaderboard>(misc);
		Add<FaceBookWindow>(misc);
	}

	static void MeshCombine()
	{
		var root = Go("MeshCombine", null, 1000, 0, -1800);
		Add<meshcombine>(root);
		// Four one-triangle meshes alternate between the Hull and Glass materials.
		var mats = new[] { new Material("Hull"), new Material("Glass") };
		for (int i = 0; i < 4; i++)
		{
			var g = Go("Mesh" + (i + 1), root.transform, i * 2);
			Add<MeshFilter>(g).sharedMesh = new Mesh { vertices = new[] { Vector3.zero, Vector3.right, Vector3.up }, triangles = new[] { 0, 1, 2 } };
			Add<MeshRenderer>(g).sharedMaterials = new[] { mats[i % 2] };
		}
	}
}
