/*
 * Eases this camera's VignetteAndChromaticAberration back to its Start values, so spikes such as
 * CameraMain's degauss settle on their own.
 */
using UnityEngine;

using UnityStandardAssets.ImageEffects;

public class correctVigVhrom : MonoBehaviour
{
    float initVig;
    float initChrom;

    // Use this for initialization
    void Start()
    {
        initVig = gameObject.GetComponent<VignetteAndChromaticAberration>().intensity;
        initChrom = gameObject.GetComponent<VignetteAndChromaticAberration>().chromaticAberration;
    }

    // Update is called once per frame
    void Update()
    {
        gameObject.GetComponent<VignetteAndChromaticAberration>().intensity = Mathf.Lerp(gameObject.GetComponent<VignetteAndChromaticAberration>().intensity, initVig, 4 * Time.deltaTime);

        // Once intensity rises above -0.01 it snaps to zero, so a spike of -10 settles exactly
        // there. Chromatic aberration returns twice as fast, at factor 8 against 4.
        if (gameObject.GetComponent<VignetteAndChromaticAberration>().intensity > -0.01)
        {
            gameObject.GetComponent<VignetteAndChromaticAberration>().intensity = 0;

        }

        gameObject.GetComponent<VignetteAndChromaticAberration>().chromaticAberration = Mathf.Lerp(gameObject.GetComponent<VignetteAndChromaticAberration>().chromaticAberration, initChrom, 8 * Time.deltaTime);
    }
}
