// A fresh app start in this process: the engine, the stand-ins and the game's statics as at a new process start.
using System;
using System.Reflection;
using System.Reflection.Emit;
using Facebook.Unity;
using UnityEngine;

public static class Launcher
{
	public static void Start(string reminder = null, bool offline = false, string dataPath = null, int seed = 1)
	{
		EngineHost.Reset();
		FB.Reset();
		HZIncentivizedAd.Reset();
		AppStore.Reset();
		AndroidDevice.OpenedFromReminder = reminder;
		// Online as the machine's network interfaces say, unless the start asks for offline.
		EngineHost.Network = offline ? false : (bool?)null;
		if (dataPath != null) EngineHost.DataPath = dataPath;
		EngineHost.SetSeed(seed);
		foreach (var t in typeof(Global).Assembly.GetTypes())
		{
			if (t.ContainsGenericParameters) continue;
			// Statics with default values have no initialiser, so they are cleared first.
			foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			}
			if (t.TypeInitializer == null) continue;
			// TypeInitializer.Invoke does nothing once a type is initialised, so the initialiser is called through IL.
			var dm = new DynamicMethod("cctor", null, Type.EmptyTypes, t.Module, true);
			var il = dm.GetILGenerator();
			il.Emit(OpCodes.Call, t.TypeInitializer);
			il.Emit(OpCodes.Ret);
			dm.Invoke(null, null);
		}
		Scenes.Register();
		EngineHost.LoadScene("splash");
	}
}
