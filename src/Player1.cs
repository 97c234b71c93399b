/*
 * Chooses where the player heads next along the current platform's waypoints for its lane, and
 * reacts to named trigger colliders. Start loads the waypoints of currentPlatform, which must
 * already be assigned; each "Start" trigger swaps in a new platform and reloads them, and Update
 * advances target whenever the player gets within 2 units of it. This class only sets target;
 * nothing here moves the transform.
 */
using UnityEngine;

public class Player1 : MonoBehaviour
{

    public enum PlayerState
    {
        LEFT,RIGHT,CENTER
    };
    public PlayerState playerState;
    public static Player1 instance;
    public GameObject[] waypointsCenter, waypointsLeft, waypointsRight;
    public Vector3 target;
    /// <summary>
    /// Index of the next waypoint to take, shared by all three lanes, so a lane change keeps it: at
    /// 3 in the center lane, the next target is waypointsLeft[3].
    /// </summary>
    int targetCounter;
    Vector3 endPos;
    Vector3 endDir;
    public GameObject currentPlatform;
    GameObject currentWaypointObj;

    GameObject currentWaypoint;
    public float swipeLeftTarget;
    public bool isLeftSwiped;
    public float swipeRightTarget;
    public bool isRightSwiped;
    public bool isJumped;
    public float jumpTarget;
    Quaternion rotation;
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
    // Use this for initialization
    void Start()
    {

        playerState = PlayerState.CENTER;
        SetWaypoints();

    }

    // Update is called once per frame
    void Update()
    {
        PlayerMove();



    }
    void OnTriggerEnter(Collider collider)
    {
        if (collider.name == "End")
        {
            PlatformGenerator.instance.GeneratePlatform();

        }
        if (collider.name == "Start")
        {
            targetCounter = 0;
            // The trigger's root object becomes the new platform, so the trigger must sit
            // somewhere in that platform's hierarchy.
            currentPlatform = collider.transform.root.gameObject;
            SetWaypoints();
        }
        if (collider.name == "Coin")
        {
            GameManager.instance.score += 1;
            Destroy(collider.gameObject, 0.5f);
        }
        if (collider.name == "Block")
        {
            Destroy(gameObject);
        }
    }
    void SetWaypoints()
    {
      
        // FindChild looks up a direct child by name; the lane container's children, in hierarchy
        // order, become that lane's waypoint list.
        Transform t = currentPlatform.transform.FindChild("WaypointLeft");
        waypointsLeft = new GameObject[t.childCount];
        for (int i = 0; i < t.childCount; i++)
        {
            waypointsLeft[i] = t.GetChild(i).gameObject;
        }
        t = currentPlatform.transform.FindChild("WaypointRight");
        waypointsRight = new GameObject[t.childCount];
        for (int i = 0; i < t.childCount; i++)
        {
            waypointsRight[i] = t.GetChild(i).gameObject;
        }
        t = currentPlatform.transform.FindChild("WaypointCenter");
        waypointsCenter = new GameObject[t.childCount];
        for (int i = 0; i < t.childCount; i++)
        {
            waypointsCenter[i] = t.GetChild(i).gameObject;
        }
        // Target becomes waypoint 0 while targetCounter stays 0, so the first advance picks
        // waypoint 0 again before moving on to 1.
        if (playerState == PlayerState.LEFT)
        {
            target = currentPlatform.transform.FindChild("WaypointLeft").transform.GetChild(0).position;
        }
        else if (playerState == PlayerState.RIGHT)
        {
            target = currentPlatform.transform.FindChild("WaypointRight").transform.GetChild(0).position;
        }
        else if (playerState == PlayerState.CENTER)
        {
            target = currentPlatform.transform.FindChild("WaypointCenter").transform.GetChild(0).position;
        }
    }
    void PlayerMove()
    {
        if (Vector3.Distance(transform.position, target) < 2)
        {
            FindPlayerTarget();
        }
    }

    void FindPlayerTarget()
    {
        if (playerState == PlayerState.LEFT)
        {
            // Past the last waypoint, target stays put until the next "Start" trigger resets the
            // counter.
            if (targetCounter < waypointsLeft.Length)
            {
                target = waypointsLeft[targetCounter].transform.position;
                targetCounter++;
            }
        }
        else if (playerState == PlayerState.RIGHT)
        {
            if (targetCounter < waypointsRight.Length)
            {
                target = waypointsRight[targetCounter].transform.position;
                targetCounter++;
            }
        }
        else if (playerState == PlayerState.CENTER)
        {
            if (targetCounter < waypointsCenter.Length)
            {
                target = waypointsCenter[targetCounter].transform.position;
                targetCounter++;
            }
        }
    }

}
