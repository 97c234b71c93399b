/*
 * Counts frames in one-second windows of level time and draws the last count in an on-screen
 * label.
 */
using UnityEngine;

public class FPSDisplayScript : MonoBehaviour
{

	float secondStart;
	public int fps;
	public int lastFPS;
	public GUIStyle textStyle;
	// Use this for initialization
	void Start ()
	{
		secondStart = Time.timeSinceLevelLoad;
		textStyle.normal.textColor = Color.white;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Time.timeSinceLevelLoad - secondStart <= 1) {
			fps++;
		} else {
			// The +1 counts the frame that closes the window: 59 counted frames report 60.
			lastFPS = fps+1;
			secondStart = Time.timeSinceLevelLoad;
			fps = 0;
		}
	}

	void OnGUI ()
	{
		GUI.Label (new Rect (450, 5, 30, 30), "" + lastFPS, textStyle);
	}
}
