/*
 * Holds player health in a static field that starts at 10, on an object kept across scene loads;
 * Reset restores 10.
 */
using UnityEngine;

public class PlayerStats : MonoBehaviour
{
    public static int health = 10;

    void Awake()
    {
        DontDestroyOnLoad(this);
    }

    public static void Reset ()
    {
        health = 10;
    }
}
