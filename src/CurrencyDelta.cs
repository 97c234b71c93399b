/*
 * Exposes the profile's amountOfCoins as a string, read anew on each access.
 */
using UnityEngine;

[System.Serializable]
public class CurrencyDelta
{	
	public static string EMPTY = string.Empty;

	public static string AMOUNT_OF_COINS
	{
		get{ return Global.playerProfile.amountOfCoins.ToString();}
	}
}
