// Stand-in for the Unity engine (not available here): the player loop, scenes, life cycle and the host's controls (EngineHost).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		/// <summary>
		/// Every frame advances time by this fixed step times timeScale, whatever the real time,
		/// where Unity's frame time follows the wall clock.
		/// </summary>
		public const float FrameStep = 1f / 30f;
		public const float ScreenWidth = 1280, ScreenHeight = 720, PixelToUnits = 0.01f;
		const double Eps = 1e-5;
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		public static int FrameCount { get; private set; }
		public static string CurrentScene { get; private set; }
		public static bool QuitRequested { get; internal set; }
		public static bool? Network;
		public static int? MemoryMB;
		public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static readonly List<string> OpenedUrls = new List<string>(), Log = new List<string>(), Labels = new List<string>();
		static string dataPath;
		public static string DataPath
		{
			get { if (dataPath == null) DataPath = Path.Combine(Path.GetTempPath(), "game-data"); return dataPath; }
			set { Directory.CreateDirectory(value); dataPath = value; PlayerPrefs.Load(); }
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static bool building;
		internal static double time, levelTime;
		internal static float timeScale = 1;
		internal static int quality;
		internal static System.Random rng = new System.Random();
		internal static string pendingLevel;
		internal static Vector3 mousePos;
		internal static bool mouseDown, mouseUp;
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static bool nextDown, nextUp;
		static Vector3? nextPos;
		static HashSet<KeyCode> nextKeys = new HashSet<KeyCode>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

		class Routine { public MonoBehaviour owner; public IEnumerator it; public string name; public int frame; public double until; public bool done; }
		class Timer { public MonoBehaviour owner; public string name; public double due; }
		class Doom { public Object obj; public double due; }
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Timer> timers = new List<Timer>();
		static readonly List<Doom> doomed = new List<Doom>();
		static HashSet<(int, int)> touching = new HashSet<(int, int)>();

		// ---- the host's controls ----
		public static void RegisterScene(string name, Action build) => scenes[name] = build;

		public static void LoadScene(string name)
		{
			if (!scenes.TryGetValue(name, out var build)) throw new ArgumentException("No scene registered as '" + name + "'");
			// The old scene's objects are only flagged destroyed, with no OnDisable or OnDestroy,
			// where Unity sends both when a scene is unloaded.
			ClearScene();
			levelTime = 0;
			CurrentScene = name;
			building = true;
			try { build(); } finally { building = false; }
			foreach (var g in objects.ToArray()) Awaken(g);
		}

		public static void Step(int frames = 1) { for (int i = 0; i < frames; i++) Frame(); }

		public static GameObject Find(string name) => objects.FirstOrDefault(g => !g.destroyed && InScene(g) && g.name == name);
		public static List<GameObject> FindAll(string name) => objects.Where(g => !g.destroyed && InScene(g) && g.name == name).ToList();
		public static GameObject Prefab(string name) => new GameObject(name, false) { prefab = true };

		public static void MouseDown(float x, float y) { nextDown = true; nextPos = new Vector3(x, y, 0); }
		public static void MouseUp(float x, float y) { nextUp = true; nextPos = new Vector3(x, y, 0); }
		public static void KeyDown(KeyCode key) => nextKeys.Add(key);
		public static void SendApplicationPause(bool paused) => Broadcast("OnApplicationPause", paused);
		public static void SendApplicationFocus(bool focused) => Broadcast("OnApplicationFocus", focused);
		public static void SetSeed(int seed) => rng = new System.Random(seed);

		public static void Reset()
		{
			ClearScene();
			CurrentScene = null;
			time = levelTime = 0; FrameCount = 0; timeScale = 1; quality = 0;
			mouseDown = mouseUp = nextDown = nextUp = false; nextPos = null; mousePos = Vector3.zero;
			keys.Clear(); nextKeys.Clear();
			OpenedUrls.Clear(); Log.Clear(); Labels.Clear(); QuitRequested = false;
			Social.ResetLocal();
			AndroidDevice.StartedIntents.Clear(); AndroidDevice.OpenedFromReminder = null;
			PlayerPrefs.Load();
		}

		// ---- the frame ----
		static void Frame()
		{
			float dt = FrameStep * timeScale;
			time += dt; levelTime += dt; FrameCount++;
			mouseDown = nextDown; mouseUp = nextUp;
			if (nextPos.HasValue) mousePos = nextPos.Value;
			keys = nextKeys; nextKeys = new HashSet<KeyCode>();
			nextDown = nextUp = false; nextPos = null;

			// No FixedUpdate pass or physics step runs, unlike Unity's player loop.
			Pass(b => b.on && b.awoken && !b.started, b => { b.started = true; Call(b, "Start"); });
			Pass(b => b.on && b.started, b => Call(b, "Update"));
			RunRoutines();
			RunTimers();
			Pass(b => b.on && b.started, b => Call(b, "LateUpdate"));
			// Only OnTriggerEnter is sent, never OnTriggerStay or OnTriggerExit, and no Rigidbody
			// is needed on either collider, while Unity sends trigger messages only when one of
			// the pair has a Rigidbody.
			Triggers();
			Labels.Clear();
			// OnGUI runs once per frame here; Unity calls it several times a frame, once for each
			// GUI event such as layout and repaint.
			Pass(b => b.on && b.started, b => Call(b, "OnGUI"));
			EndOfFrame();
		}

		static void Pass(Func<Behaviour, bool> when, Action<Behaviour> act)
		{
			foreach (var g in objects.ToArray())
				if (Live(g))
					foreach (var c in g.comps.ToArray())
						if (c is Behaviour b && !b.destroyed && Live(g) && when(b)) act(b);
		}

		static void Broadcast(string method, bool value)
		{
			foreach (var g in objects.ToArray())
				if (Live(g))
					foreach (var c in g.comps.ToArray())
						if (c is Behaviour b && b.awoken && !b.destroyed && Live(g)) Call(b, method, value);
		}

		static void EndOfFrame()
		{
			foreach (var d in doomed.ToArray())
				if (time + Eps >= d.due) { doomed.Remove(d); DestroyNow(d.obj); }
			objects.RemoveAll(g => g.destroyed);
			if (pendingLevel != null)
			{
				string n = pendingLevel;
				pendingLevel = null;
				if (scenes.ContainsKey(n)) LoadScene(n); else Debug.LogError("Level '" + n + "' couldn't be loaded: no scene registered by that name");
			}
		}

		// ---- objects and life cycle ----
		internal static bool InScene(GameObject g) => !g.destroyed && !g.transform.root.go.prefab;
		internal static bool Live(GameObject g) => !building && !g.destroyed && g.activeInHierarchy && InScene(g);

		static void ClearScene()
		{
			foreach (var g in objects) if (InScene(g)) Kill(g);
			objects.Clear(); routines.Clear(); timers.Clear(); doomed.Clear(); touching.Clear();
			pendingLevel = null;
		}

		static void Kill(GameObject g)
		{
			g.destroyed = true;
			foreach (var c in g.comps) c.destroyed = true;
			foreach (var t in g.transform.children) Kill(t.go);
		}

		static void Awaken(GameObject g)
		{
			foreach (var c in g.comps.ToArray())
				if (c is Behaviour b && !b.awoken && !b.destroyed && Live(g)) Awaken(b);
		}

		internal static void Awaken(Behaviour b)
		{
			b.awoken = true;
			Call(b, "Awake");
			if (b.on && !b.destroyed && Live(b.go)) SendEnable(b);
		}

		// OnDisable only follows an OnEnable, as in Unity.
		internal static void SendEnable(Behaviour b) { if (!b.enableSent) { b.enableSent = true; Call(b, "OnEnable"); } }
		internal static void SendDisable(Behaviour b) { if (b.enableSent) { b.enableSent = false; Call(b, "OnDisable"); } }

		internal static void ActiveChanged(GameObject g, bool nowActive)
		{
			if (building || !InScene(g)) return;
			Walk(g, nowActive);
			if (!nowActive) foreach (var r in routines) if (!r.owner.go.activeInHierarchy) r.done = true;
		}

		// Activation: never-awoken behaviours get Awake (+ OnEnable), the others OnEnable; deactivation: OnDisable.
		static void Walk(GameObject g, bool on)
		{
			foreach (var c in g.comps.ToArray())
			{
				if (g.destroyed || (on && !g.activeInHierarchy)) return;
				if (!(c is Behaviour b) || b.destroyed) continue;
				if (on) { if (!b.awoken) Awaken(b); else if (b.on) SendEnable(b); }
				else SendDisable(b);
			}
			foreach (var t in g.transform.children.ToArray()) if (t.go.self) Walk(t.go, on);
		}

		// Unity's serializer never leaves a public field of a [Serializable] class null (e.g. a GUIStyle).
		internal static void SerializedDefaults(Component c)
		{
			for (var t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
					if (f.GetValue(c) == null && f.FieldType.IsClass && !typeof(Object).IsAssignableFrom(f.FieldType) && !typeof(IEnumerable).IsAssignableFrom(f.FieldType)
						&& f.FieldType.IsDefined(typeof(SerializableAttribute), false) && f.FieldType.GetConstructor(Type.EmptyTypes) != null)
						f.SetValue(c, Activator.CreateInstance(f.FieldType));
		}

		internal static void QueueDestroy(Object obj, float t)
		{
			if (!(obj is null)) doomed.Add(new Doom { obj = obj, due = time + t });
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject g)
			{
				// Destroying a GameObject sends OnDisable down its tree but never OnDestroy, which
				// Unity also sends to every behaviour it destroys.
				Walk(g, false);
				if (g.destroyed) return;
				g.transform.parentT?.children.Remove(g.transform);
				g.transform.parentT = null;
				Kill(g);
			}
			else if (o is Transform) Debug.LogError("Destroying the Transform component is not permitted.");
			else if (o is Component c)
			{
				// A destroyed component likewise gets OnDisable only, with no OnDestroy.
				if (c is Behaviour b) SendDisable(b);
				c.go.comps.Remove(c);
				c.destroyed = true;
			}
			else o.destroyed = true;
		}

		// ---- Instantiate: deep clone with references into the clone remapped ----
		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
		static FieldInfo[] Fields(Type type)
		{
			if (fieldCache.TryGetValue(type, out var fs)) return fs;
			var list = new List<FieldInfo>();
			for (var t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
				list.AddRange(t.GetFields(Members));
			return fieldCache[type] = list.ToArray();
		}

		internal static Object Clone(Object original, Vector3? position, Quaternion rotation)
		{
			if (original is null || original.destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.go;
			if (src is null) { var copy = original.Copy(); copy.name = original.name + "(Clone)"; return copy; }
			var map = new Dictionary<Object, Object>();
			var made = new List<GameObject>();
			GameObject CloneTree(GameObject s, Transform parent)
			{
				var n = new GameObject(s.name, true) { self = s.self };
				made.Add(n);
				map[s] = n;
				if (s.transform is RectTransform srt) n.ReplaceTransform(new RectTransform { anchoredPosition3D = srt.anchoredPosition3D });
				var t = n.transform;
				t.lp = s.transform.lp; t.lr = s.transform.lr; t.ls = s.transform.ls;
				map[s.transform] = t;
				if (!(parent is null)) { t.parentT = parent; parent.children.Add(t); }
				foreach (var c in s.comps)
				{
					if (c is Transform) continue;
					var k = (Component)Activator.CreateInstance(c.GetType(), true);
					k.go = n;
					n.comps.Add(k);
					map[c] = k;
				}
				foreach (var child in s.transform.children) CloneTree(child.go, t);
				return n;
			}
			var root = CloneTree(src, null);
			root.name = src.name + "(Clone)";
			root.transform.lp = position ?? src.transform.position;
			root.transform.lr = position.HasValue ? rotation.Norm() : src.transform.rotation;
			foreach (var pair in map.ToArray())
			{
				if (!(pair.Key is Component sc) || sc is Transform) continue;
				// Every instance field is copied with references remapped, private and
				// [NonSerialized] ones included, whereas Unity's Instantiate copies only
				// serialized fields and leaves the rest at their initial values.
				foreach (var f in Fields(sc.GetType())) f.SetValue(pair.Value, Remap(f.GetValue(sc), map, 0));
				if (sc is Behaviour sb) ((Behaviour)pair.Value).on = sb.on;
			}
			if (!building) foreach (var g in made) Awaken(g);
			return original is Component oc ? map[oc] : root;
		}

		static object Remap(object v, Dictionary<Object, Object> map, int depth)
		{
			switch (v)
			{
				case null: case string _: case Delegate _: return v;
				case Object o: return map.TryGetValue(o, out var n) ? n : o;
				case Array a when a.Rank == 1:
					var ca = (Array)a.Clone();
					if (!a.GetType().GetElementType().IsValueType)
						for (int i = 0; i < ca.Length; i++) ca.SetValue(Remap(a.GetValue(i), map, depth + 1), i);
					return ca;
				case IList l when v.GetType().GetConstructor(Type.EmptyTypes) != null:
					var nl = (IList)Activator.CreateInstance(v.GetType());
					foreach (var x in l) nl.Add(Remap(x, map, depth + 1));
					return nl;
				case IDictionary d when v.GetType().GetConstructor(Type.EmptyTypes) != null:
					var nd = (IDictionary)Activator.CreateInstance(v.GetType());
					foreach (DictionaryEntry e in d) nd[e.Key] = Remap(e.Value, map, depth + 1);
					return nd;
			}
			var type = v.GetType();
			if (depth < 8 && type.IsClass && type.Assembly != typeof(object).Assembly && type.IsDefined(typeof(SerializableAttribute), false)
				&& type.GetConstructor(Type.EmptyTypes) != null)
			{
				var n = Activator.CreateInstance(type);
				foreach (var f in Fields(type)) f.SetValue(n, Remap(f.GetValue(v), map, depth + 1));
				return n;
			}
			return v;
		}

		// ---- callbacks by non-public reflection ----
		static readonly Dictionary<(Type, string, int), MethodInfo> hooks = new Dictionary<(Type, string, int), MethodInfo>();
		internal static MethodInfo Hook(Type type, string name, int argc)
		{
			if (hooks.TryGetValue((type, name, argc), out var m)) return m;
			for (var t = type; m == null && t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
				m = t.GetMethods(Members).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argc && !x.IsGenericMethodDefinition);
			return hooks[(type, name, argc)] = m;
		}

		internal static bool Call(Component c, string method, params object[] args)
		{
			var m = Hook(c.GetType(), method, args.Length);
			if (m == null) return false;
			try { m.Invoke(c, args); }
			catch (TargetInvocationException e) { Report(c, method, e.InnerException); }
			return true;
		}

		static void Report(Component c, string method, Exception e)
		{
			string line = "Exception in " + c.GetType().Name + "." + method + ": " + e.GetType().Name + ": " + e.Message;
			Log.Add(line);
			Console.Error.WriteLine(line + Environment.NewLine + e.StackTrace);
		}

		// ---- coroutines and Invoke ----
		internal static Coroutine StartRoutine(MonoBehaviour mb, string name, IEnumerator it)
		{
			if (name != null)
			{
				var m = Hook(mb.GetType(), name, 0);
				if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) { Debug.LogError("Coroutine '" + name + "' couldn't be started on " + mb.GetType().Name); return null; }
				try { it = (IEnumerator)m.Invoke(mb, null); }
				catch (TargetInvocationException e) { Report(mb, name, e.InnerException); return null; }
			}
			if (it == null || mb.destroyed || !mb.go.activeInHierarchy || !InScene(mb.go))
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
				return null;
			}
			var r = new Routine { owner = mb, it = it, name = name ?? it.GetType().Name };
			routines.Add(r);
			Advance(r);
			return new Coroutine();
		}

		static void Advance(Routine r)
		{
			try { if (!r.it.MoveNext()) { r.done = true; return; } }
			catch (Exception e) { r.done = true; Report(r.owner, r.name, e); return; }
			r.frame = FrameCount;
			// Only WaitForSeconds delays by time; any other yielded value, a nested IEnumerator or
			// Coroutine included, resumes on the next frame, whereas Unity waits for a yielded
			// coroutine to finish.
			r.until = r.it.Current is WaitForSeconds w ? time + w.seconds : 0;
		}

		static void RunRoutines()
		{
			foreach (var r in routines.ToArray())
			{
				if (r.done) continue;
				if (r.owner.destroyed || r.owner.go.destroyed || !r.owner.go.activeInHierarchy) r.done = true;
				else if (FrameCount > r.frame && time + Eps >= r.until) Advance(r);
			}
			routines.RemoveAll(r => r.done);
		}

		internal static void StopRoutines(MonoBehaviour mb, string name)
		{
			foreach (var r in routines) if (r.owner == mb && (name == null || r.name == name)) r.done = true;
		}

		internal static void AddTimer(MonoBehaviour mb, string name, float delay) => timers.Add(new Timer { owner = mb, name = name, due = time + delay });

		static void RunTimers()
		{
			foreach (var t in timers.ToArray())
			{
				if (time + Eps < t.due || !timers.Remove(t)) continue;
				if (!t.owner.destroyed && Live(t.owner.go) && !Call(t.owner, t.name))
					Debug.LogError("Trying to Invoke method: " + t.owner.GetType().Name + "." + t.name + " couldn't be called.");
			}
		}

		// ---- triggers: boxes that start to overlap ----
		static void Triggers()
		{
			var cols = new List<Collider>();
			foreach (var g in objects) if (Live(g)) foreach (var c in g.comps) if (c is Collider col && col.enabled) cols.Add(col);
			var listens = cols.Select(c => c.go.comps.Any(k => Hook(k.GetType(), "OnTriggerEnter", 1) != null)).ToArray();
			var boxes = cols.Select(c => c.Box()).ToArray();
			var now = new HashSet<(int, int)>();
			var enter = new List<(Collider, Collider)>();
			for (int i = 0; i < cols.Count; i++)
			{
				if (!listens[i]) continue;
				for (int j = 0; j < cols.Count; j++)
				{
					Collider a = cols[i], b = cols[j];
					if (i == j || (listens[j] && j < i) || a.go == b.go || !(a.isTrigger || b.isTrigger) || !Overlap(boxes[i], boxes[j])) continue;
					var key = a.id < b.id ? (a.id, b.id) : (b.id, a.id);
					now.Add(key);
					if (!touching.Contains(key)) enter.Add((a, b));
				}
			}
			touching = now;
			foreach (var (a, b) in enter) { SendTrigger(a.go, b); SendTrigger(b.go, a); }
		}

		static bool Overlap((Vector3 c, Vector3 h) a, (Vector3 c, Vector3 h) b) =>
			Math.Abs(a.c.x - b.c.x) < a.h.x + b.h.x && Math.Abs(a.c.y - b.c.y) < a.h.y + b.h.y && Math.Abs(a.c.z - b.c.z) < a.h.z + b.h.z;

		static void SendTrigger(GameObject g, Collider other)
		{
			foreach (var c in g.comps.ToArray())
				if (!g.destroyed && g.activeInHierarchy && !c.destroyed) Call(c, "OnTriggerEnter", other);
		}
	}
}
