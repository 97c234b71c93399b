/*
 * Holds event-name constants and string properties that read the player profile on each access, so
 * values reflect its state at that moment.
 */
using UnityEngine;

[System.Serializable]
public class ProductDetail_1
{	
	public static string BUY_DOUBLE_COINS = "buy_double_coins";
	public static string NOTIFICATION = "notification";
	public static string GAME_LAUNCH = "game_launch";
	public static string VID_ADS = "vid_ads";
	public static string GAMEPLAY_OVER = "gameplay_over";
	public static string SPEND_COINS = "spend_coins";
	public static string TUTORIAL_START = "tutorial_start";
	public static string TUTORIAL_COMPLETE = "tutorial_complete";
	public static string EMPTY = string.Empty;

	/// <summary>
	/// coinType, cameraType, controlType and screenName are returned as stored; numeric fields go
	/// through ToString.
	/// </summary>
	public static string COIN_PACK
	{
		get{ return Global.playerProfile.coinType;}
	}
	
	public static string TIME_TAKEN_GAME_OVER 
	{
		get{ return Global.playerProfile.timeTakenGameOver.ToString();}
	}

	public static string TIME_TAKEN_GAME_RESTART 
	{
		get{ return Global.playerProfile.timeTakenGameRestart.ToString();}
	}
	
	public static string TIME_TAKEN_GAME_QUIT 
	{
		get{ return Global.playerProfile.timeTakenGameQuit.ToString();}
	}
	
	public static string CAMERA_TYPE 
	{
		get{ return Global.playerProfile.cameraType;}
	}

	public static string CONTROL_TYPE 
	{
		get{ return Global.playerProfile.controlType;}
	}
	
	public static string SCREEN_TYPE 
	{
		get{ return Global.playerProfile.screenName;}
	}
	
	public static string ACHIEVEMENT_ID 
	{
		get{ return Global.playerProfile.achievementId.ToString();}
	}
}
