/*
 * Each physics step, copies the followed transform's x position to this object, keeping its own y
 * and z.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{

    public Transform followTransform;

    void FixedUpdate()
    {
        transform.position = new Vector3(followTransform.position.x,transform.position.y,transform.position.z);
    }
}
