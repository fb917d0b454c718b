/*
 * Shows a UI overlay only while the camera's selected node is in corruption mode, switching its
 * Image and Animator together each frame; Start finds the camera once by the MainCamera tag.
 */
using UnityEngine;
using UnityEngine.UI;

public class CorruptionDetection : MonoBehaviour {
    GameObject MainCamera;
    // Use this for initialization
    void Start () {
        MainCamera = GameObject.FindWithTag("MainCamera");
    }
	
	// Update is called once per frame
	void Update () {
	    if (MainCamera.GetComponent<CameraMain>().currentlySelected.GetComponent<EntryScript>().incorruptionmode)
        {
            gameObject.GetComponent<Image>().enabled = true;
            gameObject.GetComponent<Animator>().enabled = true;
        }
        else
        {
            gameObject.GetComponent<Image>().enabled = false;
            gameObject.GetComponent<Animator>().enabled = false;


        }
    }
}
