// Stand-in for Unity's Android bridge (no phone here): the Java classes the scripts call, kept in memory.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaException : Exception
	{
		public AndroidJavaException(string message) : base(message) { }
	}

	public static class AndroidDevice
	{
		// The ids of the alarms scheduled.
		public static readonly List<int> Alarms = new List<int>();
		public static string OpenedFromReminder;
		public static readonly List<AndroidJavaObject> StartedIntents = new List<AndroidJavaObject>();
	}

	public class AndroidJavaObject
	{
		const string Receiver = "com.nordenex.notificationmanager.AlarmReceiver", Intent = "android.content.Intent",
			Uri = "android.net.Uri", Player = "com.unity3d.player.UnityPlayer", Activity = "com.unity3d.player.UnityPlayerActivity";
		static readonly AndroidJavaObject activity = new AndroidJavaObject(Activity, (string)null);

		public string ClassName { get; }
		public string Action { get; private set; }
		public string Type { get; private set; }
		public Dictionary<string, object> Extras { get; }
		readonly string text;

		public AndroidJavaObject(string className, params object[] args)
		{
			// Only these four class names can be built here (the activity comes only through
			// currentActivity); any other throws ClassNotFoundException, where on a device any
			// class on the Java classpath can be created.
			if (className != Receiver && className != Intent && className != Uri && className != Player)
				throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
			ClassName = className;
			if (className == Intent) Extras = new Dictionary<string, object>();
		}
		AndroidJavaObject(string className, string text) { ClassName = className; this.text = text; }

		public override string ToString() => text ?? ClassName;

		public void Call(string methodName, params object[] args) => CallObject(methodName, args);
		public T Call<T>(string methodName, params object[] args) => (T)(CallObject(methodName, args) ?? default(T));
		public void CallStatic(string methodName, params object[] args) => CallStaticObject(methodName, args);
		public T CallStatic<T>(string methodName, params object[] args) => (T)(CallStaticObject(methodName, args) ?? default(T));
		public T GetStatic<T>(string fieldName) => (T)GetStaticObject(fieldName);

		AndroidJavaException NoSuch(string what, string name) => new AndroidJavaException("java.lang.NoSuch" + what + "Error: " + ClassName + "." + name);

		object CallObject(string m, object[] a)
		{
			if (ClassName == Intent)
			{
				if (m == "setAction") { Action = (string)a[0]; return this; }
				if (m == "setType") { Type = (string)a[0]; return this; }
				if (m == "putExtra") { Extras[(string)a[0]] = a[1]; return this; }
			}
			// startActivity only records the intent in AndroidDevice.StartedIntents, where on
			// Android it launches the activity the intent resolves to.
			if (ClassName == Activity && m == "startActivity") { AndroidDevice.StartedIntents.Add((AndroidJavaObject)a[0]); return null; }
			throw NoSuch("Method", m);
		}

		object CallStaticObject(string m, object[] a)
		{
			if (ClassName == Receiver)
			{
				if (m == "startAlarm") { AndroidDevice.Alarms.Add(Convert.ToInt32(a[4])); return null; }
				if (m == "cancelNotification") { AndroidDevice.Alarms.Clear(); return null; }
				if (m == "getNotificationMessage")
				{
					// The reminder that opened the app is answered once per start.
					string opened = AndroidDevice.OpenedFromReminder ?? "Nothing";
					AndroidDevice.OpenedFromReminder = null;
					return opened;
				}
			}
			if (ClassName == Uri && m == "parse") return new AndroidJavaObject(Uri, (string)a[0]);
			throw NoSuch("Method", m);
		}

		object GetStaticObject(string f)
		{
			if (ClassName == Intent)
				switch (f)
				{
					case "ACTION_SEND": return "android.intent.action.SEND";
					case "EXTRA_STREAM": return "android.intent.extra.STREAM";
					case "EXTRA_TEXT": return "android.intent.extra.TEXT";
					case "EXTRA_SUBJECT": return "android.intent.extra.SUBJECT";
				}
			if (ClassName == Player && f == "currentActivity") return activity;
			throw NoSuch("Field", f);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
