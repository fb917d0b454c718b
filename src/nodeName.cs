using UnityEngine;
using UnityEngine.UI;
public class nodeName : MonoBehaviour {

    public GameObject mainCamera;
	// Use this for initialization
	void Start () {
        mainCamera = GameObject.FindWithTag("MainCamera");
	}
	
	// Update is called once per frame
	void Update () {

        // Reads the selection every frame, so it fails if currentlySelected has no EntryScript.
        GetComponent<Text>().text = mainCamera.GetComponent<CameraMain>().currentlySelected.GetComponent<EntryScript>().nodeID;


	
	}

    public void NodeIDUpdate()
    {
      
    }
}
