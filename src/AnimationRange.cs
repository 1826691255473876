/*
 * Turns the animator's isInRange flag on when any collider enters this trigger and off when one
 * exits.
 */
using UnityEngine;

public class AnimationRange : MonoBehaviour
{
    public Animator animator;

    private void OnTriggerEnter2D(Collider2D other)
    {
        animator.SetBool("isInRange", true);
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        animator.SetBool("isInRange", false);
    }
}
