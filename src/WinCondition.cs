using UnityEngine;
using UnityEngine.SceneManagement;

public class WinCondition : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other)
    {
        Debug.Log("WWIIIIINNNNN");
        // Loads the next build index on any trigger contact; past the last scene there is nothing
        // to load.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);

    }
}
