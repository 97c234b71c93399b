/*
 * Settings menu state that copies the saved sound, SFX and control choices from
 * Global.playerProfile onto paired on/off toggle objects and applies them through AudioManager.
 * Awake loads the settings, and Start and OnEnter then read them. Each toggle handler flips a
 * profile flag, swaps the visible toggle and saves. OnBack first dismisses the no-internet popup
 * if it is showing and otherwise returns to backID. CloseScreen returns to Pause or MainMenu
 * depending on PauseState.InGamePause.
 */
using UnityEngine;

public class SettingsState : MenuState
{
	public GameObject Setting;	
	public GameObject SoundToggleOff;
	public GameObject SoundToggleOn;
	public GameObject SFXToggleOff;
	public GameObject SFXToggleOn;
	public GameObject ControlsTouch;
	public GameObject ControlsTilt;
	public GameObject noInternet;
    public GameObject loadingScreen;

	void Awake()
	{
		stateID = StateID.Settings;

		// Loaded in Awake so the flags are in place before Start and OnEnter read them.
		Global.playerProfile.LoadSettings();
	}

    void Start()
    {
        // Only the SFX flag is applied at start; the sound and control toggles are set each time
        // OnEnter runs.
        if (Global.playerProfile.isSfxOn == false)
        {
            SFXToggleOff.SetActive(true);
            SFXToggleOn.SetActive(false);

            AudioManager.instance.SwitchOffSfx();
        }
        else
        {
            AudioManager.instance.SwitchOnSfx();

            SFXToggleOff.SetActive(false);
            SFXToggleOn.SetActive(true);
        }

        // Disabled once Start has run. OnEnter enables it and OnBack disables it again.
        enabled = false;
    }

	public override void OnEnter ()
	{
		enabled = true;
		Setting.SetActive(true);
					
		if (Global.playerProfile.isSoundOn == false) {
			SoundToggleOff.SetActive (true);
			SoundToggleOn.SetActive(false);

			AudioManager.instance.SwitchOffBgs();

		} else {
			SoundToggleOff.SetActive (false);
			SoundToggleOn.SetActive(true);
			
            AudioManager.instance.PlayMenuBgSound();
		}

		if (Global.playerProfile.isSfxOn == false) {
			SFXToggleOff.SetActive(true);
			SFXToggleOn.SetActive(false);

			AudioManager.instance.SwitchOffSfx();
		} else {
			AudioManager.instance.SwitchOnSfx();
		
			SFXToggleOff.SetActive(false);
			SFXToggleOn.SetActive(true);
		}

		// A false isTouchOn means tilt control. controlType is rewritten on every entry so it
		// matches the flag whatever string the profile held.
		if (Global.playerProfile.isTouchOn == false) {
			ControlsTouch.SetActive(false);
			ControlsTilt.SetActive(true);
			
			Global.playerProfile.controlType = "Accelerometer";
		} else {
			ControlsTouch.SetActive(true);
			ControlsTilt.SetActive(false);
			
			Global.playerProfile.controlType = "Touch";
		}
	}
	
	public override void OnExit ()
	{
		Setting.SetActive(false);
	}

	public override void OnBack()
	{		
		enabled = false;

		// A back press closes the no-internet popup first, and only a second back press leaves the
		// state; enabled is already false in both cases.
		if(noInternet.activeSelf == true)
			noInternet.SetActive(false);
		else
			GetComponent<MenuSystem>().changeState(backID, true);
	}



	
	/// <summary>
	/// Each toggle inverts the profile flag, swaps which of the pair is visible and saves
	/// immediately rather than on exit.
	/// </summary>
	public void SoundOnOff()
	{
		if (Global.playerProfile.isSoundOn == false) {
			SoundToggleOff.SetActive(false);
			SoundToggleOn.SetActive(true);

			Global.playerProfile.isSoundOn = true;

			AudioManager.instance.SwitchOnBgs();
			
			if(backID == StateID.MainMenu)
				AudioManager.instance.PlayMenuBgSound();
			else
                AudioManager.instance.PlayMenuBgSound();
		} else {
			SoundToggleOff.SetActive(true);
			SoundToggleOn.SetActive(false);
			
			Global.playerProfile.isSoundOn = false;

			AudioManager.instance.SwitchOffBgs();
		}
		
		Global.playerProfile.SaveSettings();
	}
	
	public void SfxOnOff()
	{
		if (Global.playerProfile.isSfxOn == false) {
			SFXToggleOff.SetActive(false);
			SFXToggleOn.SetActive(true);
			
			Global.playerProfile.isSfxOn = true;

			AudioManager.instance.SwitchOnSfx();
		} else {
			SFXToggleOff.SetActive(true);
			SFXToggleOn.SetActive(false);

			Global.playerProfile.isSfxOn = false;

			AudioManager.instance.SwitchOffSfx();
		}
		
		Global.playerProfile.SaveSettings();
	}
	
	public void TouchOn()
	{
		// Switches between touch and tilt, keeping controlType in step with isTouchOn.
		if (Global.playerProfile.isTouchOn == false) {
			ControlsTouch.SetActive(true);
			ControlsTilt.SetActive(false);
			
			Global.playerProfile.isTouchOn = true;
			
			Global.playerProfile.controlType = "Touch";
		} else {
			ControlsTouch.SetActive(false);
			ControlsTilt.SetActive(true);
			
			Global.playerProfile.isTouchOn = false;
			
			Global.playerProfile.controlType = "Accelerometer";
		}
		
		Global.playerProfile.SaveSettings();

        FlurryClass.setFlurryEvent(19);
        FlurryClass.setFlurryEvent(28);
	}

	public void CloseScreen()
	{
        // InGamePause marks that settings were opened from the pause menu. It is cleared before
        // returning, so a later visit from the main menu goes back to MainMenu.
        if (PauseState.InGamePause == true)
        {
            PauseState.InGamePause = false;
            GetComponent<MenuSystem>().changeState(StateID.Pause, false);
        }
        else
        {
            GetComponent<MenuSystem>().changeState(StateID.MainMenu, false);
        }
	}
}
