/*
 * Breaks a fan once. The first ItsMe marks Check, sets DM.IsMainFan when Imain is 1, spawns Wings
 * for 5 s and hides this object.
 */
using UnityEngine;

public class Fan : MonoBehaviour {
    public CarPlane DM;
    public int Imain;
    public int Check;
    public GameObject Wings;
    public void ItsMe()
    {
        if (Check==0) {
            Check = 1;
            if (Imain == 1)
            {
                DM.IsMainFan = true;
            }
            GameObject go = Instantiate(Wings, transform.position, transform.rotation)as GameObject;
            Destroy(go, 5f);
            gameObject.SetActive(false);
        }
    }
}
