/*
 * Fills a segment once in Start by activating objects already placed in the scene: one random coin
 * group in a random lane, one random power-up in an independently chosen lane, and one random
 * obstacle. The coins and the power-up can land in the same lane.
 */
using UnityEngine;

public class RandomGenerator : MonoBehaviour
{
    public GameObject[] leftCoins, rightCoins, centerCoins;
    public GameObject[] leftPowerUps, rightPowerUps, centerPowerUps;
    public GameObject[] obstacles;
    int randomValue;

    // Use this for initialization
    void Start()
    {
        randomValue = Random.Range(0, 3);
        switch (randomValue)
        {
            case 0:
                GameObject gotActive = leftCoins[Random.Range(0, leftCoins.Length)];
                gotActive.SetActive(true);
                // Activating the group does not switch on children that are themselves inactive,
                // so each direct child is enabled too; power-ups get no such pass.
                foreach (Transform t in gotActive.transform)
                {
                    t.gameObject.SetActive(true);
                }
                break;
            case 1:
                GameObject gotActive1 = rightCoins[Random.Range(0, rightCoins.Length)];
                gotActive1.SetActive(true);
                foreach (Transform t in gotActive1.transform)
                {
                    t.gameObject.SetActive(true);
                }
                break;
            case 2:
                GameObject gotActive2 = centerCoins[Random.Range(0, centerCoins.Length)];
                gotActive2.SetActive(true);
                foreach (Transform t in gotActive2.transform)
                {
                    t.gameObject.SetActive(true);
                }
                break;
        }
        randomValue = Random.Range(0, 3);
        switch (randomValue)
        {
            case 0:
                // Each array needs at least one entry, because Random.Range(0, 0) returns 0 and
                // would index past an empty array.
                leftPowerUps[Random.Range(0, leftPowerUps.Length)].SetActive(true);
                break;
            case 1:
                rightPowerUps[Random.Range(0, rightPowerUps.Length)].SetActive(true);
                break;
            case 2:
                centerPowerUps[Random.Range(0, centerPowerUps.Length)].SetActive(true);
                break;
        }
        obstacles[Random.Range(0, obstacles.Length)].SetActive(true);
    }
}
