/*
 * Pulls a coin toward the player while the magnet power-up is active and play is running and not
 * paused: within 50 units it moves 250 units per second.
 */
using UnityEngine;

public class CoinMovement : MonoBehaviour
{
	public GameObject player;
	// Use this for initialization
	void Start ()
	{
		player = ChildPlayer.instance.transform.gameObject;
	}

	// Update is called once per frame
	void Update ()
	{
		if (!GameManager.instance.isGamestarted || GameManager.instance.isGamepaused) {
			return;
		}

		if (Global.playerProfile.isMagnetActive) {
			if (Vector3.Distance (transform.position, player.transform.position) < 50) {
				{
					transform.position = Vector3.MoveTowards (transform.position, player.transform.position, Time.deltaTime * 250);
				}
			}
		}
	}
}
