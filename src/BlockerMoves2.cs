/*
 * Animates a blocker sideways when the player comes within distance, and for two specific object
 * names plays a sound once per approach. While the game runs, each frame sets the animator bool
 * for the configured side. Once the player is out of range, both bools and the played flag are
 * cleared, so the next approach repeats it.
 */
using System.Collections;
using UnityEngine;

public class BlockerMoves2 : MonoBehaviour
{
    public bool isLeft;
    public bool isRight;
    public float distance;
    public Animator animator;
    public AudioSource audio;
    private bool isPlayed;

    private void Update()
    {
        if (GameManager.instance.isGamepaused || !GameManager.instance.isGamestarted)
        {
            return;
        }
        if (Vector3.Distance(transform.position, MainPlayer.instance.transform.position) <= distance)
        {
            // isLeft wins when both flags are set; with neither set, nothing is animated.
            if (isLeft)
            {
                animator.SetBool("isLeft", true);
                if (Global.playerProfile.isSfxOn)
                {
                    // Only objects named DynamicSet4 or Baricade make a sound, and isPlayed limits
                    // it to one per approach.
                    if (transform.name == "DynamicSet4" && !isPlayed)
                    {
                        StartCoroutine("DelaySound");
                    }
                    else if (transform.name == "Baricade" && !isPlayed)
                    {
                        audio.Play();
                        isPlayed = true;
                    }
                }
            }
            else if (isRight)
            {
                animator.SetBool("isRight", true);
                if (Global.playerProfile.isSfxOn)
                {
                    if (transform.name == "DynamicSet4" && !isPlayed)
                    {
                        StartCoroutine("DelaySound");
                    }
                    else if (transform.name == "Baricade" && !isPlayed)
                    {
                        audio.Play();
                        isPlayed = true;
                    }
                }
            }
        }
        else
        {
            animator.SetBool("isLeft", false);
            animator.SetBool("isRight", false);
            isPlayed = false;
        }
    }

    /// <summary>
    /// isPlayed is set before the 0.5 s wait so that frames during the delay don't start the
    /// coroutine again.
    /// </summary>
    private IEnumerator DelaySound()
    {
        isPlayed = true;
        yield return new WaitForSeconds(0.5f);
        audio.Play();
    }
}
