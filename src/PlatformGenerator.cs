using UnityEngine;
using System.Collections;

/// <summary>
/// Keeps a sliding window of pooled platforms ahead of the ship, reusing scene objects instead of
/// instantiating them.
/// </summary>
public class PlatformGenerator : MonoBehaviour
{

	public static PlatformGenerator instance;
	public GameObject[] platforms;
	private int platFormCounter;
	private GameObject generatorPoint;
	private GameObject locObj;
	public ArrayList platformArray = new ArrayList();
	private int currentPlatformIndex;
	int range;
	public CreateCoins[] createCoins;
	void Awake()
	{
		
		if (instance == null)
		{
			instance = this;
		}
		// The first three platforms are marked used at startup; platform 0 is only ever used here,
		// because random picks start at index 1.
		locObj = platforms[0];
		platformArray.Add(locObj);
		MainPlayer.instance.prevPlatform = null;
		MainPlayer.instance.currentPlatform = locObj;
		locObj.GetComponent<WaypointManager>().isUsed = true;
		platFormCounter++;
		locObj = platforms[1];
		locObj.GetComponent<WaypointManager>().isUsed = true;
		platFormCounter++;
		platformArray.Add(locObj);
		locObj = platforms[2];
		platFormCounter++;
		platformArray.Add(locObj);
		locObj.GetComponent<WaypointManager>().isUsed = true;
		MainPlayer.instance.SetFirstTimeTarget();
	}

	void LateUpdate()
	{
		// When the window holds more than 4 platforms the oldest is released, marked unused and
		// its grid slots cleared so it can be picked again.
		if (platFormCounter > 4)
		{
			GameObject platformToDestroy = platformArray[0] as GameObject;
			platformArray.RemoveAt(0);
			platformToDestroy.GetComponent<WaypointManager>().isUsed = false;
			platFormCounter--;
			// Keeps currentPlatformIndex pointing at the same platform after the list shifts left
			// by one.
			currentPlatformIndex--;
			PatternGeneration.instance.RemoveGridData(platformToDestroy);
		}
	}

    public void GeneratePlatform()
    {
		GameObject locObj =(GameObject)platformArray[platFormCounter-1];
		Transform dir=locObj.transform.FindChild("PlatformDirection");
		generatorPoint = dir.gameObject;
        
			range = Random.Range(1, platforms.Length);

            // Needs at least one unused platform at index 1 or above; if all are in use this loop
            // never exits.
            while (platforms[range].GetComponent<WaypointManager>().isUsed)
            {
                range = Random.Range(1, platforms.Length);
            }
			locObj = platforms[range];
			locObj.GetComponent<WaypointManager>().isUsed=true;
			// Each new platform is attached to the "PlatformDirection" child of the last one,
			// which chains the track end to end.
			locObj.transform.position = generatorPoint.transform.position;
			locObj.transform.rotation = generatorPoint.transform.rotation;
			platformArray.Add(locObj);
			platFormCounter++;
	}

	public void ChangeCurrentPlatform()
	{
		currentPlatformIndex++;
		// Advances before generating, so one platform is always appended ahead of the one the
		// player has just entered.
		MainPlayer.instance.currentPlatform = platformArray[currentPlatformIndex] as GameObject;
		instance.GeneratePlatform();

	}
    void DelayCoinGeneration()
    {
    }

}
