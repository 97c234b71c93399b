/*
 * Sets quality level 3 on devices with more than 600 MB of system memory and level 2 otherwise,
 * also applying the expensive changes.
 */
using UnityEngine;

public class qualitysettingsadjuster : MonoBehaviour {

	void Start () {
		AppQualitySettings();
	}

	void AppQualitySettings()
	{
        if (SystemInfo.systemMemorySize > 600)
        {
            QualitySettings.SetQualityLevel(3, true);
        }
        else
        {
            QualitySettings.SetQualityLevel(2, true);
        }
	}



}
