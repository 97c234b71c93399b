/*
 * Slides this object's local x toward the lane x that ChildPlayer sets on a left or right swipe,
 * keeping y and z. It stays still while the player is reset for revive.
 */
using UnityEngine;

public class TargetPlayer : MonoBehaviour 
{
    public Transform parentPlayerObject;

    public static TargetPlayer instance;

    public bool isFPSCam;

    private bool isJumped = false;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    void Update()
    {
        if (Global.playerProfile.isPlayerResetForRevive)
            return;

        // A right swipe takes priority when both flags are set.
        if (ChildPlayer.instance.isRightSwiped)
        {
            // A Lerp factor of 20 * deltaTime covers about a third of the gap per frame at 60 fps.
            if (Vector3.Distance(transform.localPosition, ChildPlayer.instance.rightSwipeValue) > 0.1f)
            {
                Vector3 newPos = new Vector3(ChildPlayer.instance.rightSwipeValue.x, transform.localPosition.y, transform.localPosition.z);

                transform.localPosition = Vector3.Lerp(transform.localPosition, newPos, 20 * Time.deltaTime);
            }
        }
        else if (ChildPlayer.instance.isLeftSwiped)
        {
            if (Vector3.Distance(transform.localPosition, ChildPlayer.instance.leftSwipeValue) > 0.1f)
            {
                Vector3 newPos = new Vector3(ChildPlayer.instance.leftSwipeValue.x,
                    transform.localPosition.y, transform.localPosition.z);

                transform.localPosition = Vector3.Lerp(transform.localPosition, newPos, 20 * Time.deltaTime);

            }
        }
    }
}
