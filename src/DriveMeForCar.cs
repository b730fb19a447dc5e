/*
 * Turns a car into a flying vehicle and back, and counts hard crashes. PlaneTakeClick deploys the
 * fan animation and starts FanFlag. Once the car passes 50 km/h, Update lifts it off, starts
 * StartSkyFly and flies it forward under joystick steering. City, building or ground hits can end
 * the flight and reverse the animation, while fast building hits feed gameOver. Start resets the
 * static IsFlyCar flag and the "plane" PlayerPrefs key that mirrors the button sprite.
 */
using System.Collections;

using UnityEngine;
using UnityEngine.UI;

using CnControls;

public class DriveMeForCar : MonoBehaviour
{
    public float speed;
    public Transform JoyObject;
    public bool IsFan;
    /// <summary>
    /// Static, so all DriveMeForCar instances share one flying state.
    /// </summary>
    public static bool IsFlyCar = false;
    /// <summary>
    /// Set by StartSkyFly three seconds after lift-off. It enables auto-levelling in Update and the
    /// crash landing in OnCollisionEnter.
    /// </summary>
    bool IsTriger;
    public bool DestroyFan;
    public bool IsMainFan;
    public bool IsSpeedPlane;
    public Image planeimg;
    public Sprite planegreen;
    public Sprite planered;
    Vector3 TempVect;
    public float brakeTorque = 1500;
    private WheelHit WheelHitRL, WheelHitRR, WheelHitFL, WheelHitFR;

    /// <summary>
    /// Forward flight speed in units per second, starting at 10.
    /// </summary>
    private float MoveSkySpeed = 10;
    private float MoveSkySpeedMax = 18;
    private float MoveSkySpeedMin = 10;
    private int collisionCount = 0;

    public GameObject[] BoostEffect;
    public GameObject[] DestroySmoke;

    public GameObject mainJoyStics;

    void Start()
    {
        mainJoyStics.SetActive(false);
        IsFlyCar = false;
        PlayerPrefs.SetInt("plane", 0);

        foreach (GameObject eff in DestroySmoke)
        {
            eff.SetActive(false);
        }
        
        foreach (GameObject eff in BoostEffect)
        {
            eff.SetActive(false);
        }
    }

    void ClickSound()
    {
        GameObject forSound = GameObject.Find("SoundObject");
        if (forSound)
        {
            BGsound BGS = forSound.GetComponent<BGsound>();
            if (BGS)
            {
                BGS.BTEffect();
            }
        }
    }
    public void ResetPlaneImage()
    {
        planeimg.sprite = planegreen;
        PlayerPrefs.SetInt("plane", 1);
    }
    // Update is called once per frame
    void Update()
    {
        // Rigidbody speed in m/s times 3.6 gives km/h. For example, 15 m/s becomes 54, which
        // passes the 50 lift-off threshold below.
        speed = GetComponent<Rigidbody>().velocity.magnitude * 3.6f;
        if (IsFlyCar == false)
        {
            // Lift-off needs the fan deployed, a car that is not the main fan, and at least 50
            // km/h. Setting IsFlyCar then keeps this branch from running again.
            if (IsFan && IsMainFan == false && speed >= 50)
            {
                GetComponent<Rigidbody>().useGravity = false;
                StartCoroutine("StartSkyFly");

                IsFlyCar = true;

                GameObject RccCarWith_Rigi = GameObject.FindWithTag("DragCar");
                if (RccCarWith_Rigi)
                {
                    RCC_CarControllerV3 CarController = RccCarWith_Rigi.GetComponent<RCC_CarControllerV3>();
                    if (CarController)
                    {
                    }
                }

                mainJoyStics.SetActive(true);
            }
        }
        else if (IsFlyCar == true)
        {
            if (IsSpeedPlane)
            {
                // Starting from 10, the speed climbs 0.05 per frame and reaches 18 after about 160
                // frames. At or above 18 it drops by 0.8, so from then on it saw-tooths just under
                // the cap.
                if (MoveSkySpeed < MoveSkySpeedMax)
                {
                    MoveSkySpeed += 0.05f;
                }
                else
                {
                    MoveSkySpeed -= 0.8f;
                }
            }
            // Translate works in local space, so the car moves along its own nose direction.
            transform.Translate(Vector3.forward * Time.deltaTime * MoveSkySpeed);

            // The joystick offset maps to degrees per frame, not scaled by time. For example, x =
            // 20 gives yaw 10 and roll -10, and y = 30 gives pitch -10.
            float x = JoyObject.transform.localPosition.x;
            float yaw = x / 2;
            float roll = -x / 2;
            float y = JoyObject.transform.localPosition.y;
            float pitch = -y / 3;
            transform.Rotate(pitch, yaw, roll);
            if (JoyObject.transform.localPosition.x == 0)
            {
                if (JoyObject.transform.localPosition.y == 0 && IsTriger)
                {
                    float zAngle = 0;
                    float xAngle = 0;
                    // With the stick centred after IsTriger is set, the x and z angles ease toward
                    // level. An angle above 180 targets 360, so z = 350 heads to 360 and z = 10
                    // heads to 0, which avoids turning the long way round.
                    if (transform.eulerAngles.z > 180)
                    {
                        zAngle = 360;
                    }

                    if (transform.eulerAngles.x > 180)
                    {
                        xAngle = 360;
                    }
                    Vector3 v = new Vector3(xAngle, transform.eulerAngles.y, zAngle);
                    // A lerp factor of deltaTime * 0.7 closes about 1.2% of the gap per frame at
                    // 60 fps.
                    transform.eulerAngles = Vector3.Lerp(transform.eulerAngles, v, Time.deltaTime * 0.7f);
                }
            }
        }
    }

    public void PlaneTakeClick()
    {
        ClickSound();

        // Flips the "plane" key and the sprite: 0 becomes green and 1, and anything else becomes
        // red and 0.
        int PlaneIndex = PlayerPrefs.GetInt("plane");
        if (PlaneIndex == 0)
        {
            planeimg.sprite = planegreen;
            PlayerPrefs.SetInt("plane", 1);
        }
        else
        {
            planeimg.sprite = planered;
            PlayerPrefs.SetInt("plane", 0);
        }

        if (IsFan == false)
        {
            // Deploying plays Take 001 forward and starts FanFlag, which sets DestroyFan after
            // three seconds.
            GetComponent<Animation>()["Take 001"].speed = 1;
            GetComponent<Animation>().Play("Take 001");
            IsFan = true;
            StartCoroutine("FanFlag");
            IsSpeedPlane = true;
        }
        else if (IsFan == true)
        {
            mainJoyStics.SetActive(false);
            GameObject RccCarWith_Rigi = GameObject.FindWithTag("DragCar");
            if (RccCarWith_Rigi)
            {
                RCC_CarControllerV3 CarController = RccCarWith_Rigi.GetComponent<RCC_CarControllerV3>();
                if (CarController)
                {
                    CarController.isFlying = false;
                    RCC_Settings.instance.controllerType = RCC_Settings.ControllerType.Mobile;
                }
            }

            IsSpeedPlane = false;
            // Retracting plays the same clip backwards from its end, then restores gravity and
            // physics and clears the flight flags.
            GetComponent<Animation>()["Take 001"].speed = -1;
            GetComponent<Animation>()["Take 001"].time = GetComponent<Animation>()["Take 001"].length;
            GetComponent<Animation>().Play("Take 001");
            GetComponent<Rigidbody>().useGravity = true;
            GetComponent<Rigidbody>().isKinematic = false;
            IsFlyCar = false;
            IsFan = false;
            IsTriger = false;
            DestroyFan = false;
            // Stopping by name works here because both coroutines were started by name.
            StopCoroutine("StartSkyFly");
            StopCoroutine("FanFlag");
        }
    }

    public void kinematicss()
    {
        GetComponent<Rigidbody>().isKinematic = true;
    }
    void OnCollisionEnter(Collision collision)
    {

        if (collision.gameObject.name == "Water")
        {
            // Six seconds after touching water, the body is made kinematic, which takes it out of
            // physics movement.
            Invoke("kinematicss", 6);
        }

        if (collision.gameObject.tag == "CITY" || collision.gameObject.tag == "Building" || collision.gameObject.tag == "Ground")
        {
            if (DestroyFan)
            {
                // Only the first contact is checked. Fan.ItsMe runs only when this car's collider
                // in that contact carries the FAN tag.
                if (collision.contacts[0].thisCollider.gameObject.tag == "FAN")
                {
                    Fan fan = collision.contacts[0].thisCollider.gameObject.GetComponentInChildren<Fan>();


                    if (fan != null)
                    {
                        fan.ItsMe();
                    }

                    // For the main fan, the crash also restores gravity, clears isFlying on the
                    // DragCar controller and sets the controller type to Mobile.
                    if (IsMainFan)
                    {
                        GetComponent<Rigidbody>().useGravity = true;
                        GetComponent<Rigidbody>().isKinematic = false;
                        GameObject RccCarWith_Rigi = GameObject.FindWithTag("DragCar");
                        if (RccCarWith_Rigi)
                        {
                            RCC_CarControllerV3 CarController = RccCarWith_Rigi.GetComponent<RCC_CarControllerV3>();
                            if (CarController)
                            {
                                CarController.isFlying = false;
                                RCC_Settings.instance.controllerType = RCC_Settings.ControllerType.Mobile;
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
            // A flying car past its IsTriger delay lands on any city, building or ground hit. The
            // sprite turns red, the key becomes 0, the clip reverses and physics is restored.
            if (IsFan && IsFlyCar && IsTriger)
            {
                planeimg.sprite = planered;
                PlayerPrefs.SetInt("plane", 0);

                GetComponent<Animation>()["Take 001"].speed = -1;
                GetComponent<Animation>()["Take 001"].time = GetComponent<Animation>()["Take 001"].length;
                GetComponent<Animation>().Play("Take 001");
                GetComponent<Rigidbody>().useGravity = true;
                GetComponent<Rigidbody>().isKinematic = false;
                IsFlyCar = false;
                IsFan = false;
                IsTriger = false;
                DestroyFan = false;
                StopCoroutine("StartSkyFly");
                StopCoroutine("FanFlag");

                GameObject RccCarWith_Rigi = GameObject.FindWithTag("DragCar");
                if (RccCarWith_Rigi)
                {
                    RCC_CarControllerV3 CarController = RccCarWith_Rigi.GetComponent<RCC_CarControllerV3>();
                    if (CarController)
                    {
                        CarController.isFlying = false;
                        RCC_Settings.instance.controllerType = RCC_Settings.ControllerType.Mobile;
                    }
                }
                mainJoyStics.SetActive(false);
            }
        }


        // Objects tagged other gain a Rigidbody on contact so that physics can move them.
        if (collision.gameObject.tag == "other")
        {
            collision.gameObject.AddComponent<Rigidbody>();
        }

        if (collision.gameObject.tag == "Building")
        {
            // Only hits above 45 km/h count here. CollisionGameOver uses a lower 25 km/h threshold
            // for the same tag.
            if (speed > 45)
            {
                collisionCount++;
                gameOver();

            }
        }
    }

    public void CollisionGameOver(Collision collision)
    {
        if (collision.gameObject.tag == "Building")
        {
            if (speed > 25)
            {
                collisionCount++;
                gameOver();
            }
        }
    }

    /// <summary>
    /// Three counted hits show smoke; four leave a blast where the car was and hide it.
    /// </summary>
    void gameOver()
    {
        if (collisionCount >= 3)
        {
            // DestroySmoke must hold at least one object for this index.
            DestroySmoke[0].SetActive(true);
            if (collisionCount >= 4)
            {
                // Resources.Load finds Bomb_Blast only if it sits in a Resources folder. The blast
                // spawns at the car's pose, and then the car is deactivated.
                Instantiate(Resources.Load("Bomb_Blast"), transform.position, transform.rotation);
                gameObject.SetActive(false);
            }
        }
    }



    IEnumerator StartSkyFly()
    {
        // Three seconds after lift-off, a car that is not the main fan is held kinematic for 0.1 s
        // and then released with gravity still off.
        yield return new WaitForSeconds(3f);

        if (IsMainFan == false)
        {
            this.GetComponent<Rigidbody>().isKinematic = true;
            IsTriger = true;
            yield return new WaitForSeconds(0.1f);
            this.GetComponent<Rigidbody>().isKinematic = false;
            this.GetComponent<Rigidbody>().useGravity = false;
        }
    }

    IEnumerator FanFlag()
    {
        yield return new WaitForSeconds(3f);
        DestroyFan = true;
    }

    /// <summary>
    /// Shows every boost effect for ten seconds, then hides them again.
    /// </summary>
    IEnumerator busterOn()
    {
        foreach (GameObject eff in BoostEffect)
        {
            eff.SetActive(true);
        }
        yield return new WaitForSeconds(10f);
        foreach (GameObject eff in BoostEffect)
        {
            eff.SetActive(false);
        }
    }
}
