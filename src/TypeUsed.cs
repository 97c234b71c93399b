/// <summary>
/// Types of Actions Used in the Key [x]: value pairs
/// </summary>

using UnityEngine;

/// <summary>
/// Labels join a category, an item and a stage with spaced hyphens, for example Direct Buy - No Ads
/// - Complete.
/// </summary>
[System.Serializable]
public class TypeUsed
{
	/// <summary>
	/// Purchase labels come in Start and Complete pairs: one for double coins, one for no ads, one
	/// for coin packs.
	/// </summary>
	public static string DIRECT_BUY_DoubleCoins_Start = "Direct Buy - Double coins - Start";
	public static string DIRECT_BUY_DoubleCoins_Complete = "Direct Buy - Double coins - Complete";
	public static string DIRECT_BUY_NoAds_Start = "Direct Buy - No Ads - Start";
	public static string DIRECT_BUY_NoAds_Complete = "Direct Buy - No Ads - Complete";
	public static string BUY_GC_Coins_Start = "Buy GC - Coins - Start";
	public static string BUY_GC_Coins_Complete = "Buy GC - Coins - Complete";
	/// <summary>
	/// This label's stage reads VidAd Start, not Init.
	/// </summary>
	public static string GET_GC_VidAd_Init = "Get GC - Coins - VidAd Start";
	public static string GET_GC_VidAd_Complete = "Get GC - Coins - VidAd Complete";
	public static string GET_GC_CoinsEarned_PlayingGame = "Get GC - Coins - Gameplay Over";
	public static string GET_GC_Coins_Notification_Nudge = "Get GC - Coins - Notification - Nudge";
	public static string SPEND_GC = "Spend GC - Coins";
	/// <summary>
	/// Session loading uses the Game Load category; the other play events share Gameplay, with
	/// tutorial and achievement ones adding a third part.
	/// </summary>
	public static string GAME_LOAD = "Game Load - Session Start";
	public static string GAMEPLAY_Start = "Gameplay - Gameplay Start";
	public static string GAMEPLAY_Over = "Gameplay - Gameplay Over";
	public static string GAMEPLAY_Restart = "Gameplay - Gameplay Restart";
	public static string GAMEPLAY_Quit = "Gameplay - Gameplay Quit";
	public static string GAMEPLAY_Camera_Switch = "Gameplay - Camera Switch";
	public static string GAMEPLAY_Control = "Gameplay - Game Control";
	public static string GAMEPLAY_Game_Paused = "Gameplay - Game Paused";
	public static string GAMEPLAY_Tutorial_Start = "Gameplay - Tutorial - Start";
	public static string GAMEPLAY_Tutorial_Complete = "Gameplay - Tutorial - Complete";
	public static string GAMEPLAY_Achievement_Complete = "Gameplay - Achievement - Complete";
	/// <summary>
	/// Share labels differ only by the screen they come from; the rate-us pair follows the same
	/// pattern.
	/// </summary>
	public static string INTENT_SHARE_MainScreen = "Intent Share - Shared - Main Screen";
	public static string INTENT_SHARE_ResultScreen = "Intent Share - Shared - Result Screen";
	public static string FB_SHARE = "FB Share";
	public static string RATE_US_ResultScreen = "Rate Us - Start - ResultScreen";
	public static string RATE_US_MainScreen = "Rate Us - Start - MainScreen";
	public static string NOTIFICATION_SESSION_START = "Notification - Session Start - Nudge";
	/// <summary>
	/// Holds an empty string, like the EMPTY field in each of the other label classes.
	/// </summary>
	public static string EMPTY = string.Empty;
}
