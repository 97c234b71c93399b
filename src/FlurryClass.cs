/*
 * Queues analytics records as comma-joined strings and later sends them as named events with seven
 * parameters. setFlurryEvent maps a numeric state to one record: state 0 starts the session,
 * states 1 to 32 append "type,detail1..detail5,delta,balance" to the shared
 * Global.flurryEventList, and any other state does nothing. SendFlurryEvents drains that list,
 * splitting each record into eight fields and passing them through sendGenericEvent to SendEvent,
 * which forwards to AnalyticsService.LogEvent. Records wait in the list until SendFlurryEvents
 * runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlurryClass
{
	public const int NONE = 0;
	public const int PROGRESSION = 1;
	public const int MONETIZATION = 2;
	public const int BOTH = 3;
	
	/// <summary>
	/// Every method is static, so callers never need an instance; the empty constructor does no
	/// setup.
	/// </summary>
	public FlurryClass()
	{
	}

	/// <summary>
	/// Starts the analytics session; AlarmManagerScript calls it in Awake.
	/// </summary>
	public static void StartFlurrySession()
	{
		AnalyticsService.StartSession();
	}
	// send events
	public static void SendEvent(string eventName)
	{
	}


	/// <summary>
	/// Sends one event with its parameters. The timed-event overloads below have empty bodies, so
	/// passing data to them records nothing.
	/// </summary>
	public static void SendEvent(string eventName, Dictionary<string, string> parameters, int value = 0)
	{
		// Only the name and parameters are forwarded; the value argument is accepted but not
		// passed on, so a nonzero value has no effect here.
		AnalyticsService.LogEvent(eventName, parameters);
	}

	public static void StartTimedEvent(string eventName)
	{
	}
	
	public static void StartTimedEvent(string eventName, Dictionary<string, string> parameters, int value = 0)
	{
	}


	public static void EndTimedEvent(string eventName)
	{
	}
	
	
	public static void EndTimedEvent(string eventName, Dictionary<string, string> parameters, int value = 0)
	{
	}
	
	/// <summary>
	/// AlarmManagerScript passes 30 for every notification reward and adds 31 for the "3" and "4"
	/// messages.
	/// </summary>
	public static void setFlurryEvent(int state)
	{
		switch(state)
		{
		case 0:
			StartFlurrySession();
			break;
			
		case 1:
			// Each record holds eight comma-separated parts in the order type, five product
			// details, currency delta, currency balance, because SendFlurryEvents reads them back
			// by index 0 to 7. The fields are read when the record is queued, so each part carries
			// whatever its member holds at this call, not at send time.
			Global.flurryEventList.Add(TypeUsed.DIRECT_BUY_DoubleCoins_Start+","
				+ProductDetail_1.BUY_DOUBLE_COINS+","
				+ProductDetail_2.START+","
				+ProductDetail_3.EMPTY+","
				+ProductDetail_4.EMPTY+","
				+ProductDetail_5.EMPTY+","
				+CurrencyDelta.EMPTY+","
				+CurrencyBalance.EMPTY);						  

			break;
		case 2:
			// Start and complete pairs (1 and 2, 3 and 4, 5 and 6, 7 and 8) keep the same
			// ProductDetail_1 and switch ProductDetail_2 from START to COMPLETE; each complete
			// record also fills at least one spend or currency slot.
			Global.flurryEventList.Add(TypeUsed.DIRECT_BUY_DoubleCoins_Complete+","
				+ProductDetail_1.BUY_DOUBLE_COINS+","
				+ProductDetail_2.COMPLETE+","
				+ProductDetail_3.EMPTY+","
				+ProductDetail_4.EMPTY+","
				+ProductDetail_5.USD_SPENT+","
				+CurrencyDelta.EMPTY+","
				+CurrencyBalance.BALANCE_COINS);						
			break;
			
		case 3:
			Global.flurryEventList.Add(TypeUsed.DIRECT_BUY_NoAds_Start+","
				+ProductDetail_1.EMPTY+","
				+ProductDetail_2.START+","
				+ProductDetail_3.EMPTY+","
				+ProductDetail_4.EMPTY+","
				+ProductDetail_5.EMPTY+","
				+CurrencyDelta.EMPTY+","
				+CurrencyBalance.EMPTY);						  
			
			break;
		case 4:
			// USD_SPENT sits in slot 4 here but in slot 5 for case 2, so whoever reads the sent
			// parameters must look up the slot per event type.
			Global.flurryEventList.Add(TypeUsed.DIRECT_BUY_NoAds_Complete+","
				+ProductDetail_1.EMPTY+","
				+ProductDetail_2.COMPLETE+","
				+ProductDetail_3.EMPTY+","
				+ProductDetail_4.USD_SPENT+","
				+ProductDetail_5.EMPTY+","
				+CurrencyDelta.EMPTY+","
				+CurrencyBalance.EMPTY);						
			break;
			
		case 5:
			Global.flurryEventList.Add(TypeUsed.BUY_GC_Coins_Start+","
				+ProductDetail_1.COIN_PACK+","
				+ProductDetail_2.START+","
				+ProductDetail_3.EMPTY+","
				+ProductDetail_4.EMPTY+","
				+ProductDetail_5.EMPTY+","
				+CurrencyDelta.EMPTY+","
				+CurrencyBalance.EMPTY);						  
			
			break;
			
		case 6:
			
			Global.flurryEventList.Add(TypeUsed.BUY_GC_Coins_Complete+","
				+ProductDetail_1.COIN_PACK+","
				+ProductDetail_2.COMPLETE+","
				+ProductDetail_3.EMPTY+","
				+ProductDetail_4.USD_SPENT+","
				+ProductDetail_5.EMPTY+","
				+CurrencyDelta.AMOUNT_OF_COINS+","
				+CurrencyBalance.BALANCE_COINS);					  
			break;
			
		case 7:
			
			Global.flurryEventList.Add(TypeUsed.GET_GC_VidAd_Init+","
				+ProductDetail_1.VID_ADS+","
				+ProductDetail_2.START+","
				+ProductDetail_3.EMPTY+","
				+ProductDetail_4.EMPTY+","
				+ProductDetail_5.EMPTY+","
				+CurrencyDelta.EMPTY+","
				+CurrencyBalance.EMPTY);					  
			break;
		case 8:
			
			Global.flurryEventList.Add(TypeUsed.GET_GC_VidAd_Complete+","
				+ProductDetail_1.VID_ADS+","
				+ProductDetail_2.COMPLETE+","
				+ProductDetail_3.EMPTY+","
				+ProductDetail_4.EMPTY+","
				+ProductDetail_5.EMPTY+","
				+CurrencyDelta.AMOUNT_OF_COINS+","
				+CurrencyBalance.BALANCE_COINS);						  
			break;
			
		case 9:
			// Cases 6, 8, 9, 10, 11, 12, 29 and 30 fill both AMOUNT_OF_COINS and BALANCE_COINS,
			// while case 2 sends a balance with an empty delta.
			Global.flurryEventList.Add(TypeUsed.GET_GC_CoinsEarned_PlayingGame+","
				+ProductDetail_1.GAMEPLAY_OVER+","
				+ProductDetail_2.EMPTY+","
				+ProductDetail_3.EMPTY+","
				+ProductDetail_4.EMPTY+","
				+ProductDetail_5.EMPTY+","
				+CurrencyDelta.AMOUNT_OF_COINS+","
				+CurrencyBalance.BALANCE_COINS);					  
			break;
		case 10:
			// Cases 10, 11, 12 and 29 all use SPEND_GC with SPEND_COINS, so only ProductDetail_2,
			// plus UPGRADE_NUMBER in slot 3 for case 11, tells those records apart.
			Global.flurryEventList.Add(TypeUsed.SPEND_GC+","
				+ProductDetail_1.SPEND_COINS+","
				+ProductDetail_2.SPACECRAFT_ID+","
				+ProductDetail_3.EMPTY+","
				+ProductDetail_4.EMPTY+","
				+ProductDetail_5.EMPTY+","
				+CurrencyDelta.AMOUNT_OF_COINS+","
				+CurrencyBalance.BALANCE_COINS);					  
			break;
			
		case 11:
			Global.flurryEventList.Add(TypeUsed.SPEND_GC+","
				+ProductDetail_1.SPEND_COINS+","
				+ProductDetail_2.UPGRADABLE_ITEM_NAME+","
				+ProductDetail_3.UPGRADE_NUMBER+","
				+ProductDetail_4.EMPTY+","
				+ProductDetail_5.EMPTY+","
				+CurrencyDelta.AMOUNT_OF_COINS+","
				+CurrencyBalance.BALANCE_COINS);					  
			break;
			
		case 12:
			Global.flurryEventList.Add(TypeUsed.SPEND_GC+","
				+ProductDetail_1.SPEND_COINS+","
				+ProductDetail_2.SINGLEUSE_ITEM_NAME+","
				+ProductDetail_3.EMPTY+","
				+ProductDetail_4.EMPTY+","
				+ProductDetail_5.EMPTY+","
				+CurrencyDelta.AMOUNT_OF_COINS+","
				+CurrencyBalance.BALANCE_COINS);					  
			break;
		case 13:
			Global.flurryEventList.Add(TypeUsed.GAME_LOAD+","
				+ProductDetail_1.EMPTY+","
				+ProductDetail_2.EMPTY+","
				+ProductDetail_3.EMPTY+","
				+ProductDetail_4.EMPTY+","
				+ProductDetail_5.EMPTY+","
				+CurrencyDelta.EMPTY+","
				+CurrencyBalance.EMPTY);					  
			break;
		case 14:
			Global.flurryEventList.Add(TypeUsed.GAMEPLAY_Start+","
				+ProductDetail_1.EMPTY+","
				+ProductDetail_2.EMPTY+","
				+ProductDetail_3.EMPTY+","
				+ProductDetail_4.PLAYER_BEST_SCORE+","
				+ProductDetail_5.EMPTY+","
				+CurrencyDelta.EMPTY+","
				+CurrencyBalance.EMPTY);	
			break;
		case 15:
			// Cases 15, 16 and 17 share slots 2 to 4 (coins collected, spacecraft id, score) and
			// differ in the time field of slot 1; only case 15 also fills slot 5.
			Global.flurryEventList.Add(TypeUsed.GAMEPLAY_Over+","
				+ProductDetail_1.TIME_TAKEN_GAME_OVER+","
				+ProductDetail_2.COINS_COLLECTED+","
				+ProductDetail_3.SPACECRAFT_ID+","
				+ProductDetail_4.PLAYER_SCORE+","
				+ProductDetail_5.OBSTACLE_ID+","
				+CurrencyDelta.EMPTY+","
				+CurrencyBalance.EMPTY);	
			break;
		case 16:
			Global.flurryEventList.Add(TypeUsed.GAMEPLAY_Restart+","
				+ProductDetail_1.TIME_TAKEN_GAME_RESTART+","
				+ProductDetail_2.COINS_COLLECTED+","
				+ProductDetail_3.SPACECRAFT_ID+","
				+ProductDetail_4.PLAYER_SCORE+","
				+ProductDetail_5.EMPTY+","
				+CurrencyDelta.EMPTY+","
				+CurrencyBalance.EMPTY);	
			break;
		case 17:
			Global.flurryEventList.Add(TypeUsed.GAMEPLAY_Quit+","
				+ProductDetail_1.TIME_TAKEN_GAME_QUIT+","
				+ProductDetail_2.COINS_COLLECTED+","
				+ProductDetail_3.SPACECRAFT_ID+","
				+ProductDetail_4.PLAYER_SCORE+","
				+ProductDetail_5.EMPTY+","
				+CurrencyDelta.EMPTY+","
				+CurrencyBalance.EMPTY);	
			break;
		case 18:
			Global.flurryEventList.Add(TypeUsed.GAMEPLAY_Camera_Switch+","
				+ProductDetail_1.CAMERA_TYPE+","
				+ProductDetail_2.EMPTY+","
				+ProductDetail_3.EMPTY+","
				+ProductDetail_4.EMPTY+","
				+ProductDetail_5.EMPTY+","
				+CurrencyDelta.EMPTY+","
				+CurrencyBalance.EMPTY);	
			break;
		case 19:
			// Cases 19 and 28 both queue GAMEPLAY_Control, so both arrive under one event name;
			// case 19 leaves every detail empty, while case 28 carries CONTROL_TYPE in slot 1.
			Global.flurryEventList.Add(TypeUsed.GAMEPLAY_Control+","
				+ProductDetail_1.EMPTY+","
				+ProductDetail_2.EMPTY+","
				+ProductDetail_3.EMPTY+","
				+ProductDetail_4.EMPTY+","
				+ProductDetail_5.EMPTY+","
				+CurrencyDelta.EMPTY+","
				+CurrencyBalance.EMPTY);	
			break;
		case 20:
			Global.flurryEventList.Add(TypeUsed.INTENT_SHARE_MainScreen+","
				+ProductDetail_1.SCREEN_TYPE+","
				+ProductDetail_2.EMPTY+","
				+ProductDetail_3.MEDIUM_SHARED+","
				+ProductDetail_4.EMPTY+","
				+ProductDetail_5.EMPTY+","
				+CurrencyDelta.EMPTY+","
				+CurrencyBalance.EMPTY);	
			break;
		case 21:
			Global.flurryEventList.Add(TypeUsed.INTENT_SHARE_ResultScreen+","
				+ProductDetail_1.SCREEN_TYPE+","
				+ProductDetail_2.PLAYER_SCORE+","
				+ProductDetail_3.MEDIUM_SHARED+","
				+ProductDetail_4.EMPTY+","
				+ProductDetail_5.EMPTY+","
				+CurrencyDelta.EMPTY+","
				+CurrencyBalance.EMPTY);	
			break;
		case 22:
			Global.flurryEventList.Add(TypeUsed.FB_SHARE+","
				+ProductDetail_1.SCREEN_TYPE+","
				+ProductDetail_2.PLAYER_SCORE+","
				+ProductDetail_3.EMPTY+","
				+ProductDetail_4.EMPTY+","
				+ProductDetail_5.EMPTY+","
				+CurrencyDelta.EMPTY+","
				+CurrencyBalance.EMPTY);	
			break;
		case 23:
			Global.flurryEventList.Add(TypeUsed.GAMEPLAY_Tutorial_Start+","
				+ProductDetail_1.TUTORIAL_START+","
				+ProductDetail_2.EMPTY+","
				+ProductDetail_3.EMPTY+","
				+ProductDetail_4.EMPTY+","
				+ProductDetail_5.EMPTY+","
				+CurrencyDelta.EMPTY+","
				+CurrencyBalance.EMPTY);	
			break;
		case 24:
			Global.flurryEventList.Add(TypeUsed.GAMEPLAY_Tutorial_Complete+","
				+ProductDetail_1.TUTORIAL_COMPLETE+","
				+ProductDetail_2.EMPTY+","
				+ProductDetail_3.EMPTY+","
				+ProductDetail_4.EMPTY+","
				+ProductDetail_5.EMPTY+","
				+CurrencyDelta.EMPTY+","
				+CurrencyBalance.EMPTY);	
			break;
		case 25:
			Global.flurryEventList.Add(TypeUsed.GAMEPLAY_Achievement_Complete+","
				+ProductDetail_1.ACHIEVEMENT_ID+","
				+ProductDetail_2.EMPTY+","
				+ProductDetail_3.EMPTY+","
				+ProductDetail_4.EMPTY+","
				+ProductDetail_5.EMPTY+","
				+CurrencyDelta.EMPTY+","
				+CurrencyBalance.EMPTY);	
			break;
			
		case 26:
			// Both rate-us records put START in slot 2 and a score in slot 4: PLAYER_SCORE here
			// for the result screen, PLAYER_BEST_SCORE in case 27 for the main screen.
			Global.flurryEventList.Add(TypeUsed.RATE_US_ResultScreen+","
				+ProductDetail_1.GAMEPLAY_OVER+","
				+ProductDetail_2.START+","
				+ProductDetail_3.EMPTY+","
				+ProductDetail_4.PLAYER_SCORE+","
				+ProductDetail_5.EMPTY+","
				+CurrencyDelta.EMPTY+","
				+CurrencyBalance.EMPTY);	
			break;
			
		case 27:
			Global.flurryEventList.Add(TypeUsed.RATE_US_MainScreen+","
				+ProductDetail_1.SCREEN_TYPE+","
				+ProductDetail_2.START+","
				+ProductDetail_3.EMPTY+","
				+ProductDetail_4.PLAYER_BEST_SCORE+","
				+ProductDetail_5.EMPTY+","
				+CurrencyDelta.EMPTY+","
				+CurrencyBalance.EMPTY);	
			break;
			
		case 28:
			Global.flurryEventList.Add(TypeUsed.GAMEPLAY_Control+","
				+ProductDetail_1.CONTROL_TYPE+","
				+ProductDetail_2.EMPTY+","
				+ProductDetail_3.EMPTY+","
				+ProductDetail_4.EMPTY+","
				+ProductDetail_5.EMPTY+","
				+CurrencyDelta.EMPTY+","
				+CurrencyBalance.EMPTY);	
			break;
		case 29:
			Global.flurryEventList.Add(TypeUsed.SPEND_GC+","
				+ProductDetail_1.SPEND_COINS+","
				+ProductDetail_2.REVIVE+","
				+ProductDetail_3.EMPTY+","
				+ProductDetail_4.EMPTY+","
				+ProductDetail_5.EMPTY+","
				+CurrencyDelta.AMOUNT_OF_COINS+","
				+CurrencyBalance.BALANCE_COINS);					  
			break;
			
		case 30:
			// AlarmManagerScript queues this after adding the reward coins and saving the profile,
			// and queues 31 right after it for the "3" and "4" messages, so those messages yield
			// two records in that order.
			Global.flurryEventList.Add(TypeUsed.GET_GC_Coins_Notification_Nudge+","
				+ProductDetail_1.NOTIFICATION+","
				+ProductDetail_2.FREE_COINS+","
				+ProductDetail_3.LOST_PLAYER_NOTIFICATION+","
				+ProductDetail_4.days+","
				+ProductDetail_5.EMPTY+","
				+CurrencyDelta.AMOUNT_OF_COINS+","
				+CurrencyBalance.BALANCE_COINS);					  
			break;

		case 31:
			Global.flurryEventList.Add(TypeUsed.NOTIFICATION_SESSION_START+","
				+ProductDetail_1.GAME_LAUNCH+","
				+ProductDetail_2.FREE_COINS+","
				+ProductDetail_3.LOST_PLAYER_NOTIFICATION+","
				+ProductDetail_4.days+","
				+ProductDetail_5.EMPTY+","
				+CurrencyDelta.EMPTY+","
				+CurrencyBalance.EMPTY);					  
			break;

		case 32:
			// Case 32 is the last state handled; it queues only the event type, with every other
			// field empty.
			Global.flurryEventList.Add(TypeUsed.GAMEPLAY_Game_Paused+","
				+ProductDetail_1.EMPTY+","
				+ProductDetail_2.EMPTY+","
				+ProductDetail_3.EMPTY+","
				+ProductDetail_4.EMPTY+","
				+ProductDetail_5.EMPTY+","
				+CurrencyDelta.EMPTY+","
				+CurrencyBalance.EMPTY);					  
			break;
		}
	}

	/// <summary>
	/// Builds the parameter dictionary and sends it as an event named by the record's type.
	/// </summary>
	public static void sendGenericEvent(string type, string product_1, string product_2, string product_3, string product_4, string product_5, string currency_delta, string currency_balance)
	{
		// A new dictionary per call keeps records apart; the seven keys are fixed and distinct, so
		// Add never meets a duplicate key, and null field values are stored as given.
		Dictionary<string, string> parameters = new Dictionary<string, string>();
	
		parameters.Add("product_detail_1",product_1 );
		parameters.Add("product_detail_2",product_2 );
		parameters.Add("product_detail_3",product_3);
		parameters.Add("product_detail_4",product_4 );
		parameters.Add("product_detail_5",product_5);
		parameters.Add("currency_delta",currency_delta );
		parameters.Add("currency_balance",currency_balance);	
		// The event name is the record's first field, and value stays at its default 0.
		SendEvent(type, parameters);
	}

	public static void SendFlurryEvents()
	{
		// When the list is null nothing is sent and it stays null, so later setFlurryEvent calls
		// that add to it throw NullReferenceException until a new list is assigned.
		if(Global.flurryEventList != null)
		{
			foreach (string item in Global.flurryEventList)
			{
				// Split breaks on every comma: a field containing a comma shifts each later field
				// by one, and a record with fewer than eight parts throws IndexOutOfRangeException
				// at index 7. For example "A,B,C,D,E,F,G,H" sends event A with balance H.
				string[] splitArray = item.Split(',');	
				sendGenericEvent(splitArray[0],splitArray[1], splitArray[2], splitArray[3], splitArray[4], splitArray[5],splitArray[6], splitArray[7]);
			}

			// The list is replaced only after the whole loop; if a send throws midway, the list is
			// kept, so records already sent go out again on the next call. Nothing may add to the
			// list during the loop, since changing a List<T> while foreach enumerates it throws.
			Global.flurryEventList = null;
			Global.flurryEventList = new List<string>(); 

		}
	}
}
