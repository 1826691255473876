/*
 * Keeps the public isGrounded flag true while this trigger overlaps a collider on a platform
 * layer. Enter and stay set the flag, and any exit clears it.
 */
using UnityEngine;

public class GroundCheck : MonoBehaviour
{
    [SerializeField]
    LayerMask platformLayerMask;

    public bool isGrounded;

    void OnTriggerStay2D(Collider2D other)
    {
        // The bit test checks the other collider's layer against the mask.
        isGrounded = other != null && (((1 << other.gameObject.layer) & platformLayerMask) != 0);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        isGrounded = other != null && (((1 << other.gameObject.layer) & platformLayerMask) != 0);
    }

    void OnTriggerExit2D(Collider2D other)
    {
        
        // Clears on any exit, even while another platform still overlaps, until that one's next
        // stay call.
        isGrounded = false;
    }
}
