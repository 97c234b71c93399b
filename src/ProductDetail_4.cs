/*
 * Exposes notification day, USD spent, best score and current score as strings; days and USD_SPENT
 * return stored strings, the scores go through ToString.
 */
using UnityEngine;

[System.Serializable]
public class ProductDetail_4
{
	public static string EMPTY = string.Empty;

	public static string days 
	{
		get{ return Global.notificationDay;}
	}
		
	public static string USD_SPENT
	{
		get{ return Global.playerProfile.usdSpent;}
	}

	public static string PLAYER_BEST_SCORE
	{
		get{ return Global.playerProfile.highScore.ToString();}
	}
	
	public static string PLAYER_SCORE 
	{
		get{ return GameManager.instance.score.ToString();}
	}
}
