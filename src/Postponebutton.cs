using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Makes the button interactable after waittime reaches 10.
/// </summary>
public class Postponebutton : MonoBehaviour {

    
    public float waittime;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Rising at 3 per second, this takes about 3.3 seconds.
        waittime += 3 * Time.deltaTime;
        if (waittime >= 10)
        {
            GetComponent<Button>().interactable = true;
        }
	}
}
