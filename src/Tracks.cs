using UnityEngine;

/// <summary>
/// Slot transforms of one track piece, on its lower and upper level.
/// </summary>
[System.Serializable]
public class Tracks
{
	public TrackPattern downPattern = new TrackPattern();
	public TrackPattern upPattern = new TrackPattern();
}
