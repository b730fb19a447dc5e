/*
 * Shows the parking target for the current level and points this object at it every frame. The
 * level and car are read from PlayerPrefs as 1-based numbers and turned into array indexes. The
 * target's scale is then chosen to fit the selected car.
 */
using UnityEngine;

public class ArrowLevel : MonoBehaviour {

	public GameObject[] LevelPark;
	public GameObject[] VehiclePark;
	int CurentLevel;
	int CurentCar;

	// Use this for initialization
	void Start () {
		// Both stored values are 1-based, so CarLevel must be between 1 and LevelPark.Length, and
		// within VehiclePark's length, before this scene starts.
		CurentLevel = PlayerPrefs.GetInt ("CarLevel") - 1;
		CurentCar = PlayerPrefs.GetInt ("CAR") - 1;
		LevelPark [CurentLevel].SetActive (true);
		// VehiclePark is indexed by level, not by car, so it needs one entry per level.
		VehiclePark [CurentLevel].SetActive(true);
		if (CurentCar == 0) {
			// Cars 0 and 1 share a size, as do cars 3 to 5 and cars 6 and 7. Any index of 12 or
			// more falls through to the final default size.
			LevelPark [CurentLevel].transform.localScale = new Vector3 (0.11f, 0.5f, 0.2f);
		} else if (CurentCar == 1) {
			LevelPark [CurentLevel].transform.localScale = new Vector3 (0.11f, 0.5f, 0.2f);
		} else if (CurentCar == 2) {
			LevelPark [CurentLevel].transform.localScale = new Vector3 (0.2f, 0.7f, 0.4f);
		} else if (CurentCar == 3) {
			LevelPark [CurentLevel].transform.localScale = new Vector3 (0.13f, 0.6f, 0.2f);
		} else if (CurentCar == 4) {
			LevelPark [CurentLevel].transform.localScale = new Vector3 (0.13f, 0.6f, 0.2f);
		} else if (CurentCar == 5) {
			LevelPark [CurentLevel].transform.localScale = new Vector3 (0.13f, 0.6f, 0.2f);
		} else if (CurentCar == 6) {
			LevelPark [CurentLevel].transform.localScale = new Vector3 (0.16f, 0.6f, 0.27f);
		} else if (CurentCar == 7) {
			LevelPark [CurentLevel].transform.localScale = new Vector3 (0.16f, 0.6f, 0.27f);
		} else if (CurentCar == 8) {
			LevelPark [CurentLevel].transform.localScale = new Vector3 (0.14f, 0.7f, 0.4f);
		} else if (CurentCar == 9) {
			LevelPark [CurentLevel].transform.localScale = new Vector3 (0.14f, 0.7f, 0.27f);
		} else if (CurentCar == 10) {
			LevelPark [CurentLevel].transform.localScale = new Vector3 (0.16f, 0.7f, 0.27f);
		} else if (CurentCar == 11) {
			LevelPark [CurentLevel].transform.localScale = new Vector3 (0.18f, 0.8f, 0.35f);
		} else {
			LevelPark [CurentLevel].transform.localScale = new Vector3 (0.15f, 0.9f, 0.45f);
		}
	}

	void Update(){
		// Aiming every frame keeps the arrow on the target while the vehicle moves.
		transform.LookAt (LevelPark [CurentLevel].transform);
	}
}
