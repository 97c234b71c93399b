/*
 * Exposes the profile's usdSpent and obstacleName strings, returned unchanged on each access.
 */
using UnityEngine;

[System.Serializable]
public class ProductDetail_5
{
	public static string EMPTY = string.Empty;
		
	public static string USD_SPENT
	{
		get{ return Global.playerProfile.usdSpent;}
	}
	
	public static string OBSTACLE_ID 
	{
		get{ return Global.playerProfile.obstacleName;}
	}
}
