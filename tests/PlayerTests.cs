/*
 * Drives the player through whole frames of input and checks running, jumping, dropping, climbing,
 * casting and shooting, melee hits, damage and death. Results are read back from the player's
 * body, animator and colliders. Each test starts from a freshly loaded Level1 with reset stats, so
 * the positions and health below assume that start.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : World
{
    /// <summary>
    /// Each of these is looked up on every access, so it follows whatever object Level.player
    /// refers to at that moment.
    /// </summary>
    static Player player => Level.player.GetComponent<Player>();
    static Rigidbody2D body => Level.player.GetComponent<Rigidbody2D>();
    static Animator animator => Level.player.GetComponent<Animator>();

    [Fact]
    public void HoldingDRunsRightAndAFlipsTheSprite()
    {
        // After ten frames of D the player stands at x 1 and moves at exactly moveSpeed.
        Play(10, KeyCode.D);
        Assert.Equal(1f, Level.player.transform.position.x, 3);
        Assert.Equal(player.moveSpeed, body.velocity.x);
        Assert.True(animator.GetBool("isRunning"));
        // One frame of A is enough to set flipX.
        Play(1, KeyCode.A);
        Assert.True(Level.player.GetComponent<SpriteRenderer>().flipX);
    }

    [Fact]
    public void SpaceJumpsFromTheGroundOnly()
    {
        // At y 5 the player is in the air, so Space must not give it any upward speed.
        Level.player.transform.position = new Vector3(0, 5, 0);
        Play(2, KeyCode.Space);
        Assert.Equal(0, body.velocity.y);
        Level.player.transform.position = new Vector3(0, 1, 0);
        // This empty frame lets the ground check see the ground before Space is pressed.
        Play(1);
        Play(2, KeyCode.Space);
        Assert.Equal(player.jumpForce, body.velocity.y);
        Assert.True(animator.GetBool("isJumping"));
    }

    [Fact]
    public void SDropsThroughFallGroundForAWhileAndNotThroughPlainGround()
    {
        var collider = Level.player.GetComponent<Collider2D>();
        Play(1);
        // On the starting ground, S leaves the collider on.
        Play(1, KeyCode.S);
        Assert.True(collider.enabled);
        Level.player.transform.position = new Vector3(8.6f, 1, 0);
        // The crate sits beside the player for one frame and is then moved well away, so the later
        // drop happens with nothing next to it.
        var crate = new GameObject("Crate");
        crate.transform.position = new Vector3(9.6f, 1, 0);
        crate.AddComponent<Collider2D>();
        Play(1);
        crate.transform.position = new Vector3(20, 5, 0);
        Play(1);
        // Here S turns the collider off. It stays off for the next ten frames and is back on
        // within six more, so the drop lasts between 11 and 17 frames.
        Play(1, KeyCode.S);
        Assert.False(collider.enabled);
        Play(10);
        Assert.False(collider.enabled);
        Play(6);
        Assert.True(collider.enabled);
    }

    [Fact]
    public void WClimbsOnlyUnderALadder()
    {
        // Away from a ladder, W leaves gravity at its normal scale of 6.
        Play(2, KeyCode.W);
        Assert.Equal(6, body.gravityScale);
        // At x -4, W switches gravity off and moves the player up at climbSpeed.
        Level.player.transform.position = new Vector3(-4, 1, 0);
        Play(2, KeyCode.W);
        Assert.Equal(0, body.gravityScale);
        Assert.Equal(player.climbSpeed, body.velocity.y);
        Assert.True(animator.GetBool("isClimbing"));
    }

    [Fact]
    public void MouseCastsThenShootsOnceTowardTheMouseAndTheShotExpires()
    {
        // The mouse sits 100 pixels right of and above the player on screen, so the shot should
        // leave at 45 degrees.
        Input.mousePosition = Camera.main.WorldToScreenPoint(Level.player.transform.position) + new Vector3(100, 100, 0);
        // Each click is a press frame followed by a release frame; the first click starts casting
        // and the second ends it.
        Play(1, KeyCode.Mouse0);
        Play(1);
        Assert.True(animator.GetBool("isCasting"));
        Play(1, KeyCode.Mouse0);
        Play(1);
        Assert.False(animator.GetBool("isCasting"));
        // No shot exists for ten frames after the second click, and exactly one appears within the
        // next ten.
        Play(10);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Ammo"));
        Play(10);
        var shot = Assert.Single(GameObject.FindGameObjectsWithTag("Ammo"));
        Assert.Equal(player.spawnDistance, shot.transform.position.x, 3);
        var velocity = shot.GetComponent<Rigidbody2D>().velocity;
        // Each axis gets speed times cos 45°, about 0.7071, so the x and y components match.
        Assert.Equal(shot.GetComponent<Bullet>().speed * 0.7071f, velocity.x, 2);
        Assert.Equal(velocity.x, velocity.y, 3);
        Play(100);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Ammo"));
    }

    [Fact]
    public void QAttacksAndAPlayerDamageHitKillsTheEnemy()
    {
        Play(1, KeyCode.Q);
        Play(1);
        Assert.True(animator.GetBool("isAttacking"));
        var hurt = Level.enemy.GetComponent<EnemyReceiveDamage>();
        // A trigger without the PlayerDamage tag leaves the enemy alive with both colliders on.
        Hitbox("Untagged", Level.enemy.transform.position);
        Play(1);
        Assert.False(hurt.animator.GetBool("isDead"));
        Assert.True(hurt.collider.enabled && hurt.mainCollider.enabled);
        Hitbox("PlayerDamage", Level.enemy.transform.position);
        Play(1);
        Assert.True(hurt.animator.GetBool("isDead"));
        Assert.False(hurt.collider.enabled || hurt.mainCollider.enabled);
    }

    [Fact]
    public void DamageHurtsAndAtZeroHealthTheGameIsOver()
    {
        // Health goes from 10 to 7 after 3 damage.
        player.ReceiveDamage(3);
        Play(1);
        Assert.Equal(7, PlayerStats.health);
        Assert.True(animator.GetBool("isHit"));
        Play(9);
        Assert.False(animator.GetBool("isHit"));
        // Damage equal to the remaining 7 health starts the dying animation.
        player.ReceiveDamage(7);
        Play(1);
        Assert.True(animator.GetBool("isDying"));
        // The scene stays Level1 for at least 91 frames of dying and is DemonForest by frame 103.
        // By then the player object is gone, but the stats survive the switch.
        Play(90);
        Assert.Equal("Level1", Scene);
        Play(12);
        Assert.Equal("DemonForest", Scene);
        Assert.True(Level.player == null);
        Assert.True(Level.stats != null);
    }
}
