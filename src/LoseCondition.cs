/*
 * When the player enters this trigger, it loads the previous scene in build order, or calls the
 * player's Die in the first scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoseCondition : MonoBehaviour
{
    

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag != "Player")
        {
            return;
        }
        Debug.Log("DEAD !!");

        var player = (Player) GameObject.FindGameObjectsWithTag("Player")[0].GetComponent(typeof(Player));


        var index = SceneManager.GetActiveScene().buildIndex;
        // Build index 0 has no earlier scene, so the player dies there; e.g. at index 2, index 1
        // is loaded.
        if (index <= 0)
        {
            player.Die();
        } else
        {
            Debug.Log (" LEVEL?? " + index); 
            SceneManager.LoadScene(index - 1);
        }
      
    }
}
