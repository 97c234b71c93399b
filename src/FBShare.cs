/*
 * Drives Facebook login and link sharing, keeping two indicator objects and the profile's
 * isFbLoggedIn flag in step. postonFB and FBLoggedIn both show noInternet when offline; with an
 * SDK session they share at once through OnLoggedIn, otherwise checkFBLogin asks for read
 * permissions and LoginCallback shares once login succeeds. ShareCallback only logs the outcome.
 */
using UnityEngine;
using Facebook.Unity;
using System.Collections;
using System.Collections.Generic;

public class FBShare : MonoBehaviour
{

	public GameObject fBLogin, fBLogOut;
	public GameObject noInternet;
	// Use this for initialization
	void Start ()
	{
		// The stored flag picks the indicator: false shows fBLogOut, true shows fBLogin.
		if (!Global.playerProfile.isFbLoggedIn) {
			fBLogOut.SetActive (true);
			fBLogin.SetActive (false);
		} else {
			fBLogOut.SetActive (false);
			fBLogin.SetActive (true);
		}
	}
	
	void OnLoggedIn ()
	{
		FlurryClass.setFlurryEvent (22);
		// Any exception from sharing is swallowed, leaving the flag and indicators as already set.
		try {
			Global.playerProfile.isFbLoggedIn = true;
			fBLogin.SetActive (true);
			fBLogOut.SetActive (false);
			FB.ShareLink(
				new System.Uri ("https://store.example/app/aero-drive"), 
				"Aero Drive",
				"Play the awesome Racing Game and Enjoy !\nThis game is driving me crazy! Try it.",
				new System.Uri ("https://cdn.example/aerodrive/splash.png"), 
				ShareCallback);
		} catch (System.Exception) {
		}
	}
	
	void ShareCallback (IResult result)
	{
		if (!string.IsNullOrEmpty (result.Error)) {
			print ("Get Error=" + result.Error + "-------Text=" + result.RawResult);
		} else {
			if (!FB.IsLoggedIn) {
				print ("Login error");
			} else {
				print ("Share Success");
			}
		}
	}

	public void postonFB ()
	{
		if (!Global.playerProfile.checkInternetConnection ()) {
			noInternet.SetActive (true);
		} else {
			if (FB.IsLoggedIn) {
				OnLoggedIn ();
				Global.playerProfile.isFbLoggedIn = true;
			} else {
				// Login runs asynchronously; LoginCallback sets the flag and shares once it succeeds,
				// so the flag is cleared here until then.
				checkFBLogin ();
				Global.playerProfile.isFbLoggedIn = false;
				fBLogin.SetActive (false);
				fBLogOut.SetActive (true);
			}
		}
	}
	
	void LoginCallback (ILoginResult result)
	{
		// A cancelled or failed login changes nothing here.
		if (FB.IsLoggedIn) {
			Global.playerProfile.isFbLoggedIn = true;
			fBLogin.SetActive (true);
			fBLogOut.SetActive (false);
			FB.ShareLink (
				new System.Uri ("https://store.example/app/aero-drive"),
				"Aero Drive",
				"Play the awesome Racing Game and Enjoy !\nThis game is driving me crazy! Try it.",
				new System.Uri ("https://cdn.example/aerodrive/splash.png"), 
				ShareCallback);
		}
	}

	public void checkFBLogin ()
	{
		var perms = new List<string> (){ "public_profile", "email", "user_friends" };
		FB.LogInWithReadPermissions (perms, LoginCallback);
	}

	/// <summary>
	/// Unlike postonFB, this leaves the flag and indicators alone until login completes.
	/// </summary>
	public void FBLoggedIn ()
	{
		if (!Global.playerProfile.checkInternetConnection ()) {
			noInternet.SetActive (true);
		} else {
			if (FB.IsLoggedIn) {
				OnLoggedIn ();
			} else {
				checkFBLogin ();
			}
		}
	}

	/// <summary>
	/// Logs out up to twice, 0.2 and 0.5 seconds after starting, each time only if a session
	/// remains.
	/// </summary>
	IEnumerator FbForceLogOut ()
	{
		yield return new WaitForSeconds (0.2f);
		if (FB.IsLoggedIn) {
			FB.LogOut ();
		}
		yield return new WaitForSeconds (0.3f);
		if (FB.IsLoggedIn) {
			FB.LogOut ();
		}
	}

}
