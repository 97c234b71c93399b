/*
 * Switches a track piece's optional content on and off. Start hides decorative side objects and
 * their animators on devices with 600 MB or less. EnableObstacles activates one of two obstacle
 * and coin sets, and DisableObjects hides them all again. The static isDeviceMemoryLess flag is
 * shared by every instance, and a power-up counter held by PlatformSet cycles power-ups across
 * pieces.
 */
using UnityEngine;

public class TestState : MenuState
{

    public GameObject track;
    public GameObject[] leftTrack;
    public GameObject[] rightTrack;
    public GameObject[] obstacles;
    public GameObject[] obstacles1Pos;
    public GameObject[] obstacles2Pos;
    public GameObject crashPosition;
    public GameObject[] coins;
    public GameObject[] coinPos1;
    public GameObject[] coinPos2;
	public GameObject[] powerUps1;
    public GameObject[] sideObjects;
    public Animator[] objAnimator;
    public static bool isDeviceMemoryLess=false;
    Vector3 resetPos = new Vector3(0, 0, 0);
    Quaternion resetRot = Quaternion.identity;

    // Use this for initialization
    void Start()
    {
        // Only the first instance to detect low memory sets the flag. Every instance started
        // afterwards skips the memory check, narrows the strafe distance to 1.35 and hides its
        // side objects.
        if (!isDeviceMemoryLess)
        {
            if (SystemInfo.systemMemorySize <= 600)
            {
                DisableSideObjects();
                isDeviceMemoryLess = true;
            }
        }
        else
        {
            GameManager.instance.playerStrafeDist = 1.35f;
            DisableSideObjects();
        }
    }

    public void DisableSideObjects()
    {
        for (int i = 0; i < sideObjects.Length; i++)
        {
            sideObjects[i].SetActive(false);
        }
        for (int i = 0; i < objAnimator.Length; i++)
        {
            objAnimator[i].enabled = false;
        }
    }

    public void EnableObstacles()
    {
        int obstacleCount = obstacles.Length;
        int randomObstacle = 0;
        if (obstacleCount > 0)
        {
            // Random.Range excludes the maximum; any draw other than 0 activates obstacles[1],
            // while the raw draw is passed on to index coins.
            randomObstacle = Random.Range(0, obstacleCount);
            if (randomObstacle == 0)
            {
                obstacles[0].SetActive(true);
            }
            else
            {
                obstacles[1].SetActive(true);
            }
            ResetCoins(randomObstacle);
        }

    }

    public void ResetCoins(int id)
    {
        coins[id].SetActive(true);
        if (id == 0)
        {
            for (int i = 0, j = coinPos1.Length; i < j; i++)
            {
                if (coinPos1[i] != null)
                {
                    coinPos1[i].SetActive(true);
                    coinPos1[i].transform.localPosition = resetPos;
                    coinPos1[i].transform.localRotation = resetRot;
                }
            }
            // Power-ups follow set 0 only. The shared counter steps 0, 1, 2, 0, so powerUps1 needs
            // three entries whenever it has any, and the counter advances only when the current
            // entry exists.
            if (powerUps1.Length > 0 && powerUps1[PlatformSet.instance.powerUpCounter] != null)
            {
                    powerUps1[PlatformSet.instance.powerUpCounter].SetActive(true);
                    PlatformSet.instance.powerUpCounter++;
                    if (PlatformSet.instance.powerUpCounter > 2)
                    {
                        PlatformSet.instance.powerUpCounter = 0;
                    }
            }
        }
        else
        {
            for (int i = 0, j = coinPos2.Length; i < j; i++)
            {
                if (coinPos2[i] != null)
                {
                    coinPos2[i].SetActive(true);
                    coinPos2[i].transform.localPosition = resetPos;
                    coinPos2[i].transform.localRotation = resetRot;
                }
            }
        }

    }

    /// <summary>
    /// Assumes coins and obstacles have at least two entries whenever they are non-empty; null
    /// power-up entries are skipped.
    /// </summary>
    public void DisableObjects()
    {
        for (int i = 0, j = powerUps1.Length; i < j; i++)
        {
            if (j > 0)
            {
                if (powerUps1[i] != null)
                {
                    powerUps1[i].SetActive(false);
                }
            }
        }
        if (coins.Length > 0)
        {
            coins[0].SetActive(false);
            coins[1].SetActive(false);
        }
        if (obstacles.Length > 0)
        {
            obstacles[0].SetActive(false);
            obstacles[1].SetActive(false);
        }
    }
}
