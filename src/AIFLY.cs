/*
 * Drives a scripted car that moves forward along its own facing at 15 units per second and plays
 * its "Take 001" animation from Start. Hitting a trigger tagged END sends it back to where it
 * started, so the car loops the same path. When a PlayerCar collides with it, the car spawns a
 * blast prefab chosen by its own object name.
 */
using UnityEngine;

public class AIFLY : MonoBehaviour
{
    public float currentsteer;

    public float speed;

    public Vector3 Center;
    public Vector3 startPosition;


    public float topSpeed = 50f;
    public float brakeTorque = 1500f;
    public float maxTroque = 500f;
    public float decellarationSpeed = 200f;


    // Use this for initialization
    void Start()
    {

        startPosition = this.transform.position;
        this.gameObject.GetComponent<Animation>()["Take 001"].speed = 1;
        this.gameObject.GetComponent<Animation>().Play("Take 001");
    }

    // Update is called once per frame
    void Update()
    {
        // Scaling by deltaTime keeps the speed independent of frame rate: at 60 fps a frame lasts
        // about 0.0167 s, so the car moves about 0.25 units.
        transform.Translate(Vector3.forward * Time.deltaTime * 15f);

    }

    void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.tag == "END")
        {
            // startPosition is captured once in Start, so each END hit returns the car to its
            // spawn point rather than to the previous reset.
            transform.position = startPosition;

        }

    }

    void OnCollisionEnter(Collision collision)
    {
        Debug.Log(collision.gameObject.name);
        if (collision.gameObject.tag == "PlayerCar")
        {

            // The blast prefab name is the object's name plus "Blast", so a renamed car object
            // matches none of these branches and spawns nothing.
            if (gameObject.name == "AICarGreen")
            {
                Instantiate(Resources.Load("AICarGreenBlast"), transform.position, transform.rotation);
                gameObject.SetActive(false);
            }
            else if (gameObject.name == "AICarBlue")
            {
                Instantiate(Resources.Load("AICarBlueBlast"), transform.position, transform.rotation);
                gameObject.SetActive(false);
            }
            else if (gameObject.name == "AICarAmerican")
            {
                Instantiate(Resources.Load("AICarAmericanBlast"), transform.position, transform.rotation);
                gameObject.SetActive(false);
            }
            else if (gameObject.name == "AICarRed")
            {
                Instantiate(Resources.Load("AICarRedBlast"), transform.position, transform.rotation);

            }
        }
    }
}
