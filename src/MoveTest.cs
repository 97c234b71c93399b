/*
 * Slides the object sideways at 25 units per second while a swipe flag is set, stopping once local
 * x passes currentValue. It sets the Animator's Direction parameter to 2 while moving right, 1
 * while moving left and 0 on stopping.
 */
using UnityEngine;

public class MoveTest : MonoBehaviour {
    public static MoveTest instance;
    public float maxLeftValue = -10;
    public float maxRightValue = 10;
    public float currentValue;
    public bool isLeftSwiped;
    public bool isRightSwiped;
    public Vector3 leftSwipeValue;
    public Vector3 rightSwipeValue;
    public Animator animator;
	// Use this for initialization
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
	
	// Update is called once per frame
	void Update () {
	    if(isRightSwiped)
        {
            // Motion continues while x is still at or below the target, so it stops up to one
            // frame step past it, about 0.42 units at 60 frames per second; the right flag wins if
            // both are set.
            if (transform.localPosition.x <= currentValue)
            {
                transform.Translate(Vector3.right * 25 * Time.deltaTime);
                animator.SetInteger("Direction", 2);
            }
            else
            {
                isRightSwiped = false;
                animator.SetInteger("Direction", 0);
            }
        }
        else if(isLeftSwiped)
        {
            if (transform.localPosition.x >= currentValue)
            {
                transform.Translate(-Vector3.right * 25 * Time.deltaTime);
                animator.SetInteger("Direction", 1);
            }
            else
            {
                isLeftSwiped = false;
                animator.SetInteger("Direction", 0);
            }
        }
	}
}
