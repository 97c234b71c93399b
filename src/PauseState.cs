/*
 * Runs the in-game pause menu. Entering it halts game audio, shows the panel and flags the game as
 * paused; leaving it restores the trail, the tunnel sound and the game audio. Resuming goes
 * through ResumeButton, which hides the buttons and starts StartGame. After a two-second
 * animation, that coroutine plays the music, ramps the ship sound up and switches back to InGame.
 * On entry the menu may instead resume at once after a retry or player reset, or show a one-time
 * control tutorial whose close handlers also resume.
 */
using UnityEngine;
using System.Collections;

public class PauseState : MenuState {

	public GameObject Pause;
	public GameObject backGround;
	public GameObject delay;
	public GameObject[] buttons;
	public GameObject tutorial;
	public GameObject touchTutorial;
	public GameObject accTutorial;
	public Animator animator;
	public bool isResumeAnimPlaying = false;
	public static bool isAccTutorialShown = false;
	public static bool InGamePause = false;
	/// <summary>
	/// The component starts disabled, so Update only polls while the pause menu is entered.
	/// </summary>
	void Start()
	{
		stateID = StateID.Pause;
		enabled = false;
	}
    /// <summary>
    /// Applies the profile's audio switches and always stops the menu music; OnEnter calls it last,
    /// after the tutorial or resume choice.
    /// </summary>
    void updateSoundStatus()
    {
        if (!Global.playerProfile.isSfxOn)
        {
            AudioManager.instance.SwitchOffSfx();
        }

        if (!Global.playerProfile.isSoundOn)
        {
            AudioManager.instance.SwitchOffBgs();
        }
        AudioManager.instance.StopMenuBgSound();
    }
	public override void OnEnter()
	{
		FlurryClass.setFlurryEvent(32);
		FlurryClass.SendFlurryEvents();
		enabled = true;
		// Back on Pause, Settings and Upgrade opened from it have been left, by their close button or by back.
		InGamePause = false;
		if (Global.playerProfile.isSoundOn)
		{
			AudioManager.instance.StopGameBgSound();
		}
        if (Global.playerProfile.isSfxOn)
        {
            AudioManager.instance.StopShieldSound();
        }
		ChildPlayer.instance.tunnelAudio.enabled = false;
		MainPlayer.instance.shipAnimator.enabled = true;
		MainPlayer.instance.playerTrail.SetActive(false);
		MainPlayer.instance.playerAudio.Stop();
		GameManager.instance.isGamepaused = true;
		backGround.SetActive(true);
		Pause.SetActive(true);
		for (int i = 0; i < buttons.Length; i++)
		{
			buttons[i].SetActive(true);
		}
		// After a retry the pause menu is skipped and the resume sequence starts right away; the
		// tutorial checks below still run afterwards.
		if (Global.playerProfile.isRetryPressed)
		{
			// Cleared here, so the reset branch below does not resume a second time.
			Global.playerProfile.isPlayerReset = false;
			ResumeButton();
		}
			// Shows the tutorial for the active control mode if it has not been played, hiding the
			// buttons so that closing the tutorial is how play resumes.
			if (Global.playerProfile.isTouchOn && !Global.playerProfile.isTouchTutorialPlayed)
			{
				tutorial.SetActive(true);
				touchTutorial.SetActive(true);
				for (int i = 0; i < buttons.Length; i++)
				{
					buttons[i].SetActive(false);
				}
			}
			else if (!Global.playerProfile.isTouchOn && !Global.playerProfile.isAccelerometerTutorialPlayed)
			{
				tutorial.SetActive(true);
				accTutorial.SetActive(true);
				Global.playerProfile.SaveProfile();
				for (int i = 0; i < buttons.Length; i++)
				{
					buttons[i].SetActive(false);
				}
			}
			else if (Global.playerProfile.isPlayerReset && !GameManager.instance.isGamestarted)
			{
				Global.playerProfile.isPlayerReset=false;
				ResumeButton();
			}
        updateSoundStatus();
	}
    void Update()
    {
        // Keeps the shield sound stopped for as long as the game is not running.
        if (!GameManager.instance.isGamestarted || GameManager.instance.isGamepaused)
        {
            if (Global.playerProfile.isSfxOn)
            {
                AudioManager.instance.StopShieldSound();
            }
        }
		// When the static isAccTutorialShown is true, an open accelerometer tutorial closes itself
		// and resumes play.
		if (isAccTutorialShown && accTutorial.activeSelf)
		{
			TutorialAccPlayed();
		}
    }
	public override void OnExit()
	{
		enabled = false;
		ChildPlayer.instance.tunnelAudio.enabled = true;
		MainPlayer.instance.shipAnimator.enabled = false;
		MainPlayer.instance.playerTrail.SetActive(true);
		if (Global.playerProfile.isSoundOn)
		{
			AudioManager.instance.PlayGameBgSound();
		}
        if (Global.playerProfile.isSfxOn)
        {
            AudioManager.instance.PlayShieldSound();
        }
		Pause.SetActive(false);
	}

	public override void OnBack()
	{
		// A tutorial shown stays open and polled; otherwise polling stops, even while the resume
		// animation below keeps the menu open.
		if (touchTutorial.activeSelf || accTutorial.activeSelf)
		{
			return;
		}
		enabled = false;
		// A resume already under way would otherwise start a second StartGame coroutine and change
		// state twice.
		if (isResumeAnimPlaying)
		{
			return;
		}
		ResumeButton();
	}

	public void ResumeButton()
	{
		isResumeAnimPlaying = true;
		for (int i = 0; i < buttons.Length; i++)
		{
			buttons[i].SetActive(false);
		}
		backGround.SetActive(false);
		StartCoroutine(StartGame());
	}

	IEnumerator StartGame()
	{
		animator.SetBool("isPaused",true);
		// The flags and the state change below all wait for this two-second resume animation.
		yield return new WaitForSeconds(2.0f);
        AudioManager.instance.PlayGameBgSound();
		// Started by name, so it runs alongside this coroutine; disabling the component does not
		// stop it.
		StartCoroutine("StartShipAudio");
		isResumeAnimPlaying = false;
		GameManager.instance.isGamestarted = true;
		GameManager.instance.isGamepaused = false;
		GetComponent<MenuSystem>().changeState(StateID.InGame);

	}

    IEnumerator StartShipAudio()
    {
        AudioSource shipAudio =  MainPlayer.instance.transform.GetComponent<AudioSource>();
        shipAudio.Play();
        float pitch = 0.5f;
        // Raises pitch by 0.025 every 0.1 s from 0.5, about 20 steps over roughly 2 s; the final
        // assignment pins it at exactly 1, whatever float rounding left.
        while (pitch<=1)
        {
            shipAudio.pitch = pitch;
            yield return new WaitForSeconds(0.1f);
            pitch += 0.025f;
        }
        shipAudio.pitch=1;

    }
	public void SettingsButton()
	{
		InGamePause = true;
		GetComponent<MenuSystem>().changeState(StateID.Settings);
	}

	public void StoreButton()
	{
		InGamePause = true;
		GetComponent<MenuSystem>().changeState(StateID.Upgrade);
	}

	public void MainMenuButton()
	{
		// Turns the stored value into a difference from the current time; if it held the time play
		// began, e.g. 30 with Time.time at 95, it becomes 65 seconds.
		Global.playerProfile.timeTakenGameQuit = Time.time - Global.playerProfile.timeTakenGameQuit;
		Global.playerProfile.SaveSettings();
		FlurryClass.setFlurryEvent(17);
		Global.playerProfile.isHomePressed=true;
        AudioManager.instance.StopGameBgSound();
        AudioManager.instance.PlayMenuBgSound();
        Global.adsDisplayCounter = 0;
        GetComponent<MenuSystem>().changeState(StateID.MainMenu, true);
	}

    public void SpaceCraftSelection()
    {
        backGround.SetActive(false);
        GetComponent<MenuSystem>().changeState(StateID.SpaceSelection);
    }

	public void TutorialTouchPlayed()
	{
		FlurryClass.setFlurryEvent(24);
		tutorial.SetActive(false);
		touchTutorial.SetActive(false);
		Global.playerProfile.isTouchTutorialPlayed = true;
		Global.playerProfile.SaveProfile();
		ResumeButton();
	}

	public void TutorialAccPlayed()
	{
		FlurryClass.setFlurryEvent(24);
		tutorial.SetActive(false);
		accTutorial.SetActive(false);
		Global.playerProfile.isAccelerometerTutorialPlayed = true;
		Global.playerProfile.SaveProfile();
		ResumeButton();

	}
}
