/*
 * Schedules five alarms through an Android plugin object and grants a coin reward chosen by the
 * message string that plugin returns. Awake starts the analytics session. Start creates the plugin
 * object, calls cancelNotification, schedules the alarms, then runs OnNotificationReward. That
 * coroutine maps "0" to "4" to a day label and a reward of 10 to 50 coins, saves the profile and
 * queues analytics records.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AlarmManagerScript : MonoBehaviour {

    private AndroidJavaObject nativeObj;

	private string data = "Nothing";

	private string activity = "com.unity3d.player.UnityPlayerActivity";

	private string GameName = "Aero Drive";

	// Use this for initialization
	void Awake () {
		FlurryClass.StartFlurrySession();
	}
	
	void Start () {
		// nativeObj must exist before ClearNotification, CallNotification and the coroutine run,
		// since each calls through it; calling the public CallNotification before Start would
		// dereference null.
		if (nativeObj == null)
		{
			nativeObj = new AndroidJavaObject("com.nordenex.notificationmanager.AlarmReceiver");
		}
		ClearNotification ();
		CallNotification ();
		StartCoroutine("OnNotificationReward");
	}

	IEnumerator OnNotificationReward () {
		data = nativeObj.CallStatic<string>("getNotificationMessage");	

		// "Nothing" is both the field's default and the no-message value; any string other than
		// "0" to "4" also changes nothing.
		if(data != "Nothing"){
			if(data == "0")
			{
				Global.notificationDay = "day_1";
				Global.playerProfile.totalCoins += 10;
				Global.playerProfile.SaveProfile();
				FlurryClass.setFlurryEvent(30);
			}else if(data == "1")
			{
				Global.notificationDay = "day_3";
				Global.playerProfile.totalCoins += 20;
				Global.playerProfile.SaveProfile();
				FlurryClass.setFlurryEvent(30);
			}else if(data == "2")
			{
				Global.notificationDay = "day_7";
				Global.playerProfile.totalCoins += 30;
				Global.playerProfile.SaveProfile();
				FlurryClass.setFlurryEvent(30);
			}else if(data == "3")
			{
				Global.notificationDay = "day_15";
				Global.playerProfile.totalCoins += 40;
				Global.playerProfile.SaveProfile();
				FlurryClass.setFlurryEvent(30);
				FlurryClass.setFlurryEvent(31);
			}else if(data == "4")
			{
				Global.notificationDay = "day_30";
				Global.playerProfile.totalCoins += 50;
				Global.playerProfile.SaveProfile();
				FlurryClass.setFlurryEvent(30);
				FlurryClass.setFlurryEvent(31);
			}
		}
		// All work happens before this yield, so the coroutine finishes in its first step.
		yield return new WaitForSeconds(0f);
	}

	public void CallNotification()
	{
		// Indices 0 to 4 match the "0" to "4" cases in OnNotificationReward, and the delays are
		// 86400 times 1, 3, 7, 15 and 30, the same numbers as the day_N labels set there.
		nativeObj.CallStatic("startAlarm", GameName, GameName,"SP1!!", 86400, 0,activity);
		nativeObj.CallStatic("startAlarm", GameName, GameName,"SP2!!” ", 259200, 1,activity);
		nativeObj.CallStatic("startAlarm", GameName, GameName,"SP3!!", 604800, 2,activity);
		nativeObj.CallStatic("startAlarm", GameName, GameName,"SP4!!", 1296000, 3,activity);
		nativeObj.CallStatic("startAlarm", GameName, GameName,"SP5!!", 2592000, 4,activity);
	}

	void ClearNotification()
	{
		nativeObj.CallStatic("cancelNotification");

	}
}
