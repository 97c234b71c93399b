/*
 * Triggers a blocker's up or down animation when the player comes within distance.
 */
using UnityEngine;

public class BlockerMoves5 : MonoBehaviour
{
    public bool isUp;
    public bool isDown;
    public float distance;
    public Animator animator;

    private void Update()
    {
        if (GameManager.instance.isGamepaused || !GameManager.instance.isGamestarted)
        {
            return;
        }
        if (Vector3.Distance(transform.position, MainPlayer.instance.transform.position) <= distance)
        {
            // Clearing the flag makes this one-shot: after the player leaves range the bool is
            // cleared and, unless the flag is set again, never raised.
            if (isUp)
            {
                animator.SetBool("isUp", true);
                isUp = false;
            }
            else if (isDown)
            {
                animator.SetBool("isDown", true);
                isDown = false;
            }
        }
        else
        {
            animator.SetBool("isUp", false);
            animator.SetBool("isDown", false);
        }
    }
}
