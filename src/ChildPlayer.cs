using UnityEngine;
using System.Collections;

/// <summary>
/// The ship under MainPlayer: lane values read by TargetPlayer and Test, the jump, the chosen ship model and its effects.
/// Its parent is the pivot the jump lifts; PlayerInput on this object sets the swipe and jump flags.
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
	float jumpSpeed = 20f;
	float reviveShieldTime = 3f;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		ChangeCurrentShip(Global.playerProfile.selectedShip);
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
