using UnityEngine;

/// <summary>
/// One screen of the menu system. MenuSystem calls OnEnter and OnExit on a change and OnBack for the back key.
/// </summary>
public class MenuState : MonoBehaviour
{
	public StateID stateID;
	public StateID backID;

	public virtual void OnEnter()
	{
	}

	public virtual void OnExit()
	{
	}

	public virtual void OnBack()
	{
	}
}
