/*
 * Drops a line of coins along one of three lanes, picked at random in Start, and places one random
 * obstacle on an inner center-lane waypoint. GenerateCoinPositions moves the currentPosition
 * marker to the lane's second waypoint and sets targetPosition to its third. Each LateUpdate then
 * moves the marker halfway toward that target and spawns a coin at every step.
 */
using UnityEngine;

public class CoinGeneration : MonoBehaviour {
	public GameObject coin;
	public GameObject[] obstacles;
	public GameObject[] leftWaypoints;
	public GameObject[] rightWaypoints;
	public GameObject[] centerWaypoints;
	public Transform currentPosition;
	Vector3 targetPosition;
	void Start () {
		GenerateCoinPositions();
	}
	
	public void GenerateCoinPositions()
	{

        // Integer Random.Range excludes its upper bound, so lane is 0, 1 or 2; each lane array
        // needs at least three waypoints.
        int lane = Random.Range(0, 3);
		switch(lane)
		{
		case 0:
              currentPosition.position = leftWaypoints[1].transform.position;
              currentPosition.rotation = leftWaypoints[1].transform.rotation;

              targetPosition = leftWaypoints[2].transform.position;
            break;
		case 1:
              currentPosition.position = centerWaypoints[1].transform.position;
              currentPosition.rotation = centerWaypoints[1].transform.rotation;

              targetPosition = centerWaypoints[2].transform.position;
              break;
		case 2:
              currentPosition.position = rightWaypoints[1].transform.position;
              currentPosition.rotation = rightWaypoints[1].transform.rotation;
              targetPosition = rightWaypoints[2].transform.position;
            break;
        }

        int obstacleValue = Random.Range(0, obstacles.Length);
        // Yields 1 through Length - 2, skipping the first and last center waypoints; with five
        // waypoints the obstacle lands on index 1, 2 or 3.
        int centerPositionValue = Random.Range(1, centerWaypoints.Length - 1);
        Instantiate(obstacles[obstacleValue], centerWaypoints[centerPositionValue].transform.position, centerWaypoints[centerPositionValue].transform.rotation);

    }
	void LateUpdate () {
        // Halving the gap ends after a few frames: from 8 units away the marker goes to 4, 2 and
        // 1, leaving three coins, then stops because 1 is not greater than 1.
        if (Vector3.Distance(currentPosition.position, targetPosition) > 1)
        {
            Quaternion newRot = Quaternion.LookRotation(targetPosition-currentPosition.position, Vector3.up);
            currentPosition.rotation = Quaternion.Slerp(currentPosition.rotation, newRot, 0.5f);
            currentPosition.position = Vector3.Lerp(currentPosition.position, targetPosition, 0.5f);
            Instantiate(coin, currentPosition.position, currentPosition.rotation);
        }

    }


    /// <summary>
    /// Cubic Bézier weights (1-t)^3, 3(1-t)^2 t, 3(1-t) t^2 and t^3 sum to 1; at t = 0.5 they are
    /// 0.125, 0.375, 0.375 and 0.125.
    /// </summary>
    Vector3 CalculateBezierPoint(float t, Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3)
    {
        float u = 1f - t;
        float uu = u * u;
        float uuu = uu * u;

        float tt = t * t;
        float ttt = tt * t;

        Vector3 p = uuu * p0;
        p += 3f * uu * t * p1;
        p += 3f * u * tt * p2;
        p += ttt * p3;
      
        return p;
    }

 

}
