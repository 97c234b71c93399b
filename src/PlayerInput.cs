/*
 * Turns a press and release of the primary mouse button into jump or lane-change commands once the
 * game has started. A jump writes the jump target into the ChildPlayer on this object; a lane
 * change updates the lane state of the MainPlayer found by GetComponentInParent and gives
 * ChildPlayer the sideways target and direction flags. Lanes step one at a time: left from RIGHT
 * goes to CENTER, and left from LEFT does nothing.
 */
using UnityEngine;

public class PlayerInput : MonoBehaviour {
    Vector2 firstPressPos;
    Vector2 secondPressPos;
    Vector2 currentSwipe;
    ChildPlayer childPlayer;
    MainPlayer player;
	// Use this for initialization
	
	void Start () {
        childPlayer = GetComponent<ChildPlayer>();
        player = GetComponentInParent<MainPlayer>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!GameManager.instance.isGamestarted) { return; }
        if (Input.GetMouseButtonDown(0))
        {
            // Save pressed touch 2d point
            firstPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        }

        //Mouse button first released 
        if (Input.GetMouseButtonUp(0))
        {
            // Save ended touch 2d point 
            secondPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);

            // Create vector from the two points 

            if (firstPressPos != secondPressPos)
            {
                //otherwise it is considered as slide 
                currentSwipe = new Vector2(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);
                // Normalize the 2d vector 
                currentSwipe.Normalize();
                // Swipe up 
                if (currentSwipe.y > 0 && currentSwipe.x > -0.5f && currentSwipe.x < 0.5f)
                {
                    // The jump target keeps the parent's local x and z and uses jumpHeight as y.
                    childPlayer.jumpValue = new Vector3(transform.parent.localPosition.x, childPlayer.jumpHeight, transform.parent.localPosition.z);
                    childPlayer.isJumped = true;
                }
                //Swipe down 
                if (currentSwipe.y < 0 && currentSwipe.x > -0.5f && currentSwipe.x < 0.5f)
                {

                }
                //swipe  left  
                if (currentSwipe.x < 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f)
                {
                    if (player.playerState == MainPlayer.PlayerState.RIGHT)
                    {
                        player.playerState = MainPlayer.PlayerState.CENTER;
                        // The center lane sits at x = 0, so leaving RIGHT aims back at zero; each
                        // lane change also clears isJumped and the opposite swipe flag.
                        childPlayer.leftSwipeValue = new Vector3(0, 0, 0);
                        childPlayer.isLeftSwiped = true;
                        childPlayer.isRightSwiped = false;
                        childPlayer.isJumped = false;
                    }
                    else if (player.playerState == MainPlayer.PlayerState.CENTER)
                    {
                        // From CENTER the target is swipeValue to the left of center.
                        childPlayer.leftSwipeValue = new Vector3(-childPlayer.swipeValue, 0, 0);
                        childPlayer.isLeftSwiped = true;
                        childPlayer.isRightSwiped = false;
                        player.playerState = MainPlayer.PlayerState.LEFT;
                        childPlayer.isJumped = false;
                    }
                }
                //swipe right 
                if (currentSwipe.x > 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f)
                {
                    if (player.playerState == MainPlayer.PlayerState.LEFT)
                    {
                        childPlayer.isRightSwiped = true;
                        childPlayer.isLeftSwiped = false;
                        player.playerState = MainPlayer.PlayerState.CENTER;
                        childPlayer.rightSwipeValue = new Vector3(0, 0, 0);
                        childPlayer.isJumped = false;
                    }
                    else if (player.playerState == MainPlayer.PlayerState.CENTER)
                    {
                        childPlayer.isRightSwiped = true;
                        childPlayer.isLeftSwiped = false;
                        player.playerState = MainPlayer.PlayerState.RIGHT;
                        childPlayer.isJumped = false;
                        childPlayer.rightSwipeValue = new Vector3(childPlayer.swipeValue, 0, 0);
                    }
                }
            }
        }
    }
}
