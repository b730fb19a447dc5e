/*
 * Controls the two front doors. Start locks each door's joint Y rotation. A building hit with a
 * relative speed above 10 breaks the ChildDestroy under the contacting collider and frees both
 * doors, but only once. An "Obstacle" contact calls GameCrash on a CarPlane on this same object.
 */
using UnityEngine;

public class HeadParent : MonoBehaviour {
    public GameObject FDoorLeft;
    public GameObject FDoorRight;
    public bool IsMotionFree;
    public int WhoI;
    // Use this for initialization
    void Start () {
        IsMotionFree = false;
        // Each door is changed only if it carries a ConfigurableJoint, so a door without one is
        // skipped.
        if (FDoorLeft.GetComponent<ConfigurableJoint>())
        {
            ConfigurableJoint comp = FDoorLeft.GetComponent<ConfigurableJoint>();
            comp.angularYMotion = ConfigurableJointMotion.Locked;
        }
        if (FDoorRight.GetComponent<ConfigurableJoint>())
        {
            ConfigurableJoint comp = FDoorRight.GetComponent<ConfigurableJoint>();
            comp.angularYMotion = ConfigurableJointMotion.Locked;
        }
    }
	private void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.tag=="Building")
        {
            ChildDestroy ch = collision.contacts[0].thisCollider.gameObject.GetComponentInChildren<ChildDestroy>();
            // relativeVelocity is in m/s, so 10 m/s is about 36 km/h. Slower hits change nothing.
            if (collision.relativeVelocity.magnitude > 10f )
            {
                if (ch != null)
                {
                    ch.ItsMe();
                }
                // IsMotionFree latches after the first hard hit, so the doors are freed only once.
                if (!IsMotionFree)
                {
                    if (FDoorLeft.GetComponent<ConfigurableJoint>())
                    {
                        ConfigurableJoint comp = FDoorLeft.GetComponent<ConfigurableJoint>();
                        comp.angularYMotion = ConfigurableJointMotion.Free;
                    }
                    if (FDoorRight.GetComponent<ConfigurableJoint>())
                    {
                        ConfigurableJoint comp = FDoorRight.GetComponent<ConfigurableJoint>();
                        comp.angularYMotion = ConfigurableJointMotion.Free;
                    }
                    IsMotionFree = true;
                }
            }
        }
        if (collision.gameObject.tag == "Obstacle")
        {
            CarPlane player = gameObject.GetComponent<CarPlane>();
            if (player)
            {
                player.GameCrash();
            }
        }
	}
}
