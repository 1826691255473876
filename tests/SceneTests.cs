/*
 * Checks the level-wide pieces: ground detection, camera follow, parallax, the on-screen timer,
 * and the triggers and restart call that move play between Level1, Level2 and DemonForest. Scene
 * changes are read from the active scene's name after a stepped frame.
 */
using UnityEngine;
using Xunit;

public class SceneTests : World
{
    [Fact]
    public void GroundCheckIsGroundedOnPlatformLayersOnly()
    {
        var check = Level.player.GetComponent<Player>().groundCheck.GetComponent<GroundCheck>();
        Play(1);
        Assert.True(check.isGrounded);
        Level.player.transform.position = new Vector3(0, 10, 0);
        Play(1);
        Assert.False(check.isGrounded);
        // The box is 1.5 below the player and has a collider but is put on no platform layer, so
        // it must not count as ground.
        var box = new GameObject("Box");
        box.transform.position = new Vector3(0, 8.5f, 0);
        box.AddComponent<Collider2D>();
        Play(2);
        Assert.False(check.isGrounded);
    }

    [Fact]
    public void CameraTakesTheTargetsXOnly()
    {
        // The camera takes x 5 from the player but keeps its own y of 3 and z of -10.
        Level.player.transform.position = new Vector3(5, 4, 0);
        Play(1);
        Assert.Equal(new Vector3(5, 3, -10), Level.camera.transform.position);
    }

    [Fact]
    public void ParallaxMovesWithTheCameraAndWrapsBySpriteWidth()
    {
        // With the camera at x 10 the background sits at x 5, and with the camera at x 50 it sits
        // at x 45.
        Level.player.transform.position = new Vector3(10, 1, 0);
        Play(1);
        Assert.Equal(5, Level.background.transform.position.x, 3);
        Level.player.transform.position = new Vector3(50, 1, 0);
        Play(2);
        Assert.Equal(45, Level.background.transform.position.x, 3);
    }

    [Fact]
    public void TimerShowsTheTimePlayed()
    {
        // Fifty frames read as exactly one second, so each frame counts as 0.02 seconds.
        Play(50);
        Assert.Equal("Time is: 1.00 sec.", GUI.lastLabel);
    }

    [Fact]
    public void ThePlayerWinningLoadsTheNextSceneAndAfterTheLastTheFirst()
    {
        // An Ammo-tagged body at the goal changes nothing, while the player at x 40 loads Level2.
        Hitbox("Ammo", new Vector3(40.5f, 1, 0));
        Play(1);
        Assert.Equal("Level1", Scene);
        Level.player.transform.position = new Vector3(40, 1, 0);
        Play(1);
        Assert.Equal("Level2", Scene);
        // In DemonForest, a Player-tagged body touching a WinCondition trigger wraps play round to
        // Level1.
        Level.Start("DemonForest");
        Hitbox("Untagged", new Vector3(0, 0, 0)).AddComponent<WinCondition>();
        Hitbox("Player", new Vector3(0, 0, 0));
        Play(1);
        Assert.Equal("Level1", Scene);
    }

    [Fact]
    public void ThePlayerFallingOffKillsInTheFirstSceneAndGoesBackOneLater()
    {
        // An Enemy-tagged body at the fall edge does nothing. The player there sends Level1 to
        // DemonForest, but from Level2 it goes back to Level1.
        Hitbox("Enemy", new Vector3(-12.5f, 1, 0));
        Play(1);
        Assert.Equal("Level1", Scene);
        Level.player.transform.position = new Vector3(-12, 1, 0);
        Play(1);
        Assert.Equal("DemonForest", Scene);
        Level.Start("Level2");
        Level.player.transform.position = new Vector3(-12, 1, 0);
        Play(1);
        Assert.Equal("Level1", Scene);
    }

    [Fact]
    public void RestartLoadsLevel1WithFullHealth()
    {
        // RestartGame called from DemonForest loads Level1 and restores health from 2 to 10.
        Level.Start("DemonForest");
        PlayerStats.health = 2;
        Level.restart.RestartGame();
        Play(1);
        Assert.Equal("Level1", Scene);
        Assert.Equal(10, PlayerStats.health);
    }
}
