/*
 * Checks the wheel colliders every frame. Once all of them stand on a parking spot, it hands
 * control from this vehicle to the Car object and switches itself off. A flag stops the hand-over
 * from firing again until at least one wheel leaves the spot.
 */
using UnityEngine;

public class Truck2 : MonoBehaviour
{

    public Transform[] R;
    public Transform Trailer;
    public GameObject CarPlane;
    public WheelCollider[] WheelColl;
    public WheelHit[] WheelCollHit;
    public Animation DownFlore;
    public GameObject Car, OtherCar;

    /// <summary>
    /// True while the hand-over may fire; it is cleared after the hand-over runs and set again
    /// whenever any wheel is off a parking spot.
    /// </summary>
    bool hited = true;
    void Start()
    {
        WheelCollHit = new WheelHit[this.WheelColl.Length];
        Car.SetActive(false);
        CarPlane.SetActive(true);
    }

    void Update()
    {
        gethited();
    }



    void gethited()
    {

        int i = 0;
            string str = null;
            for (int w = 0; w < this.WheelColl.Length; w++)
            {
                if (this.WheelColl[w].GetGroundHit(out this.WheelCollHit[w]))
                {
                    if (this.WheelCollHit[w].collider.gameObject.tag == "ParkPlace1" || this.WheelCollHit[w].collider.gameObject.tag == "ParkPlace2" ||
                        this.WheelCollHit[w].collider.gameObject.tag == "ParkPlace3" || this.WheelCollHit[w].collider.gameObject.tag == "ParkPlace4")
                    {

                        // Counts wheels on any of the four parking tags; str keeps the tag seen by
                        // the last such wheel.
                        i++;
                        str = this.WheelCollHit[w].collider.gameObject.tag;
                        
                    }
                }
            }
            // Every wheel must count: with four wheels and three on the spot, i is 3 and the
            // hand-over waits.
            if (i == this.WheelColl.Length)
            {
                if (hited)
                {
                    if (str == "ParkPlace1" || str == "ParkPlace2")
                    {
                        DownFlore.Play("secondFloreCloseAnim");
                    }
                    SetControlToTruck();
                    hited = false;
                }
            }
            else
            {
                hited = true;
            }
    }

    void SetControlToTruck()
    {
        this.Car.SetActive(true);
        Destroy(this.CarPlane);
        if(this.gameObject.name == "Car_1")
        {
            GameObject go = GameObject.Find("Main Camera");
            if (go)
            {
                carcamcsharp cm = go.GetComponent<carcamcsharp>();
                if (cm)
                {
                    cm.CamSeting();
                }
            }
        }
        this.gameObject.SetActive(false);

    }
}
