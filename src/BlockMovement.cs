/*
 * Moves the object back and forth along local x by 0.2 each frame, turning once x >= 13 or x <=
 * -2, and doing nothing while x is outside -3 to 14.
 */
using UnityEngine;

public class BlockMovement : MonoBehaviour
{
	public string side = "left";

	void Update()
	{
		BlockMove();
	}

	public void BlockMove()
	{
		if(this.transform.localPosition.x >= -3)
		{
			if (this.transform.localPosition.x <= 14 && side.Equals("left"))
			{
				if(this.transform.localPosition.x >=13)
				{
					side = "right";
				}
				this.transform.localPosition = new Vector3(this.transform.localPosition.x + 0.2f, this.transform.localPosition.y, this.transform.localPosition.z);
				// The return keeps the leftward-moving branch from running after side flips to
				// "right" in this same frame, which would undo the step.
				return;
			}
		}
		if(this.transform.localPosition.x >= -3)
		{
			if (this.transform.localPosition.x <= 14 && side.Equals("right"))
			{
				if(this.transform.localPosition.x <= -2)
				{
					side = "left";
				}
				this.transform.localPosition = new Vector3(this.transform.localPosition.x - 0.2f, this.transform.localPosition.y, this.transform.localPosition.z);
			}
		}
	}
}
