using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Maps the cooldown of 100 to 0 onto the slider range of 1 to 0.
/// </summary>
public class degaussSliderScript : MonoBehaviour
{
    GameObject mainCam;
    // Use this for initialization
    void Start()
    {
        mainCam = GameObject.FindWithTag("MainCamera");
    }

    // Update is called once per frame
    void Update()
    {
        gameObject.GetComponent<Slider>().value = mainCam.GetComponent<CameraMain>().degaussnumber / 100f;
    }
}
