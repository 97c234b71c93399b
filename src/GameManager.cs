using UnityEngine;

/// <summary>
/// Run state read by every gameplay script: started, paused, input lock, score and strafe distance.
/// </summary>
public class GameManager : MonoBehaviour
{
	public static GameManager instance;
	public bool isGamestarted;
	public bool isGamepaused;
	public bool isInputOff;
	public int score;
	public int coins;
	public float playerStrafeDist = 1.3f;

	void Awake()
	{
		instance = this;
	}
}
