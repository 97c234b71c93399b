/*
 * Drives a blocker's movement animation in one of four directions when the player comes within
 * distance, and clears every direction bool once the player is out of range.
 */
using UnityEngine;

public class BlockerMoves4 : MonoBehaviour
{
    public bool isForward;
    public bool isBackward;
    public bool isRightToLeft;
    public bool isLeftToRight;
    public float distance;
    public Animator animator;
    public AudioSource audioTo;
    public AudioSource audioFrom;
    private bool isPlayed;

    private void Update()
    {
        // Disabling the animator while paused or before the start freezes the animation where it
        // is; it is re-enabled on the first running frame.
        if (GameManager.instance.isGamepaused || !GameManager.instance.isGamestarted)
        {
            animator.enabled = false;
            return;
        }
        if (!animator.enabled)
        {
            animator.enabled = true;
        }
        if (Vector3.Distance(transform.position, MainPlayer.instance.transform.position) <= distance)
        {
            // Flags are checked in the order forward, backward, right-to-left, left-to-right, and
            // only the first one set is used.
            if (isForward)
            {
                animator.SetBool("isForward", true);
            }
            else if (isBackward)
            {
                animator.SetBool("isBackward", true);
            }
            else if (isRightToLeft)
            {
                animator.SetBool("isRightToLeft", true);
            }
            else if (isLeftToRight)
            {
                animator.SetBool("isLeftToRight", true);
            }
        }
        else
        {
            isPlayed = false;
            animator.SetBool("isForward", false);
            animator.SetBool("isBackward", false);
            animator.SetBool("isRightToLeft", false);
            animator.SetBool("isLeftToRight", false);
        }
    }
}
