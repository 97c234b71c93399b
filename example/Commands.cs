// The host's commands: frames, touch and key input, UI clicks by name, app pause/focus, status and member reads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Facebook.Unity;
using UnityEngine;

/// <summary>
/// Turns one text line into input or a query against EngineHost; key, touch, swipe and click
/// commands run frames afterwards, while pause, focus, show and get run none.
/// </summary>
public static class Commands
{
	/// <summary>
	/// Printed for an unknown command, a direction or on/off word it doesn't know, and for missing
	/// or unparsable arguments.
	/// </summary>
	const string Usage = "commands: frames N | swipe left|right|up|down | tap X Y | back | click OBJECT METHOD [ARG] | pause on|off | focus on|off | show | get OBJECT COMPONENT.MEMBER";
	/// <summary>
	/// Numbers in commands and in printed values use the invariant culture, so 0.5 reads and prints
	/// the same on every machine locale.
	/// </summary>
	static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
	/// <summary>
	/// Tested against object names in Show; it is unanchored, so any name containing one of the
	/// parts counts, and utorial catches both Tutorial and tutorial.
	/// </summary>
	static readonly Regex PopUp = new Regex("PopUp|noInternet|notEnough|utorial|GCError");

	/// <summary>
	/// Blank lines and lines starting with # do nothing. Empty entries are dropped, so repeated
	/// spaces are harmless. A missing argument throws IndexOutOfRangeException and a bad number
	/// throws FormatException or OverflowException; these are swallowed here, and the usage line is
	/// printed instead.
	/// </summary>
	public static void Execute(string line, TextWriter output)
	{
		line = line.Trim();
		if (line.Length == 0 || line.StartsWith("#")) return;
		var a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try
		{
			// Command names are matched case-sensitively; an unmatched name leaves the switch and
			// reaches the usage line.
			switch (a[0])
			{
				case "frames": EngineHost.Step(int.Parse(a[1], Inv)); return;
				case "swipe":
					// The direction's index picks the release offset from the two parallel arrays:
					// left releases at (440, 360), right at (840, 360), up at (640, 560) and down
					// at (640, 160).
					int i = Array.IndexOf(new[] { "left", "right", "up", "down" }, a[1]);
					if (i < 0) break;
					// The press and the release are separated by a frame so that they fall in
					// different frames, and every swipe starts from the same point (640, 360).
					EngineHost.MouseDown(640, 360);
					EngineHost.Step(1);
					EngineHost.MouseUp(640 + new[] { -200, 200, 0, 0 }[i], 360 + new[] { 0, 0, 200, -200 }[i]);
					EngineHost.Step(1);
					return;
				case "tap":
					// Both coordinates are parsed before anything is pressed, so a bad Y sends no
					// input at all.
					float x = float.Parse(a[1], Inv), y = float.Parse(a[2], Inv);
					EngineHost.MouseDown(x, y);
					EngineHost.Step(1);
					EngineHost.MouseUp(x, y);
					EngineHost.Step(1);
					return;
				// Only a key-down is sent, followed by one frame.
				case "back": EngineHost.KeyDown(KeyCode.Escape); EngineHost.Step(1); return;
				case "click": Click(a, output); return;
				// The when guard sends any word other than on or off, or a missing word, to the
				// usage line.
				case "pause" when a[1] == "on" || a[1] == "off": EngineHost.SendApplicationPause(a[1] == "on"); return;
				case "focus" when a[1] == "on" || a[1] == "off": EngineHost.SendApplicationFocus(a[1] == "on"); return;
				case "show": Show(output); return;
				case "get": Get(a, output); return;
			}
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is OverflowException)
		{
		}
		output.WriteLine(Usage);
	}

	// As a UI button's onClick: the first component with a public method of that name (on the menu object, the screen
	// shown or MenuSystem), one argument parsed to the parameter's type, then the frame runs.
	static void Click(string[] a, TextWriter o)
	{
		// An unknown object is reported and no frame runs.
		var go = EngineHost.Find(a[1]);
		if (go == null) { o.WriteLine("no object " + a[1]); return; }
		// Every word after the method name is rejoined with single spaces into one argument, so
		// "click X M a  b" passes "a b".
		string arg = a.Length > 3 ? string.Join(" ", a.Skip(3)) : null;
		var comps = go.GetComponents<Component>().ToList();
		var ms = go.GetComponent<MenuSystem>();
		// On a MenuSystem object, only the current state is searched, then the MenuSystem itself.
		// A method on the shown screen therefore wins over one of the same name on MenuSystem, and
		// the object's other components are ignored.
		if (ms != null) comps = new List<Component> { ms.current, ms }.Where(c => c != null).ToList();
		foreach (var c in comps)
		{
			// The method whose parameter count matches whether an argument was given sorts first,
			// and OrderBy keeps ties in reflection order. With no argument and only M(int)
			// present, M is still called, with 0 from Arg.
			var m = c.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
				.Where(x => x.Name == a[2] && x.GetParameters().Length <= 1)
				.OrderBy(x => x.GetParameters().Length == (arg == null ? 0 : 1) ? 0 : 1).FirstOrDefault();
			if (m == null) continue;
			var ps = m.GetParameters();
			try
			{
				// A parse error from Arg is not caught here; format and overflow errors reach
				// Execute and print the usage line.
				m.Invoke(c, ps.Length == 0 ? new object[0] : new[] { Arg(ps[0].ParameterType, arg) });
			}
			catch (TargetInvocationException e)
			{
				// An exception thrown inside the called method is logged and printed as its inner
				// type and message, and the frame below still runs.
				var msg = "Exception in " + c.GetType().Name + "." + m.Name + ": " + e.InnerException.GetType().Name + ": " + e.InnerException.Message;
				EngineHost.Log.Add(msg);
				o.WriteLine(msg);
			}
			EngineHost.Step(1);
			return;
		}
		o.WriteLine("no method " + a[2] + " on " + a[1]);
	}

	/// <summary>
	/// No argument gives the type's default (0, false, or null for reference types). GameObjects
	/// are found by name, enums are parsed by name, and strings pass unchanged. Anything else is
	/// converted with the invariant culture, so 2.5 becomes a float for a float parameter.
	/// </summary>
	static object Arg(Type t, string s)
	{
		if (s == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
		if (t == typeof(GameObject)) return EngineHost.Find(s);
		if (t.IsEnum) return Enum.Parse(t, s);
		return t == typeof(string) ? s : Convert.ChangeType(s, t, Inv);
	}

	// get OBJECT COMPONENT.MEMBER[.MEMBER...]: fields and properties, public or not; GameObject names the object itself.
	static void Get(string[] a, TextWriter o)
	{
		var go = EngineHost.Find(a[1]);
		if (go == null) { o.WriteLine("no object " + a[1]); return; }
		// The first segment must equal a component's exact type name, so a base-class name finds
		// nothing.
		var path = a[2].Split('.');
		object v = path[0] == "GameObject" ? go : go.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == path[0]);
		if (v == null) { o.WriteLine("no component " + path[0] + " on " + a[1]); return; }
		foreach (var name in path.Skip(1))
		{
			// A null part-way along the path ends with "no member" rather than an exception.
			if (v == null || !TryMember(v, name, out v)) { o.WriteLine("no member " + a[2]); return; }
		}
		o.WriteLine(Format(v));
	}

	/// <summary>
	/// DeclaredOnly plus the walk up BaseType also finds private fields and properties declared on
	/// base classes, which a single NonPublic lookup would miss. At each level a field wins over a
	/// property of the same name, and indexed properties are skipped.
	/// </summary>
	static bool TryMember(object target, string name, out object value)
	{
		const BindingFlags B = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		for (var t = target.GetType(); t != null; t = t.BaseType)
		{
			var f = t.GetField(name, B);
			if (f != null) { value = f.GetValue(target); return true; }
			var p = t.GetProperty(name, B);
			if (p != null && p.GetIndexParameters().Length == 0) { value = p.GetValue(target); return true; }
		}
		value = null;
		return false;
	}

	public static string Format(object v)
	{
		// Unity's null comparison makes a destroyed object print null; live ones print their name.
		if (v is UnityEngine.Object u) return u == null ? "null" : u.name;
		if (v == null) return "null";
		if (v is string s) return s;
		// Strings were handled above so they aren't split into characters; collections are joined
		// with commas, each element formatted alike, so a bool array prints as True,False,False.
		if (v is IEnumerable e) return string.Join(",", e.Cast<object>().Select(Format));
		return Convert.ToString(v, Inv);
	}

	static string Name(UnityEngine.Object o) => o == null ? "none" : o.name;

	/// <summary>
	/// The count, then the last item's projected value: three items ending in x give "3 (last x)",
	/// and an empty list gives just "0".
	/// </summary>
	static string Last<T>(List<T> list, Func<T, object> f) => list.Count + (list.Count > 0 ? " (last " + Format(f(list[list.Count - 1])) + ")" : "");

	/// <summary>
	/// Every descendant of t, each child before its own children; t itself is left out.
	/// </summary>
	static IEnumerable<Transform> Below(Transform t) => t.Cast<Transform>().SelectMany(c => new[] { c }.Concat(Below(c)));

	/// <summary>
	/// The menu, game manager, HUD and player lines appear only when those objects exist; the
	/// profile and service lines are always printed.
	/// </summary>
	static void Show(TextWriter o)
	{
		void P(string key, object value) => o.WriteLine(key + ": " + Format(value));
		P("scene", EngineHost.CurrentScene);
		P("frame", EngineHost.FrameCount);
		var menu = EngineHost.Find("MenuSystem");
		if (menu != null)
		{
			var ms = menu.GetComponent<MenuSystem>();
			P("menu state", ms.current == null ? "none" : ms.current.stateID.ToString());
		}
		if (GameManager.instance != null)
		{
			P("started", GameManager.instance.isGamestarted);
			P("paused", GameManager.instance.isGamepaused);
		}
		var hud = menu == null ? null : menu.GetComponent<InGameHud>();
		if (hud != null)
		{
			P("score label", hud.Score.text);
			P("coins label", hud.Coins.text);
		}
		var mp = MainPlayer.instance;
		if (mp != null)
		{
			P("speed", mp.playerCurrentSpeed);
			P("lane", mp.playerState);
			P("child x", ChildPlayer.instance.transform.localPosition.x);
			P("ship position", ChildPlayer.instance.transform.position);
			P("platform", Name(mp.currentPlatform));
		}
		var pp = Global.playerProfile;
		P("track set", pp.trackSet);
		P("profile coins", pp.totalCoins);
		P("levels", "shield " + pp.shieldCounter + ", magnet " + pp.magnetCounter + ", double " + pp.doubleCounter);
		P("boosters", "head start " + pp.headStartCounter + ", mega start " + pp.megaStartCounter + ", resurrection " + pp.isResurrectionActivated);
		P("ships", "selected " + pp.selectedShip + ", unlocked " + Format(pp.shipsUnlocked));
		P("settings", "sound " + pp.isSoundOn + ", sfx " + pp.isSfxOn + ", touch " + pp.isTouchOn);
		P("analytics queued", Global.flurryEventList.Count);
		P("analytics sent", Last(AnalyticsService.Events, e => e.Name));
		P("urls opened", Last(EngineHost.OpenedUrls, u => u));
		P("intents started", Last(AndroidDevice.StartedIntents, i => i.Action));
		P("alarms", AndroidDevice.Alarms.Count);
		P("shares", FB.SharedLinks.Count);
		P("ads shown", HZIncentivizedAd.ShownCount);
		P("quality level", QualitySettings.GetQualityLevel());
		P("labels", string.Join(" | ", EngineHost.Labels));
		if (menu != null)
		{
			// Direct children of the menu that are active themselves, whatever their parent's
			// state.
			P("panels", menu.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name));
			var share = EngineHost.Find("Share");
			// Takes all descendants of the menu and, when present, of the Share object, then keeps
			// only those active in the hierarchy whose names match PopUp.
			var all = Below(menu.transform).Concat(share == null ? new Transform[0] : Below(share.transform));
			P("pop-ups", all.Where(t => t.gameObject.activeInHierarchy && PopUp.IsMatch(t.name)).Select(t => t.name));
		}
		P("last log", EngineHost.Log.Count > 0 ? EngineHost.Log[EngineHost.Log.Count - 1] : "");
	}
}
