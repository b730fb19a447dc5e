/*
 * Drives the level-select screen for the mode stored in "UserMode". On first run it gives modes 1
 * to 4 one unlocked level each. It then reads the unlock count for the current mode and marks that
 * many levels open, filling in their best times and star ratings. A level button saves the chosen
 * level and loads the Loading scene only if that level is unlocked. Back shows an interstitial and
 * returns to ModeSelect.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelect : MonoBehaviour
{
    public Image[] lockImage;
    public Sprite[] LockOpen;
    public Text[] timeText;
    public Image[] starImage;
    public Sprite oneStar;
    public Sprite twoStar;
    public Sprite threeStar;
    private int tempUnlock;
    private int tempMode;
    int minute = 0;
    int second = 0;
    public Canvas ShareCanvas;
    public Canvas MainCanvas;
    public Button[] LevelButton;
    int GoGame = 0;

    // Use this for initialization
    void Start()
    {
        tempMode = PlayerPrefs.GetInt("UserMode");
        ShareCanvas.enabled = false;

        // A missing "new123" key reads 0, so this seeding happens once. Setting it to 3 prevents
        // it from overwriting later unlock progress.
        if (PlayerPrefs.GetInt("new123") == 0)
        {
            PlayerPrefs.SetInt("new123", 3);
            PlayerPrefs.SetInt("unlockLevel1", 1);
            PlayerPrefs.SetInt("unlockLevel2", 1);
            PlayerPrefs.SetInt("unlockLevel3", 1);
            PlayerPrefs.SetInt("unlockLevel4", 1);

        }

        // tempUnlock is a count: with a value of 3, levels 1 to 3 are open. The lock, time and
        // star arrays need at least that many entries.
        tempUnlock = PlayerPrefs.GetInt("unlockLevel" + tempMode);

        levelUnlock();
        setTime();
        setStar();
    }

    public void levelUnlock()
    {
        for (int i = 0; i < tempUnlock; i++)
        {
            // LockOpen[1] is the unlocked sprite. Images beyond the count keep whatever sprite
            // they were given in the scene.
            lockImage[i].sprite = LockOpen[1];
        }

    }

    public void setTime()
    {
        for (int i = 0; i < tempUnlock; i++)
        {
            // Keys join the level number and the mode, so level 3 in mode 2 reads "BestTime32".
            string tempSTR = "BestTime" + (i + 1) + tempMode;
            int temp = PlayerPrefs.GetInt(tempSTR);
            // Stored times are whole seconds: 125 gives minute 2 and second 5, shown as "02:05".
            minute = temp / 60;
            second = temp % 60;
            timeText[i].text = minute.ToString("00") + ":" + second.ToString("00");
        }
    }

    public void setStar()
    {
        for (int i = 0; i < tempUnlock; i++)
        {
            string tempSTR = "BestStar" + (i + 1) + tempMode;
            int temp = PlayerPrefs.GetInt(tempSTR);
            // A value of 0, meaning no result saved, or anything outside 1 to 3 leaves the star
            // image unchanged.
            if (temp == 3)
            {
                starImage[i].sprite = threeStar;
            }
            else if (temp == 2)
            {
                starImage[i].sprite = twoStar;
            }
            else if (temp == 1)
            {
                starImage[i].sprite = oneStar;
            }
        }
    }

    void BTClick()
    {
        GameObject device = GameObject.Find("SoundObject");
        if (device)
        {
            BGsound tempScript = device.GetComponent<BGsound>();
            if (tempScript)
            {
                tempScript.BTEffect();
            }
        }
    }

    public void backClick()
    {
        BTClick();
        GameObject ADs = GameObject.Find("ForAdd");
        if (ADs)
        {
            GoogleMobileAdsDemoScript tempADs = ADs.GetComponent<GoogleMobileAdsDemoScript>();
            if (tempADs)
            {
                tempADs.showI();
            }
        }
        // LoadLevel switches scenes immediately. The interstitial still appears because showI runs
        // its coroutine on the persistent ads object.
        Application.LoadLevel("ModeSelect");
    }

    public void AllLevel(int buttonName)
    {
        BTClick();
        // buttonName is the 1-based level number set on the button, so picking level 4 needs at
        // least 4 unlocked levels.
        if (tempUnlock >= buttonName)
        {
            GoGame = 1;
            PlayerPrefs.SetInt("Level", buttonName);
            Application.LoadLevel("Loading");
        }
    }

    public void NextClick()
    {
        BTClick();
        // NextClick proceeds only after a valid pick in AllLevel has set GoGame.
        if (GoGame == 1)
        {
            Application.LoadLevel("Loading");
        }
    }

    public void ShareClick()
    {
        BTClick();
        // Only one canvas is enabled at a time, so the share panel replaces the main menu instead
        // of overlaying it.
        MainCanvas.enabled = false;
        ShareCanvas.enabled = true;
    }

    public void CloseClick()
    {
        BTClick();
        MainCanvas.enabled = true;
        ShareCanvas.enabled = false;
    }

    public void rateUsClick()
    {
        BTClick();
        GameObject device = GameObject.Find("ForAdd");
        if (device)
        {
            GoogleMobileAdsDemoScript tempScript = device.GetComponent<GoogleMobileAdsDemoScript>();
            if (tempScript)
            {
                tempScript.rateUs();
            }
        }
    }
}
