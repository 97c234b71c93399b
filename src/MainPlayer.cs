/*
 * Moves the player along the current platform's waypoints: it takes the next waypoint when close
 * enough, switches platform and track at each platform's end, and raises speed as it goes. Each
 * running frame, Update steers and moves toward target and adds to the score; PlayerLookAtTarget
 * calls FindPlayerTarget and then CheckForWaypointEnd, which picks the next platform through
 * PlatformSet and reloads waypoints. Recent targets are kept in waypointList so that during a
 * revive the player rewinds back through them before SetWaypointForRevive restores play. State is
 * shared through the static instance, GameManager, Global.playerProfile and ChildPlayer.
 */
using System;
using System.Collections;
using UnityEngine;

public class MainPlayer : MonoBehaviour
{
    /// <summary>
    /// Track chosen after a TrackSplitter platform; CENTER is also the state on ordinary platforms.
    /// </summary>
    public enum PlayerState
    {
        LEFT,
        RIGHT,
        CENTER
    }

    public MainPlayer.PlayerState playerState;
    public static MainPlayer instance;
    /// <summary>
    /// Waypoints being followed; after a TrackSplitter it holds the left or right split waypoints,
    /// or only the crash point.
    /// </summary>
    public GameObject[] waypointsCenter;
    public GameObject[] waypointsRight;
    public GameObject[] waypointsLeft;
    public Vector3 target;
    /// <summary>
    /// Index in waypointsCenter of the waypoint FindPlayerTarget uses next.
    /// </summary>
    public int targetCounter;
    public float playerMaxSpeed = 140f;
    public float playerCurrentSpeed = 100f;
    public float playerPrevSpeed = 100f;
    private float playerRotationSpeed = 3f;
    private float playerRotationOffset = 0.1f;
    /// <summary>
    /// Look-ahead radius: once the player is this close to target, the next waypoint is taken;
    /// CheckPlayerSpeed grows it with speed.
    /// </summary>
    private float playerToTargetDistance = 8f;
    private float playerToTargetOffset = 0.1f;
    /// <summary>
    /// Up to ten recent targets, oldest first, replayed newest first while rewinding for a revive.
    /// </summary>
    private ArrayList waypointList = new ArrayList();
    private Vector3 endPos;
    private Vector3 endDir;
    public GameObject currentPlatform;
    public GameObject prevPlatform;
    public float swipeLeftTarget;
    public bool isLeftSwiped;
    public float swipeRightTarget;
    public bool isRightSwiped;
    public bool isJumped;
    public float jumpTarget;
    public Animator childAnimator;
    public Animator camAnimator;
    /// <summary>
    /// Marks the TrackSplitter's end as handled, so the end of its split waypoints moves on to the
    /// next platform instead of choosing a track again.
    /// </summary>
    private bool isTrackSplitterDone;
    public float score;
    public AudioSource playerAudio;
    public Animator shipAnimator;
    public GameObject playerTrail;
    public AudioSource reviveRewind;

    /// <summary>
    /// The first MainPlayer to wake is kept as the shared instance; later ones leave it unchanged.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    private void Start()
    {
        playerState = PlayerState.CENTER;
        Global.playerProfile.playerStartingPosition = transform.position;
        Global.playerProfile.playerStartingRotation = transform.rotation;
    }

    private void Update()
    {
        if (GameManager.instance.isGamestarted)
        {
            PlayerLookAtTarget();
            PlayerMoveToTarget();
            // Score follows distance: at speed 100, 100 * 1 / 10 gives 10 points per second.
            score += playerCurrentSpeed * Time.deltaTime / 10f;
            int wholeScore = (int)score;
            GameManager.instance.score = wholeScore;
            Global.achievements.scoreAchievement1(wholeScore);
        }
        else if (Global.playerProfile.isPlayerResetForRevive)
        {
            // During a revive the player moves back to target at a fixed 100 units per second, and
            // on arrival takes the next older target.
            if (Vector3.Distance(transform.position, target) > 0.1f)
            {
                transform.position = Vector3.MoveTowards(transform.position, target, 100f * Time.deltaTime);
            }
            else
            {
                SetWaypointForRevive();
            }
        }
    }

    /// <summary>
    /// While history remains, the newest entry becomes the target and is removed. Once it is empty,
    /// the ship, trail and afterburn show again, revive mode ends, the game is paused with the
    /// revive timer started, and collider and input come back.
    /// </summary>
    public void SetWaypointForRevive()
    {
        if (waypointList.Count == 0)
        {
            reviveRewind.Stop();
            ChildPlayer.instance.parentShip.SetActive(true);
            ChildPlayer.instance.trailObj.SetActive(true);
            ChildPlayer.instance.afterburnObj.SetActive(true);
            Global.playerProfile.isPlayerResetForRevive = false;
            Global.playerProfile.isPlayerReset = true;
            GameManager.instance.isGamepaused = true;
            ChildPlayer.instance.ReviveTimer();
            ChildPlayer.instance.childPlayerCollider.enabled = true;
            GameManager.instance.isInputOff = false;
            // Dying on a TrackSplitter restarts its center waypoints: waypoint 0 goes into the
            // history, target becomes waypoint 1 with targetCounter 2, and the splitter collider
            // is re-enabled so a track can be chosen again.
            if (currentPlatform.name == "TrackSplitter")
            {
                PlatformSet.instance.isLeftTrack = false;
                PlatformSet.instance.isRightTrack = false;
                playerState = PlayerState.CENTER;
                SetWaypoints();
                isTrackSplitterDone = false;
                targetCounter = 0;
                target = waypointsCenter[targetCounter].transform.position;
                targetCounter++;
                ChildPlayer.instance.splitterCollider.enabled = true;
                waypointList.Add(target);
                target = waypointsCenter[targetCounter].transform.position;
                targetCounter++;
            }
            if (ChildPlayer.instance.mainCamera.enabled)
            {
                ChildPlayer.instance.mainCamAnimator.SetBool("isDead", false);
            }
            else if (ChildPlayer.instance.subCamera.enabled)
            {
                ChildPlayer.instance.subCamAnimator.SetBool("isDead", false);
            }
            GameManager.instance.isInputOff = false;
        }
        else
        {
            target = (Vector3)waypointList[waypointList.Count - 1];
            waypointList.RemoveAt(waypointList.Count - 1);
        }
    }

    /// <summary>
    /// Aims at the first waypoint but leaves targetCounter alone, so callers set it themselves.
    /// </summary>
    public void SetWaypoints()
    {
        WaypointManager waypointManager = currentPlatform.GetComponent<WaypointManager>();
        waypointsCenter = new GameObject[waypointManager.waypoints.Length];
        for (int i = 0; i < waypointManager.waypoints.Length; i++)
        {
            waypointsCenter[i] = waypointManager.waypoints[i];
        }
        target = waypointsCenter[0].transform.position;
    }

    public void SetWaypointForSplitTrack()
    {
        GameManager.instance.isInputOff = true;
        WaypointManager waypointManager = currentPlatform.GetComponent<WaypointManager>();
        if (playerState == PlayerState.LEFT)
        {
            waypointsCenter = new GameObject[waypointManager.leftWaypoints.Length];
            for (int i = 0; i < waypointsCenter.Length; i++)
            {
                waypointsCenter[i] = waypointManager.leftWaypoints[i];
            }
        }
        else if (playerState == PlayerState.RIGHT)
        {
            waypointsCenter = new GameObject[waypointManager.rightWaypoints.Length];
            for (int j = 0; j < waypointsCenter.Length; j++)
            {
                waypointsCenter[j] = waypointManager.rightWaypoints[j];
            }
        }
        else
        {
            // With CENTER chosen, the only waypoint is PlatformSet's crash point, so the player
            // flies into it.
            waypointsCenter = new GameObject[1];
            waypointsCenter[0] = PlatformSet.instance.crashPoint;
        }
        target = waypointsCenter[0].transform.position;
    }

    /// <summary>
    /// Starts at index 10, so the platform needs at least 11 waypoints; target becomes waypoint 10
    /// and targetCounter 11.
    /// </summary>
    public void SetFirstTimeTarget()
    {
        WaypointManager waypointManager = currentPlatform.GetComponent<WaypointManager>();
        waypointsCenter = new GameObject[waypointManager.waypoints.Length];
        for (int i = 0; i < waypointManager.waypoints.Length; i++)
        {
            waypointsCenter[i] = waypointManager.waypoints[i];
        }
        targetCounter = 10;
        target = waypointsCenter[targetCounter].transform.position;
        targetCounter++;
    }

    /// <summary>
    /// Only increases count: a gain of 0.5 adds 0.05 to the rotation speed and the look-ahead
    /// radius and passes 0.5 to FollowTarget. playerPrevSpeed is always updated, so each gain is
    /// applied once.
    /// </summary>
    private void CheckPlayerSpeed()
    {
        float speedGain = playerCurrentSpeed - playerPrevSpeed;
        if (speedGain > 0f)
        {
            playerRotationSpeed += speedGain * playerRotationOffset;
            playerToTargetDistance += speedGain * playerToTargetOffset;
            FollowTarget.instance.ChangeOffsetValues(speedGain);
            FollowTarget.instance.ChangeMotionBlurValues(speedGain);
        }
        playerPrevSpeed = playerCurrentSpeed;
    }

    private void PlayerLookAtTarget()
    {
        // Advancing before steering turns the player toward the new waypoint in the same frame it
        // enters the radius.
        if (Vector3.Distance(transform.position, target) < playerToTargetDistance)
        {
            FindPlayerTarget();
            CheckForWaypointEnd();
        }
        Vector3 direction = Vector3.Normalize(target - transform.position);
        if (direction != Vector3.zero)
        {
            // A factor of deltaTime * 10 closes about a sixth of the remaining turn per frame at
            // 60 fps.
            transform.forward = Vector3.Lerp(transform.forward, direction, Time.deltaTime * 10f);
        }
    }

    private void PlayerMoveToTarget()
    {
        transform.position = Vector3.MoveTowards(transform.position, target, playerCurrentSpeed * Time.deltaTime);
    }

    private void FindPlayerTarget()
    {
        // Past the last waypoint, target stays put until new waypoints are loaded.
        if (targetCounter < waypointsCenter.Length)
        {
            target = waypointsCenter[targetCounter].transform.position;
            if (waypointList.Count >= 10)
            {
                waypointList.RemoveAt(0);
            }
            waypointList.Add(target);
            targetCounter++;
        }
    }

    private void CheckForWaypointEnd()
    {
        // The platform counts as finished once the target is within 1 unit of its last waypoint,
        // right after that waypoint is chosen and before the player reaches it.
        if (Vector3.Distance(target, waypointsCenter[waypointsCenter.Length - 1].transform.position) < 1f)
        {
            instance.targetCounter = 0;
            if (currentPlatform.name.Equals("TrackSplitter") && !isTrackSplitterDone)
            {
                // With a head or mega start the side is forced (local x <= 0 goes left), and the
                // child's swipe state is set to match.
                if (Global.playerProfile.isHeadStartActivated || Global.playerProfile.isMegaStartActivated)
                {
                    if (ChildPlayer.instance.transform.localPosition.x <= 0f)
                    {
                        ChildPlayer.instance.currentValue = ChildPlayer.instance.maxLeftValue;
                        ChildPlayer.instance.leftSwipeValue = new Vector3(-10f, 0f, 0f);
                        ChildPlayer.instance.isRightSwiped = false;
                        ChildPlayer.instance.isLeftSwiped = true;
                        PlatformSet.instance.isRightTrack = false;
                        PlatformSet.instance.isLeftTrack = true;
                        playerState = PlayerState.LEFT;
                    }
                    else
                    {
                        ChildPlayer.instance.currentValue = ChildPlayer.instance.maxRightValue;
                        ChildPlayer.instance.rightSwipeValue = new Vector3(10f, 0f, 0f);
                        ChildPlayer.instance.isRightSwiped = true;
                        ChildPlayer.instance.isLeftSwiped = false;
                        PlatformSet.instance.isRightTrack = true;
                        PlatformSet.instance.isLeftTrack = false;
                        playerState = PlayerState.RIGHT;
                    }
                }
                else if (ChildPlayer.instance.transform.localPosition.x < -2f)
                {
                    PlatformSet.instance.isLeftTrack = true;
                    playerState = PlayerState.LEFT;
                    childAnimator.SetBool("isSplitterRight", false);
                    camAnimator.SetBool("isSplitterRight", false);
                    childAnimator.SetBool("isSplitterLeft", true);
                    camAnimator.SetBool("isSplitterLeft", true);
                }
                else if (ChildPlayer.instance.transform.localPosition.x > 2f)
                {
                    PlatformSet.instance.isRightTrack = true;
                    playerState = PlayerState.RIGHT;
                    childAnimator.SetBool("isSplitterRight", true);
                    camAnimator.SetBool("isSplitterRight", true);
                    childAnimator.SetBool("isSplitterLeft", false);
                    camAnimator.SetBool("isSplitterLeft", false);
                }
                else
                {
                    PlatformSet.instance.isLeftTrack = false;
                    PlatformSet.instance.isRightTrack = false;
                    playerState = PlayerState.CENTER;
                }
                // Set before the split waypoints load, so their end takes the other branch.
                isTrackSplitterDone = true;
                SetWaypointForSplitTrack();
                PlatformSet.instance.ChangeTrackSetAfterSplitter();
                PlatformSet.instance.platformCounter = 0;
            }
            else
            {
                childAnimator.SetBool("isSplitterRight", false);
                camAnimator.SetBool("isSplitterRight", false);
                childAnimator.SetBool("isSplitterLeft", false);
                camAnimator.SetBool("isSplitterLeft", false);
                isTrackSplitterDone = false;
                // While either track flag is set, the next platform comes through the
                // after-splitter path.
                if (PlatformSet.instance.isLeftTrack || PlatformSet.instance.isRightTrack)
                {
                    PlatformSet.instance.ChangeCurrentPlaformAfterSplitter();
                }
                else
                {
                    PlatformSet.instance.ChangeCurrentPlaform();
                }
                instance.SetWaypoints();
                playerState = PlayerState.CENTER;
                // Speed rises once per platform. With a head start it goes 100, 110, 120, 130 and
                // holds at playerMaxSpeed - 10; a mega start climbs to the full 140.
                if (Global.playerProfile.isHeadStartActivated)
                {
                    if (playerCurrentSpeed < playerMaxSpeed - 10f)
                    {
                        playerCurrentSpeed += 10f;
                    }
                    else
                    {
                        playerCurrentSpeed = playerMaxSpeed - 10f;
                    }
                }
                else if (Global.playerProfile.isMegaStartActivated)
                {
                    if (playerCurrentSpeed < playerMaxSpeed)
                    {
                        playerCurrentSpeed += 10f;
                    }
                    else
                    {
                        playerCurrentSpeed = playerMaxSpeed;
                    }
                }
                else if (playerCurrentSpeed < playerMaxSpeed)
                {
                    playerCurrentSpeed += 0.5f;
                    if (GameManager.instance.playerStrafeDist < 1.4f)
                    {
                        GameManager.instance.playerStrafeDist += 0.01f;
                    }
                    else
                    {
                        GameManager.instance.playerStrafeDist = 1.4f;
                    }
                }
                else
                {
                    playerCurrentSpeed = playerMaxSpeed;
                }
                CheckPlayerSpeed();
            }
        }
    }
}
