using UnityEngine;

/// <summary>
/// What occupies the slots of one track piece, on its lower and upper level.
/// </summary>
[System.Serializable]
public class Grid
{
	public GridPattern downPattern = new GridPattern();
	public GridPattern upPattern = new GridPattern();
}
