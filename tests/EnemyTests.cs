/*
 * Tests the enemy's range flags, facing, following, ledge patrol and death, and the sign's range
 * flag. Each test moves objects and reads positions or animator bools after playing frames.
 */
using UnityEngine;
using Xunit;

public class EnemyTests : World
{
    static Enemy enemy => Level.enemy.GetComponent<Enemy>();
    static Animator animator => Level.enemy.GetComponent<Animator>();

    [Fact]
    public void InRangeIsSetWithinRangeAttackOnly()
    {
        // With the enemy at (16, 0.5), the player goes to (14, 1), two units to its left, and is
        // then moved to (12, 1), four to its left.
        Level.player.transform.position = Level.enemy.transform.position + new Vector3(-2, 0.5f, 0);
        Play(1);
        Assert.True(animator.GetBool("isInRange"));
        Level.player.transform.position += new Vector3(-2, 0, 0);
        Play(1);
        Assert.False(animator.GetBool("isInRange"));
    }

    [Fact]
    public void FacesThePlayerAndFollowsItWithinRangeFollow()
    {
        enemy.patrolPlatform = false;
        Level.player.transform.position = new Vector3(10, 1, 0);
        // At x 10 the enemy turns to face the player but keeps x 16. At x 12 it moves 0.2 in 10
        // frames at speed 1.
        Play(10);
        Assert.True(enemy.sp.flipX);
        Assert.Equal(16, Level.enemy.transform.position.x);
        Level.player.transform.position = new Vector3(12, 1, 0);
        Play(10);
        Assert.Equal(15.8f, Level.enemy.transform.position.x, 3);
    }

    [Fact]
    public void PatrolTurnsRoundAtALedge()
    {
        // The body spans 18.9..19.7 and the ground point sits near 19.9, close to the ground's end
        // at 20.
        Level.enemy.transform.position = new Vector3(19.3f, 0.5f, 0);
        Play(40);
        Assert.False(enemy.movingRight);
        Assert.True(Level.enemy.transform.position.x < 19.3f);
        // The ground point is a child, so turning round moves it behind the enemy's centre.
        Assert.True(enemy.groundDetection.position.x < Level.enemy.transform.position.x);
    }

    [Fact]
    public void KillSetsIsDeadAndTheDeathStateRemovesTheEnemy()
    {
        enemy.Kill();
        Assert.True(animator.GetBool("isDead"));
        Play(20);
        // The enemy must still be there after 20 frames and gone by 30, so the 0.5-second death
        // state ends in between.
        Assert.True(Level.enemy != null);
        Play(10);
        Assert.True(Level.enemy == null);
    }

    [Fact]
    public void AnimationRangeFlagsWhatIsInsideItsTrigger()
    {
        var sign = Level.sign.GetComponent<Animator>();
        // The player is placed on the sign's centre at (-8, 1), inside its 2x2 trigger.
        Level.player.transform.position = Level.sign.transform.position;
        Play(1);
        Assert.True(sign.GetBool("isInRange"));
        Level.player.transform.position = new Vector3(0, 1, 0);
        Play(1);
        Assert.False(sign.GetBool("isInRange"));
    }
}
