// Stand-in for the rewarded-video ad SDK (no ad network here): fetch loads an ad for the zone when the device is online,
// isAvailable says whether one is loaded, show plays it and uses it up.
using System.Collections.Generic;
using UnityEngine;

public static class HZIncentivizedAd
{
	static readonly HashSet<string> loaded = new HashSet<string>();
	public static int ShownCount;

	public static bool isAvailable(string zone)
	{
		return loaded.Contains(zone);
	}

	public static void fetch(string zone)
	{
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			loaded.Add(zone);
		}
	}

	public static void show(string zone)
	{
		if (loaded.Remove(zone))
		{
			ShownCount++;
		}
	}

	public static void Reset()
	{
		loaded.Clear();
		ShownCount = 0;
	}
}
