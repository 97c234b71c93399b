/*
 * Store menu state that shows or hides its panel on enter and exit and records presses of the
 * diamond purchase buttons.
 */
using UnityEngine;

public class StoreShopState : MenuState
{
	public GameObject StoreShop;
	public GameObject noInternet;
	public AudioSource sound;

	public bool [] Diamonds = new bool[3] ;

	public override void OnEnter ()
	{
		StoreShop.SetActive (true);
	}
	
	public override void OnExit ()
	{	
		StoreShop.SetActive (false);
	}
	
	public override void OnBack()
	{
		// A back press closes the no-internet popup first and leaves the state only when the popup
		// is hidden.
		if (noInternet.activeSelf == true) {
			noInternet.SetActive (false);
		} else {
			GetComponent<MenuSystem> ().changeState (backID, true);
		}
	}


	public void UpgradeButton()
	{		
		GetComponent<MenuSystem> ().changeState (StateID.Upgrade, false);
	}

	public void BuyDiamonds(GameObject Key)
	{		
		// The flag is picked by the clicked object's name; any other name changes nothing.
		if (Key.name == "BuyButton1") {
			Diamonds [0] = true;
		} else if (Key.name == "BuyButton2") {
			Diamonds [1] = true;
		} else if (Key.name == "BuyButton3") {
			Diamonds [2] = true;
		}
	}

	public void CloseScreen()
	{
        // Same return rule as the settings screen: Pause when opened from pause, clearing the
        // marker, and MainMenu otherwise.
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
