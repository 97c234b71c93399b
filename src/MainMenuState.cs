using UnityEngine;

/// <summary>
/// Main menu: the hub the other screens return to. Play starts a run; back opens the exit dialog.
/// </summary>
public class MainMenuState : MenuState
{
	public GameObject MainMenu;

	void Awake()
	{
		stateID = StateID.MainMenu;
	}

	public override void OnEnter()
	{
		// Retry from the game-over screen reloads the game scene; its fresh run goes through Pause, which resumes at once.
		if (Global.playerProfile.isRetryPressed)
		{
			Global.playerProfile.timeTakenGameQuit = Time.time;
			GetComponent<MenuSystem>().changeState(StateID.Pause, false);
			return;
		}
		// Home from the pause menu reloads the game scene, so the next run starts as the first one did.
		if (Global.playerProfile.isHomePressed)
		{
			Global.playerProfile.isHomePressed = false;
			Application.LoadLevel("spaceRun");
		}
		MainMenu.SetActive(true);
		Global.playerProfile.screenName = "main_screen";
	}

	public override void OnExit()
	{
		MainMenu.SetActive(false);
	}

	public override void OnBack()
	{
		GetComponent<MenuSystem>().changeState(StateID.Exit, false);
	}

	public void PlayButton()
	{
		GameManager.instance.isGamestarted = true;
		GameManager.instance.isGamepaused = false;
		// PauseState.MainMenuButton and GameOverState turn this start time into the seconds played.
		Global.playerProfile.timeTakenGameQuit = Time.time;
		AudioManager.instance.StopMenuBgSound();
		AudioManager.instance.PlayGameBgSound();
		GetComponent<MenuSystem>().changeState(StateID.InGame, false);
	}

	public void SettingsButton()
	{
		GetComponent<MenuSystem>().changeState(StateID.Settings, false);
	}

	public void StoreButton()
	{
		GetComponent<MenuSystem>().changeState(StateID.Upgrade, false);
	}

	public void ShareButton()
	{
		GetComponent<MenuSystem>().changeState(StateID.IntentShare, false);
	}

	public void SpaceCraftSelection()
	{
		GetComponent<MenuSystem>().changeState(StateID.SpaceSelection, false);
	}
}
