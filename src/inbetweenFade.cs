/*
 * Fades a UI Image in from fully transparent each time its object is enabled, and every frame
 * copies the CanvasRenderer's current alpha into the alpha of the Image material's color, keeping
 * that color's red, green and blue.
 */
using UnityEngine;
using UnityEngine.UI;

public class inbetweenFade : MonoBehaviour
{

    public float tweentime;
    // Use this for initialization
    void Start()
    {

        GetComponent<CanvasRenderer>().SetAlpha(0.0f);
    }

    // Update is called once per frame
    void Update()
    {
        Color alphaColor = new Color(GetComponent<Image>().material.color.r, GetComponent<Image>().material.color.g, GetComponent<Image>().material.color.b, GetComponent<CanvasRenderer>().GetAlpha());
        GetComponent<Image>().material.color = alphaColor;


    }


    public void OnEnable()
    {
        GetComponent<CanvasRenderer>().SetAlpha(0.0f);
        // The alpha starts at 0 from the line above and rises to 1 over 0.2 seconds, ignoring the
        // time scale.
        GetComponent<Image>().CrossFadeAlpha(1, 0.2f, true);

    }

    public void OnDisable()
    {
        GetComponent<CanvasRenderer>().SetAlpha(0.0f);

    }


}
