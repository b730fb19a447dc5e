/*
 * Acts as a checkpoint trigger: when the player car enters the point the camera's PlayArea
 * currently targets, it plays a sound, moves PlayArea on and hides itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CheckPointCollision : MonoBehaviour
{
    GameObject forsound;
    BGsound BGS;
    private void Start()
    {
	    // If SoundObject or its BGsound is missing, BGS stays null and the checkpoint sound is
	    // skipped.
	    forsound = GameObject.Find("SoundObject");
	    if (forsound)
	    {
		    BGS = forsound.GetComponent<BGsound>();
	    }
    }
    private void OnTriggerEnter(Collider other)
    {
	    
        GameObject gm = GameObject.Find("Main Camera");
        PlayArea p = null;
        if (gm)
        {
            p = gm.GetComponent<PlayArea>();
        }

        // Because the match is by object name, checkpoints must be taken in order, and entering
        // any other one does nothing.
        if (gameObject.name == p.point_objs[p.forArrow].gameObject.name && other.gameObject.tag == "PlayerCar")
        {
            if (p)
            {
	            if (BGS)
	            {
		            BGS.checkPointEffect();
	            }
                p.ShowNextPoint();
                p.forArrow++;
            }
            this.gameObject.SetActive(false);
        }
    }
}
