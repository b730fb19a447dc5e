/*
 * Sets up a parking level when the scene starts. It reads the chosen level from PlayerPrefs,
 * places the vehicles and the parking spot for that level, reveals the level's first guide points
 * and picks a random sky and fog. Other objects then call ShowNextPoint to reveal points one by
 * one, and planeBTClick to pass a button press on to the current cars. The audio listener moves
 * from the persistent SoundObject onto this object at start and is handed back before the scene is
 * left.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayArea : MonoBehaviour {

    public GameObject[] ParkPoints;
    public List<Transform> Points;
    /// <summary>
    /// Every transform under the active level, in hierarchy order with the level's own transform
    /// first; ShowNextPoint indexes into it.
    /// </summary>
    public Transform[] point_objs;
    public Transform[] Levels;
    /// <summary>
    /// Index of the last revealed entry in point_objs; Start sets it to 2 because entries 0 to 2
    /// are shown at once.
    /// </summary>
    private int PointNumber;
    public int forArrow;
    /// <summary>
    /// Per-level poses indexed by level minus one, so each array needs an entry for every level
    /// that can be played.
    /// </summary>
    public Vector3[] car1Posision, car1Rotation;
    public Vector3[] car2Posision, car2Rotation;
    public Vector3[] car3Posision, car3Rotation;
    public Vector3[] car4Posision, car4Rotation;
    public Vector3[] TruckPosision, truckRotation;
    public Vector3[] ParkPlacePosision, ParkPlaceRotation;
    public int tempLevel;
    public Transform YelloCar, AmericanCar, GreenCar, BlueCar;
    public Transform Truck;
    public Transform parkPlace;
    public Material[] skyBox;

    void Start () {

        // Restores normal game speed, since Time.timeScale is global and is not reset by a scene
        // change.
        Time.timeScale = 1;

        GameObject forAdd = GameObject.Find("ForAdd");

        if (forAdd)
        {
            GoogleMobileAdsDemoScript gmads = forAdd.GetComponent<GoogleMobileAdsDemoScript>();

            if (gmads)
            {
                gmads.HideBannerAds();
            }
        }

        // ShowPoints and setAllVehiclePosition both use this value, so it must be read first;
        // level 1 selects index 0.
        tempLevel = PlayerPrefs.GetInt("Level");
        forArrow = 1;
        PointNumber = 2;
        ShowPoints();

        setAllVehiclePosition(tempLevel - 1);

        changeSkyBox();

        GameObject go = GameObject.Find("SoundObject");
        if (go)
        {
        
            // Unity expects one active listener in a scene, so the one on SoundObject is removed
            // before one is added here.
            Destroy(go.GetComponent<AudioListener>());
            gameObject.AddComponent<AudioListener>();
        }

    }


    public void changeSkyBox()
    {

        // Integer Random.Range excludes its upper bound, so i is between 0 and 5, and each value
        // picks one sky with its matching fog colour.
        int i = Random.Range(0, 6);

        if(i == 0)
        {
            RenderSettings.fog = true;
            RenderSettings.fogColor = new Color(0.20784f, 0.16078f, 0.145098f, 1f);
            RenderSettings.skybox = skyBox[0];
        }else if(i == 1)
        {
            RenderSettings.fog = true;
            RenderSettings.fogColor = new Color(0.23921f, 0.43921f, 0.57254f, 1f);
            RenderSettings.skybox = skyBox[1];
        }
        else if (i == 2)
        {
            RenderSettings.fog = true;
            RenderSettings.fogColor = new Color(0.6196f, 0.72156f, 0.8f, 1f);
            RenderSettings.skybox = skyBox[2];
        }
        else if (i == 3)
        {
            RenderSettings.fog = true;
            RenderSettings.fogColor = new Color(66f / 255f, 76f / 255f, (88f / 255f), 1f);
            RenderSettings.skybox = skyBox[3];
        }
        else if (i == 4)
        {
            RenderSettings.fog = true;
            RenderSettings.fogColor = new Color(126f / 255f, 118f / 255f, (116f / 255f), 1f);
            RenderSettings.skybox = skyBox[4];
        }
        else if (i == 5 || i == 6)
        {
            RenderSettings.fog = true;
            RenderSettings.fogColor = new Color(7f / 255f, 2f / 255f, 2f / 255f, 1f);
            RenderSettings.skybox = skyBox[5];
        }

    }


    void setAllVehiclePosition(int tempL)
    {

        YelloCar.position = car1Posision[tempL];
        YelloCar.rotation = Quaternion.Euler(car1Rotation[tempL]);

        AmericanCar.position = car2Posision[tempL];
        AmericanCar.rotation = Quaternion.Euler(car2Rotation[tempL]);

        GreenCar.position = car3Posision[tempL];
        GreenCar.rotation = Quaternion.Euler(car3Rotation[tempL]);

        BlueCar.position = car4Posision[tempL];
        BlueCar.rotation = Quaternion.Euler(car4Rotation[tempL]);

        Truck.position = TruckPosision[tempL];
        Truck.rotation = Quaternion.Euler(truckRotation[tempL]);

        parkPlace.position = ParkPlacePosision[tempL];
        parkPlace.rotation = Quaternion.Euler(ParkPlaceRotation[tempL]);
    }




    /// <summary>
    /// Forwards the button press to whichever of the tagged player car and drag car exist; either
    /// may be absent.
    /// </summary>
    public void planeBTClick()
    {
        GameObject go = GameObject.FindGameObjectWithTag("PlayerCar");
        if (go)
        {
            DriveMe dv = go.GetComponent<DriveMe>();
            if (dv)
            {
               dv.PlaneTakeClick();
            }
        }


        GameObject go1 = GameObject.FindGameObjectWithTag("DragCar");
        if (go1)
        {
            DriveMeForCar dv = go1.GetComponent<DriveMeForCar>();
            if (dv)
            {
                dv.PlaneTakeClick();
            }
        }
    }



    void ShowPoints()
    {
        // Activates the level's parent so its children can be collected; GetComponentsInChildren
        // returns the parent itself first.
        Levels[tempLevel-1].gameObject.SetActive(true);
        point_objs = Levels[tempLevel-1].GetComponentsInChildren<Transform>();
        Points = new List<Transform>();
        foreach (Transform p in point_objs)
        {
            if (p != transform)
            {
                point_objs = Levels[tempLevel-1].GetComponentsInChildren<Transform>();
                Points.Add(p);
            }
        }
        // Hides everything collected, then reactivates the first three entries: the level root and
        // the next two transforms in hierarchy order.
        foreach (Transform p in Points)
        {
            p.gameObject.SetActive(false);
        }
        point_objs[0].gameObject.SetActive(true);
        point_objs[1].gameObject.SetActive(true);
        point_objs[2].gameObject.SetActive(true);
    }

    public void ShowNextPoint()
    {
        PointNumber = PointNumber + 1;
        // Past the last entry nothing happens; with six entries, for example, the fourth call sets
        // PointNumber to 6 and returns.
        if (PointNumber < point_objs.Length)
        {
            point_objs[PointNumber].gameObject.SetActive(true);
        }
        else
        {
            return;
        }
    }

   public void RestartClick()
    {
        // LoadLevel takes effect after this frame, so the listener hand-back below still runs
        // first.
        Application.LoadLevel("Main");
        GameObject go = GameObject.Find("SoundObject");
        if (go)
        {
            Destroy(this.gameObject.GetComponent<AudioListener>());
            go.AddComponent<AudioListener>();
        }
       
    }

   public void BackClick()
    {

        GameObject go = GameObject.Find("SoundObject");
        if (go)
        {
            Destroy(this.gameObject.GetComponent<AudioListener>());
            go.AddComponent<AudioListener>();
        }

        Application.LoadLevel("LevelSelect");
    }

}
