/*
 * Eases the object's local position toward ChildPlayer's right or left swipe target, with right
 * taking precedence, and stops once within 1.5 units of it.
 */
using UnityEngine;

public class Test : MonoBehaviour {
    public static Test instance;
    void Awake()
    {
        if (instance == null)
        {
            instance = this;

        }
    }
	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
       
        if (ChildPlayer.instance.isRightSwiped)
        {
            if (Vector3.Distance(transform.localPosition, ChildPlayer.instance.rightSwipeValue) > 1.5f)
            {
                // Each frame covers 10 × deltaTime of the remaining gap, a sixth at 60 frames per
                // second; from 4 units the gap goes 3.33, 2.78, 2.31, 1.93, 1.61, 1.34 and then
                // stops.
                transform.localPosition = Vector3.Lerp(transform.localPosition, ChildPlayer.instance.rightSwipeValue, 10 * Time.deltaTime);
            }

        }
        else if (ChildPlayer.instance.isLeftSwiped)
        {
            if (Vector3.Distance(transform.localPosition, ChildPlayer.instance.leftSwipeValue) > 1.5f)
            {
                transform.localPosition = Vector3.Lerp(transform.localPosition, ChildPlayer.instance.leftSwipeValue, 10 * Time.deltaTime);
            }
        }
        
    }
}
