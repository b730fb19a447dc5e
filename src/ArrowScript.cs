/*
 * Rotates an arrow toward the next waypoint when it sits under a PlayerCar. The waypoints and the
 * current index come from the PlayArea on "Main Camera". Past the last waypoint, or on any other
 * vehicle, it aims at Indecation instead.
 */
using UnityEngine;

public class ArrowScript : MonoBehaviour {

	int CurentCar;
	int tempLevel;
	public Transform Indecation;
	GameObject goCamera;
	PlayArea PA;
	// Use this for initialization
	void Start () {
		goCamera = GameObject.Find ("Main Camera");
		if(goCamera){
			PA = goCamera.GetComponent<PlayArea>();
		}
		tempLevel = 1;
		CurentCar = 0;
		ArrowSetting ();
	}

	public void ArrowSetting(){

	}
	
	// Update is called once per frame
	void Update () {
		if(transform.root.tag == "PlayerCar"){
			// PA is assigned only when "Main Camera" exists, so player-car arrows need that camera
			// in the scene.
			if(PA.forArrow < PA.point_objs.Length){
				transform.LookAt (PA.point_objs[PA.forArrow]);
			}else{
				transform.LookAt(Indecation);
			}
		}
		else
		{
			transform.LookAt (Indecation);
		}
	}
}
