/*
 * Picks one of three lanes at random and spawns a coin at every coin anchor of that lane and a
 * shield at every power-up anchor of the same lane. Each copy is parented to its anchor and then
 * given zero local position and rotation, so it sits on the anchor and moves with it. Calling it
 * again adds more copies; an empty anchor array spawns nothing for that group.
 */
using UnityEngine;

public class CreateCoins : MonoBehaviour
{
	public Transform[] coinPositionsLeft;
	public Transform[] coinPositionsRight;
	public Transform[] coinPositionsCenter;
	public GameObject coin;
	public Transform[] powerUpsLeft;
	public Transform[] powerUpsRight;
	public Transform[] powerUpsCenter;
	public GameObject shield;

	public void GenerateCoin ()
	{
		// Integer Random.Range excludes its maximum, so lane is 0, 1 or 2 and always matches a
		// case: 0 left, 1 right, 2 center.
		int lane = Random.Range (0, 3);
		// These are reapplied after parenting, which overrides the world position and identity
		// rotation passed to Instantiate, so a tilted anchor still gets a copy with its own
		// orientation.
		Vector3 resetPos = new Vector3 (0, 0, 0);
		Quaternion resetRot = Quaternion.identity;
		switch (lane) {
		case 0:
			for (int i=0; i<coinPositionsLeft.Length; i++) {
				GameObject newCoin = Instantiate (coin, coinPositionsLeft [i].transform.position, Quaternion.identity) as GameObject;
				newCoin.transform.parent = coinPositionsLeft [i];
				newCoin.transform.localPosition = resetPos;
				newCoin.transform.localRotation = resetRot;
			}
			// Shields use the lane already drawn, so coins and shields never land in different
			// lanes.
			for (int i=0; i<powerUpsLeft.Length; i++) {
				GameObject newShield = Instantiate (shield, powerUpsLeft [i].transform.position, Quaternion.identity) as GameObject;
				newShield.transform.parent = powerUpsLeft [i];
				newShield.transform.localPosition = resetPos;
				newShield.transform.localRotation = resetRot;
			}
			break;
		case 1:
			for (int i=0; i<coinPositionsRight.Length; i++) {
				GameObject newCoin = Instantiate (coin, coinPositionsRight [i].transform.position, Quaternion.identity) as GameObject;
				newCoin.transform.parent = coinPositionsRight [i];
				newCoin.transform.localPosition = resetPos;
				newCoin.transform.localRotation = resetRot;
			}
			for (int i=0; i<powerUpsRight.Length; i++) {
				GameObject newShield = Instantiate (shield, powerUpsRight [i].transform.position, Quaternion.identity) as GameObject;
				newShield.transform.parent = powerUpsRight [i];
				newShield.transform.localPosition = resetPos;
				newShield.transform.localRotation = resetRot;
			}
			break;
		case 2:
			for (int i=0; i<coinPositionsCenter.Length; i++) {
				GameObject newCoin = Instantiate (coin, coinPositionsCenter [i].transform.position, Quaternion.identity) as GameObject;
				newCoin.transform.parent = coinPositionsCenter [i];
				newCoin.transform.localPosition = resetPos;
				newCoin.transform.localRotation = resetRot;
			}
			for (int i=0; i<powerUpsCenter.Length; i++) {
				GameObject newShield = Instantiate (shield, powerUpsCenter [i].transform.position, Quaternion.identity) as GameObject;
				newShield.transform.parent = powerUpsCenter [i];
				newShield.transform.localPosition = resetPos;
				newShield.transform.localRotation = resetRot;
			}
			break;
		}
	}
}
