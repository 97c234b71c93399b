/*
 * Menu state for ship selection. It swaps the gameplay view for a selection camera placed at the
 * main camera's pose, hides the player and shows a coin total that LateUpdate keeps current. It
 * exposes a static instance and the isPopUpActive flag, which ShipSelection reads to freeze
 * swiping. BackToGame unpauses and marks the game started before switching to InGame.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SpaceSelectionState : MenuState 
{
	public Text totalCoins;	
	public GameObject spaceShipMenu;
	public GameObject SpaceCraftSelection;
	public Camera mainCamera;
	public GameObject SelectionCraftCamera;
	public GameObject player;

    public GameObject notEnoughCoins;

    public static SpaceSelectionState instance;

    private int currentCoins;

    public bool isPopUpActive;

    void Awake()
    {
        stateID = StateID.SpaceSelection;
        // Starts disabled, so LateUpdate runs only after OnEnter enables it.
        enabled = false;
    }

    void Start()
    {
        // Only the first instance registers; a later copy leaves instance pointing at the first.
        if (instance == null)
        {
            instance = this;
        }
    }

    public override void OnEnter()
	{		
		enabled = true;
		
		spaceShipMenu.SetActive(true);
		player.SetActive(false);
		SpaceCraftSelection.SetActive (true);
		SelectionCraftCamera.SetActive (true);
		SelectionCraftCamera.transform.position = mainCamera.transform.position;
		SelectionCraftCamera.transform.rotation = mainCamera.transform.rotation;
		mainCamera.enabled = false;

        currentCoins = Global.playerProfile.totalCoins;

        totalCoins.text = currentCoins.ToString();
	}


    void LateUpdate()
    {
        // The text is rebuilt only when the total changes, for example after ShipUnlocked spends
        // coins.
        if (currentCoins != Global.playerProfile.totalCoins)
        {
            currentCoins = Global.playerProfile.totalCoins;

            totalCoins.text = currentCoins.ToString();
        }
    }
	
	public override void OnExit()
	{
		spaceShipMenu.SetActive(false);
		player.SetActive(true);
		mainCamera.enabled = true;
		SelectionCraftCamera.SetActive (false);
	}

	public void BackToGame()
	{
		if (GameManager.instance.isGamepaused)
			GameManager.instance.isGamepaused = false;
		
		if (!GameManager.instance.isGamestarted)
			GameManager.instance.isGamestarted = true;
		
		AudioManager.instance.StopMenuBgSound ();
        AudioManager.instance.PlayGameBgSound();
        GetComponent<MenuSystem>().changeState(StateID.InGame, false);
	}
	
	public override void OnBack()
	{
        if(notEnoughCoins.activeSelf == true)
        {
            notEnoughCoins.SetActive(false);
            isPopUpActive = false;
        }
        else
		    GetComponent<MenuSystem>().changeState(backID, true);
	}


    public void CloseNotEnoughCoinsPopUp()
    {
        notEnoughCoins.SetActive(false);
        // The flag clears 0.2 seconds after the popup hides, and then the menu moves to Upgrade.
        StartCoroutine("DelayPopUpClose");
    }

    IEnumerator DelayPopUpClose()
    {
        yield return new WaitForSeconds(0.2f);
        isPopUpActive = false;
        GetComponent<MenuSystem>().changeState(StateID.Upgrade, false);
    }

}
