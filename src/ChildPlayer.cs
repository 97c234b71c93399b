using UnityEngine;
using System.Collections;

/// <summary>
/// The ship under MainPlayer: lane values read by TargetPlayer and Test, the jump, the chosen ship model and its effects.
/// Its parent is the pivot the jump lifts; PlayerInput on this object sets the swipe and jump flags.
/// Its trigger (childPlayerCollider) collects coins and power-ups and crashes into obstacles.
/// </summary>
public class ChildPlayer : MonoBehaviour
{
	public static ChildPlayer instance;

	public GameObject parentShip;
	public GameObject trailObj;
	public GameObject afterburnObj;
	public GameObject currentShield;
	public GameObject headStartEffect;
	public GameObject megaStartEffect;
	public Collider childPlayerCollider;
	public Collider splitterCollider;
	public Camera mainCamera;
	public Camera subCamera;
	public Animator mainCamAnimator;
	public Animator subCamAnimator;
	public ParticleSystem afterBurner;
	public AudioSource tunnelAudio;

	public Vector3 leftSwipeValue;
	public Vector3 rightSwipeValue;
	public Vector3 jumpValue;
	public bool isLeftSwiped;
	public bool isRightSwiped;
	public bool isJumped;
	public float swipeValue = 5f;
	public float jumpHeight = 5f;
	public float currentValue;
	public float maxLeftValue = -10f;
	public float maxRightValue = 10f;
	// A power-up lasts powerUpTime seconds of play, and powerUpTimePerLevel more for each level bought.
	public float powerUpTime = 5f;
	public float powerUpTimePerLevel = 2f;
	// Head start and mega start end this many points of score after the one used was turned on.
	public int headStartDistance = 500;
	public int megaStartDistance = 1000;
	float jumpSpeed = 20f;
	float reviveShieldTime = 3f;
	float shieldTimeLeft;
	float magnetTimeLeft;
	float doubleTimeLeft;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		ChangeCurrentShip(Global.playerProfile.selectedShip);
		// The profile outlives the scene reload that starts each run, so the last run's flags are cleared here.
		Global.playerProfile.isMagnetActive = false;
		Global.playerProfile.isHeadStartActivated = false;
		Global.playerProfile.isMegaStartActivated = false;
		Global.playerProfile.isReviveActive = false;
		Global.playerProfile.isPlayerResetForRevive = false;
	}

	/// <summary>
	/// Lifts the pivot toward jumpValue while isJumped, clears the flag at the top and brings it back to height 0.
	/// </summary>
	void Update()
	{
		if (!GameManager.instance.isGamestarted || GameManager.instance.isGamepaused)
		{
			return;
		}
		UpdatePowerUps();
		Transform pivot = transform.parent;
		if (isJumped)
		{
			pivot.localPosition = Vector3.MoveTowards(pivot.localPosition, jumpValue, jumpSpeed * Time.deltaTime);
			if (pivot.localPosition.y >= jumpValue.y)
			{
				isJumped = false;
			}
		}
		else if (pivot.localPosition.y > 0)
		{
			Vector3 ground = new Vector3(pivot.localPosition.x, 0, pivot.localPosition.z);
			pivot.localPosition = Vector3.MoveTowards(pivot.localPosition, ground, jumpSpeed * Time.deltaTime);
		}
	}

	/// <summary>
	/// Counts down the power-ups in time of play and ends a head or mega start once the ship is its distance past where it began.
	/// </summary>
	void UpdatePowerUps()
	{
		if (shieldTimeLeft > 0)
		{
			shieldTimeLeft -= Time.deltaTime;
			if (shieldTimeLeft <= 0)
			{
				currentShield.SetActive(false);
			}
		}
		if (magnetTimeLeft > 0)
		{
			magnetTimeLeft -= Time.deltaTime;
			Global.playerProfile.isMagnetActive = magnetTimeLeft > 0;
		}
		doubleTimeLeft -= Time.deltaTime;
		bool isHeadStart = Global.playerProfile.isHeadStartActivated;
		if ((isHeadStart || Global.playerProfile.isMegaStartActivated)
			&& GameManager.instance.score >= Global.playerProfile.distance + (isHeadStart ? headStartDistance : megaStartDistance))
		{
			Global.playerProfile.isHeadStartActivated = false;
			Global.playerProfile.isMegaStartActivated = false;
			InGameHud.instance.isHeadStartOn = false;
			currentShield.SetActive(false);
			headStartEffect.SetActive(false);
			megaStartEffect.SetActive(false);
		}
	}

	float PowerUpTime(int level)
	{
		return powerUpTime + powerUpTimePerLevel * (level + 1);
	}

	/// <summary>
	/// While the run is going: coins count (double with a 2x on or double coins bought), power-ups turn on for their time,
	/// and an obstacle without a shield is a crash.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if (!GameManager.instance.isGamestarted || GameManager.instance.isGamepaused)
		{
			return;
		}
		if (other.name == "coin")
		{
			other.gameObject.SetActive(false);
			int value = doubleTimeLeft > 0 || Global.playerProfile.isDoubleCoinsPurchased ? 2 : 1;
			GameManager.instance.coins += value;
			Global.playerProfile.totalCoins += value;
		}
		else if (other.name == "shield")
		{
			other.gameObject.SetActive(false);
			currentShield.SetActive(true);
			shieldTimeLeft = PowerUpTime(Global.playerProfile.shieldCounter);
		}
		else if (other.name == "magnet")
		{
			other.gameObject.SetActive(false);
			Global.playerProfile.isMagnetActive = true;
			magnetTimeLeft = PowerUpTime(Global.playerProfile.magnetCounter);
		}
		else if (other.name == "2x")
		{
			other.gameObject.SetActive(false);
			doubleTimeLeft = PowerUpTime(Global.playerProfile.doubleCounter);
		}
		else if (other.name.StartsWith("Block") && !currentShield.activeSelf)
		{
			Crash();
		}
	}

	/// <summary>
	/// Hides the ship and stops the run, the state MainPlayer.SetWaypointForRevive undoes, then ends the run on the HUD.
	/// </summary>
	void Crash()
	{
		parentShip.SetActive(false);
		trailObj.SetActive(false);
		afterburnObj.SetActive(false);
		childPlayerCollider.enabled = false;
		GameManager.instance.isInputOff = true;
		if (mainCamera.enabled)
		{
			mainCamAnimator.SetBool("isDead", true);
		}
		else if (subCamera.enabled)
		{
			subCamAnimator.SetBool("isDead", true);
		}
		GameManager.instance.isGamestarted = false;
		InGameHud.instance.GameOver();
	}

	/// <summary>
	/// Called when the revive rewind ends: the ship comes back shielded for reviveShieldTime seconds of play.
	/// </summary>
	public void ReviveTimer()
	{
		isJumped = false;
		currentShield.SetActive(true);
		StartCoroutine("ReviveShield");
	}

	IEnumerator ReviveShield()
	{
		while (!GameManager.instance.isGamestarted || GameManager.instance.isGamepaused)
		{
			yield return null;
		}
		yield return new WaitForSeconds(reviveShieldTime);
		currentShield.SetActive(false);
	}

	/// <summary>
	/// Shows the ship at the 0-based index under parentShip and hides the others.
	/// </summary>
	public void ChangeCurrentShip(int ship)
	{
		for (int i = 0; i < parentShip.transform.childCount; i++)
		{
			parentShip.transform.GetChild(i).gameObject.SetActive(i == ship);
		}
	}
}
