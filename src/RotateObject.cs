using UnityEngine;

/// <summary>
/// Spins at a random rate chosen once.
/// </summary>
public class RotateObject : MonoBehaviour {

    Vector3 rotation;

    // Use this for initialization
    void Start () {
        // Integer Range gives whole degrees per second from -60 to 59 on each axis.
        rotation = new Vector3(Random.Range(-60, 60), Random.Range(-60, 60), Random.Range(-60, 60));
    }
	
	// Update is called once per frame
	void Update () {
        transform.Rotate(rotation * Time.deltaTime);
	}
}
