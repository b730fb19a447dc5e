/*
 * Turns a visual wheel to match its collider's steering and spin.
 */
using UnityEngine;

public class WheelAlignment : MonoBehaviour {
    public WheelCollider correspondingCollider;
    public float rotationValue = 0.0f;
    public float tresHold = 0.55f;
    RaycastHit hit;
    Vector3 wheelPos;

    void Update()
    {

        transform.rotation = correspondingCollider.transform.rotation * Quaternion.Euler(rotationValue, correspondingCollider.steerAngle, 0);
        // Rpm times 6 gives degrees per second: 360 degrees per turn over 60 seconds.
        rotationValue += correspondingCollider.rpm * 6 * Time.deltaTime;

    }
}
