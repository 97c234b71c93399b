/*
 * Holds event-stage constants and string properties read from the profile or the running
 * GameManager on each access.
 */
using UnityEngine;

[System.Serializable]
public class ProductDetail_2
{
	public static string START = "Start";
	public static string COMPLETE = "Complete";
	public static string FREE_COINS = "free coins";
	public static string EMPTY = string.Empty;
	public static string REVIVE = "revive";
	public static string SPACECRAFT_ID 
	{
		// Adds 1 before converting: selectedShip 0 is reported as "1".
		get{ return (Global.playerProfile.selectedShip + 1).ToString();}
	}
	
	public static string UPGRADABLE_ITEM_NAME
	{
		get{ return Global.playerProfile.upgradableItem;}
	}

	public static string SINGLEUSE_ITEM_NAME 
	{
		get{ return Global.playerProfile.singleUseItem;}
	}

	public static string COINS_COLLECTED 
	{
		// Coins and score come from GameManager, not the saved profile.
		get{ return GameManager.instance.coins.ToString();}
	}

	public static string PLAYER_SCORE 
	{
		get{ return GameManager.instance.score.ToString();}
	}
}
