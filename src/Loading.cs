/*
 * Shows a loading screen while "Main" loads in the background. A counter fills the bar and
 * percentage text, and the new scene activates only when the counter reaches 100.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Loading : MonoBehaviour {

	public Image LevelSCR;
	public Text LevelText;
	AsyncOperation ASY;
	float COUNTER;

	// Use this for initialization
	void Start () {
		// Time.timeScale is reset to 1 because the timed waits in StartCounter would stall if an
		// earlier scene left time paused.
		Time.timeScale = 1;
		PlayerPrefs.SetInt ("SelectLevel", 1);
		GameObject device = GameObject.Find ("ForAdd");
		if(device){
			GoogleMobileAdsDemoScript tempScript = device.GetComponent<GoogleMobileAdsDemoScript>();
			tempScript.HideBannerAds();
		}
		ASY = Application.LoadLevelAsync ("Main");
		// Holding activation keeps the loading bar visible even when the scene finishes loading
		// first.
		ASY.allowSceneActivation = false;
		StartCoroutine ("StartCounter");
	}

	IEnumerator StartCounter(){
		while(true){
			yield return new WaitForSeconds (0.01f);
			// Each tick adds 2, so 50 ticks reach 100. Since a wait lasts at least one frame, this
			// takes about 0.83 s at 60 fps.
			COUNTER = COUNTER + 2;
			LevelSCR.fillAmount = COUNTER / 100;
			LevelText.text = COUNTER.ToString () + "%";
			if (COUNTER >= 100) {
				StopCoroutine ("StartCounter");
				ASY.allowSceneActivation = true;
			}
		}
	}
}
