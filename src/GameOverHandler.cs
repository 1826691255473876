/*
 * Reloads the Level1 scene and sets the shared player health back to its starting value.
 */
using UnityEngine;

using UnityEngine.SceneManagement;


public class GameOverHandler : MonoBehaviour
{
    public void RestartGame()
    {
        SceneManager.LoadScene("Level1");
        PlayerStats.Reset();
    }
}
