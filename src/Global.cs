using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// State shared by every scene: the player's profile, achievements and the queue of analytics records.
/// </summary>
public class Global
{
	public static PlayerProfile playerProfile = new PlayerProfile();
	public static Achievements achievements = new Achievements();
	public static List<string> flurryEventList = new List<string>();
	public static string notificationDay = string.Empty;
	public static bool isHeadStartAchieved;
	public static bool videoWatched;
	public static bool comingFromGameplay;
	public static bool cameFirstTimeAfterReviveState;
	public static int adsDisplayCounter;
}
