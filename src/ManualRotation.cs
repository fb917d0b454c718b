using UnityEngine;

/// <summary>
/// Rotates this object with the movement axes at 80 degrees per second.
/// </summary>
public class ManualRotation : MonoBehaviour {
    
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        transform.Rotate(Vector3.right, Input.GetAxis("Vertical") * 80 * Time.deltaTime);
        transform.Rotate(Vector3.up, -Input.GetAxis("Horizontal") * 80 * Time.deltaTime);
    }
}
