/*
 * Swaps this object for a MyPrefab instance at the same pose and adds a TirePop effect removed
 * after 10 seconds.
 */
using UnityEngine;

public class ChildDestroy : MonoBehaviour {
    
	public GameObject MyPrefab;
	public void ItsMe () 
    {
            Instantiate(MyPrefab, transform.position, transform.rotation);
            GameObject tmp_Burst__FX = (GameObject)Instantiate(Resources.Load("TirePop"), transform.position, Quaternion.identity);
            Destroy(tmp_Burst__FX, 10);
            Destroy(this.gameObject);
	}
}
