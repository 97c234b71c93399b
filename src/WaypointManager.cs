using UnityEngine;

/// <summary>
/// Waypoints of one platform: the centre line and, on a splitter, the two branch lines.
/// </summary>
public class WaypointManager : MonoBehaviour
{
	public GameObject[] waypoints;
	public GameObject[] leftWaypoints;
	public GameObject[] rightWaypoints;
	public bool isUsed;
}
