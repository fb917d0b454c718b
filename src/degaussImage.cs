using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Shows the degauss text and icon only while a pulse is available.
/// </summary>
public class degaussImage : MonoBehaviour
{

    public GameObject icon;

    GameObject mainCam;
    // Use this for initialization
    void Start()
    {
        mainCam = GameObject.FindWithTag("MainCamera");
    }

    // Update is called once per frame
    void Update()
    {
        gameObject.GetComponent<Text>().enabled = mainCam.GetComponent<CameraMain>().candegauss;
        icon.GetComponent<Image>().enabled = mainCam.GetComponent<CameraMain>().candegauss;

    }
}
