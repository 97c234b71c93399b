/*
 * Menu state that shows the share panel on entry, hides it on exit and returns to backID on back.
 */
using UnityEngine;

public class ShareState : MenuState
{
	public GameObject Share;

    void Start()
    {
        stateID = StateID.IntentShare;
    }

	public override void OnEnter ()
	{
		Share.SetActive(true);
	}
	
	public override void OnExit ()
	{		
		Share.SetActive(false);
	}

	public override void OnBack()
	{		
		GetComponent<MenuSystem>().changeState(backID, true);
	}



}
