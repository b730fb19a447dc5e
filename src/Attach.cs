/*
 * When this child trigger touches an object tagged Attach, it hitches the Trailer-tagged object to
 * the root vehicle. It then starts the trailer's behaviour and re-runs the camera setup.
 */
using UnityEngine;

public class Attach : MonoBehaviour {
	GameObject Truck;
	// Use this for initialization
	void Start () {
		Truck = transform.root.gameObject;
	}

	void OnTriggerEnter(Collider other){
		if(other.gameObject.tag=="Attach"){
			// Removing the hitch collider stops later overlaps from attaching the trailer again.
			Destroy(other.GetComponent<BoxCollider>());
			GameObject Trailer = GameObject.FindGameObjectWithTag("Trailer");
			Trailer.transform.parent = Truck.transform;
			Trailer.transform.GetComponent<RCC_TruckTrailer>().StartM();
			GameObject tempCamera = GameObject.Find("Main Camera");
			carcamcsharp tempScipt= tempCamera.GetComponent<carcamcsharp>();
			tempScipt.CamSeting();
		}
	}
}
