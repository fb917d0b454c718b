/*
 * Slides a UI Image up into its resting local position while fading it in, each time its object is
 * enabled. Awake records that position once. OnEnable and OnDisable both put the object back below
 * it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class inbetweenText : MonoBehaviour {

    private Vector3 initialPosition;
    private Color alphaColor;
    public float offset = 40;
    public float timeoffset = 1;
    public float tweentime = 2;
    public bool lasttween = false;
    public GameObject tweenobj;

    void Awake () {

        // Captured once in Awake, so every later enable returns the object to the same spot.
        initialPosition = transform.localPosition;
       
        alphaColor = GetComponent<Image>().color;
        alphaColor.a = 0;
            
        GetComponent<CanvasRenderer>().SetAlpha(0.0f);
    }


    void Update()
    {
    }

    void OnEnable()
    {
      
        // Starts `offset` units below the resting point; with offset 40 and a resting y of 100 it
        // starts at y 60.
        transform.localPosition = new Vector3(initialPosition.x, initialPosition.y - offset, initialPosition.z);
        // Cancels any iTween tween still running on this object, so an old move doesn't compete
        // with the new one.
        iTween.Stop(gameObject);
        GetComponent<CanvasRenderer>().SetAlpha(0.0f);
        StartCoroutine(tweenText());
        
    }

    void OnDisable()
    {
        iTween.Stop(gameObject);
        transform.localPosition = new Vector3(initialPosition.x, initialPosition.y - offset, initialPosition.z);


    }

    IEnumerator tweenText()
    {

        // The move and the fade both run for `tweentime` seconds, so the Image reaches full alpha
        // as it arrives.
        iTween.MoveTo(gameObject, iTween.Hash("position",initialPosition,"islocal", true, "time", tweentime));
        GetComponent<Image>().CrossFadeAlpha(1f, tweentime, true);

        
        yield return new WaitForSeconds(timeoffset);
    }


 
}
