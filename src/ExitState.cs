/*
 * Menu state for the quit prompt: entering shows the Exit panel and leaving hides it; confirming
 * sends Flurry events then quits, declining returns to the main menu.
 */
using UnityEngine;

public class ExitState : MenuState
{
	
	public GameObject Exit;
	
	public override void OnEnter ()
	{
		Exit.SetActive(true);
	}
	
	public override void OnExit ()
	{
		Exit.SetActive(false);
	}
	
	public void ExitYes()
	{
		FlurryClass.SendFlurryEvents ();
		Application.Quit ();
	}
	
	public void ExitNo()
	{		
		GetComponent<MenuSystem> ().changeState (StateID.MainMenu, true);

	}
	
	public override void OnBack ()
	{
		GetComponent<MenuSystem> ().changeState (backID, true);
	}
}
