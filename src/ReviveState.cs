using UnityEngine;

/// <summary>
/// Shown after a crash: with a resurrection owned, ReviveButton uses it up and rewinds the ship; without one, or on back,
/// the run is over.
/// </summary>
public class ReviveState : MenuState
{
	public GameObject Revive;

	void Awake()
	{
		stateID = StateID.Revive;
	}

	public override void OnEnter()
	{
		if (!Global.playerProfile.isResurrectionActivated)
		{
			GetComponent<MenuSystem>().changeState(StateID.GameOver, false);
			return;
		}
		Revive.SetActive(true);
	}

	public override void OnExit()
	{
		Revive.SetActive(false);
	}

	public override void OnBack()
	{
		GetComponent<MenuSystem>().changeState(StateID.GameOver, false);
	}

	/// <summary>
	/// MainPlayer rewinds while isPlayerResetForRevive; at its end the HUD sends the ship to Pause, which resumes it shielded.
	/// </summary>
	public void ReviveButton()
	{
		Global.playerProfile.isResurrectionActivated = false;
		Global.playerProfile.SaveExtraPowers();
		Global.playerProfile.isReviveActive = true;
		Global.playerProfile.isPlayerResetForRevive = true;
		MainPlayer.instance.reviveRewind.Play();
		InGameHud.instance.disablePowerOnRevive();
		InGameHud.instance.ressurection.SetActive(false);
		GetComponent<MenuSystem>().changeState(StateID.InGame, false);
	}
}
