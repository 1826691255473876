/*
 * On a trigger from a PlayerDamage-tagged collider, sets the animator's isDead flag and disables
 * both assigned colliders, so the enemy registers no further contacts.
 */
using UnityEngine;

public class EnemyReceiveDamage : MonoBehaviour
{
    public Animator animator;

    public Collider2D collider;
    public Collider2D mainCollider;

    void OnTriggerEnter2D(Collider2D other)
    {
        bool isDamagedByPlayer = other.tag == "PlayerDamage";
        if (isDamagedByPlayer)
        {
            animator.SetBool("isDead", true);
            collider.enabled = false;
            mainCollider.enabled = false;
        }
    }
}
