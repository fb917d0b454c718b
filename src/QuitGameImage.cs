using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Empty behaviour; the quit overlay is faded by CameraMain.
/// </summary>
public class QuitGameImage : MonoBehaviour {
    

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
                
    }
}
