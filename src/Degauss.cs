using UnityEngine;

/// <summary>
/// Empty behaviour; the degauss pulse itself is handled by CameraMain.
/// </summary>
public class Degauss : MonoBehaviour {
    
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
