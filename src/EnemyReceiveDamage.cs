using UnityEngine;

public class EnemyReceiveDamage : MonoBehaviour
{
    public Animator animator;

    public Collider2D collider;
    public Collider2D mainCollider;

    void OnTriggerEnter2D(Collider2D other)
    {
        // The flag is computed but nothing acts on it.
        bool isDamagedByPlayer = other.tag == "PlayerDamage";
    }
}
