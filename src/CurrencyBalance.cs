/*
 * Exposes the profile's total coin count as a string, read anew on each access.
 */
using UnityEngine;

[System.Serializable]
public class CurrencyBalance
{
	public static string EMPTY = string.Empty;
		
	public static string BALANCE_COINS 
	{
		get{ return Global.playerProfile.totalCoins.ToString();}
	}
}
