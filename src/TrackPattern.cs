using UnityEngine;

/// <summary>
/// Twenty slot transforms for each lane of one level.
/// </summary>
[System.Serializable]
public class TrackPattern
{
	public Transform[] left = new Transform[20];
	public Transform[] center = new Transform[20];
	public Transform[] right = new Transform[20];
}
