/*
 * Spins the object by fixed degrees each frame while either wings flag is set.
 */
using UnityEngine;

public class WingsRotate : MonoBehaviour {

	public float RotateX;
	public float RotateY;
	public float RotateZ;


	void Update () {
		if (DriveMe.IsWingsRotate == true || CarPlane.IsWingsRotate) {
			transform.Rotate (RotateX, RotateY, RotateZ);

		}
	
	}
}
