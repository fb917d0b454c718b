/*
 * Makes a slider show the selected node's message progress. It re-reads the camera's selection
 * every frame, follows the clip while Fire1 is held on an inactive node, and pins at full once the
 * node is activated.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeTracker : MonoBehaviour {
    Slider mainSlider;
    public GameObject mainCamera;
    AudioSource sampleSource;
    public GameObject currentstar;


    // Use this for initialization
    void Start () {
        mainSlider = gameObject.GetComponent<Slider>();
        mainCamera = GameObject.FindWithTag("MainCamera");
        sampleSource = mainCamera.GetComponent<CameraMain>().currentlySelected.GetComponent<AudioSource>();
        mainSlider.value = 0;


    }
	
	// Update is called once per frame
	void Update () {
        sampleSource = mainCamera.GetComponent<CameraMain>().currentlySelected.GetComponent<AudioSource>();
        currentstar = mainCamera.GetComponent<CameraMain>().currentlySelected;


        if (currentstar.GetComponent<EntryScript>().activated == false && Input.GetButton("Fire1"))
        {
            mainSlider.value = sampleSource.time / sampleSource.clip.length;
        }
        if (mainSlider.value > 0 && !Input.GetButton("Fire1"))
        {
            // After release the bar eases to zero; at 60 fps each frame removes a fifth of what is
            // left. The activated check comes last, so it overrides both updates.
            mainSlider.value = Mathf.Lerp(mainSlider.value, 0, Time.deltaTime * 12);
        }

        if (currentstar.GetComponent<EntryScript>().activated == true)
        {
            mainSlider.value = 1;
        }
    }
}
