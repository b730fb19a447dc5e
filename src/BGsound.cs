using UnityEngine;

/// <summary>
/// Sound of the persistent "SoundObject": the button click and the checkpoint chime, each on its own
/// AudioSource.
/// </summary>
public class BGsound : MonoBehaviour {

	public AudioSource ButtonSound;
	public AudioSource CheckPointSound;

	public void BTEffect () {
		ButtonSound.Play ();
	}

	public void checkPointEffect () {
		CheckPointSound.Play ();
	}
}
