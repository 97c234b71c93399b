/*
 * Keeps a rolling chain of track pieces drawn from the fixed platforms pool. Awake lays out pool
 * entries 0 to 2, and GeneratePlatform attaches a random unused entry at the last piece's
 * "PlatformDirection" child. LateUpdate drops the oldest piece once more than four are in use and
 * clears its grid record.
 */
using UnityEngine;
using System.Collections;

public class PlatformGenerator : MonoBehaviour
{

	public static PlatformGenerator instance;
	public GameObject[] platforms;
	private int platformCounter;
	private GameObject generatorPoint;
	private GameObject platform;
	public ArrayList platformArray = new ArrayList();
	private int currentPlatformIndex;
	int nextPlatformIndex;
	public CreateCoins[] createCoins;
	/// <summary>
	/// Needs at least three platforms and MainPlayer.instance already set, since both are used
	/// here.
	/// </summary>
	void Awake()
	{
		
		if (instance == null)
		{
			instance = this;
		}
		platform = platforms[0];
		platformArray.Add(platform);
		MainPlayer.instance.prevPlatform = null;
		MainPlayer.instance.currentPlatform = platform;
		platform.GetComponent<WaypointManager>().isUsed = true;
		platformCounter++;
		platform = platforms[1];
		platform.GetComponent<WaypointManager>().isUsed = true;
		platformCounter++;
		platformArray.Add(platform);
		platform = platforms[2];
		platformCounter++;
		platformArray.Add(platform);
		platform.GetComponent<WaypointManager>().isUsed = true;
		MainPlayer.instance.SetFirstTimeTarget();
	}

	void LateUpdate()
	{
		if (platformCounter > 4)
		{
			// platformCounter always equals platformArray.Count, as every Add and RemoveAt is
			// paired with a counter change.
			GameObject platformToDestroy = platformArray[0] as GameObject;
			platformArray.RemoveAt(0);
			platformToDestroy.GetComponent<WaypointManager>().isUsed = false;
			platformCounter--;
			// Keeps the index on the same piece after the list shifts: [A,B,C,D,E] with index 2
			// (C) becomes [B,C,D,E] with index 1.
			currentPlatformIndex--;
			PatternGeneration.instance.RemoveGridData(platformToDestroy);
		}
	}

    public void GeneratePlatform()
    {
		GameObject platform =(GameObject)platformArray[platformCounter-1];
		Transform dir=platform.transform.FindChild("PlatformDirection");
		generatorPoint = dir.gameObject;
        
			nextPlatformIndex = Random.Range(1, platforms.Length);

            // Index 0 is never drawn, and the loop ends only once an unused entry exists.
            while (platforms[nextPlatformIndex].GetComponent<WaypointManager>().isUsed)
            {
                nextPlatformIndex = Random.Range(1, platforms.Length);
            }
			platform = platforms[nextPlatformIndex];
			platform.GetComponent<WaypointManager>().isUsed=true;
			platform.transform.position = generatorPoint.transform.position;
			platform.transform.rotation = generatorPoint.transform.rotation;
			platformArray.Add(platform);
			platformCounter++;
	}

	public void ChangeCurrentPlatform()
	{
		currentPlatformIndex++;
		MainPlayer.instance.currentPlatform = platformArray[currentPlatformIndex] as GameObject;
		instance.GeneratePlatform();

	}
    void DelayCoinGeneration()
    {
    }

}
