/*
 * Drives a car that can unfold wings and fly. Each frame, Update converts rigidbody speed to km/h.
 * With wings out (IsFan), no main-fan flag, and 20 km/h or more, it switches to flight: gravity
 * off, trolly joint locked, and the player car's rear wheels braked. While flying, the body is
 * moved by its transform and steered from JoyObject's local position. When the camera's
 * oneTimeCall is set, FixedUpdate checks wheel contacts: landing on Building or CITY ends flight,
 * and resting all wheels on FinalPark fills a loader that leads to level complete. Collisions can
 * break fans, end flight, count hard building hits, and finally blow the car up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DriveMe : MonoBehaviour {
    /// <summary>
    /// Speed in km/h, recomputed every Update. It is compared against 20 for takeoff, 0.1 for
    /// parking, and 30 for counting crash hits.
    /// </summary>
    public float speed;
    /// <summary>
    /// Its local x and y act as the flight stick. When both are exactly zero, the stick counts as
    /// centred and auto-levelling may run.
    /// </summary>
    public Transform JoyObject;
    /// <summary>
    /// True while the wings are unfolded. PlaneTakeClick sets it, and every flight-ending path
    /// clears it.
    /// </summary>
    public bool IsFan;
    /// <summary>
    /// Set by StartSkyFly 0.1 s into a non-main-fan takeoff. Wing folding on landing or crash, and
    /// stick-centred levelling, only happen once it is true.
    /// </summary>
    bool IsTriger;
    /// <summary>
    /// Becomes true 3 s after the wings open (FanFlag). Only then can a contact on a collider
    /// tagged "FAN" break a fan.
    /// </summary>
    public bool DestroyFan;
    /// <summary>
    /// When true, Update never takes off, and any building or city contact resets all flight state
    /// instead of folding the wings.
    /// </summary>
    public bool IsMainFan;

    public bool IsSpeedPlane;
    public Image planeimg;
    public Sprite planegreen;
    public Sprite planered;
    /// <summary>
    /// Static, so it is shared by every instance and outlives the scene. Start resets it to false.
    /// </summary>
    public static bool IsFlyCar = false;
    /// <summary>
    /// Applied to both rear wheels of the player car at takeoff, with motor torque zeroed, so the
    /// wheels stop driving while airborne.
    /// </summary>
    public float brakeTorque = 1500f;
    public GameObject[] particle;
    public GameObject[] DestroySmoke;
    /// <summary>
    /// Counts hits tagged "Building" above 30 km/h.
    /// </summary>
    int collisionCount = 0;
    public WheelCollider[] AllCollider;
    /// <summary>
    /// Sized in Start to AllCollider.Length. Entry i is refilled by GetGroundHit for collider i on
    /// each check.
    /// </summary>
    WheelHit[] AllWheelHit;
    public Canvas loaderCanvas;
    public Image loaderTimeImage;
    public Canvas MainCanvas;
    public Canvas levelCompleteCanvas;
    public GameObject mainJoyStics;
    public GameObject trolly;
    /// <summary>
    /// Forward flight speed in units per second. With IsSpeedPlane it climbs 0.05 per frame until
    /// it reaches 15, then drops by 0.8. For example, 14.98 becomes 15.03, which then falls to
    /// 14.23, so it saws just under the maximum.
    /// </summary>
    float MoveSkySpeed = 10;

    float MoveSkySpeedMax = 15;
    float MoveSkySpeedMin = 10;
    // Use this for initialization
    void Start () {
        // Must be allocated before FixedUpdate runs WheelCheck or gethited, which write into it by
        // index.
        AllWheelHit = new WheelHit[AllCollider.Length];
        mainJoyStics.SetActive(false);
        // Cleared here because the static value would otherwise carry over from a previous scene
        // or instance.
        IsFlyCar = false;
        foreach (var item in particle)
        {
            item.SetActive(false);
        }
        foreach (var item in DestroySmoke)
        {
            item.SetActive(false);
        }
        // CCS is cached here and later read by FixedUpdate and LevelComplete.
        forCamera = GameObject.Find("Main Camera");
        if (forCamera) {
            CCS = forCamera.GetComponent<carcamcsharp>();
        }
    }
    /// <summary>
    /// Walks every wheel each physics step. For a wheel grounded on Building or CITY, the main-fan
    /// branch resets flight without touching the wings. The second branch, which needs active
    /// flight with IsTriger, also folds the wings, sets the saved "plane" flag to 0, turns the
    /// sprite red, hides particles and clears DestroyFan. Both branches may run for the same wheel,
    /// and again for each further grounded wheel.
    /// </summary>
    private void WheelCheck()
    {
        for (int i = 0; i < AllCollider.Length; i++)
        {
            if (AllCollider[i].GetGroundHit(out AllWheelHit[i]))
            {
                if (AllWheelHit[i].collider.gameObject.tag == "Building" || AllWheelHit[i].collider.gameObject.tag == "CITY")
                {
                    if (IsMainFan) {
                        // Turning gravity back on and returning the trolly joint to Limited undoes
                        // the lock that Update applies at takeoff.
                        GetComponent<Rigidbody>().useGravity = true;
                        trolly.GetComponent<Rigidbody>().useGravity = true;
                        ConfigurableJoint jointHolding = trolly.GetComponent<ConfigurableJoint>();
                        jointHolding.angularYMotion = ConfigurableJointMotion.Limited;
                        jointHolding.angularXMotion = ConfigurableJointMotion.Limited;
                        GetComponent<Rigidbody>().isKinematic = false;
                        GameObject player;
                        player = GameObject.FindWithTag("PlayerCar");
                        if (player) {
                            RCC_CarControllerV3 rcc = player.GetComponent<RCC_CarControllerV3>();
                            if (rcc) {
                                rcc.isFlying = false;
                            }
                        }
                        FindObjectOfType<RCC_MobileButtons>().isflying = false;
                        mainJoyStics.SetActive(false);
                        IsFlyCar = false;
                        IsFan = false;
                        IsTriger = false;
                        // StopCoroutine by string stops only coroutines that were started by
                        // string, which is how StartSkyFly and FanFlag are launched.
                        StopCoroutine("StartSkyFly");
                        StopCoroutine("FanFlag");
                    }
                    if (IsFan && IsFlyCar && IsTriger)  //حین پرواز، بال‌ها نتوانند جسم رو تحمل کنند و جسم بیفتد
                    {
                        planeimg.sprite = planered;
                        PlayerPrefs.SetInt("plane", 0);
                        // A negative speed from the clip's end plays the unfold clip backwards,
                        // folding the wings.
                        GetComponent<Animation>()["Take 001"].speed = -1;
                        // Starting at the clip's end gives the reversed playback the whole clip
                        // length to run.
                        GetComponent<Animation>()["Take 001"].time = GetComponent<Animation>()["Take 001"].length;
                        GetComponent<Animation>().Play("Take 001");
                        GetComponent<Rigidbody>().useGravity = true;
                        IsWingsRotate = false;
                        trolly.GetComponent<Rigidbody>().useGravity = true;
                        ConfigurableJoint jointHolding = trolly.GetComponent<ConfigurableJoint>();
                        jointHolding.angularYMotion = ConfigurableJointMotion.Limited;
                        jointHolding.angularXMotion = ConfigurableJointMotion.Limited;
                        GetComponent<Rigidbody>().isKinematic = false;

                        IsFlyCar = false;
                        IsFan = false;
                        IsTriger = false;
                        DestroyFan = false;
                        StopCoroutine("StartSkyFly");
                        StopCoroutine("FanFlag");

                        foreach (var item in particle)
                        {
                            item.SetActive(false);
                        }
                        GameObject player;
                        player = GameObject.FindWithTag("PlayerCar");
                        if (player)
                        {
                            RCC_CarControllerV3 rcc = player.GetComponent<RCC_CarControllerV3>();
                            if (rcc)
                            {
                                rcc.isFlying = false;
                            }
                        }
                        FindObjectOfType<RCC_MobileButtons>().isflying = false;
                        mainJoyStics.SetActive(false);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Latch: true means the loader may start. It is held false while the loader runs, so each
    /// FixedUpdate does not restart it.
    /// </summary>
    bool hited = true;
    /// <summary>
    /// Counts wheels grounded on "FinalPark". Only when every wheel is on it and speed is at most
    /// 0.1 km/h does the loader start, once. Any other step resets the fill to zero and hides it.
    /// For example, 3 of 4 wheels gives hit = 3 ≠ 4, so progress is cancelled.
    /// </summary>
    void gethited()
    {
        int hit = 0;
        for (int i = 0; i < AllCollider.Length; i++)
        {
            if (AllCollider[i].GetGroundHit(out AllWheelHit[i]))
            {
                if (AllWheelHit[i].collider.gameObject.tag == "FinalPark")
                {
                    hit++;
                }
            }
        }
        if (hit == AllCollider.Length && speed <= 0.1f)
        {
            if (hited)
            {
                loaderCanvas.enabled = true;
                StartCoroutine("LoaderFill");
                hited = false;
            }
        }
        else
        {
            hited = true;
            StopCoroutine("LoaderFill");
            loaderTimeImage.fillAmount = 0;
            loaderCanvas.enabled = false;
        }
    }
    /// <summary>
    /// Adds 0.01 fill every 0.02 s, about 100 steps, so at least roughly 2 s. On reaching full, it
    /// hides the main UI, sets isFlying on this object's RCC controller, slows and raises the
    /// camera, and starts LevelComplete.
    /// </summary>
    IEnumerator LoaderFill()
    {
        yield return new WaitForSeconds(0f);
        while(loaderTimeImage.fillAmount <= 1)
        {
            yield return new WaitForSeconds(0.02f);
            loaderTimeImage.fillAmount += 0.01f;
            if (loaderTimeImage.fillAmount >= 1)
            {
                MainCanvas.enabled = false;
                GetComponent<RCC_CarControllerV3>().isFlying = true;
                loaderCanvas.enabled = false;
                GameObject Mcam;
                Mcam = GameObject.Find("Main Camera");
                if (Mcam)
                {
                    carcamcsharp CM = Mcam.GetComponent<carcamcsharp>();
                    if (CM)
                    {
                        CM.speed = 0.1f;
                        CM.height = 28f;
                    }
                }
                StartCoroutine("LevelComplete");
                StopCoroutine("LoaderFill");
            }
        }
    }
    carcamcsharp CCS;
    /// <summary>
    /// Clearing oneTimeCall stops FixedUpdate from running the wheel checks, so landing and parking
    /// logic go quiet. After 4 s, AddDisplay is called and the completion canvas is shown.
    /// </summary>
    IEnumerator LevelComplete()
    {
        if(CCS)
        {
            CCS.oneTimeCall = false;
            CCS.setTimeStars();
        }
        yield return new WaitForSeconds(4f);
        if (CCS)
        {
            CCS.AddDisplay();
        }
        levelCompleteCanvas.enabled = true;
        StopCoroutine("LevelComplete");
    }
    /// <summary>
    /// Restores the green sprite, the saved "plane" flag of 1 and the particles. Flight flags are
    /// left unchanged.
    /// </summary>
    public void ResetPlaneImage()
    {
        foreach (var item in particle)
        {
            item.SetActive(true);
        }
        planeimg.sprite = planegreen;
        PlayerPrefs.SetInt("plane", 1);
    }
    GameObject forCamera;
    /// <summary>
    /// Both checks are skipped while the camera's oneTimeCall is false. CCS comes from Start.
    /// </summary>
    private void FixedUpdate()
    {
        if (CCS.oneTimeCall)
        {
            WheelCheck();
            gethited();
        }
    }
    // Update is called once per frame
    void Update () {
       
        // Converts m/s to km/h. For example, 5.56 m/s × 3.6 ≈ 20 km/h, the takeoff threshold.
        speed = GetComponent<Rigidbody>().velocity.magnitude * 3.6f;
        if (!IsFlyCar) {

            // Setting IsFlyCar true below means this block runs once per flight. Takeoff waits
            // here for speed after PlaneTakeClick opens the wings.
            if (IsFan && !IsMainFan && speed>=20)
            {
                GetComponent<Rigidbody>().useGravity = false;
                trolly.GetComponent<Rigidbody>().useGravity = false;
                ConfigurableJoint jointHolding = trolly.GetComponent<ConfigurableJoint>();
                jointHolding.angularYMotion = ConfigurableJointMotion.Locked;
                jointHolding.angularXMotion = ConfigurableJointMotion.Locked;
                StartCoroutine("StartSkyFly");
                IsFlyCar = true;
                GameObject player;
                player = GameObject.FindWithTag("PlayerCar");
                if (player) {
                    RCC_CarControllerV3 rcc = player.GetComponent<RCC_CarControllerV3>();
                    if (rcc) {
                        rcc.RearLeftWheelCollider.wheelCollider.brakeTorque = brakeTorque;
                        rcc.RearRightWheelCollider.wheelCollider.brakeTorque = brakeTorque;
                        rcc.RearLeftWheelCollider.wheelCollider.motorTorque =0;
                        rcc.RearRightWheelCollider.wheelCollider.motorTorque = 0;
                        rcc.isFlying = true;
                    }
                }
                mainJoyStics.SetActive(true);
            }
        }
        else
        {
           

            // IsSpeedPlane is set when the wings open and cleared when they close.
            if (IsSpeedPlane)
            {
                if (MoveSkySpeed < MoveSkySpeedMax)
                {
                    MoveSkySpeed += 0.05f;
                }
                else
                {
                    MoveSkySpeed -= 0.8f;
                }
            }

            // Flight moves the transform directly rather than applying forces. Distance per second
            // follows MoveSkySpeed.
            transform.Translate(Vector3.forward * Time.deltaTime * MoveSkySpeed);
            // Stick to rotation: pitch is -y/3, yaw is x/2 and roll is -x/2, applied every frame.
            // For example, a stick at (40, 30) gives Rotate(-10, 20, -20) degrees that frame.
            float x1 = JoyObject.transform.localPosition.x;
            float x2 = x1 / 2f;
            float x3 = -x1 / 2f;
            float y1 = JoyObject.transform.localPosition.y;
            float y3 = -y1 / 3f;
            transform.Rotate(y3, x2, x3);
            // Auto-levelling runs only with the stick exactly centred and after StartSkyFly has
            // set IsTriger.
            if (JoyObject.transform.localPosition.x==0) {
                if(JoyObject.transform.localPosition.y == 0 && IsTriger)
                {
                    float x11 = 0, z11 = 0;
                    // eulerAngles are reported in 0–360, so values above 180 are negative tilts.
                    // Targeting 360 instead of 0 makes x = 350 move up 10 degrees rather than down
                    // 350.
                    if (transform.eulerAngles.x > 180) {
                        x11 = 360;
                    }
                    if (transform.eulerAngles.z > 180)
                    {
                        z11 = 360;
                    }
                    Vector3 lookRot = new Vector3(x11, transform.eulerAngles.y, z11);
                    // Lerping a deltaTime × 0.7 fraction each frame eases the pitch and roll
                    // toward level without snapping.
                    transform.eulerAngles = Vector3.Lerp(transform.eulerAngles, lookRot, Time.deltaTime * 0.7f);
                }
            }
        }
    }
    /// <summary>
    /// Flips the saved "plane" flag and its sprite on every click, independently of IsFan, then
    /// opens or closes the wings. Opening plays the clip forward, turns on particles and
    /// IsSpeedPlane, and starts FanFlag; takeoff still waits for Update's speed check. Closing
    /// performs the same full reset as a crash landing and stops both flight coroutines.
    /// </summary>
    public void PlaneTakeClick() {
        // PlayerPrefs.GetInt returns 0 for a missing key, so the first click stores 1 and shows
        // green.
        int IsTake = PlayerPrefs.GetInt("plane");
        if (IsTake == 0)
        {
            planeimg.sprite = planegreen;
            PlayerPrefs.SetInt("plane", 1);
        }
        else
        {
            planeimg.sprite = planered;
            PlayerPrefs.SetInt("plane", 0);
        }

            if (!IsFan)
            {
            Debug.Log("open");
            GetComponent<Animation>()["Take 001"].speed = 1;
            GetComponent<Animation>().Play("Take 001");

            IsFan = true;
            IsWingsRotate = true;
            // After 3 s this arms DestroyFan, so fans cannot break in the first moments after
            // opening.
            StartCoroutine("FanFlag");
            foreach (var item in particle)
            {
                item.SetActive(true);
            }
            IsSpeedPlane = true;
            FindObjectOfType<RCC_MobileButtons>().isflying = true;
            }
            else if (IsFan)
            {
            Debug.Log("close");
            mainJoyStics.SetActive(false);
            GameObject player;

            player = GameObject.FindWithTag("PlayerCar");
            if (player)
            {
                RCC_CarControllerV3 rcc = player.GetComponent<RCC_CarControllerV3>();
                if (rcc)
                {
                    rcc.isFlying = false;
                }
            }
            FindObjectOfType<RCC_MobileButtons>().isflying = false;
            ConfigurableJoint jointHolding = trolly.GetComponent<ConfigurableJoint>();
            jointHolding.angularYMotion = ConfigurableJointMotion.Limited;
            jointHolding.angularXMotion = ConfigurableJointMotion.Limited;
            trolly.GetComponent<Rigidbody>().useGravity = true;
            GetComponent<Animation>()["Take 001"].speed = -1;
            GetComponent<Animation>()["Take 001"].time = GetComponent<Animation>()["Take 001"].length;
            GetComponent<Animation>().Play("Take 001");

            GetComponent<Rigidbody>().useGravity = true;
            IsWingsRotate = false;
            GetComponent<Rigidbody>().isKinematic = false;

            foreach (var item in particle)
            {
                item.SetActive(false);
            }

            IsSpeedPlane = false;
            IsFlyCar = false;
            IsFan = false;
            IsTriger = false;
            DestroyFan = false;
            StopCoroutine("StartSkyFly");
            StopCoroutine("FanFlag");
        }
        }
    /// <summary>
    /// Invoked 6 s after touching an object named "Water". It freezes the body by making it
    /// kinematic.
    /// </summary>
    public void kinematicss()
    {
        GetComponent<Rigidbody>().isKinematic = true;
    }
    /// <summary>
    /// Starts GameOverAccident by name on the carcamcsharp found on "Main Camera". Nothing happens
    /// if either lookup fails.
    /// </summary>
    void YouGameLost() {
        GameObject GameManager;
        GameManager = GameObject.Find("Main Camera");
        if (GameManager)
        {
            carcamcsharp GM = GameManager.GetComponent<carcamcsharp>();
            if(GM)
            {
                
                GM.StartCoroutine("GameOverAccident");
            }
        }
    }
    void OnCollisionEnter(Collision collision)
    {
        // A building hit while grounded ends the game only in UserMode 1 or 2.
        if(collision.gameObject.tag=="Building" && !IsFlyCar)
        {
            int GameMode = PlayerPrefs.GetInt("UserMode");
            if (GameMode == 1 || GameMode == 2)
            {
                YouGameLost();
            }
        }
        if (collision.gameObject.name == "Water")
        {
            Invoke("kinematicss",6f);
        }
        // The first branch breaks a fan when this object's own contact collider is tagged "FAN"
        // and DestroyFan is armed. The second folds the wings if the car is in active flight.
        if (collision.gameObject.tag == "CITY" || collision.gameObject.tag == "Building") {

            if (DestroyFan)
            {
                if (collision.contacts[0].thisCollider.gameObject.tag == "FAN")
                {
                    // GetComponentInChildren also searches the collider's own object. When no Fan
                    // is found, only the particles are hidden.
                    Fan ch = collision.contacts[0].thisCollider.gameObject.GetComponentInChildren<Fan>();
                    foreach (var item in particle)
                    {
                        item.SetActive(false);
                    }
                    if (ch != null)
                    {
                        ch.ItsMe();
                    }
                    if (IsMainFan)
                    {
                        GetComponent<Rigidbody>().useGravity = true;
                        trolly.GetComponent<Rigidbody>().useGravity = true;
                        ConfigurableJoint jointHolding = trolly.GetComponent<ConfigurableJoint>();
                        jointHolding.angularYMotion = ConfigurableJointMotion.Limited;
                        jointHolding.angularXMotion = ConfigurableJointMotion.Limited;
                        GetComponent<Rigidbody>().isKinematic = false;
                        GameObject player;
                        player = GameObject.FindWithTag("PlayerCar");
                        if (player)
                        {
                            RCC_CarControllerV3 rcc = player.GetComponent<RCC_CarControllerV3>();
                            if (rcc)
                            {
                                rcc.isFlying = false;
                            }
                        }
                        FindObjectOfType<RCC_MobileButtons>().isflying = false;
                        mainJoyStics.SetActive(false);
                        IsFlyCar = false;
                        IsFan = false;
                        IsTriger = false;
                        StopCoroutine("StartSkyFly");
                        StopCoroutine("FanFlag");
                    }
                }
            }
            // Same reset as WheelCheck's folding branch, triggered by a collision instead of a
            // wheel contact.
            if (IsFan && IsFlyCar && IsTriger)  //حین پرواز، بال‌ها در اثر سانحه بیفتند
            {
                planeimg.sprite = planered;
                PlayerPrefs.SetInt("plane", 0);
                GetComponent<Animation>()["Take 001"].speed = -1;
                GetComponent<Animation>()["Take 001"].time = GetComponent<Animation>()["Take 001"].length;
                GetComponent<Animation>().Play("Take 001");
                GetComponent<Rigidbody>().useGravity = true;
                IsWingsRotate = false;
                trolly.GetComponent<Rigidbody>().useGravity = true;
                ConfigurableJoint jointHolding = trolly.GetComponent<ConfigurableJoint>();
                jointHolding.angularYMotion = ConfigurableJointMotion.Limited;
                jointHolding.angularXMotion = ConfigurableJointMotion.Limited;
                GetComponent<Rigidbody>().isKinematic = false;

                IsFlyCar = false;
                IsFan = false;
                IsTriger = false;
                DestroyFan = false;
                StopCoroutine("StartSkyFly");
                StopCoroutine("FanFlag");

                foreach (var item in particle)
                {
                    item.SetActive(false);
                }
                GameObject player;
                player = GameObject.FindWithTag("PlayerCar");
                if (player)
                {
                    RCC_CarControllerV3 rcc = player.GetComponent<RCC_CarControllerV3>();
                    if (rcc)
                    {
                        rcc.isFlying = false;
                    }
                }
                FindObjectOfType<RCC_MobileButtons>().isflying = false;
                mainJoyStics.SetActive(false);
            }
        }
        // Uses speed from the last Update. Every such hit counts, even one already handled by the
        // branches above.
        if(collision.gameObject.tag== "Building" && speed>30)
        {
            collisionCount++;
            gameOver();
        }

    }
    /// <summary>
    /// At the third counted hit, the first DestroySmoke object is shown. At the fourth, a blast
    /// prefab chosen by this object's name is spawned, plus the generic Bomb_Blast, and the car is
    /// deactivated, which ends further counting.
    /// </summary>
    void gameOver()
    {
        if (collisionCount >= 3)
        {
            DestroySmoke[0].SetActive(true);
            if (collisionCount >= 4)
            {

                // Names must match exactly. A name matching none of these gets only the generic
                // blast below.
                if (gameObject.name == "Car_1")
                {
                    Instantiate(Resources.Load("Car_1Blast"), transform.position, transform.rotation);
                }
                else if (gameObject.name == "Car_2")
                {
                    Instantiate(Resources.Load("Car_2Blast"), transform.position, transform.rotation);
                }
                else if (gameObject.name == "Car_3")
                {
                    Instantiate(Resources.Load("Car_3Blast"), transform.position, transform.rotation);
                }
                else if (gameObject.name == "American car")
                {
                    Instantiate(Resources.Load("American_CarBlast"), transform.position, transform.rotation);
                }
                else if (gameObject.name == "american bus")
                {
                    Instantiate(Resources.Load("american bus Blast"), transform.position, transform.rotation);
                }
                else if (gameObject.name == "Ambulance")
                {
                    Instantiate(Resources.Load("AmbulanceBlast"), transform.position, transform.rotation);
                }
                else if (gameObject.name == "Taxi_Car")
                {
                    Instantiate(Resources.Load("Taxi_CarBlast"), transform.position, transform.rotation);
                }
                else if (gameObject.name == "American monster truck")
                {
                    Instantiate(Resources.Load("American_monster_truckBlast"), transform.position, transform.rotation);
                }
                else if (gameObject.name == "Fire truck 1")
                {
                    Instantiate(Resources.Load("Fire truck 1 Blast"), transform.position, transform.rotation);
                }
                else if (gameObject.name == "MonoBike")
                {
                    Instantiate(Resources.Load("MonoBikeBlast"), transform.position, transform.rotation);
                }

                Instantiate(Resources.Load("Bomb_Blast"), transform.position, transform.rotation);

                gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// For a non-main-fan car, this waits 0.1 s, makes the body kinematic and arms IsTriger, then
    /// after another 0.1 s returns it to dynamic with gravity off.
    /// </summary>
    IEnumerator StartSkyFly()
    {
        yield return new WaitForSeconds(0.1f);
        if (!IsMainFan)
        {
            GetComponent<Rigidbody>().isKinematic = true;
            IsTriger = true;
            yield return new WaitForSeconds(0.1f);
            GetComponent<Rigidbody>().isKinematic = false;
            GetComponent<Rigidbody>().useGravity = false;
        }
    }
    /// <summary>
    /// Static, so all instances share it. It is true while the wings are open.
    /// </summary>
    public static bool IsWingsRotate = false;
    IEnumerator FanFlag()
    {
        yield return new WaitForSeconds(3f);
        DestroyFan = true;
    }

}
