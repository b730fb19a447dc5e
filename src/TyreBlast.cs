/*
 * Launches the object upward with a one-off impulse of 10 when it spawns.
 */
using UnityEngine;

public class TyreBlast : MonoBehaviour {

	void Start () {
            GetComponent<Rigidbody>().AddForce(new Vector3(0f, 10f, 0f), ForceMode.Impulse);
  
    }
	
	
}
