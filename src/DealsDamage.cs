/*
 * Handles trigger contacts for several kinds of damaging objects and picks the effect from this
 * object's tag and the other collider's tag. Every trigger runs all five checks, and each check
 * acts only when its tag pair matches. A player touching an enemy's damage collider bounces. Ammo
 * kills enemies or hurts the player and is then destroyed. Enemies hurt the player, and
 * instant-kill objects call the player's Die.
 */
using UnityEngine;

public class DealsDamage : MonoBehaviour
{

    public int jumpForce = 5;
    public int damage = 1;

    void OnTriggerEnter2D(Collider2D other)
    {
        PlayerDamageEnemy(other);
        PlayerAmmoDamageEnemy(other);

        EnemyDamagePlayer(other);
        InstantKillPlayer(other);
        PlayerAmmoDamagePlayer(other);
    }

    void PlayerDamageEnemy(Collider2D other)
    {
        if (tag == "Player" && other.tag == "EnemyDamageCollider")
        {
            // If a jump key is held, the bounce uses the player's own jumpForce; otherwise it uses
            // this component's jumpForce.
            bool isJumping = Input.GetKey(KeyCode.Space) || Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow);

            var bounceForce = jumpForce;

            // The enemy damage collider sits on a child object, so the Enemy component is read
            // from its parent.
            Enemy enemy = (Enemy)other.transform.parent.gameObject.GetComponent(typeof(Enemy));
            Player player = (Player)gameObject.GetComponent(typeof(Player));

            if (isJumping)
            {
                bounceForce = player.jumpForce;
            }
            player.Jump(bounceForce);
        }
    }

    void PlayerAmmoDamageEnemy (Collider2D other)
    {
        if (tag == "Ammo" && other.tag == "EnemyDamageCollider")
        {
            Enemy enemy = (Enemy)other.transform.parent.gameObject.GetComponent(typeof(Enemy));

            enemy.Kill();
        }
        

        // Ammo is destroyed on any trigger contact, whether or not the other tag matched.
        if (tag == "Ammo")
        {
            Destroy(gameObject);
        }
    }

    void PlayerAmmoDamagePlayer(Collider2D other) {
        if (tag == "Ammo" && other.tag == "Player")
        {
            Debug.Log("DAMAAGE");
            Player player = (Player)other.gameObject.GetComponent(typeof(Player));

            // The damage value is this component's own damage field, not the player's ammoDamage.
            player.ReceiveDamage(damage);
        }


        if (tag == "Ammo")
        {
            Destroy(gameObject);
        }
    }

    void EnemyDamagePlayer(Collider2D other )
    {
        if (tag == "Enemy" && other.tag == "Player")
        {
            Player player = (Player) other.gameObject.GetComponent(typeof(Player));

            player.ReceiveDamage(damage);
        }
    }


    void InstantKillPlayer(Collider2D other)
    {
        if (tag == "EnemyInstantKill" && other.tag == "Player")
        {
            Player player = (Player)other.gameObject.GetComponent(typeof(Player));

            player.Die();
        }
    }
}
