using UnityEngine;

public class GroundCheck : MonoBehaviour
{
    [SerializeField]
    LayerMask platformLayerMask;

    public bool isGrounded;

    void OnTriggerStay2D(Collider2D other)
    {
        // The layer tested is this object's own, not the other collider's; the bit test checks
        // that layer against the mask.
        isGrounded = other != null && (((1 << this.GetComponent<Collider>().gameObject.layer) & platformLayerMask) != 0);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        isGrounded = other != null && (((1 << this.GetComponent<Collider>().gameObject.layer) & platformLayerMask) != 0);
    }

    /// <summary>
    /// Unity calls this 3D-physics signature only for 3D colliders, so 2D exits never clear the
    /// flag.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        
        isGrounded = false;
    }
}
