/*
 * Builds the track as a rolling chain of prebuilt sets, each TestState supplying platforms,
 * obstacles and coin anchors. As platforms are reached, ChangeCurrentPlaform, or its AfterSplitter
 * form on a branch, moves MainPlayer's current platform forward; at index 1 of a set, SetNextTrack
 * places the next set at the last platform's direction marker, activates it and retires the
 * oldest. Running past a set's last platform makes the next set current through ChangeTrackSet. A
 * set ending in a TrackSplitter gets two follow-up sets, and ChangeTrackSetAfterSplitter loads the
 * chosen branch. Start resets everything to set 0.
 */
using UnityEngine;
using System.Collections;

public class PlatformSet : MonoBehaviour
{

	//Track private variable declarations
	private Vector3 resetPos = new Vector3 (0, 0, 0);
	private Quaternion resetRot = Quaternion.identity;
	/// <summary>
	/// Indices of sets in play, oldest first.
	/// </summary>
	private ArrayList setList = new ArrayList ();
	/// <summary>
	/// 1 while sets are picked in index order, 2 once that order has run past the end of sets.
	/// </summary>
	private int platformSetter = 1;
	/// <summary>
	/// Last index picked in order: starting at 7, the first ordered pick is set 8.
	/// </summary>
	private int counter = 7;

	//Track public variable declarations
	public GameObject[] sets;
	public GameObject[] currentSet;
	private int currentSetCounter;
	public int platformCounter;
	public int nextSetCounter;
	/// <summary>
	/// Last platform of currentSet; its name tells whether the set ends in a splitter, and its
	/// direction children mark where the next sets go.
	/// </summary>
	private GameObject lastObject;
	private ArrayList randomGenerator;

	//Trackset Split variables
	public GameObject coin;
	/// <summary>
	/// Indices of the sets placed at a splitter's first and second exits.
	/// </summary>
	public int leftCounter;
	public int rightCounter;
	public bool isLeftTrack;
	public bool isRightTrack;
	/// <summary>
	/// While true, ChangeCurrentPlaform places no new set.
	/// </summary>
	public bool isSplitter;

	public static PlatformSet instance;
	public GameObject crashPoint;
	public GameObject[] powerUps;
	private ArrayList powerUpList;
	public int powerUpCounter;
	
	void Awake ()
	{
		if (instance == null) {
			instance = this;	
		}
	}

	// Use this for initialization
	void Start ()
	{
		ResetPlatformsToBegin ();
	}

	void CreatePowerUpArray ()
	{
		powerUpList = new ArrayList (powerUps.Length);
		for (int i=0; i<powerUps.Length; i++) {
			powerUpList.Add (powerUps [i]);
		}
	}

	/// <summary>
	/// Makes nextSetCounter's set current and loads its track's children in order; with no
	/// children, lastObject keeps its old value.
	/// </summary>
	public void ChangeTrackSet ()
	{
		currentSetCounter = nextSetCounter;
		int childCount = sets [currentSetCounter].GetComponent<TestState> ().track.transform.childCount;
		currentSet = new GameObject[childCount];
		for (int i=0; i<childCount; i++) {
			currentSet [i] = sets [currentSetCounter].GetComponent<TestState> ().track.transform.GetChild (i).gameObject;
			lastObject = currentSet [i];
		}
		if (lastObject.name.Equals ("TrackSplitter")) {
			isSplitter = true;
			crashPoint = sets [currentSetCounter].GetComponent<TestState> ().crashPosition;
		}
	}

	public void EnableObstacles ()
	{
		int len = sets [nextSetCounter].GetComponent<TestState> ().obstacles.Length;
		int choice = 0;
		if (len > 0) {		
			GameObject[] obstacles = sets [nextSetCounter].GetComponent<TestState> ().obstacles;		
			// Exactly one obstacle stays on: the chosen one and all its children are activated,
			// every other one deactivated.
			choice = Random.Range (0, obstacles.Length);

			for (int j=0; j<obstacles.Length; j++) {
				if (j == choice) {
					obstacles [j].SetActive (true);
					for (int child=0; child<obstacles[j].transform.childCount; child++){
						obstacles[j].transform.GetChild(child).gameObject.SetActive(true);
					}
				} else {
					obstacles [j].SetActive (false);
				}
			}
		}

		int numcoins = 0;

		// With no obstacles choice stays 0, so coinPos1 is still filled.
		switch (choice) {
		case 0:
			numcoins = sets [nextSetCounter].GetComponent<TestState> ().coinPos1.Length; 

			GameObject[] coinPos1 = sets [nextSetCounter].GetComponent<TestState> ().coinPos1;
			if (numcoins > 0) {
				for (int p=0; p<numcoins; p++) {
					GameObject newCoin = Instantiate (coin, coinPos1 [p].transform.position, Quaternion.identity) as GameObject;
					newCoin.transform.parent = coinPos1 [p].transform;
					newCoin.transform.localPosition = resetPos;
					newCoin.transform.localRotation = resetRot;
				}
			}
			break;
		case 1:
			numcoins = sets [nextSetCounter].GetComponent<TestState> ().coinPos2.Length; 

			GameObject[] coinPos2 = sets [nextSetCounter].GetComponent<TestState> ().coinPos2;
			if (numcoins > 0) {
				for (int p=0; p<numcoins; p++) {
					GameObject newCoin = Instantiate (coin, coinPos2 [p].transform.position, Quaternion.identity) as GameObject;
					newCoin.transform.parent = coinPos2 [p].transform;
					newCoin.transform.localPosition = resetPos;
					newCoin.transform.localRotation = resetRot;
				}
			}
			break;
		}
	}

	/// <summary>
	/// Loads the chosen branch into currentSet and shifts the player 10 units left or right through
	/// ChildPlayer's swipe flags; with neither flag set, currentSet stays as it was.
	/// </summary>
	public void ChangeTrackSetAfterSplitter ()
	{
		currentSetCounter = nextSetCounter;
		if (isLeftTrack) {
			ChildPlayer.instance.isLeftSwiped = true;
			ChildPlayer.instance.leftSwipeValue = new Vector3 (-10f, 0f, 0f);
			int childCount = sets [currentSetCounter].GetComponent<TestState> ().leftTrack.Length;
			currentSet = new GameObject[childCount];
			for (int i=0; i<childCount; i++) {
				currentSet [i] = sets [currentSetCounter].GetComponent<TestState> ().leftTrack [i];
				lastObject = currentSet [i];
			}
		} else if(isRightTrack){
			ChildPlayer.instance.isRightSwiped = true;
			ChildPlayer.instance.rightSwipeValue = new Vector3 (10f, 0f, 0f);
			int childCount = sets [currentSetCounter].GetComponent<TestState> ().rightTrack.Length;
			currentSet = new GameObject[childCount];
			for (int i=0; i<childCount; i++) {
				currentSet [i] = sets [currentSetCounter].GetComponent<TestState> ().rightTrack [i];
				lastObject = currentSet [i];
			}
		}
	}


	public void SetNextTrack ()
	{
		Transform direction;		
		// Each random pick excludes index 0 and is redrawn until it differs from nextSetCounter
		// and its set is inactive.
		if (lastObject.name.Equals ("TrackSplitter")) {
			direction = lastObject.transform.FindChild ("PlatformDirection1");
			int randTrack = Random.Range (1, sets.Length);

			while (randTrack == nextSetCounter || sets [randTrack].activeSelf) {
				randTrack = Random.Range (1, sets.Length);
			}
			nextSetCounter = randTrack;
			leftCounter = randTrack;
			sets [nextSetCounter].transform.position = direction.position;
			sets [nextSetCounter].transform.rotation = direction.rotation;
			direction = lastObject.transform.FindChild ("PlatformDirection2");
			randTrack = Random.Range (1, sets.Length);
			while (randTrack == nextSetCounter || sets [randTrack].activeSelf) {
				randTrack = Random.Range (1, sets.Length);
			}
			nextSetCounter = randTrack;
			rightCounter = randTrack;
			sets [nextSetCounter].transform.position = direction.position;
			sets [nextSetCounter].transform.rotation = direction.rotation;
		} else {
			direction = lastObject.transform.FindChild ("PlatformDirection");
			// Ordered phase with 12 sets: picks run 8, 9, 10, 11; at 12 the phase switches and a
			// set is drawn from 1 to 8, redrawn over 1 to 11 if taken.
			if (platformSetter == 1) {
				counter++;
				if (counter >= sets.Length) {
					platformSetter = 2;
					counter = Random.Range (1, 9);
					while (counter == nextSetCounter || sets [counter].activeSelf) {
						counter = Random.Range (1, sets.Length);						
					}
				}
			} else {
				// First draw covers 1 to 8; redraws cover 1 to sets.Length - 1.
				counter = Random.Range (1, 9);
				while (counter == nextSetCounter || sets [counter].activeSelf) {
					counter = Random.Range (1, sets.Length);						
				}
			}
			nextSetCounter = counter;
			sets [nextSetCounter].transform.position = direction.position;
			sets [nextSetCounter].transform.rotation = direction.rotation;
		}
		sets [nextSetCounter].SetActive (true);
		setList.Add (nextSetCounter);
		Global.playerProfile.trackSet = sets [nextSetCounter].name;
		// When a third set is listed, the oldest is cleared through its TestState and deactivated,
		// leaving two.
		if (setList.Count >= 3) {
			int setIndex = (int)setList [0];
			sets [setIndex].GetComponent<TestState> ().DisableObjects ();
			sets [setIndex].SetActive (false);
			setList.RemoveAt (0);
		}
		// This is TestState's EnableObstacles, not the method above.
		sets[nextSetCounter].GetComponent<TestState>().EnableObstacles();
	}

	

	/// <summary>
	/// platformCounter is incremented before use; past the last platform the next set becomes
	/// current and indexing restarts at 0.
	/// </summary>
	public void ChangeCurrentPlaform ()
	{
		if (GameManager.instance.isInputOff) {
			GameManager.instance.isInputOff = false;
		}
		platformCounter++;
		if (platformCounter >= currentSet.Length) {
			ChangeTrackSet ();
			platformCounter = 0;
		}
		MainPlayer.instance.prevPlatform = MainPlayer.instance.currentPlatform;
		MainPlayer.instance.currentPlatform = sets [currentSetCounter].GetComponent<TestState> ().track.transform.GetChild (platformCounter).gameObject;
		if (platformCounter == 1 && !isSplitter) {
			SetNextTrack ();
		}
	}

	/// <summary>
	/// Here the counter is used before it is incremented; past the branch's end, flags are cleared,
	/// the next set loaded and the counter set to -1 so ChangeCurrentPlaform's increment lands on
	/// platform 0.
	/// </summary>
	public void ChangeCurrentPlaformAfterSplitter ()
	{
		if (GameManager.instance.isInputOff) {
			GameManager.instance.isInputOff = false;
		}
		if (platformCounter >= currentSet.Length) {
			isRightTrack = false;
			isLeftTrack = false;
			isSplitter = false;
			ChangeTrackSet ();
			platformCounter = -1;
			ChangeCurrentPlaform ();
		} else {
			if (isLeftTrack) {
				MainPlayer.instance.prevPlatform = MainPlayer.instance.currentPlatform;
				MainPlayer.instance.currentPlatform = sets [currentSetCounter].GetComponent<TestState> ().leftTrack [platformCounter];
			} else {
				MainPlayer.instance.prevPlatform = MainPlayer.instance.currentPlatform;
				MainPlayer.instance.currentPlatform = sets [currentSetCounter].GetComponent<TestState> ().rightTrack [platformCounter];
			}		
			platformCounter++;

			if (platformCounter == 1) {
				SetNextTrack ();
			}
		}
	}

	/// <summary>
	/// Clears and deactivates every listed set, leaves set 0 alone active and listed, and puts the
	/// player on its first platform; counter and platformSetter are not reset, so the ordered or
	/// random phase carries over.
	/// </summary>
	public void ResetPlatformsToBegin ()
	{
		GameManager.instance.isInputOff = false;
		isLeftTrack = false;
		isRightTrack = false;
		isSplitter = false;
		currentSetCounter = 0;
		platformCounter = 0;
		nextSetCounter = 0;
		ChangeTrackSet ();
		int totalSets = setList.Count;
		for (int i=0; i<totalSets; i++) {
			int setIndex = (int)setList [i];
			sets [setIndex].GetComponent<TestState> ().DisableObjects ();
			sets [setIndex].SetActive (false);
		}
		setList.Clear ();
		setList.Add (0);
		sets [0].SetActive (true);
		MainPlayer.instance.currentPlatform = sets [currentSetCounter].GetComponent<TestState> ().track.transform.GetChild (platformCounter).gameObject;
		MainPlayer.instance.SetFirstTimeTarget ();
	}
}
