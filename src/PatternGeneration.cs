/*
 * Places coins, obstacles and power-ups onto track pieces and keeps a per-track record of which
 * slots are taken. The exact name of a track GameObject selects one of ten indexes, and that index
 * picks both the slot Transforms in tracks and the matching record in gridData. Each Generate
 * method picks a random lane and redraws a slot index from 0 to 19 until the record shows "empty".
 * It then writes the item's name, position and level into the record and spawns the prefab as a
 * child of the matching slot Transform. RemoveGridData marks every lower-level slot of a track
 * free again, so those slots can be picked once more.
 */
using UnityEngine;

public class PatternGeneration : MonoBehaviour
{
	/// <summary>
	/// Set by the first PatternGeneration to wake; a later one leaves it unchanged, and other
	/// scripts reach the generator through it.
	/// </summary>
	public static PatternGeneration instance;
	/// <summary>
	/// Slot Transforms per track, indexed 0 to 9 like gridData; each lane array is read at indexes
	/// 0 to 19, so it needs at least 20 entries.
	/// </summary>
	public Tracks[] tracks=new Tracks[10];
	public GameObject coin;
	public GameObject obstacle;
	public GameObject[] powerUps;
	/// <summary>
	/// Per-track record of slot contents, kept in step with tracks by index. A slot is free only
	/// while its name is exactly "empty". A null name would throw at Equals, so every lower-level
	/// slot must hold a name before generation runs.
	/// </summary>
	public Grid[] gridData=new Grid[10];
	/// <summary>
	/// Local offset given to each spawned object, placing it exactly on its slot Transform.
	/// </summary>
	Vector3 resetPos=new Vector3(0,0,0);
	/// <summary>
	/// Assigned as the local rotation of every spawned object.
	/// </summary>
	Quaternion resetRot=Quaternion.identity;
	/// <summary>
	/// Only the first instance registers; a duplicate stays alive but is never reached through
	/// instance.
	/// </summary>
	void Awake()
	{
		if(instance == null)
		{
			instance = this;
		}
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Places five coins on the track's lower level, each in a free slot of a randomly chosen lane.
	/// </summary>
	public void GenerateCoins(GameObject track)
	{
		// Maps the track's exact, case-sensitive name to an index from 0 to 9. A name not in the
		// list, such as "straight" or "Left2", keeps the default 0 and writes into the Straight
		// track's slots. The same mapping is repeated in every method here, so a new track name
		// has to be added to all four.
		int activeTrack=0;
		if(track.name.Equals("Straight"))
		{
			activeTrack=0;
		}
		else if(track.name.Equals("Left"))
		{
			activeTrack=1;
		}
		else if(track.name.Equals("Right"))
		{
			activeTrack=2;
		}
		else if(track.name.Equals("Up"))
		{
			activeTrack=3;
		}
		else if(track.name.Equals("Down"))
		{
			activeTrack=4;
		}
		else if(track.name.Equals("Straight1"))
		{
			activeTrack=5;
		}
		else if(track.name.Equals("Left1"))
		{
			activeTrack=6;
		}
		else if(track.name.Equals("Right1"))
		{
			activeTrack=7;
		}
		else if(track.name.Equals("Up1"))
		{
			activeTrack=8;
		}
		else if(track.name.Equals("Down1"))
		{
			activeTrack=9;
		}
		int arrayPos=0;
		// Five passes, each placing exactly one coin; since every write turns a slot from "empty"
		// to "coin", no two coins land on the same slot.
		for(int i=0;i<5;i++)
		{
			arrayPos=Random.Range(0,20);
			// Random.Range with int arguments excludes the upper bound, so lane is 0 (left), 1
			// (center) or 2 (right) and arrayPos is 0 to 19.
			int lane=Random.Range(0,3);
			int level=-1;
			GameObject coinObj;
			bool isSlotFound=false;
			switch(lane)
			{
				case 0:
				// Redraws arrayPos until the chosen slot is "empty"; the loop ends only once the
				// chosen lane still has a free slot to draw.
				while(!isSlotFound)
				{
					arrayPos=Random.Range(0,20);
					if(gridData[activeTrack].downPattern.left[arrayPos].name.Equals("empty"))
					{
						isSlotFound=true;
					}
				}
				// level is fixed at 0, so only the down-level branch runs and the up-level case
				// below is never reached.
				level=0;
				switch(level)
				{
					case 0:
						// The record is written before spawning, so the slot counts as taken for
						// the rest of this call and for later Generate calls, until RemoveGridData
						// clears it.
						gridData[activeTrack].downPattern.left[arrayPos].name="coin";
						gridData[activeTrack].downPattern.left[arrayPos].position=tracks[activeTrack].downPattern.left[arrayPos].position;
						gridData[activeTrack].downPattern.left[arrayPos].level=GridData.LevelType.down;
						// Spawned at the slot's world position with identity world rotation; the
						// parenting below then fixes the final pose.
						coinObj=Instantiate(coin,tracks[activeTrack].downPattern.left[arrayPos].position,Quaternion.identity) as GameObject;
						// Parenting to the slot Transform makes the coin move with the track piece
						// when the piece is repositioned.
						coinObj.transform.parent=tracks[activeTrack].downPattern.left[arrayPos];
						coinObj.transform.localPosition=resetPos;
						// After parenting, the coin keeps its world rotation, so its local
						// rotation would be the inverse of the slot's. Setting local identity
						// turns it to match the slot instead.
						coinObj.transform.localRotation=resetRot;
					break;
					case 1:
						gridData[activeTrack].upPattern.left[arrayPos].name="coin";
						gridData[activeTrack].upPattern.left[arrayPos].position=tracks[activeTrack].upPattern.left[arrayPos].position;
						gridData[activeTrack].upPattern.left[arrayPos].level=GridData.LevelType.up;
						coinObj=Instantiate(coin,tracks[activeTrack].upPattern.left[arrayPos].position,Quaternion.identity) as GameObject;
						coinObj.transform.parent=tracks[activeTrack].upPattern.left[arrayPos];
						coinObj.transform.localPosition=resetPos;
						coinObj.transform.localRotation=resetRot;
					break;
				}
				break;
				// Same steps in the center lane. Example: track "Up1" gives index 8. A draw of 7
				// with gridData[8].downPattern.center[7] named "empty" turns that entry into
				// "coin" and parents the coin under tracks[8].downPattern.center[7].
				case 1:
				while(!isSlotFound)
				{
					arrayPos=Random.Range(0,20);
					if(gridData[activeTrack].downPattern.center[arrayPos].name.Equals("empty"))
					{
						isSlotFound=true;
					}
				}
				level=0;
				switch(level)
				{
					case 0:
						gridData[activeTrack].downPattern.center[arrayPos].name="coin";
						gridData[activeTrack].downPattern.center[arrayPos].position=tracks[activeTrack].downPattern.center[arrayPos].position;
						gridData[activeTrack].downPattern.center[arrayPos].level=GridData.LevelType.down;
						coinObj=Instantiate(coin,tracks[activeTrack].downPattern.center[arrayPos].position,Quaternion.identity) as GameObject;
						coinObj.transform.parent=tracks[activeTrack].downPattern.center[arrayPos];
						coinObj.transform.localPosition=resetPos;
						coinObj.transform.localRotation=resetRot;
					break;
					case 1:
						gridData[activeTrack].upPattern.center[arrayPos].name="coin";
						gridData[activeTrack].upPattern.center[arrayPos].position=tracks[activeTrack].upPattern.center[arrayPos].position;
						gridData[activeTrack].upPattern.center[arrayPos].level=GridData.LevelType.up;
						coinObj=Instantiate(coin,tracks[activeTrack].upPattern.center[arrayPos].position,Quaternion.identity) as GameObject;
						coinObj.transform.parent=tracks[activeTrack].upPattern.center[arrayPos];
						coinObj.transform.localPosition=resetPos;
						coinObj.transform.localRotation=resetRot;
					break;
				}
				break;
				case 2:
				while(!isSlotFound)
				{
					arrayPos=Random.Range(0,20);
					if(gridData[activeTrack].downPattern.right[arrayPos].name.Equals("empty"))
					{
						isSlotFound=true;
					}
				}
				level=0;
				switch(level)
				{
					case 0:
						gridData[activeTrack].downPattern.right[arrayPos].name="coin";
						gridData[activeTrack].downPattern.right[arrayPos].position=tracks[activeTrack].downPattern.right[arrayPos].position;
						gridData[activeTrack].downPattern.right[arrayPos].level=GridData.LevelType.down;
						coinObj=Instantiate(coin,tracks[activeTrack].downPattern.right[arrayPos].position,Quaternion.identity) as GameObject;
						coinObj.transform.parent=tracks[activeTrack].downPattern.right[arrayPos];
						coinObj.transform.localPosition=resetPos;
						coinObj.transform.localRotation=resetRot;
					break;
					case 1:
						gridData[activeTrack].upPattern.right[arrayPos].name="coin";
						gridData[activeTrack].upPattern.right[arrayPos].position=tracks[activeTrack].upPattern.right[arrayPos].position;
						gridData[activeTrack].upPattern.right[arrayPos].level=GridData.LevelType.up;
						coinObj=Instantiate(coin,tracks[activeTrack].upPattern.right[arrayPos].position,Quaternion.identity) as GameObject;
						coinObj.transform.parent=tracks[activeTrack].upPattern.right[arrayPos];
						coinObj.transform.localPosition=resetPos;
						coinObj.transform.localRotation=resetRot;
					break;
				}
				break;
			}
		}
	}
	/// <summary>
	/// Places three obstacles the same way as coins, always on the lower level, recording each one
	/// as "blocker".
	/// </summary>
	public void GenerateObstacles(GameObject track)
	{
		int activeTrack=0;
		if(track.name.Equals("Straight"))
		{
			activeTrack=0;
		}
		else if(track.name.Equals("Left"))
		{
			activeTrack=1;
		}
		else if(track.name.Equals("Right"))
		{
			activeTrack=2;
		}
		else if(track.name.Equals("Up"))
		{
			activeTrack=3;
		}
		else if(track.name.Equals("Down"))
		{
			activeTrack=4;
		}
		else if(track.name.Equals("Straight1"))
		{
			activeTrack=5;
		}
		else if(track.name.Equals("Left1"))
		{
			activeTrack=6;
		}
		else if(track.name.Equals("Right1"))
		{
			activeTrack=7;
		}
		else if(track.name.Equals("Up1"))
		{
			activeTrack=8;
		}
		else if(track.name.Equals("Down1"))
		{
			activeTrack=9;
		}
		int arrayPos=0;
		for(int i=0;i<3;i++)
		{
			arrayPos=Random.Range(0,20);
			int lane=Random.Range(0,3);
			GameObject obstacleObj;
			bool isSlotFound=false;
			switch(lane)
			{
				case 0:
				while(!isSlotFound)
				{
					arrayPos=Random.Range(0,20);
					if(gridData[activeTrack].downPattern.left[arrayPos].name.Equals("empty"))
					{
						isSlotFound=true;
					}
				}
						// Coins, obstacles and power-ups all claim only "empty" slots. So a
						// blocker never shares a slot with an item recorded earlier, and later
						// placements skip it.
						gridData[activeTrack].downPattern.left[arrayPos].name="blocker";
						gridData[activeTrack].downPattern.left[arrayPos].position=tracks[activeTrack].downPattern.left[arrayPos].position;
						gridData[activeTrack].downPattern.left[arrayPos].level=GridData.LevelType.down;
						// Spawned and parented like a coin, so it follows the track piece and
						// takes the slot's orientation.
						obstacleObj=Instantiate(obstacle,tracks[activeTrack].downPattern.left[arrayPos].position,Quaternion.identity) as GameObject;
						obstacleObj.transform.parent=tracks[activeTrack].downPattern.left[arrayPos];
						obstacleObj.transform.localPosition=resetPos;
						obstacleObj.transform.localRotation=resetRot;
				break;
				case 1:
				while(!isSlotFound)
				{
					arrayPos=Random.Range(0,20);
					if(gridData[activeTrack].downPattern.center[arrayPos].name.Equals("empty"))
					{
						isSlotFound=true;
					}
				}
						gridData[activeTrack].downPattern.center[arrayPos].name="blocker";
						gridData[activeTrack].downPattern.center[arrayPos].position=tracks[activeTrack].downPattern.center[arrayPos].position;
						gridData[activeTrack].downPattern.center[arrayPos].level=GridData.LevelType.down;
						obstacleObj=Instantiate(obstacle,tracks[activeTrack].downPattern.center[arrayPos].position,Quaternion.identity) as GameObject;
						obstacleObj.transform.parent=tracks[activeTrack].downPattern.center[arrayPos];
						obstacleObj.transform.localPosition=resetPos;
						obstacleObj.transform.localRotation=resetRot;
				break;
				case 2:
				while(!isSlotFound)
				{
					arrayPos=Random.Range(0,20);
					if(gridData[activeTrack].downPattern.right[arrayPos].name.Equals("empty"))
					{
						isSlotFound=true;
					}
				}
						gridData[activeTrack].downPattern.right[arrayPos].name="blocker";
						gridData[activeTrack].downPattern.right[arrayPos].position=tracks[activeTrack].downPattern.right[arrayPos].position;
						gridData[activeTrack].downPattern.right[arrayPos].level=GridData.LevelType.down;
						obstacleObj=Instantiate(obstacle,tracks[activeTrack].downPattern.right[arrayPos].position,Quaternion.identity) as GameObject;
						obstacleObj.transform.parent=tracks[activeTrack].downPattern.right[arrayPos];
						obstacleObj.transform.localPosition=resetPos;
						obstacleObj.transform.localRotation=resetRot;
				break;
			}
		}
	}

	/// <summary>
	/// Places one randomly chosen power-up prefab on a free lower-level slot of the track, recorded
	/// as "shield".
	/// </summary>
	public void GeneratePowerUps(GameObject track)
	{
		// The prefab index is drawn once, from 0 to powerUps.Length - 1. With an empty powerUps
		// array it is 0 and indexing powerUps below throws, so at least one prefab is required.
		int powerUp=UnityEngine.Random.Range(0,powerUps.Length);
		int activeTrack=0;
		if(track.name.Equals("Straight"))
		{
			activeTrack=0;
		}
		else if(track.name.Equals("Left"))
		{
			activeTrack=1;
		}
		else if(track.name.Equals("Right"))
		{
			activeTrack=2;
		}
		else if(track.name.Equals("Up"))
		{
			activeTrack=3;
		}
		else if(track.name.Equals("Down"))
		{
			activeTrack=4;
		}
		else if(track.name.Equals("Straight1"))
		{
			activeTrack=5;
		}
		else if(track.name.Equals("Left1"))
		{
			activeTrack=6;
		}
		else if(track.name.Equals("Right1"))
		{
			activeTrack=7;
		}
		else if(track.name.Equals("Up1"))
		{
			activeTrack=8;
		}
		else if(track.name.Equals("Down1"))
		{
			activeTrack=9;
		}
		int arrayPos=0;
		// Runs once, so each call adds exactly one power-up.
		for(int i=0;i<1;i++)
		{
			arrayPos=Random.Range(0,20);
			int lane=Random.Range(0,3);
			int level=-1;
			GameObject powerUpObj;
			bool isSlotFound=false;
			switch(lane)
			{
				case 0:
				while(!isSlotFound)
				{
					arrayPos=Random.Range(0,20);
					if(gridData[activeTrack].downPattern.left[arrayPos].name.Equals("empty"))
					{
						isSlotFound=true;
					}
				}
				level=0;
				switch(level)
				{
					case 0:
						// Recorded as "shield" whichever prefab index powerUp picked, so the grid name
						// does not identify the power-up kind.
						gridData[activeTrack].downPattern.left[arrayPos].name="shield";
						gridData[activeTrack].downPattern.left[arrayPos].position=tracks[activeTrack].downPattern.left[arrayPos].position;
						gridData[activeTrack].downPattern.left[arrayPos].level=GridData.LevelType.down;
						powerUpObj=Instantiate(powerUps[powerUp],tracks[activeTrack].downPattern.left[arrayPos].position,Quaternion.identity) as GameObject;
						powerUpObj.transform.parent=tracks[activeTrack].downPattern.left[arrayPos];
						powerUpObj.transform.localPosition=resetPos;
						powerUpObj.transform.localRotation=resetRot;
					break;
					case 1:
						gridData[activeTrack].upPattern.left[arrayPos].name="shield";
						gridData[activeTrack].upPattern.left[arrayPos].position=tracks[activeTrack].upPattern.left[arrayPos].position;
						gridData[activeTrack].upPattern.left[arrayPos].level=GridData.LevelType.up;
						powerUpObj=Instantiate(powerUps[powerUp],tracks[activeTrack].upPattern.left[arrayPos].position,Quaternion.identity) as GameObject;
						powerUpObj.transform.parent=tracks[activeTrack].upPattern.left[arrayPos];
						powerUpObj.transform.localPosition=resetPos;
						powerUpObj.transform.localRotation=resetRot;
					break;
				}
				break;
				case 1:
				while(!isSlotFound)
				{
					arrayPos=Random.Range(0,20);
					if(gridData[activeTrack].downPattern.center[arrayPos].name.Equals("empty"))
					{
						isSlotFound=true;
					}
				}
				level=0;
				switch(level)
				{
					case 0:
						gridData[activeTrack].downPattern.center[arrayPos].name="shield";
						gridData[activeTrack].downPattern.center[arrayPos].position=tracks[activeTrack].downPattern.center[arrayPos].position;
						gridData[activeTrack].downPattern.center[arrayPos].level=GridData.LevelType.down;
						powerUpObj=Instantiate(powerUps[powerUp],tracks[activeTrack].downPattern.center[arrayPos].position,Quaternion.identity) as GameObject;
						powerUpObj.transform.parent=tracks[activeTrack].downPattern.center[arrayPos];
						powerUpObj.transform.localPosition=resetPos;
						powerUpObj.transform.localRotation=resetRot;
					break;
					case 1:
						gridData[activeTrack].upPattern.center[arrayPos].name="shield";
						gridData[activeTrack].upPattern.center[arrayPos].position=tracks[activeTrack].upPattern.center[arrayPos].position;
						gridData[activeTrack].upPattern.center[arrayPos].level=GridData.LevelType.up;
						powerUpObj=Instantiate(powerUps[powerUp],tracks[activeTrack].upPattern.center[arrayPos].position,Quaternion.identity) as GameObject;
						powerUpObj.transform.parent=tracks[activeTrack].upPattern.center[arrayPos];
						powerUpObj.transform.localPosition=resetPos;
						powerUpObj.transform.localRotation=resetRot;
					break;
				}
				break;
				case 2:
				while(!isSlotFound)
				{
					arrayPos=Random.Range(0,20);
					if(gridData[activeTrack].downPattern.right[arrayPos].name.Equals("empty"))
					{
						isSlotFound=true;
					}
				}
				level=0;
				switch(level)
				{
					case 0:
						gridData[activeTrack].downPattern.right[arrayPos].name="shield";
						gridData[activeTrack].downPattern.right[arrayPos].position=tracks[activeTrack].downPattern.right[arrayPos].position;
						gridData[activeTrack].downPattern.right[arrayPos].level=GridData.LevelType.down;
						powerUpObj=Instantiate(powerUps[powerUp],tracks[activeTrack].downPattern.right[arrayPos].position,Quaternion.identity) as GameObject;
						powerUpObj.transform.parent=tracks[activeTrack].downPattern.right[arrayPos];
						powerUpObj.transform.localPosition=resetPos;
						powerUpObj.transform.localRotation=resetRot;
					break;
					case 1:
						gridData[activeTrack].upPattern.right[arrayPos].name="shield";
						gridData[activeTrack].upPattern.right[arrayPos].position=tracks[activeTrack].upPattern.right[arrayPos].position;
						gridData[activeTrack].upPattern.right[arrayPos].level=GridData.LevelType.up;
						powerUpObj=Instantiate(powerUps[powerUp],tracks[activeTrack].upPattern.right[arrayPos].position,Quaternion.identity) as GameObject;
						powerUpObj.transform.parent=tracks[activeTrack].upPattern.right[arrayPos];
						powerUpObj.transform.localPosition=resetPos;
						powerUpObj.transform.localRotation=resetRot;
					break;
				}
				break;
			}
		}
	}

	/// <summary>
	/// Marks all 60 lower-level slots of the track free, 20 per lane, resetting name to "empty",
	/// position to zero and level to none. Only the record changes: spawned objects under the slots
	/// are not destroyed here, and upPattern entries are left untouched.
	/// </summary>
	public void RemoveGridData(GameObject track)
	{
		// Uses the same name-to-index mapping as the Generate methods, so an unknown name clears
		// track 0.
		int activeTrack=0;
		if(track.name.Equals("Straight"))
		{
			activeTrack=0;
		}
		else if(track.name.Equals("Left"))
		{
			activeTrack=1;
		}
		else if(track.name.Equals("Right"))
		{
			activeTrack=2;
		}
		else if(track.name.Equals("Up"))
		{
			activeTrack=3;
		}
		else if(track.name.Equals("Down"))
		{
			activeTrack=4;
		}
		else if(track.name.Equals("Straight1"))
		{
			activeTrack=5;
		}
		else if(track.name.Equals("Left1"))
		{
			activeTrack=6;
		}
		else if(track.name.Equals("Right1"))
		{
			activeTrack=7;
		}
		else if(track.name.Equals("Up1"))
		{
			activeTrack=8;
		}
		else if(track.name.Equals("Down1"))
		{
			activeTrack=9;
		}

		// Covers indexes 0 to 19, the same range the Generate methods draw from, so every slot
		// they could fill is freed.
		for(int i=0;i<20;i++)
		{
			gridData[activeTrack].downPattern.right[i].name="empty";
			gridData[activeTrack].downPattern.right[i].position=Vector3.zero;
			gridData[activeTrack].downPattern.right[i].level=GridData.LevelType.none;
			gridData[activeTrack].downPattern.left[i].name="empty";
			gridData[activeTrack].downPattern.left[i].position=Vector3.zero;
			gridData[activeTrack].downPattern.left[i].level=GridData.LevelType.none;
			gridData[activeTrack].downPattern.center[i].name="empty";
			gridData[activeTrack].downPattern.center[i].position=Vector3.zero;
			gridData[activeTrack].downPattern.center[i].level=GridData.LevelType.none;
		}

	}

}
