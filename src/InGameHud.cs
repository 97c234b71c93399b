/*
 * Runs the in-game HUD as one state of a menu state machine. OnEnter shows the HUD. On a fresh run
 * from the main menu or after retry, it also offers head-start and mega-start buttons and opens a
 * three-second use window. If the tutorial for the current control mode has not been played, it
 * sends the game to the Pause state instead. LateUpdate refreshes the coin and score labels each
 * frame and closes the window once it expires. EnableHeadStart and EnableMegaStart spend one
 * charge and close the window. Losing focus or pausing the app during a run routes through
 * PauseButton.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class InGameHud : MenuState
{
	public GameObject InGame;
	public Text Coins;
	public Text Score;
	public GameObject headStart;
	public Text headStartText;
	public GameObject megaStart;
	public Text megaStartText;
	public GameObject ressurection;
	public GameObject leftArrow;
	public GameObject rightArrow;
	public bool isHeadStartOn;
	public int finalCoinsData;
	
	/// <summary>
	/// Set by the first Start that finds it empty; a later instance leaves it unchanged.
	/// </summary>
	public static InGameHud instance = null;
	
	void Start () 
	{
		isHeadStartOn = false;
		
		if (InGameHud.instance == null)
		{
			instance = this;
		}
		
		stateID = StateID.InGame;
		// LateUpdate stays off until OnEnter enables the component again.
		enabled = false;
		PlayerPrefs.SetInt("Coins", Global.playerProfile.totalCoins);
	}
	
	void LateUpdate()
	{
		// While a reset is pending and no run is started, the HUD switches to the Pause state on
		// every frame.
		if(Global.playerProfile.isPlayerReset && !GameManager.instance.isGamestarted)
		{
			GetComponent<MenuSystem>().changeState(StateID.Pause, false);
		}
		
		// The labels freeze while the game is paused.
		if(!GameManager.instance.isGamepaused)
		{
			Coins.text = ""+Global.playerProfile.totalCoins;
			Score.text = ""+GameManager.instance.score;
		}
		
		if(Global.playerProfile.isSingleUseEnabled)
		{
			if(!GameManager.instance.isGamestarted || GameManager.instance.isGamepaused)
			{
				// This sets singleUseTime to Time.time; at 12.0 s it becomes 12.0. The
				// three-second window therefore only starts counting once the run is started and
				// unpaused.
				Global.playerProfile.singleUseTime += (Time.time - Global.playerProfile.singleUseTime);
			}
			else if(Global.playerProfile.singleUseTime + 3f < Time.time)
			{
				// The window has expired. For example, with singleUseTime 10 at Time.time 13.1, 10
				// + 3 < 13.1, so both buttons hide and the window closes.
				Global.playerProfile.isSingleUseEnabled = false;
				Global.playerProfile.singleUseTime = 0f;
				headStart.SetActive(false);
				megaStart.SetActive(false);
			}
			else
			{
				// Inside the window, each button is reshown every frame while it has charges and
				// no revive is active.
				if(Global.playerProfile.headStartCounter > 0 && !Global.playerProfile.isReviveActive)
				{
					headStart.SetActive(true);
					headStartText.text = Global.playerProfile.headStartCounter.ToString();
				}
				
				if(Global.playerProfile.megaStartCounter > 0 && !Global.playerProfile.isReviveActive)
				{
					megaStart.SetActive(true);
					megaStartText.text = Global.playerProfile.megaStartCounter.ToString();
				}
			}
		}
	}
	
	/// <summary>
	/// Turns off effects and background sound for disabled flags, then starts the background sound
	/// and the shield sound for enabled ones.
	/// </summary>
	void updateSoundStatus()
	{
		if(!Global.playerProfile.isSfxOn)
		{
			AudioManager.instance.SwitchOffSfx();
		}
		if(!Global.playerProfile.isSoundOn)
		{
			AudioManager.instance.SwitchOffBgs();
		}
		
		if(Global.playerProfile.isSoundOn)
		{
			AudioManager.instance.PlayGameBgSound();
		}
		
		if(Global.playerProfile.isSfxOn)
		{
			AudioManager.instance.PlayShieldSound();
		}		
	}
	public override void OnEnter ()
	{
		Global.comingFromGameplay = true;
		enabled = true;
		Global.playerProfile.isInGame = true;
		InGame.SetActive(true);		
		
		Global.cameFirstTimeAfterReviveState=false;
		
		// Buttons are offered only on a fresh run. The retry flag is consumed here, so a later
		// entry from another state does not reopen the window.
		if(backID == StateID.MainMenu || Global.playerProfile.isRetryPressed)
		{			
			if(Global.playerProfile.isRetryPressed)
				Global.playerProfile.isRetryPressed = false;
			
			if(Global.playerProfile.headStartCounter > 0)
			{
				headStart.SetActive(true);
				headStartText.text = Global.playerProfile.headStartCounter.ToString();
				Global.playerProfile.isSingleUseEnabled = true;
				// Either counter opens the same window, stamped with the current time.
				Global.playerProfile.singleUseTime = Time.time;
			} 
			else
			{
				headStart.SetActive(false);
			}
			
			if(Global.playerProfile.megaStartCounter > 0)
			{
				megaStart.SetActive(true);
				megaStartText.text = Global.playerProfile.megaStartCounter.ToString();
				Global.playerProfile.isSingleUseEnabled = true;
				Global.playerProfile.singleUseTime = Time.time;
			} 
			else
			{
				megaStart.SetActive(false);
			}
		}
		
		if(Global.playerProfile.isResurrectionActivated)
		{
			ressurection.SetActive(true);
		}
		
		if(!Global.playerProfile.isTouchOn)
		{
			leftArrow.SetActive(false);
			rightArrow.SetActive(false);
		}
		else
		{
			leftArrow.SetActive(true);
			rightArrow.SetActive(true);
		}
		
		// If the tutorial for the active control mode is unplayed, the run is stopped and control
		// moves to the Pause state.
		if(Global.playerProfile.isTouchOn && !Global.playerProfile.isTouchTutorialPlayed)
		{
			FlurryClass.setFlurryEvent(23);
			
			GameManager.instance.isGamestarted = false;
			GetComponent<MenuSystem>().changeState(StateID.Pause, false);
		}
		else if(!Global.playerProfile.isTouchOn && !Global.playerProfile.isAccelerometerTutorialPlayed)
		{
			FlurryClass.setFlurryEvent(23);
			
			GameManager.instance.isGamestarted = false;
			GetComponent<MenuSystem>().changeState(StateID.Pause, false);
		}
	}	
	
	/// <summary>
	/// Holds the window flag on for three seconds, then hides the head-start button and clears the
	/// flag.
	/// </summary>
	IEnumerator DisableHeadStart()
	{
		Global.playerProfile.isSingleUseEnabled = true;
		
		yield return new WaitForSeconds(3f);
		
		headStart.SetActive(false);
		
		Global.playerProfile.isSingleUseEnabled = false;
	}
	
	IEnumerator DisableMegaStart()
	{
		yield return new WaitForSeconds(3f);
		
		megaStart.SetActive(false);
	}
	
	public override void OnBack ()
	{
		// During a revive reset, Back is ignored and the revive goes on to the pause menu.
		if(Global.playerProfile.isPlayerResetForRevive)
			return;
		
		enabled = false;
		PauseButton();
	}
	
	public override void OnExit ()
	{
		enabled = false;
		Global.playerProfile.isInGame = false;
		InGame.SetActive(false);
	}
	
	public void PauseButton()
	{
		GameManager.instance.isGamestarted = false;
		GetComponent<MenuSystem>().changeState(StateID.Pause, false);
	}
	
	void OnApplicationPause(bool pauseStatus) 
	{
		if(pauseStatus)
		{
			FlurryClass.SendFlurryEvents();
			
			if(GameManager.instance.isGamestarted)
			{
				PauseButton();
			}
		}
	}
	
	public void disablePowerOnRevive()
	{
		headStart.SetActive(false);
		megaStart.SetActive(false);
	}
	
	void OnApplicationFocus(bool focusStatus)
	{
		if(!focusStatus)
		{
			if(GameManager.instance.isGamestarted)
			{
				PauseButton();
			}
		}
	}
	
	public void GameOver()
	{		
		// Game over leads to the Revive state.
		GetComponent<MenuSystem>().changeState(StateID.Revive, true);
	}
	
	public void EnableHeadStart()
	{
		isHeadStartOn = true;
		
		ChildPlayer.instance.currentShield.SetActive(true);
		ChildPlayer.instance.headStartEffect.SetActive(true);		
		ChildPlayer.instance.afterBurner.emissionRate = 200f;
		
		Global.playerProfile.isHeadStartActivated = true;
		
		// One charge is spent; SaveExtraPowers below persists the new count.
		Global.playerProfile.headStartCounter--;
		
		headStart.SetActive(false);
		megaStart.SetActive(false);
		
		// Records the score at the moment of activation as the distance.
		Global.playerProfile.distance = GameManager.instance.score;

		Global.achievements.isHeadStartUsed = true;
		Global.achievements.headStartCounter ++;			
		
		// The global flag is set once ten head starts have been used.
		if(Global.achievements.headStartCounter >= 10 && Global.isHeadStartAchieved == false)
		{
			Global.isHeadStartAchieved = true;
		}
		Global.achievements.headStartAchievement();
		Global.achievements.SaveAchievements();
		
		Global.playerProfile.SaveExtraPowers();
		
		// Closing the window stops LateUpdate from showing the buttons again.
		Global.playerProfile.isSingleUseEnabled = false;
		Global.playerProfile.singleUseTime = 0f;
	}
	
	public void EnableMegaStart()
	{		
		ChildPlayer.instance.currentShield.SetActive(true);
		ChildPlayer.instance.megaStartEffect.SetActive(true);	
		ChildPlayer.instance.afterBurner.emissionRate = 200f;
		
		Global.playerProfile.isMegaStartActivated = true;
		
		Global.playerProfile.megaStartCounter--;
		
		headStart.SetActive(false);
		megaStart.SetActive(false);
		
		Global.playerProfile.distance = GameManager.instance.score;
		
		Global.playerProfile.SaveExtraPowers();
		
		Global.playerProfile.isSingleUseEnabled = false;
		Global.playerProfile.singleUseTime = 0f;
	}
}
