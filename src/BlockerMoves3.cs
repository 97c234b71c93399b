/*
 * Runs a blocker's left-to-right or right-to-left animation when the player comes within distance,
 * with a separate animator object for each direction.
 */
using UnityEngine;

public class BlockerMoves3 : MonoBehaviour
{
    public bool isLeftToRight;
    public bool isRightToLeft;
    public float distance;
    public Animator leftAnimator;
    public Animator rightAnimator;

    private void Start()
    {
        // Only the animator for the chosen direction stays active; with neither flag set, both
        // keep their scene state.
        if (isLeftToRight)
        {
            leftAnimator.gameObject.SetActive(true);
            rightAnimator.gameObject.SetActive(false);
        }
        else if (isRightToLeft)
        {
            rightAnimator.gameObject.SetActive(true);
            leftAnimator.gameObject.SetActive(false);
        }
    }

    private void Update()
    {
        if (GameManager.instance.isGamepaused || !GameManager.instance.isGamestarted)
        {
            return;
        }
        if (Vector3.Distance(transform.position, MainPlayer.instance.transform.position) <= distance)
        {
            if (isLeftToRight)
            {
                leftAnimator.SetBool("isLeft", true);
            }
            else if (isRightToLeft)
            {
                rightAnimator.SetBool("isRight", true);
            }
        }
        else if (Vector3.Distance(transform.position, MainPlayer.instance.transform.position) > distance + 200f)
        {
            leftAnimator.SetBool("isLeft", false);
            rightAnimator.SetBool("isRight", false);
        }
    }
}
