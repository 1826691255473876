using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The stand-in's world is static: each test starts from an empty one, with Level1 loaded as the example loads it.
public abstract class World
{
    protected World()
    {
        PlayerStats.Reset();
        Level.Start("Level1");
    }

    protected static string Scene => SceneManager.GetActiveScene().name;

    protected static void Play(int frames, params KeyCode[] keys)
    {
        for (int i = 0; i < frames; i++)
        {
            Engine.Step(keys);
        }
    }

    // A trigger with a body of its own, as a hit box would be.
    protected static GameObject Hitbox(string tag, Vector3 position)
    {
        var hitbox = new GameObject(tag) { tag = tag };
        hitbox.transform.position = position;
        hitbox.AddComponent<Rigidbody2D>();
        hitbox.AddComponent<Collider2D>().isTrigger = true;
        return hitbox;
    }
}
