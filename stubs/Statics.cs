// Stand-in for the Unity engine (not available here): Time, Random, Input, Application, Debug, PlayerPrefs, Resources, GUI and friends.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		public static float time => (float)EngineHost.time;
		public static float deltaTime => EngineHost.FrameStep * EngineHost.timeScale;
		public static float timeSinceLevelLoad => (float)EngineHost.levelTime;
		public static float timeScale { get => EngineHost.timeScale; set => EngineHost.timeScale = Math.Max(0, value); }
	}

	public static class Random
	{
		public static int Range(int min, int max) => max <= min ? min : EngineHost.rng.Next(min, max);
		public static float value => (float)EngineHost.rng.NextDouble();
	}

	public enum KeyCode { Escape = 27 }

	public static class Input
	{
		public static Vector3 mousePosition => EngineHost.mousePos;
		/// <summary>
		/// Only the left button (0) is ever reported; Unity also reports the right and middle
		/// buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => button == 0 && EngineHost.mouseDown;
		public static bool GetMouseButtonUp(int button) => button == 0 && EngineHost.mouseUp;
		public static bool GetKeyDown(KeyCode key) => EngineHost.keys.Contains(key);
	}

	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		/// <summary>
		/// Always false here, while Unity gives true when running in the editor.
		/// </summary>
		public static bool isEditor => false;
		public static string persistentDataPath => EngineHost.DataPath;
		/// <summary>
		/// Records and prints the URL instead of opening it as Unity does.
		/// </summary>
		public static void OpenURL(string url) { EngineHost.OpenedUrls.Add(url); Console.WriteLine("[url] " + url); }
		public static void LoadLevel(string name) => EngineHost.pendingLevel = name;
		public static void Quit() => EngineHost.QuitRequested = true;
		public static NetworkReachability internetReachability =>
			EngineHost.Network ?? MachineOnline() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
		static bool MachineOnline()
		{
			try { return NetworkInterface.GetAllNetworkInterfaces().Any(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback); }
			catch (Exception) { return false; }
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Write(message);
		/// <summary>
		/// Logged the same as Log here, with no error marking as in Unity.
		/// </summary>
		public static void LogError(object message) => Write(message);
		/// <summary>
		/// Draws nothing, while Unity draws the ray in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		static void Write(object message)
		{
			EngineHost.Log.Add(message?.ToString() ?? "Null");
		}
	}

	public static class SystemInfo
	{
		public static int systemMemorySize => EngineHost.MemoryMB ?? (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024));
	}

	public static class QualitySettings
	{
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) => EngineHost.quality = index;
		public static int GetQualityLevel() => EngineHost.quality;
	}

	// Kept in DataPath/PlayerPrefs.txt, one "key<TAB>type<TAB>value" a line, written by Save as in Unity.
	public static class PlayerPrefs
	{
		static Dictionary<string, (string type, string value)> data;
		static Dictionary<string, (string type, string value)> D { get { if (data == null) Load(); return data; } }
		static string FilePath => Path.Combine(EngineHost.DataPath, "PlayerPrefs.txt");

		internal static void Load()
		{
			var d = new Dictionary<string, (string, string)>();
			string f = FilePath;
			if (File.Exists(f))
				foreach (var line in File.ReadAllLines(f))
				{
					var p = line.Split('\t');
					if (p.Length == 3) d[Unescape(p[0])] = (p[1], Unescape(p[2]));
				}
			data = d;
		}
		static void Set(string key, string type, string value) => D[key] = (type, value);
		static string Get(string key, string type) => D.TryGetValue(key, out var v) && v.type == type ? v.value : null;

		public static void SetInt(string key, int value) => Set(key, "int", value.ToString(CultureInfo.InvariantCulture));
		public static int GetInt(string key, int defaultValue = 0) => Get(key, "int") is string s ? int.Parse(s, CultureInfo.InvariantCulture) : defaultValue;
		public static void SetString(string key, string value) => Set(key, "string", value ?? "");
		public static string GetString(string key, string defaultValue = "") => Get(key, "string") ?? defaultValue;
		public static void Save()
		{
			Directory.CreateDirectory(EngineHost.DataPath);
			File.WriteAllLines(FilePath, D.Select(kv => Escape(kv.Key) + "\t" + kv.Value.type + "\t" + Escape(kv.Value.value)));
		}
		static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		static string Unescape(string s)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length) { c = s[++i]; c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c; }
				sb.Append(c);
			}
			return sb.ToString();
		}
	}

	public static class Resources
	{
		// path + ".png" under EngineHost.ResourcesPath gives a Texture2D; anything else null.
		public static Object Load(string path)
		{
			string f = Path.Combine(EngineHost.ResourcesPath, path + ".png");
			if (!File.Exists(f)) return null;
			byte[] b = File.ReadAllBytes(f);
			int BigEndian(int i) => b.Length >= i + 4 ? b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3] : 0;
			return new Texture2D(BigEndian(16), BigEndian(20)) { png = b, name = Path.GetFileName(path) };
		}
	}

	public static class WWW
	{
		public static string EscapeURL(string s) => System.Net.WebUtility.UrlEncode(s);
	}

	public class GUIStyleState { public Color textColor; }

	[Serializable]
	public class GUIStyle { public GUIStyleState normal = new GUIStyleState(); }

	public static class GUI
	{
		/// <summary>
		/// Only records the text; the style and position are ignored, and nothing is drawn as Unity
		/// would.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style) => EngineHost.Labels.Add(text);
	}
}
