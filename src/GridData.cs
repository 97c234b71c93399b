using UnityEngine;

/// <summary>
/// One grid slot: what is placed there ("empty", "coin", "blocker", "shield"), where, and on which level.
/// </summary>
[System.Serializable]
public class GridData
{
	public enum LevelType
	{
		none,
		down,
		up
	}

	public string name = "empty";
	public Vector3 position;
	public LevelType level;
}
