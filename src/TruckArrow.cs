/*
 * Points this object at the truck's next goal: first the trailer until it is connected, then the
 * pickup part chosen in PlayerPrefs if there is one, and finally the level's parking spot. Start
 * activates and scales that spot and part. LoadTruckItem moves the part onto the truck so that the
 * arrow turns to the parking spot.
 */
using UnityEngine;

public class TruckArrow : MonoBehaviour
{

    public GameObject[] LevelPark;
    public GameObject[] PartObject;
    public GameObject[] MyTruckPart;
    int CurentLevel;
    int CurentCar;
    GameObject go;
    GameObject PartGo;
    void Start () {
        // Both PlayerPrefs values count from 1, so they are shifted down to array indices.
        this.CurentLevel = PlayerPrefs.GetInt("CarLevel") - 1;
        this.CurentCar = PlayerPrefs.GetInt("CAR") - 1;
        this.LevelPark[this.CurentLevel].SetActive(true);
        go = GameObject.FindGameObjectWithTag("Trailer");
        // Car indices 14 to 20 get a parking spot sized for that vehicle; any other index keeps
        // the spot's existing scale.
        if (this.CurentCar == 14)
        {
            this.LevelPark[this.CurentLevel].transform.localScale = new Vector3(0.11f, 0.5f, 0.8f);

        }else if(this.CurentCar == 15)
        {
            this.LevelPark[this.CurentLevel].transform.localScale = new Vector3(0.25f, 0.8f, 0.8f);
        }
        else if (this.CurentCar == 16)
        {
            this.LevelPark[this.CurentLevel].transform.localScale = new Vector3(0.11f, 0.5f, 0.47f);
        }
        else if (this.CurentCar == 17)
        {
            this.LevelPark[this.CurentLevel].transform.localScale = new Vector3(0.11f, 0.5f, 0.55f);
        }
        else if (this.CurentCar == 18)
        {
            this.LevelPark[this.CurentLevel].transform.localScale = new Vector3(0.11f, 0.5f, 0.5f);
        }
        else if (this.CurentCar == 19)
        {
            this.LevelPark[this.CurentLevel].transform.localScale = new Vector3(0.11f, 0.5f, 0.47f);
        }
        else if (this.CurentCar == 20)
        {
            this.LevelPark[this.CurentLevel].transform.localScale = new Vector3(0.1f, 0.5f, 0.55f);
        }

        if (PlayerPrefs.GetInt("PART")>0)
        {
            PartObject[PlayerPrefs.GetInt("PART") - 1].SetActive(true);
            // The part takes the same scale as the parking spot.
            PartObject[PlayerPrefs.GetInt("PART") - 1].transform.localScale = this.LevelPark[this.CurentLevel].transform.localScale;
            PartGo = PartObject[PlayerPrefs.GetInt("PART") - 1];
        }
        else
        {
            PartGo = null;
        }


    }

    void Update()
    {
        if (go && !this.go.GetComponent<RCC_TruckTrailer>().Connected)
        {
            transform.LookAt(go.transform);
        }
        else if (PartGo)
        {
            transform.LookAt(PartGo.transform);

        }else
        {
            transform.LookAt(LevelPark[this.CurentLevel].transform);
        }
    }


    public void LoadTruckItem()
    {
        if (this.gameObject.activeSelf)
        {
            // Expects PART to be at least 1, since PART minus one indexes both arrays.
            PartObject[PlayerPrefs.GetInt("PART") - 1].SetActive(false);
            MyTruckPart[PlayerPrefs.GetInt("PART") - 1].SetActive(true);
            PartGo = null;
        }
    }
}
