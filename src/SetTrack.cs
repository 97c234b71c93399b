/*
 * Holds public arrays of track, coin and obstacle objects; no behaviour.
 */
using UnityEngine;

public class SetTrack : MonoBehaviour {

	public GameObject[] tracks;
	public GameObject[] coins;
	public GameObject[] obstacles;
}
