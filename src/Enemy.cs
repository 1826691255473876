/*
 * Drives an enemy each frame from its distance to the first Player-tagged object, which is looked
 * up once at start. Within rangeAttack it sets the animator's isInRange flag. Within rangeLookAt
 * it can turn its sprite to face the player, and within rangeFollow it can slide horizontally
 * toward the player. Separately, a platform patroller walks forward and turns around when a
 * downward ray from groundDetection finds no ground.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    public float speed;

    public bool movingRight = true;

    public Animator animator;

    public SpriteRenderer sp;

    [Header("RangeAttack")]
    public float rangeAttack = 3f;

    [Header("GroundPatrol")]

    public float groundDistancePatrol;

    public bool patrolPlatform;
    public Transform groundDetection;

    [Header("RangeFollow")]
    public float rangeFollow = 5f;

    private GameObject player;

    public bool doesFollowPlayer;


    [Header("RangeLookAt")]
    public float rangeLookAt = 7f;

    public bool doesLookAtPlayer;

    void Start()
    {
        // Index 0 requires at least one Player-tagged object to exist when Start runs.
        player = GameObject.FindGameObjectsWithTag("Player")[0];
    }

    void Update()
    {
        RangeAttack();
        FlipAt();
        RangeFollow();

        PatrolMovement();
    }

    void FlipAt()
    {
        if(doesLookAtPlayer && Vector2.Distance(transform.position, player.transform.position) <= rangeLookAt)
        {
            // flipX is true when the enemy is right of the player; e.g. enemy x 5 and player x 2
            // give 3 > 0.
            sp.flipX = (transform.position.x - player.transform.position.x) > 0;

        }
    }

    void RangeAttack()
    {
        if (player != null && Vector2.Distance(transform.position, player.transform.position) <= rangeAttack)
        {
            animator.SetBool("isInRange", true);
        }
        else
        {
            animator.SetBool("isInRange", false);
        }
    }

    void RangeFollow()
    {
        if(doesFollowPlayer && Vector2.Distance(transform.position, player.transform.position) <= rangeFollow)
        {
            // The target keeps the enemy's own y, so following only changes x, at speed units per
            // second.
            transform.position = Vector2.MoveTowards(transform.position, new Vector2(player.transform.position.x,transform.position.y), speed * Time.deltaTime);
        }
    }
    
    void PatrolMovement()
    {
        if (patrolPlatform)
        {
            // Translate works in local space, so after the 180° yaw turn this same line moves the
            // enemy left.
            transform.Translate(Vector2.right * speed * Time.deltaTime);

            RaycastHit2D collide = Physics2D.Raycast(groundDetection.position, Vector2.down, groundDistancePatrol);
            Debug.Log("COLLIDE?>??" + collide);
            // No hit within groundDistancePatrol below groundDetection means the edge was reached,
            // so the enemy turns and flips direction.
            if (collide.collider == false)
            {
                if (movingRight)
                {
                    transform.eulerAngles = new Vector3(0, -180, 0);
                } else
                {
                    transform.eulerAngles = new Vector3(0, 0, 0);
                }
                movingRight = !movingRight;

                
            }

        }
    }

    public void Kill()
    {
        // Only sets the animator flag; any removal of the enemy is left to the animator states.
        animator.SetBool("isDead", true);
    }
}
