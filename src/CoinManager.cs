/*
 * Hands out inactive coins from a shared pool; the first instance to wake stays the static
 * instance.
 */
using UnityEngine;

public class CoinManager : MonoBehaviour {
    public GameObject[] coins;
    public static CoinManager instance;

	// Use this for initialization
	void Awake () {
	    if(instance==null)
        {
            instance = this;
        }
	}
	
    /// <summary>
    /// Takes inactive coins in pool order until number are found; slots beyond the inactive count
    /// stay null.
    /// </summary>
    public GameObject[] GetCoins(int number)
    {
        GameObject[] temp = new GameObject[number];
        int j = 0;
       for (int i = 0; i < coins.Length; i++) {
            if (!coins[i].activeSelf) { temp[j] = coins[i]; j++; }
            if (j >= number) { i = coins.Length; }
          
        }
        return temp;
    }
	
	
}
