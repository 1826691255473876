/*
 * Launches the object along its local right axis at a set speed, then has it destroyed after a
 * delay.
 */
using UnityEngine;





public class Bullet : MonoBehaviour 
{
    

	public float speed = 20f;
    public float delay = 2f;

	public Rigidbody2D rb;

	// Use this for initialization
	void Start () 
	{
		// transform.right follows the object's rotation, so it flies the way it was spawned
		// facing.
		rb.velocity = transform.right * speed;
	}
    private void Update()
    {
        Destroy(gameObject, delay);
    }
}
