/*
 * On start, labels the device by memory: above 600 MB of system RAM, or otherwise.
 */
using UnityEngine;

public class DeviceOptimization : MonoBehaviour
{
	public string CurrentDevice;
	// Use this for initialization
	void Start ()
	{
		if (SystemInfo.systemMemorySize > 600) {
			CurrentDevice = "Greater then 512MB...";
		} else {
			CurrentDevice = "512 Ram Device...";
		}
	}
}
