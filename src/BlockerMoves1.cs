/*
 * Drives an Animator's "isLoopScale" flag from the player's distance to this object, and freezes
 * the Animator while the game is paused or not started.
 */
using UnityEngine;

public class BlockerMoves1 : MonoBehaviour {

    public bool isBottomToTop;
    public float distance;

    public Animator animator;
    public AudioSource audio;
    private bool isPlayed;

    private void Update()
    {
        if (GameManager.instance.isGamepaused == true ||
            GameManager.instance.isGamestarted == false)
        {
            animator.enabled = false;
            return;
        }
        else if (animator.enabled == false)
            animator.enabled = true;
        // Inside the distance the flag is set only when isBottomToTop is true, otherwise it keeps
        // its last value; outside the distance it is always cleared.
        if (Vector3.Distance(transform.position, MainPlayer.instance.transform.position) <= distance)
        {
            if (isBottomToTop)
            {
                animator.SetBool("isLoopScale", true);
            }
        }
        else
            animator.SetBool("isLoopScale", false);
    }
}
