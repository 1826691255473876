/*
 * Plays the game from standard input. Each line names the keys held for a frame. An optional last
 * word "xN" repeats the line N times, and "click" restarts the game in the game-over scene. Before
 * every frame the mouse is put 100 pixels right of the player on screen, and after each line one
 * status line is printed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

// Does the host's part: plays the game from standard input, one line a frame (see the README), and prints
// what each line leaves on screen.
Level.Start("Level1");
string line;
while ((line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
    int times = 1;
    // "D Space x5" holds D and Space for five frames. A last word like "x" or "xa" is not a count
    // and is read as a key. "x0" plays no frame but still prints.
    if (words.Count > 0 && words[^1].StartsWith('x') && int.TryParse(words[^1][1..], out int count))
    {
        times = count;
        words.RemoveAt(words.Count - 1);
    }
    // Remove drops one "click" in every scene, so it is never reported as an unknown key.
    if (words.Remove("click") && SceneManager.GetActiveScene().name == "DemonForest")
    {
        Level.restart.RestartGame();
    }
    var keys = new List<KeyCode>();
    foreach (var word in words)
    {
        // Enum.TryParse is case-sensitive and also accepts numbers.
        if (Enum.TryParse(word, out KeyCode key))
        {
            keys.Add(key);
        }
        else
        {
            Console.Error.WriteLine("unknown key: " + word);
        }
    }
    for (int i = 0; i < times; i++)
    {
        if (Level.player)
        {
            // This is set again each frame because the player moves.
            Input.mousePosition = Camera.main.WorldToScreenPoint(Level.player.transform.position) + new Vector3(100, 0, 0);
        }
        Engine.Step(keys.ToArray());
    }
    Console.WriteLine(Status());
}

static string Status()
{
    // The engine clears lastLabel and OnGUI sets it again, so this shows the label of the last
    // frame played.
    var text = GUI.lastLabel + " | " + SceneManager.GetActiveScene().name + " | health " + PlayerStats.health;
    if (Level.player)
    {
        var facing = Level.player.GetComponent<SpriteRenderer>().flipX ? "left" : "right";
        text += " | player " + Level.player.transform.position + " velocity " + Level.player.GetComponent<Rigidbody2D>().velocity + " facing " + facing
            + Flags(Level.player, "isRunning", "isJumping", "isFalling", "isClimbing", "isCasting", "isAttacking", "isHit", "isDying");
    }
    foreach (var enemy in GameObject.FindGameObjectsWithTag("Enemy"))
    {
        text += " | enemy " + enemy.transform.position + Flags(enemy, "isInRange", "isDead");
    }
    return text;
}

static string Flags(GameObject target, params string[] names)
{
    var animator = target.GetComponent<Animator>();
    // Only the named bools that are true are listed.
    return " [" + string.Join(" ", names.Where(animator.GetBool)) + "]";
}
