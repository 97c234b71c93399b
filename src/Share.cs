/*
 * Button handlers for rating the app, the page like, feedback mail and sharing. rateTheApp hides
 * the rate popup and shows the no-internet popup and stops when there is no connection. Otherwise
 * it sends an event chosen by the current screen name and opens the store page. ShareScreenshot
 * writes a bundled texture to persistent storage as a PNG and, outside the editor, hands it to an
 * Android send intent with text and subject extras.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

using System.IO;

public class Share : MonoBehaviour 
{
    public AudioSource buttonClick;

    public GameObject noInternetPopUp;
    public GameObject ratePopUp;

    public void rateTheApp()
    {
        
		if (ratePopUp.activeSelf == true) {
			ratePopUp.SetActive(false);
		}

		if (Global.playerProfile.checkInternetConnection () == false) {
			noInternetPopUp.SetActive (true);
			return;
		}

		// Event 27 is sent from the main screen and 26 from any other screen.
		if (Global.playerProfile.screenName == "main_screen") {
            FlurryClass.setFlurryEvent(27);
        } else {
            FlurryClass.setFlurryEvent(26);
        }

		Application.OpenURL("https://play.google.com/store/apps/details?id=com.nordenex.spacerun2");
    }

	public void facebookLike () {
		Application.OpenURL ("https://www.facebook.com/pages/example-page/000000000000000");
	}

    IEnumerator ShareScore()
    {
        yield return new WaitForSeconds(0.2f);
    }

    public void ShareScreenshot()
    {
        // Resources.Load needs a texture named splash under a Resources folder, and EncodeToPNG
        // needs that texture to be readable.
        Texture2D tex = (Texture2D)Resources.Load("splash");

        string filePath = Path.Combine(Application.persistentDataPath, "splash.png");
        File.WriteAllBytes(filePath, tex.EncodeToPNG());

        // The Java bridge exists only on a device, so in the editor the file is written but
        // nothing is shared.
        if (!Application.isEditor)
        {
            //Create intent for action send
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

            //create image URI to add to intent
            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
            // The URI points straight at the file written above, through a file scheme path.
            AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + filePath);

            //Add data to the intent
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "Play the awesome Racing Game and share it with your friends!\nFor Android: https://play.google.com/store/apps/details?id=com.nordenex.spacerun2");
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "Hey! Check out this awesome app");

            //Set the type of sharing that is happening
            intentObject.Call<AndroidJavaObject>("setType", "image/*");

            //Get the current activity
            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject curActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

            //Start the activity by sending the intent data
            curActivity.Call("startActivity", intentObject);
        }
    }

	public void OnSendClick() {
		// EscapeURL percent-encodes the address before it is placed in the mailto link.
		string emailAddress = WWW.EscapeURL("mobile@studio.example");
		string mailto = string.Format("mailto:" + emailAddress + "?subject=Feedback Mail");
		Application.OpenURL (mailto);
	}
}
