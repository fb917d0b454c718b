using UnityEngine;

/// <summary>
/// Empty behaviour attached to line objects; has no logic.
/// </summary>
public class LineScript : MonoBehaviour {

    
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	   
    }

    
}
