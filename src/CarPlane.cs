/*
 * Drives a car that can turn into a plane. It times the run, tracks speed and the player's
 * buttons, and switches the body, doors and trailer rigidbodies between ground physics and
 * joystick-steered flight. PlaneTakeClick arms flight, Update lifts off once speed reaches 50
 * km/h, and the StartSkyFly coroutine starts the climb phase three seconds later. Collisions with
 * the city or buildings end flight, count damage or crash the run, while all four wheels resting
 * on a park spot for 100 frames wins it. The four endings share one IsGameFinish flag, fill the
 * result panels from PlayerPrefs and stop all further per-frame work.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CarPlane : MonoBehaviour {

    /// <summary>
    /// Set by the takeoff button and cleared by every landing path. While it is true and the car is
    /// not yet flying, Update checks for liftoff speed.
    /// </summary>
    public bool IsFan;
    /// <summary>
    /// Static, so it is shared by every CarPlane in the scene. It is true from liftoff until a
    /// landing path or ResetToGroundMode clears it, and it chooses between the driving and flying
    /// branches of Update.
    /// </summary>
    public static bool IsFlyCar = false;
    /// <summary>
    /// Static flag raised by BurnerStart and lowered by BurnerStop and ResetToGroundMode.
    /// </summary>
    public static bool IsWingsRotate;
    /// <summary>
    /// Becomes true three seconds after takeoff is pressed, via FanFlag. Only after that can a FAN
    /// collider hitting the city break off a fan.
    /// </summary>
    public bool DestroyFan;

    /// <summary>
    /// When true, both the liftoff in Update and the climb in StartSkyFly are skipped, and a fan
    /// strike puts the car back on ground physics.
    /// </summary>
    public bool IsMainFan;
    public GameObject FLDoor;
    public GameObject FRDoor;
    /// <summary>
    /// Set by StartSkyFly when the climb phase begins. It enables auto-levelling and lets a city or
    /// building hit land the car.
    /// </summary>
    bool IsTriger;
    /// <summary>
    /// Counts frames in a row with all four wheels on a ParkPlace surface; reaching 100 wins the
    /// run.
    /// </summary>
    float LoaderCount;
    /// <summary>
    /// Counts building hits above 30 km/h. Six hits show smoke and nine destroy the car.
    /// </summary>
    int ColisionCount;
    /// <summary>
    /// Forward flight speed in units per second. Update moves it toward MoveSkySpeedMax or
    /// MoveSkySpeedMin by 0.8 each frame.
    /// </summary>
    float MoveSkySpeed = 10.0f;
    float MoveSkySpeedMax = 20.0f;
    float MoveSkySpeedMin = 10.0f;
    bool IsSpeedPlane;
    /// <summary>
    /// Body speed in km/h, refreshed every frame from the rigidbody velocity. It is compared with
    /// 50 for liftoff and with 30 for building damage.
    /// </summary>
    public float speed;
    /// <summary>
    /// At liftoff this torque goes on both rear wheels, together with zero motor torque.
    /// </summary>
    public float brakeTorque = 1500f; // Brake torque.

    WheelHit WheelHitRL;
    WheelHit WheelHitRR;
    WheelHit WheelHitFL;
    WheelHit WheelHitFR;

    public WheelCollider FrontLeftWheel, FrontRightWheel, RearLeftWheel, RearRightWheel;
    public Transform JoyObject;
    public GameObject mainJoyStics;
    public Image planeimg;
    public Sprite planegreen;
    public Sprite planered;
    /// <summary>
    /// Needs at least two entries. Both are hidden at start and shown from the sixth building hit
    /// onward.
    /// </summary>
    public GameObject[] DestroySmoke;
    public Canvas MainMenu;
    public Canvas LoaderMenu;
    public Canvas GameLostMenu;
    public Canvas GameWinnMenu;
    public Canvas CrashMenu;
    public Image LoaderScrImg;
    public Image ItemLoadImg;
    /// <summary>
    /// Visible wheels. When the car is destroyed, each one is replaced by the SpawnWheel entry at
    /// the same index, so SpawnWheel needs at least as many entries.
    /// </summary>
    public Transform[] WheelOriginal;
    public Transform[] WheelColider;
    public GameObject[] SpawnWheel;
    /// <summary>
    /// Attached trailer parts. Each needs a Rigidbody and a ConfigurableJoint; the joint's X and Y
    /// swing is locked in flight and limited on the ground.
    /// </summary>
    public GameObject[] TrollyOfTruck;
    public GameObject[] AfterBurnerArray;
    public GameObject TrollyDoor;
    /// <summary>
    /// Set by whichever ending fires first. Every ending checks it, so later triggers do nothing,
    /// and Update stops timing, flying and park checks.
    /// </summary>
    bool IsGameFinish;
    bool IsDoorOpen;
    public Image LosslevelImg;
    public Image WiinLevelImg;
    /// <summary>
    /// Indexed by the saved Level minus one.
    /// </summary>
    public Sprite[] LevelIconImg;

    /// <summary>
    /// Hides all overlays and returns the car to ground physics, then places the car and reads the
    /// sub-mode. The burners are switched off last.
    /// </summary>
    void Start () 
    {
        DestroySmoke[0].SetActive(false);
        DestroySmoke[1].SetActive(false);
        mainJoyStics.SetActive(false);
        ItemLoadImg.enabled = false;
        LoaderMenu.enabled = false;
        GameWinnMenu.enabled = false;
        GameLostMenu.enabled = false;
        CrashMenu.enabled = false;
        ResetToGroundMode();
        SetStartPosition();
        SubLevelHandler();
        BurnerStop();
    }
  
    public Text TimerTXT;
    public Text WinnTargetTimeTXT;
    public Text WinnBestScoreTXT;
    public Text WinnBestTimeTXT;
    public Text WinnCurentScoreTXT;
    public Text LossTargetTimeTXT;
    public Text LossBestScoreTXT;
    public Text LossBestTimeTXT;
    /// <summary>
    /// Only when this is true does reaching TargetTime end the run as lost.
    /// </summary>
    bool IsTimerMode;
    float TimerCounter;
    float TargetTime;
    float CurentScore;

    /// <summary>
    /// Each SUBMODE from 1 to 5 sets a 300 second target, and only SUBMODE 2 turns on the time
    /// limit. Any other value leaves TargetTime at 0 and the limit off, so the panels then show
    /// 00:00.
    /// </summary>
    void SubLevelHandler()
    {
        // Time Mode..............
        if (PlayerPrefs.GetInt("SUBMODE") == 1)
        {
            TargetTime = 5 * 60;
            IsTimerMode = false;
        }
        if (PlayerPrefs.GetInt("SUBMODE") == 2)
        {
            TargetTime = 5 * 60;
            IsTimerMode = true;
        }
        if (PlayerPrefs.GetInt("SUBMODE") == 3)
        {
            TargetTime = 5 * 60;
            IsTimerMode = false;
        }
        if (PlayerPrefs.GetInt("SUBMODE") == 4)
        {
            TargetTime = 5 * 60;
            IsTimerMode = false;
        }
        if (PlayerPrefs.GetInt("SUBMODE") == 5)
        {
            TargetTime = 5 * 60;
            IsTimerMode = false;
        }
    }
    void SetStartPosition()
    {
        // Only CarLevel values above 2 move the car. Lower levels keep the pose the car has in the
        // scene.
        if(PlayerPrefs.GetInt("CarLevel") > 2)
        {
            int startPoint = Random.Range(1, 4);
            // From here on startPoint is 2, so the second branch runs.
            startPoint = 2;
            if (startPoint == 1)
            {
                this.transform.position = new Vector3(-450.18f, 94.85f, 104.23f);
                this.transform.rotation = Quaternion.Euler(0, 0, 0);
            }
            else if (startPoint == 2)
            {
                this.transform.position = new Vector3(38.9f, 65.42f, 257.3f);
                this.transform.rotation = Quaternion.Euler(0, 180, 0);
            }
            else
            {
                this.transform.position = new Vector3(157.75f, 15.89f, -505.21f);
                this.transform.rotation = Quaternion.Euler(0, 305, 0);
            }
        }
    }
    /// <summary>
    /// Puts every flight-related piece back on ground physics: the stick is hidden, the icon is
    /// green, the controller is not flying, doors and body fall under gravity, and all flags are
    /// cleared.
    /// </summary>
    void ResetToGroundMode()
    {
        // Normal Mode..............
        mainJoyStics.SetActive(false);
        planeimg.sprite = planegreen;

        GameObject tmp_obj = GameObject.FindWithTag("PlayerCar");
        if (tmp_obj)
        {
            RCC_CarControllerV3 controller = tmp_obj.GetComponent<RCC_CarControllerV3>();
            if (controller)
            {
                controller.isFlying = false;
            }
        }
        if (FLDoor)
        {
            FLDoor.GetComponent<Rigidbody>().useGravity = true;
        }
        if (FRDoor)
        {
            FRDoor.GetComponent<Rigidbody>().useGravity = true;
        }

        GetComponent<Rigidbody>().useGravity = true;
        GetComponent<Rigidbody>().isKinematic = false;
        IsFlyCar = false;
        IsWingsRotate = false;
        IsFan = false;
        IsTriger = false;
        DestroyFan = false;
        // StopCoroutine with a name only stops coroutines started with that same string, which is
        // how StartSkyFly and FanFlag are started in this class.
        StopCoroutine("StartSkyFly");
        StopCoroutine("FanFlag");
    }

    /// <summary>
    /// Shows every afterburner object and raises the static wing flag. BurnerStop below is its
    /// exact reverse.
    /// </summary>
    void BurnerStart()
    {
        for(int i = 0;i < AfterBurnerArray.Length;i++)
        {
            AfterBurnerArray[i].SetActive(true);
        }
        IsWingsRotate = true;
    }
    void BurnerStop()
    {
        for (int i = 0; i < AfterBurnerArray.Length; i++)
        {
            AfterBurnerArray[i].SetActive(false);
        }
        IsWingsRotate = false;
    }
	// Update is called once per frame
	void Update () 
    {
        // None of the per-frame work below runs once a run has ended.
        if (!IsGameFinish)
        {
            // Time............
            TimerCounter += Time.deltaTime;
            // For example, a TimerCounter of 125.4 gives 2 minutes and 5 seconds, shown as 02:05.
            int minutes = (int)(TimerCounter / 60f);
            int seconds = (int)(TimerCounter % 60f);
            TimerTXT.text = minutes.ToString("00") + ":" + seconds.ToString("00");

            if (IsTimerMode)
            {
                if (TimerCounter >= TargetTime)
                {
                    TimeOutOver();
                }
            }

            // Velocity is in metres per second, and multiplying by 3.6 gives km/h. So 13.9 m/s
            // reads about 50 and meets the liftoff check.
            speed = GetComponent<Rigidbody>().velocity.magnitude * 3.6f; // rigid body shell odola hole tar velocity onujayi speed barbe

            if (!IsFlyCar)
            {
                if (IsFan)
                {
                    // Liftoff needs takeoff pressed, a car that is not a main fan, and at least 50
                    // km/h. Setting IsFlyCar makes this block run once per flight.
                    if (!IsMainFan && speed >= 50.0f)
                    {
                        GetComponent<Rigidbody>().useGravity = false;
                        if (TrollyOfTruck.Length > 0)
                        {
                            for (int i = 0; i < TrollyOfTruck.Length; i++)
                            {
                                TrollyOfTruck[i].GetComponent<Rigidbody>().useGravity = false;
                                ConfigurableJoint jointHolding = TrollyOfTruck[i].GetComponent<ConfigurableJoint>();
                                jointHolding.angularYMotion = ConfigurableJointMotion.Locked;
                                jointHolding.angularXMotion = ConfigurableJointMotion.Locked;
                            }
                        }
                        // Starts the 3 second delay before the climb phase. It uses a string name
                        // so the landing paths can stop it by that name.
                        StartCoroutine("StartSkyFly");
                        IsFlyCar = true;

                        GameObject tmp_obj = GameObject.FindWithTag("PlayerCar");
                        if (tmp_obj)
                        {
                            if (FLDoor)
                            {
                                FLDoor.GetComponent<Rigidbody>().useGravity = false;
                            }
                            if (FRDoor)
                            {
                                FRDoor.GetComponent<Rigidbody>().useGravity = false;
                            }
                            RCC_CarControllerV3 controller = tmp_obj.GetComponent<RCC_CarControllerV3>();
                            if (controller)
                            {
                                // Brakes the rear wheels and cuts their drive, so the wheels do
                                // not push the car while it flies.
                                controller.RearLeftWheelCollider.wheelCollider.brakeTorque = brakeTorque;
                                controller.RearRightWheelCollider.wheelCollider.brakeTorque = brakeTorque;
                                controller.RearLeftWheelCollider.wheelCollider.motorTorque = 0;
                                controller.RearRightWheelCollider.wheelCollider.motorTorque = 0;
                                controller.isFlying = true;
                            }
                        }
                        mainJoyStics.SetActive(true);
                    }
                }
            }
            else
            {
                // The speed changes by 0.8 per frame, not per second, and can pass a limit by one
                // step. For example, from 19.6 it goes to 20.4.
                if (IsSpeedPlane)
                {
                    if (MoveSkySpeed < MoveSkySpeedMax)
                    {
                        MoveSkySpeed += 0.8f;
                    }
                }
                else
                {
                    if (MoveSkySpeed > MoveSkySpeedMin)
                    {
                        MoveSkySpeed -= 0.8f;
                    }
                }
                // Translate works in local space, so the car moves along its own nose direction.
                this.transform.Translate(Vector3.forward * Time.deltaTime * MoveSkySpeed);

                // Stick X turns the car at half strength and rolls it the opposite way. Stick Y
                // pitches it at a third of its value, inverted. Example: a stick at (10, 6)
                // rotates the car by (-2, 5, -5) degrees this frame.
                float joymove = JoyObject.transform.localPosition.x / 2f;
                float joymoveInv = -JoyObject.transform.localPosition.x / 2f;

                float yjoymove = JoyObject.transform.localPosition.y;
                float yjoymoveInv = -yjoymove / 3f;

                transform.Rotate(yjoymoveInv, joymove, joymoveInv);

                // With the stick centred and the climb phase done, the car slowly levels. Angles
                // above 180 are aimed at 360 so the Lerp takes the short way back to level
                // instead of turning the long way round to 0.
                if (JoyObject.transform.localPosition.x == 0)
                {
                    if (JoyObject.transform.localPosition.y == 0 && IsTriger)
                    {
                        float addedZ = 0;
                        float addedX = 0;
                        if (transform.eulerAngles.z > 180)
                        {
                            addedZ = 360;
                        }

                        if (transform.eulerAngles.x > 180)
                        {
                            addedX = 360;
                        }
                        Vector3 Toup = new Vector3(addedX, transform.eulerAngles.y, addedZ);
                        // The blend factor is deltaTime, so at 60 fps about one sixtieth of the
                        // remaining tilt is removed each frame.
                        transform.eulerAngles = Vector3.Lerp(transform.eulerAngles, Toup, Time.deltaTime * 1);
                    }
                }
            }

            // Set MaxHeight..........

            if (transform.position.y > 110)
            {
                // Height is capped at 110 world units, whether the car is flying or not.
                transform.position = new Vector3(transform.position.x, 110, transform.position.z);
            }
            WheelHitCheck();
        }
	}

    /// <summary>
    /// Only acts when all four wheels report ground contact; if any wheel is in the air, the
    /// counter and overlays keep their last state. Example: 100 frames in a row on ParkPlace fill
    /// the bar (LoaderCount / 100 = 1) and win, while one frame off the spot resets the count to 0.
    /// </summary>
    void WheelHitCheck()
    {
        if (FrontLeftWheel.GetGroundHit(out WheelHitFL) && FrontRightWheel.GetGroundHit(out WheelHitFR) && RearLeftWheel.GetGroundHit(out WheelHitRL) && RearRightWheel.GetGroundHit(out WheelHitRR))
        {
            if (WheelHitFL.collider.gameObject.tag == "ParkPlace" && WheelHitFR.collider.gameObject.tag == "ParkPlace" && WheelHitRL.collider.gameObject.tag == "ParkPlace" && WheelHitRR.collider.gameObject.tag == "ParkPlace")
            {
                LoaderCount++;
                LoaderMenu.enabled = true;
                LoaderScrImg.fillAmount = (LoaderCount / 100);
                if (LoaderCount >= 100f)
                {
                    GameWinn();
                }
            }
            else
            {
                LoaderCount = 0;
                LoaderMenu.enabled = false;
            }
            // load car
            if (WheelHitFL.collider.gameObject.tag == "PART" && WheelHitFR.collider.gameObject.tag == "PART" && WheelHitRL.collider.gameObject.tag == "PART" && WheelHitRR.collider.gameObject.tag == "PART")
            {
                // The load icon shows only while all four wheels stand on PART at the same time.
                ItemLoadImg.enabled = true;
            }
            else
            {
                ItemLoadImg.enabled = false;
            }
        }
    }
    /// <summary>
    /// Each press toggles the trailer door animation. IsDoorOpen records which clip ran last and
    /// starts false, so the first press opens the door.
    /// </summary>
    public void TrollyOpenClick()
    {
        if (this.gameObject.activeSelf)
        {
            if (TrollyDoor)
            {
                if (IsDoorOpen)
                {
                    IsDoorOpen = false;
                    TrollyDoor.GetComponent<Animation>().Play("DoorClose");
                }
                else
                {
                    IsDoorOpen = true;
                    TrollyDoor.GetComponent<Animation>().Play("DoorOpen");
                }
            }
        }
    }

    /// <summary>
    /// Works as a toggle. The first press plays the wing animation forward, turns the burners on
    /// and starts FanFlag. The second press undoes all of it, whether or not the car has lifted
    /// off: gravity and trailer joints are restored and both coroutines are stopped.
    /// </summary>
    public void PlaneTakeClick()
    {
        if (this.gameObject.activeSelf)
        {
            if (!IsFan)
            {
                planeimg.sprite = planered;
                this.gameObject.GetComponent<Animation>()["Take 001"].speed = 1;
                this.gameObject.GetComponent<Animation>().Play("Take 001");
                BurnerStart();
                planeimg.sprite = planered;
                IsFan = true;
                StartCoroutine("FanFlag");
            }
            else
            {
                if (IsFan)
                {
                    mainJoyStics.SetActive(false);
                    planeimg.sprite = planegreen;

                    GameObject tmp_obj = GameObject.FindWithTag("PlayerCar");
                    if (tmp_obj)
                    {
                        RCC_CarControllerV3 controller = tmp_obj.GetComponent<RCC_CarControllerV3>();
                        if (controller)
                        {
                            controller.isFlying = false;
                        }
                    }
                    if (FLDoor)
                    {
                        FLDoor.GetComponent<Rigidbody>().useGravity = true;
                    }
                    if (FRDoor)
                    {
                        FRDoor.GetComponent<Rigidbody>().useGravity = true;
                    }

                    // A speed of -1 with the time set to the clip length plays the takeoff
                    // animation in reverse, starting from its last frame.
                    this.gameObject.GetComponent<Animation>()["Take 001"].speed = -1;
                    this.gameObject.GetComponent<Animation>()["Take 001"].time = this.gameObject.GetComponent<Animation>()["Take 001"].length;
                    this.gameObject.GetComponent<Animation>().Play("Take 001");
                    BurnerStop();
                    GetComponent<Rigidbody>().useGravity = true;
                    if (TrollyOfTruck.Length > 0)
                    {
                        for (int i = 0; i < TrollyOfTruck.Length; i++)
                        {
                            TrollyOfTruck[i].GetComponent<Rigidbody>().useGravity = true;
                            ConfigurableJoint jointHolding = TrollyOfTruck[i].GetComponent<ConfigurableJoint>();
                            jointHolding.angularYMotion = ConfigurableJointMotion.Limited;
                            jointHolding.angularXMotion = ConfigurableJointMotion.Limited;
                        }
                    }
                    GetComponent<Rigidbody>().isKinematic = false;
                    IsFlyCar = false;
                    IsFan = false;
                    IsTriger = false;
                    DestroyFan = false;
                    StopCoroutine("StartSkyFly");
                    StopCoroutine("FanFlag");
                }
            }
        }
    }

    /// <summary>
    /// Runs 3 seconds after liftoff. The body is kinematic for 0.1 s while IsTriger turns on
    /// levelling and city landings. It then goes back to non-kinematic with gravity off, and the
    /// trailers and doors again get no gravity and locked joints.
    /// </summary>
    IEnumerator StartSkyFly()
    {
        yield return new WaitForSeconds(3);
        if (!IsMainFan)
        {
            this.GetComponent<Rigidbody>().isKinematic = true;
            IsTriger = true;
            yield return new WaitForSeconds(0.1f);
            this.GetComponent<Rigidbody>().isKinematic = false;
            this.GetComponent<Rigidbody>().useGravity = false;
            if (TrollyOfTruck.Length > 0)
            {
                for (int i = 0; i < TrollyOfTruck.Length; i++)
                {
                    TrollyOfTruck[i].GetComponent<Rigidbody>().useGravity = false;
                    ConfigurableJoint jointHolding = TrollyOfTruck[i].GetComponent<ConfigurableJoint>();
                    jointHolding.angularYMotion = ConfigurableJointMotion.Locked;
                    jointHolding.angularXMotion = ConfigurableJointMotion.Locked;
                }
            }

            if (FLDoor)
            {
                FLDoor.GetComponent<Rigidbody>().useGravity = false;
            }
            if (FRDoor)
            {
                FRDoor.GetComponent<Rigidbody>().useGravity = false;
            }
        }
    }
    /// <summary>
    /// Three seconds after takeoff is pressed, fans become breakable on impact.
    /// </summary>
    IEnumerator FanFlag()
    {
        yield return new WaitForSeconds(3);
        DestroyFan = true;
    }
    private void OnCollisionEnter(Collision collision)
    {
        // Each building hit above 30 km/h before the run ends counts toward the smoke and
        // destruction limits.
        if (collision.gameObject.tag == "Building" && speed > 30 && !IsGameFinish)
        {
            ColisionCount++;
            GameOverCheck();
        }
        if (collision.gameObject.tag == "CITY" || collision.gameObject.tag == "Building")
        {
            if (DestroyFan)
            {
               // Only contacts where this car's own collider is tagged FAN break a fan. The Fan
               // component found on that object or its children is told ItsMe.
               if(collision.contacts[0].thisCollider.gameObject.tag == "FAN")
                {
                    // Destroy Child OBJ.............
                    Fan tmp_child = collision.contacts[0].thisCollider.gameObject.GetComponentInChildren<Fan>();
                    if(tmp_child != null)
                    {
                        tmp_child.ItsMe();
                    }

                    // For a main-fan car, a fan strike returns it to ground physics and hides the
                    // stick.
                    if (IsMainFan)
                    {
                        GetComponent<Rigidbody>().useGravity = true;
                        if (TrollyOfTruck.Length > 0)
                        {
                            for (int i = 0; i < TrollyOfTruck.Length; i++)
                            {
                                TrollyOfTruck[i].GetComponent<Rigidbody>().useGravity = true;
                                ConfigurableJoint jointHolding = TrollyOfTruck[i].GetComponent<ConfigurableJoint>();
                                jointHolding.angularYMotion = ConfigurableJointMotion.Limited;
                                jointHolding.angularXMotion = ConfigurableJointMotion.Limited;
                            }
                        }
                        GetComponent<Rigidbody>().isKinematic = false;

                        if (FLDoor)
                        {
                            FLDoor.GetComponent<Rigidbody>().useGravity = true;
                        }
                        if (FRDoor)
                        {
                            FRDoor.GetComponent<Rigidbody>().useGravity = true;
                        }

                        GameObject tmp_obj = GameObject.FindWithTag("PlayerCar");
                        if (tmp_obj)
                        {
                            RCC_CarControllerV3 controller = tmp_obj.GetComponent<RCC_CarControllerV3>();
                            if (controller)
                            {
                                controller.isFlying = false;
                            }
                        }
                        mainJoyStics.SetActive(false);
                        IsFlyCar = false;
                        IsFan = false;
                        IsTriger = false;
                        StopCoroutine("StartSkyFly");
                        StopCoroutine("FanFlag");
                    }
                }
            }
            // Once the climb phase has started, touching the city or a building lands the car.
            // This is the same reset as the second takeoff press, including the reversed
            // animation.
            if (IsFan && IsFlyCar && IsTriger)
            {
                planeimg.sprite = planegreen;
                this.gameObject.GetComponent<Animation>()["Take 001"].speed = -1;
                this.gameObject.GetComponent<Animation>()["Take 001"].time = this.gameObject.GetComponent<Animation>()["Take 001"].length;
                this.gameObject.GetComponent<Animation>().Play("Take 001");
                BurnerStop();
                if (FLDoor)
                {
                    FLDoor.GetComponent<Rigidbody>().useGravity = true;
                }
                if (FRDoor)
                {
                    FRDoor.GetComponent<Rigidbody>().useGravity = true;
                }
                GetComponent<Rigidbody>().useGravity = true;
                if (TrollyOfTruck.Length > 0)
                {
                    for (int i = 0; i < TrollyOfTruck.Length; i++)
                    {
                        TrollyOfTruck[i].GetComponent<Rigidbody>().useGravity = true;
                        ConfigurableJoint jointHolding = TrollyOfTruck[i].GetComponent<ConfigurableJoint>();
                        jointHolding.angularYMotion = ConfigurableJointMotion.Limited;
                        jointHolding.angularXMotion = ConfigurableJointMotion.Limited;
                    }
                }
                GetComponent<Rigidbody>().isKinematic = false;
                IsFlyCar = false;
                IsFan = false;
                IsTriger = false;
                DestroyFan = false;
                StopCoroutine("StartSkyFly");
                StopCoroutine("FanFlag");

                GameObject tmp_obj = GameObject.FindWithTag("PlayerCar");
                if (tmp_obj)
                {
                    RCC_CarControllerV3 controller = tmp_obj.GetComponent<RCC_CarControllerV3>();
                    if (controller)
                    {
                        controller.isFlying = false;
                    }
                }
                mainJoyStics.SetActive(false);
            }
        }
        if (collision.gameObject.tag == "Obstacle")
        {
            // Any obstacle contact ends the run at once, at any speed.
            GameCrash();
        }
    }
    /// <summary>
    /// Example: the sixth building hit shows both smoke objects. The ninth spawns Bomb_Blast from
    /// Resources, removes it after 5 s and ends the run.
    /// </summary>
    void GameOverCheck()
    {
        if (ColisionCount >= 6)
        {
            DestroySmoke[0].SetActive(true);
            DestroySmoke[1].SetActive(true);
            if (ColisionCount >= 9)
            {
                GameObject bomb = (GameObject)Instantiate(Resources.Load("Bomb_Blast"), this.transform.position, Quaternion.identity);
                Destroy(bomb, 5);
                GameOver();
            }
        }
    }
    /// <summary>
    /// The destructive ending shows the crash panel. Each visual wheel is swapped for its loose
    /// SpawnWheel copy, and the wheel collider objects are destroyed. All four endings set
    /// controller.isFlying to true.
    /// </summary>
    void GameOver()
    {
        if (!IsGameFinish)
        {
            IsGameFinish = true;
            SetAllDetailAfterGameOver();
            MainMenu.enabled = false;
            LoaderMenu.enabled = false;
            GameWinnMenu.enabled = false;
            GameLostMenu.enabled = false;
            CrashMenu.enabled = true;
            mainJoyStics.SetActive(false);

            GameObject tmp_obj = GameObject.FindWithTag("PlayerCar");
            if (tmp_obj)
            {
                RCC_CarControllerV3 controller = tmp_obj.GetComponent<RCC_CarControllerV3>();
                if (controller)
                {
                    controller.isFlying = true;
                }
            }
            for (int i = 0; i < WheelOriginal.Length; i++)
            {
                Instantiate(SpawnWheel[i], WheelOriginal[i].transform.position, WheelOriginal[i].transform.rotation);
                Destroy(WheelOriginal[i].gameObject);
            }
            for (int i = 0; i < WheelColider.Length; i++)
            {
                Destroy(WheelColider[i].gameObject);
            }

        }
    }
    /// <summary>
    /// The lost ending, used when the time limit runs out. It shows GameLostMenu instead of the
    /// crash panel.
    /// </summary>
    void TimeOutOver()
    {
        if (!IsGameFinish)
        {
            IsGameFinish = true;
            SetAllDetailAfterGameOver();
            MainMenu.enabled = false;
            LoaderMenu.enabled = false;
            GameWinnMenu.enabled = false;
            CrashMenu.enabled = false;
            GameLostMenu.enabled = true;

            mainJoyStics.SetActive(false);

            GameObject tmp_obj = GameObject.FindWithTag("PlayerCar");
            if (tmp_obj)
            {
                RCC_CarControllerV3 controller = tmp_obj.GetComponent<RCC_CarControllerV3>();
                if (controller)
                {
                    controller.isFlying = true;
                }
            }
        }
    }

    /// <summary>
    /// Public, so other objects can end the run. It shows the crash panel but does not break off
    /// the wheels the way GameOver does.
    /// </summary>
    public void GameCrash()
    {
        if (!IsGameFinish)
        {
            IsGameFinish = true;
            SetAllDetailAfterGameOver();
            MainMenu.enabled = false;
            LoaderMenu.enabled = false;
            GameWinnMenu.enabled = false;
            GameLostMenu.enabled = false;
            CrashMenu.enabled = true;

            mainJoyStics.SetActive(false);

            GameObject tmp_obj = GameObject.FindWithTag("PlayerCar");
            if (tmp_obj)
            {
                RCC_CarControllerV3 controller = tmp_obj.GetComponent<RCC_CarControllerV3>();
                if (controller)
                {
                    controller.isFlying = true;
                }
            }
        }
    }

    /// <summary>
    /// The win ending, reached from WheelHitCheck after 100 frames parked.
    /// </summary>
    void GameWinn()
    {
        if (!IsGameFinish)
        {
            IsGameFinish = true;
            SetAllDetailAfterGameOver();
            MainMenu.enabled = false;
            mainJoyStics.SetActive(false);

            GameObject tmp_obj = GameObject.FindWithTag("PlayerCar");
            if (tmp_obj)
            {
                RCC_CarControllerV3 controller = tmp_obj.GetComponent<RCC_CarControllerV3>();
                if (controller)
                {
                    controller.isFlying = true;
                }
            }
            MainMenu.enabled = false;
            LoaderMenu.enabled = false;
            GameLostMenu.enabled = false;
            CrashMenu.enabled = false;
            GameWinnMenu.enabled = true;
        }
    }
    /// <summary>
    /// Fills both result panels from PlayerPrefs. The saved Level is 1-based, so level 1 uses
    /// LevelIconImg[0].
    /// </summary>
    void SetAllDetailAfterGameOver()
    {
        LosslevelImg.sprite = LevelIconImg[PlayerPrefs.GetInt("Level") - 1];
        WiinLevelImg.sprite = LevelIconImg[PlayerPrefs.GetInt("Level") - 1];

        // A TargetTime of 300 shows as 05:00.
        int minutesTarget = (int)(TargetTime / 60f);
        int secondsTarget = (int)(TargetTime % 60f);
        WinnTargetTimeTXT.text = minutesTarget.ToString("00") + ":" + secondsTarget.ToString("00");
        LossTargetTimeTXT.text = minutesTarget.ToString("00") + ":" + secondsTarget.ToString("00");
        WinnCurentScoreTXT.text = CurentScore.ToString("0");
        // Records are stored per mode, sub-mode and level. For example, MODE 2, SUBMODE 1 and
        // Level 3 give the key 2_1_3_BESTSCORE, and a missing key reads as 0.
        string tmpLevelBestScore = string.Empty + PlayerPrefs.GetInt("MODE") + "_" + PlayerPrefs.GetInt("SUBMODE") + "_" + PlayerPrefs.GetInt("Level") + "_BESTSCORE";
        WinnBestScoreTXT.text = string.Empty + PlayerPrefs.GetInt(tmpLevelBestScore);
        LossBestScoreTXT.text = string.Empty + PlayerPrefs.GetInt(tmpLevelBestScore);

        string tmpLevelBestTime = string.Empty + PlayerPrefs.GetInt("MODE") + "_" + PlayerPrefs.GetInt("SUBMODE") + "_" + PlayerPrefs.GetInt("Level") + "_BESTTIME";
        WinnBestTimeTXT.text = string.Empty + PlayerPrefs.GetInt(tmpLevelBestTime);
        LossBestTimeTXT.text = string.Empty + PlayerPrefs.GetInt(tmpLevelBestTime);
    }
}
