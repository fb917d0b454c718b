/*
 * Orbits a camera around playerObj: each frame it slerps toward facing the player at lerpspeed,
 * then turns around the player on the world right and up axes at 60 degrees per second of full
 * input.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour {

    public GameObject playerObj;
    public float lerpspeed;
    public Vector3 offSet;
    
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        Vector3 worldPos = playerObj.transform.position;
        Vector3 rotation = (worldPos - transform.position).normalized;
        Quaternion lookRot = Quaternion.LookRotation(rotation);
        transform.rotation = Quaternion.Slerp(transform.rotation, lookRot, lerpspeed * Time.deltaTime);

        transform.RotateAround(playerObj.transform.position, Vector3.right, -Input.GetAxis("Vertical") * 60 * Time.deltaTime);
        transform.RotateAround(playerObj.transform.position, Vector3.up, -Input.GetAxis("Horizontal") * 60 * Time.deltaTime);
    }
}
