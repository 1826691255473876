/*
 * Moves a background sprite by parallaxEffect times the camera's x, and shifts its base position
 * by one sprite width when the camera passes it, so the layer appears to repeat.
 */
using UnityEngine;

public class Parallax : MonoBehaviour
{
    float length, startpos;
    public GameObject cam;
    public float parallaxEffect;

    void Start()
    {
        startpos = transform.position.x;
        length = GetComponent<SpriteRenderer>().bounds.size.x;
    }

    void FixedUpdate()
    {
        // e.g. parallaxEffect 0.3 with camera x 10 gives dist 7 here and an offset of 3 below.
        float dist = (cam.transform.position.x * (1 - parallaxEffect));
        float distance = cam.transform.position.x * parallaxEffect;

        transform.position = new Vector3(startpos + distance,transform.position.y,transform.position.z);

        if (dist > (startpos + length)) startpos += length;
        else if (dist < startpos - length) startpos -= length;
    }
}
