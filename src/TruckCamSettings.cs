/*
 * Adjusts the main camera when a tagged vehicle enters or leaves this trigger. On entry, the drag
 * car gets a lower height and the getStarted flag, and the player car gets a lower height and
 * getStartedTruck. Leaving restores the larger heights and clears the flags.
 */
using UnityEngine;

public class TruckCamSettings : MonoBehaviour {
    void Start () {
	
	}
	
	

	void OnTriggerEnter(Collider other)
	{
		// Entering sets the height to 1 for the drag car and to 4 for the player car; exiting sets
		// 2 and 8.
		if(other.gameObject.tag == "DragCar")
        {
            // The camera is looked up by name on each trigger event, and the step is skipped if
            // the camera or its component is missing.
            GameObject go = GameObject.Find("Main Camera");
            if (go)
            {
                carcamcsharp cm = go.GetComponent<carcamcsharp>();
                if (cm)
                {
                   cm.height = 1f;
                   cm.getStarted = true;
                    
                }
            }
        }

        if (other.gameObject.tag == "PlayerCar")
        {
            GameObject go = GameObject.Find("Main Camera");
            if (go)
            {
                carcamcsharp cm = go.GetComponent<carcamcsharp>();
                if (cm)
                {
                    cm.height = 4;
                    cm.getStartedTruck = true;
                }
            }
        }
    }


    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "DragCar")
        {
            GameObject go = GameObject.Find("Main Camera");
            if (go)
            {
                carcamcsharp cm = go.GetComponent<carcamcsharp>();
                if (cm)
                {
                    cm.height = 2f;
                    cm.getStarted = false;
                       
                }
            }
        }

        if (other.gameObject.tag == "PlayerCar")
        {
            GameObject go = GameObject.Find("Main Camera");
            if (go)
            {
                carcamcsharp cm = go.GetComponent<carcamcsharp>();
                if (cm)
                {
                    cm.height = 8f;
                    cm.getStartedTruck = false;
                }
            }
        }
    }
}
