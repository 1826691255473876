/*
 * Controls the player character. Update handles one-frame key events for jumping, shooting,
 * dropping through platforms, ladder climbing and melee attack. FixedUpdate reads the axes, moves
 * and flips the sprite, and pushes the state flags to the animator. Ground is checked by a circle
 * overlap at groundCheck and ladders by an upward raycast. Several effects are delayed with Invoke
 * by method name, so renaming EnableCollider, ShootProjectile, ClearHit or Die breaks those
 * delays.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Player : MonoBehaviour
{
    [Header("Movements")]
    public float moveSpeed;

    public int jumpForce;

    /// <summary>
    /// Seconds left in which holding jump keeps re-applying jump velocity; it is refilled to
    /// jumpTime whenever the player is grounded with a jump key held.
    /// </summary>
    float jumpTimeCounter;

    bool isJumping;
    /// <summary>
    /// True while touching a FallGround-tagged collider; only then can the drop key pass through
    /// the ground.
    /// </summary>
    bool isGroundFallDown;

    public float jumpTime;

    float xInput;

    float yInput;

    float horizontalMove;

    [Header("Objects")]
    Rigidbody2D rb;

    SpriteRenderer sp;

    public Animator animator;

    public GameObject ammoPrefab;

    [Header("Ground Params")]

    public bool isGrounded;

    public Transform groundCheck;

    public LayerMask groundLayer;

    [Header("Ammo Params")]

    public float spawnDistance;

    public float ammoForce;

    public int ammoDamage = 1;



    /// <summary>
    /// Degrees added to the mouse aim angle before the projectile is rotated.
    /// </summary>
    [SerializeField] int angleOffset;

    public float spawnDelayAmmo = 0.3f;

    bool isCasting;

    bool isShooting;

    public float castCooldown = 0.3f;

    /// <summary>
    /// Time.time after which a new shot may start; it is set to release time plus castCooldown.
    /// </summary>
    float nextFire = 0;




    [Header("Ladder")]
    public LayerMask ladderLayer;

    public float climbSpeed;

    public float distance;

    bool isOnLadder;

    bool isClimbing;

    float inputVertical;

    bool isAttacking;
    bool isHit;
    bool isDying;

    void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
        sp = GetComponent<SpriteRenderer>();
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        ValidateJump();
        Shoot();
        FallDown();
        ClimbLadder();

        Attack();
    }


    void ClimbLadder()
    {
        // A ladder counts only when a ladderLayer collider lies within distance straight above the
        // player's position.
        var raycastHit = Physics2D.Raycast(transform.position, Vector2.up, distance,ladderLayer) ;

        isOnLadder = false;

        if(raycastHit.collider != null)
        {
            isOnLadder = true;
        }


        bool isClimbPressed = Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow);

        // Climbing starts only on a ladder with a climb key held, then continues without the key
        // until the ray loses the ladder.
        if (isOnLadder)
        {
            if(isClimbPressed)
            {
                isClimbing = true;
            }
        } else
        {
            isClimbing = false;
        }

        if(isClimbing)
        {
            inputVertical = Input.GetAxisRaw("Vertical");
            rb.velocity = new Vector2(rb.velocity.x, inputVertical * climbSpeed);
            // With gravity off, vertical velocity comes only from the Vertical axis while
            // climbing.
            rb.gravityScale = 0;
        }
        else
        {
            // This fixed value of 6 replaces any gravity scale set on the Rigidbody2D every frame
            // the player is not climbing.
            rb.gravityScale = 6;
        }
    }

    void FallDown()
    {
        var isDropPressed = Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.DownArrow);


        if (isDropPressed)
        {

            // The ground check is refreshed here because ValidateJump skips it while on a ladder.
            isGrounded = Physics2D.OverlapCircle(groundCheck.position, 0.2f, groundLayer);
            

            if ( isGrounded && isGroundFallDown)
            {
                // Disabling the player's collider lets it drop through the platform, and
                // EnableCollider turns it back on 0.3 s later.
                GetComponent<Collider2D>().enabled = false;

                Invoke("EnableCollider", 0.3f);
            }
            
        }
    }

    void EnableCollider()
    {
            GetComponent<Collider2D>().enabled = true;
    }
    void FixedUpdate()
    {
        xInput = Input.GetAxis("Horizontal");
        yInput = Input.GetAxis("Vertical");

        // AnimationIsRunning, called from here, also translates the transform by the input, on top
        // of the velocity PlatformerMove sets.
        HandleAnimations();
        PlatformerMove();
        FlipPlayer();
    }

    void HandleAnimations()
    {
        AnimationIsRunning();
        AnimationIsJumping();
        AnimationIsFalling();
        AnimationIsClimbing();
        AnimationIsCasting();
        AnimationIsAttacking();
        AnimationIsHit();
        AnimationIsDying();
    }

    void Attack()
    {
        var isAttack = Input.GetKeyDown(KeyCode.Q) || Input.GetKeyDown(KeyCode.E);
        if (isAttack)
        {
            // GetKeyDown is true for one frame only, so the flag stays set until FixedUpdate has
            // passed it to the animator.
            isAttacking = true;
        } else if (animator.GetBool("isAttacking"))
        {
            isAttacking = false;
        }
    }

    void Shoot()
    {
        // A press starts casting only once the cooldown has passed; the shot itself fires on
        // release.
        if (Input.GetMouseButtonDown(0) && Time.time > nextFire)
        {
            Debug.Log(" SHOOTING?  " + isShooting);
            isShooting = true;
            isCasting = true;



        }




        // Release fires only if casting began; e.g. castCooldown 0.3 and a release at 5.0 block
        // new shots until 5.3, and the projectile appears spawnDelayAmmo seconds after release.
        if (Input.GetMouseButtonUp(0) && Time.time > nextFire && isCasting)
        {
            nextFire = Time.time + castCooldown;
            
            isCasting = false;

            Invoke("ShootProjectile", spawnDelayAmmo);

        }
    }

    void ShootProjectile()
    {
        Vector2 spawnAmmoPos = transform.position;

        // The spawn point is spawnDistance toward the side the sprite faces, using flipX as set by
        // FlipPlayer.
        if (sp.flipX)
        {
            spawnAmmoPos.x -= spawnDistance;
        }
        else
        {
            spawnAmmoPos.x += spawnDistance;
        }


        // Aim is measured in screen space from the player's screen point to the mouse, at spawn
        // time rather than at release; e.g. a difference of (1, 1) gives 45° plus angleOffset.
        Vector3 difference = Input.mousePosition - Camera.main.WorldToScreenPoint(transform.position);
        float rotZ = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg + angleOffset;
        Instantiate(ammoPrefab, spawnAmmoPos, Quaternion.AngleAxis(rotZ, Vector3.forward));
        isShooting = false;
    }

    void ValidateJump()
    {
        // On a ladder, jumping is skipped and isGrounded is left as it was.
        if(isOnLadder)
        {
            return;
        }

        bool isJumpPressed = Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.UpArrow);
        bool isHoldJump = Input.GetKey(KeyCode.Space) || Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow);
        bool isReleaseJump = Input.GetKeyUp(KeyCode.Space) || Input.GetKeyUp(KeyCode.W) || Input.GetKeyUp(KeyCode.UpArrow);
        isGrounded = Physics2D.OverlapCircle(groundCheck.position, 0.2f, groundLayer);
        // This checks held keys, not presses, so each grounded frame with a key down restarts the
        // jump and refills the counter.
        if (isGrounded && isHoldJump)
        {
            jumpTimeCounter = jumpTime;
            isJumping = true;
            Jump(jumpForce);
        }

        // While a key is held, jump velocity is re-applied each frame until jumpTime runs out;
        // e.g. jumpTime 0.25 at 60 fps gives about 15 frames of upward push.
        if (isHoldJump && isJumping == true)
        {

            if (jumpTimeCounter > 0)
            {
                Jump(jumpForce);
                jumpTimeCounter -= Time.deltaTime;
            }
            else
            {
                isJumping = false;
            }

        }

        // Releasing any jump key ends the boost early, so gravity takes over sooner and a short
        // tap gives a lower jump.
        if (isReleaseJump == true)
        {
            isJumping = false;


        }
    }
    void AnimationIsDying()
    {
        if (isDying)
        {
            animator.SetBool("isDying", true);
        } else if (!isDying)
        {
            animator.SetBool("isDying", false);
        }
    }
    void AnimationIsHit()
    {
        if (isHit)
        {
            animator.SetBool("isHit", true);
        }
        else
        {
            animator.SetBool("isHit", false);
        }
    }

    void AnimationIsCasting()
    {
        if (isCasting)
        {
            animator.SetBool("isCasting", true);
        }
        else
        {
            animator.SetBool("isCasting", false);
        }
    }

    void AnimationIsAttacking()
    {
        if (isAttacking)
        {
            animator.SetBool("isAttacking", true);
        }
        else
        {
            animator.SetBool("isAttacking", false);
        }
    }

    void AnimationIsClimbing()
    {
        if(isClimbing)
        {
            animator.SetBool("isClimbing", true);
            Debug.Log("AXIS??" + Input.GetAxisRaw("Vertical"));
            // With no vertical input the whole animator is disabled, so the climb pose freezes;
            // moving re-enables it and forces the PandoraClimbing state.
            if (Input.GetAxisRaw("Vertical") == 0)
            {
                animator.enabled = false;
                
            } else
            {
                animator.enabled = true;
                animator.Play("PandoraClimbing");
            }
        } else
        {
            // The animator must be re-enabled after leaving the ladder, or none of the other flags
            // would take effect.
            if (!animator.enabled)
            {
                animator.enabled = true;
            }
            

            animator.SetBool("isClimbing", false);
        }
    }

    void AnimationIsFalling()
    {
        // Falling means airborne, not boosted by a held jump and not on a ladder; isGrounded is
        // the value last set in Update.
        if (!isJumping && !isGrounded && !isClimbing)
        {
            animator.SetBool("isFalling", true);
        }
        else
        {
            animator.SetBool("isFalling", false);
        }
    }

    void AnimationIsJumping()
    {
        if (isJumping)
        {
            animator.SetBool("isJumping", true);
        }
        else
        {
            animator.SetBool("isJumping", false);
        }
    }



    void AnimationIsRunning()
    {

        // In FixedUpdate, Time.deltaTime is the fixed step; e.g. moveSpeed 5 at full input and
        // 0.02 s gives 0.1, above the 0.01 running threshold.
        horizontalMove = xInput * moveSpeed * Time.deltaTime;
        transform.Translate(horizontalMove, 0, 0);



        if (Mathf.Abs(horizontalMove) > 0.01)
        {
            animator.SetBool("isRunning", true);
        }
        else
        {
            animator.SetBool("isRunning", false);
        }

    }




    public void Jump(int force)
    {
        // This replaces the whole velocity, so x is zero until the next PlatformerMove;
        // DealsDamage also calls it for enemy bounces.
        rb.velocity = Vector2.up * force;
    }

    void PlatformerMove()
    {
        // Sets x from input each physics step and keeps y, so gravity and jumps are not disturbed.
        rb.velocity = new Vector2(moveSpeed * xInput, rb.velocity.y);
    }

    void FlipPlayer()
    {
        // The 0.01 dead zone keeps the last facing when the player is nearly stopped.
        if (rb.velocity.x < -0.01f)
        {
            sp.flipX = true;
        }
        else if (rb.velocity.x > 0.01f)
        {
            sp.flipX = false;
        }
    }

    public void ReceiveDamage(int damage)
    {
        isHit = true;
        // Health is the static PlayerStats.health, so the loss carries across scene loads until
        // PlayerStats.Reset runs.
        PlayerStats.health -= damage;

        Debug.Log(" OUCH: " + PlayerStats.health);

        // At zero or below, isDying drives the dying animation and Die runs 2 s later.
        if(PlayerStats.health <= 0)
        {
            isDying = true;
            Invoke("Die", 2);
        }
        // isHit is cleared after 0.17 s, so the hit flag reaches the animator only briefly.
        Invoke("ClearHit", 0.17f);
    }

    void ClearHit()
    {
        isHit = false;
    }

    public void Die()
    {
        isDying = false;
        SceneManager.LoadScene("DemonForest");
        Destroy(gameObject);
        
    }

    void OnCollisionEnter2D(Collision2D other)
    {

        
        // Touching FallGround sets the flag and leaving it clears it; other contacts leave it as is.
        isGroundFallDown = isGroundFallDown || other.gameObject.tag == "FallGround";


    }

    void OnCollisionExit2D(Collision2D other)
    {
        // Any exit from a FallGround object clears the flag, even if another FallGround contact
        // remains.
        isGroundFallDown = isGroundFallDown && other.gameObject.tag != "FallGround";
    }





}
