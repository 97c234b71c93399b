/*
 * The constructor reads only the ship unlocks, coins, selected ship, high score and five one-time
 * flags, using the field initialisers as defaults, because those run before the constructor body;
 * this is why a new player starts with ship 0 unlocked and no levels. All booleans are stored as
 * the ints 1 and 0. Fields outside every Save group, such as per-run flags, timings and prices,
 * always start at their initialisers.
 */
using UnityEngine;

/// <summary>
/// The player's coins, upgrades, ships and settings, with the defaults a new player starts with. Each Save method writes
/// its group to PlayerPrefs; the profile groups are read back when the profile is made at start, the others by their Load method.
/// </summary>
public class PlayerProfile
{
	public int totalCoins;
	public int amountOfCoins;
	public int selectedShip;
	// Level counters are the index of the last owned level; -1 means none owned.
	public int shieldCounter = -1;
	public int magnetCounter = -1;
	public int doubleCounter = -1;
	public int headStartCounter;
	public int megaStartCounter;
	public int upgradeNumber;
	/// <summary>
	/// Prices start at their initialisers each run, because no Save method writes them.
	/// </summary>
	public int headStartPrice = 500;
	public int megaStartPrice = 1500;
	public int resurrectionPrice = 1000;
	public int highScore;
	public int achievementId;
	public int distance;

	// One price per ship and per upgrade level (UpgradeState holds five level objects for each power-up).
	public int[] shipUnlockPrices = { 0, 2500, 5000, 10000, 20000 };
	/// <summary>
	/// Must stay the same length as shipUnlockPrices; each entry is stored under shipUnlocked plus
	/// its index, from shipUnlocked0 to shipUnlocked4.
	/// </summary>
	public bool[] shipsUnlocked = { true, false, false, false, false };
	public int[] shieldLevelPrices = { 250, 500, 1000, 2000, 4000 };
	public int[] magnetLevelPrices = { 250, 500, 1000, 2000, 4000 };
	public int[] doubleLevelPrices = { 500, 1000, 2000, 4000, 8000 };

	public bool isSoundOn = true;
	public bool isSfxOn = true;
	public bool isTouchOn = true;
	public bool isTouchTutorialPlayed;
	public bool isAccelerometerTutorialPlayed;
	public bool isFbLoggedIn;
	public bool isHeadStartActivated;
	public bool isMegaStartActivated;
	public bool isResurrectionActivated;
	public bool isSingleUseEnabled;
	public bool isPlayerReset;
	public bool isPlayerResetForRevive;
	public bool isRetryPressed;
	public bool isDoubleCoinsPurchased;
	public bool isNoAdsPurchased;
	public bool isMagnetActive;
	public bool isReviveActive;
	public bool isHomePressed;
	public bool isInGame;

	public float singleUseTime;
	public float timeTakenGameQuit;
	public float timeTakenGameOver;
	public float timeTakenGameRestart;

	public string controlType = "Touch";
	public string upgradableItem = string.Empty;
	public string singleUseItem = string.Empty;
	public string screenName = string.Empty;
	public string coinType = string.Empty;
	public string cameraType = string.Empty;
	public string usdSpent = string.Empty;
	public string obstacleName = string.Empty;
	public string trackSet = string.Empty;

	public Vector3 playerStartingPosition;
	public Quaternion playerStartingRotation;

	public PlayerProfile()
	{
		totalCoins = PlayerPrefs.GetInt("totalCoins", totalCoins);
		selectedShip = PlayerPrefs.GetInt("selectedShip", selectedShip);
		highScore = PlayerPrefs.GetInt("highScore", highScore);
		for (int i = 0; i < shipsUnlocked.Length; i++)
		{
			// A key that was never saved keeps the default, so only ship 0 starts unlocked.
			shipsUnlocked[i] = GetFlag("shipUnlocked" + i, shipsUnlocked[i]);
		}
		isTouchTutorialPlayed = GetFlag("isTouchTutorialPlayed", isTouchTutorialPlayed);
		isAccelerometerTutorialPlayed = GetFlag("isAccelerometerTutorialPlayed", isAccelerometerTutorialPlayed);
		isFbLoggedIn = GetFlag("isFbLoggedIn", isFbLoggedIn);
		isDoubleCoinsPurchased = GetFlag("isDoubleCoinsPurchased", isDoubleCoinsPurchased);
		isNoAdsPurchased = GetFlag("isNoAdsPurchased", isNoAdsPurchased);
	}

	/// <summary>
	/// True for any reachability other than NotReachable; it checks only that a network is
	/// reported.
	/// </summary>
	public bool checkInternetConnection()
	{
		return Application.internetReachability != NetworkReachability.NotReachable;
	}

	/// <summary>
	/// Writes exactly the keys the constructor reads, so a saved profile is read back in full on
	/// the next start.
	/// </summary>
	public void SaveProfile()
	{
		PlayerPrefs.SetInt("totalCoins", totalCoins);
		PlayerPrefs.SetInt("selectedShip", selectedShip);
		PlayerPrefs.SetInt("highScore", highScore);
		for (int i = 0; i < shipsUnlocked.Length; i++)
		{
			SetFlag("shipUnlocked" + i, shipsUnlocked[i]);
		}
		SetFlag("isTouchTutorialPlayed", isTouchTutorialPlayed);
		SetFlag("isAccelerometerTutorialPlayed", isAccelerometerTutorialPlayed);
		SetFlag("isFbLoggedIn", isFbLoggedIn);
		SetFlag("isDoubleCoinsPurchased", isDoubleCoinsPurchased);
		SetFlag("isNoAdsPurchased", isNoAdsPurchased);
		PlayerPrefs.Save();
	}

	public void SaveSettings()
	{
		SetFlag("isSoundOn", isSoundOn);
		SetFlag("isSfxOn", isSfxOn);
		SetFlag("isTouchOn", isTouchOn);
		// The control type is stored as text, unlike the boolean settings.
		PlayerPrefs.SetString("controlType", controlType);
		PlayerPrefs.Save();
	}

	public void LoadSettings()
	{
		isSoundOn = GetFlag("isSoundOn", isSoundOn);
		isSfxOn = GetFlag("isSfxOn", isSfxOn);
		isTouchOn = GetFlag("isTouchOn", isTouchOn);
		controlType = PlayerPrefs.GetString("controlType", controlType);
	}

	public void SavePowerUpLevels()
	{
		// A counter of -1 is stored as -1, so loading keeps "none owned" intact.
		PlayerPrefs.SetInt("shieldCounter", shieldCounter);
		PlayerPrefs.SetInt("magnetCounter", magnetCounter);
		PlayerPrefs.SetInt("doubleCounter", doubleCounter);
		PlayerPrefs.Save();
	}

	public void LoadPowerUpLevels()
	{
		shieldCounter = PlayerPrefs.GetInt("shieldCounter", shieldCounter);
		magnetCounter = PlayerPrefs.GetInt("magnetCounter", magnetCounter);
		doubleCounter = PlayerPrefs.GetInt("doubleCounter", doubleCounter);
	}

	/// <summary>
	/// Writes the booster counts and resurrection flag, which LoadExtraPowers reads back.
	/// </summary>
	public void SaveExtraPowers()
	{
		PlayerPrefs.SetInt("headStartCounter", headStartCounter);
		PlayerPrefs.SetInt("megaStartCounter", megaStartCounter);
		SetFlag("isResurrectionActivated", isResurrectionActivated);
		PlayerPrefs.Save();
	}

	public void LoadExtraPowers()
	{
		headStartCounter = PlayerPrefs.GetInt("headStartCounter", headStartCounter);
		megaStartCounter = PlayerPrefs.GetInt("megaStartCounter", megaStartCounter);
		isResurrectionActivated = GetFlag("isResurrectionActivated", isResurrectionActivated);
	}

	static void SetFlag(string key, bool value)
	{
		// Stores true as 1 and false as 0.
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}

	static bool GetFlag(string key, bool defaultValue)
	{
		// Only a stored 1 reads as true, so a stored 2 would read as false; a missing key gives
		// the default.
		return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
	}
}
