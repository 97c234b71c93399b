/*
 * Holds notification constants plus ship id and upgrade number strings; SPACECRAFT_ID also adds 1,
 * so ship 0 reads "1".
 */
using UnityEngine;

[System.Serializable]
public class ProductDetail_3
{	
	public static string LOST_PLAYER_NOTIFICATION = "lost player notification";
	public static string MEDIUM_SHARED = string.Empty;
	public static string EMPTY = string.Empty;
	public static string SPACECRAFT_ID 
	{
		get{ return (Global.playerProfile.selectedShip + 1).ToString();}
	}

	public static string UPGRADE_NUMBER 
	{
		get{ return Global.playerProfile.upgradeNumber.ToString();}
	}
}
