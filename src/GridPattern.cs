using UnityEngine;

/// <summary>
/// Twenty slot records for each lane of one level, all starting "empty".
/// </summary>
[System.Serializable]
public class GridPattern
{
	public GridData[] left = Slots();
	public GridData[] center = Slots();
	public GridData[] right = Slots();

	static GridData[] Slots()
	{
		GridData[] slots = new GridData[20];
		for (int i = 0; i < slots.Length; i++)
		{
			slots[i] = new GridData();
		}
		return slots;
	}
}
