/*
 * Initializes the Facebook SDK and, once ready, reports app activation; while the SDK hides the
 * game, time is frozen by timeScale 0 and restored to 1.
 */
using UnityEngine;
using Facebook.Unity;

public class FbInit : MonoBehaviour {

	// Use this for initialization
	void Start () {
		FB.Init (SetInit, OnHideUnity);
	}

	void SetInit() {
		if (FB.IsInitialized) {
			FB.ActivateApp ();
		} else {
			Debug.Log ("Failed to Initialize the Facebook SDK");
		}
	}
	
	void OnHideUnity (bool isGameShown) {
		if (!isGameShown) {
			Time.timeScale = 0;
		} else {
			Time.timeScale = 1;
		}
	}
}
