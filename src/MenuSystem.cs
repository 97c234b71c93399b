using UnityEngine;

/// <summary>
/// Switches between the MenuStates on this GameObject and sends the back key to the current one.
/// </summary>
public class MenuSystem : MonoBehaviour
{
	public MenuState current;

	void Start()
	{
		changeState(StateID.MainMenu);
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && current != null)
		{
			current.OnBack();
		}
	}

	/// <summary>
	/// Going back (isBack) leaves the target's backID as it was; otherwise the target returns to the state left here.
	/// </summary>
	public void changeState(StateID id, bool isBack = false)
	{
		MenuState next = null;
		foreach (MenuState state in GetComponents<MenuState>())
		{
			if (state.stateID == id)
			{
				next = state;
				break;
			}
		}
		if (next == null)
		{
			Debug.Log("No menu state for " + id);
			return;
		}
		StateID previous = StateID.NullStateID;
		if (current != null)
		{
			current.OnExit();
			previous = current.stateID;
		}
		if (!isBack)
		{
			next.backID = previous;
		}
		current = next;
		current.OnEnter();
	}
}
