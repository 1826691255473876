/*
 * Checks what contacts between the built level's objects do. Each test places objects, plays
 * frames through World's Play and reads the results.
 */
using UnityEngine;
using Xunit;

public class ContactTests : World
{
    /// <summary>
    /// An angle of 0 about forward gives euler angles of zero, so clones are not turned.
    /// </summary>
    static Quaternion level => Quaternion.AngleAxis(0, Vector3.forward);

    [Fact]
    public void AmmoOnAnEnemysDamageColliderKillsItAndIsDestroyed()
    {
        // The enemy's centre is at y 0.5, so the shot lands at y 1.1. The 0.3 ammo box then spans
        // 0.95..1.25 and overlaps the head strip at 1.0..1.2.
        var shot = Object.Instantiate(Level.ammo, Level.enemy.transform.position + new Vector3(0, 0.6f, 0), level);
        Play(1);
        Assert.True(Level.enemy.GetComponent<Animator>().GetBool("isDead"));
        Assert.True(shot == null);
    }

    [Fact]
    public void EnemiesAmmoAndInstantKillersHurtThePlayer()
    {
        var damage = Level.enemy.GetComponent<DealsDamage>().damage;
        // The player, at (16, 1), spans y 0..2 and overlaps the enemy's body.
        Level.player.transform.position = Level.enemy.transform.position + new Vector3(0, 0.5f, 0);
        Play(1);
        Assert.Equal(10 - damage, PlayerStats.health);
        Level.player.transform.position = new Vector3(0, 1, 0);
        Object.Instantiate(Level.ammo, Level.player.transform.position, level);
        Play(1);
        Assert.Equal(10 - damage - Level.ammo.GetComponent<DealsDamage>().damage, PlayerStats.health);
        Hitbox("EnemyInstantKill", Level.player.transform.position).AddComponent<DealsDamage>();
        Play(1);
        Assert.Equal("DemonForest", Scene);
    }

    [Fact]
    public void StompingADamageColliderBouncesThePlayerHigherWithAJumpKey()
    {
        var body = Level.player.GetComponent<Rigidbody2D>();
        // Raised to y 10.5, the enemy's body spans 10..11, and the player at 11.5 overlaps it,
        // well clear of any ground.
        Level.enemy.transform.position = new Vector3(16, 10.5f, 0);
        Level.player.transform.position = new Vector3(16, 11.5f, 0);
        Play(1);
        Assert.Equal(Level.player.GetComponent<DealsDamage>().jumpForce, body.velocity.y);
        // One frame apart breaks the contact, so the next overlap is a fresh Enter and not a Stay.
        Level.player.transform.position = new Vector3(0, 11.5f, 0);
        Play(1);
        Level.player.transform.position = Level.enemy.transform.position + new Vector3(0, 1, 0);
        Play(1, KeyCode.Space);
        // With Space held, the bounce uses Player's jumpForce (12 in Level) instead of
        // DealsDamage's.
        Assert.Equal(Level.player.GetComponent<Player>().jumpForce, body.velocity.y);
    }
}
