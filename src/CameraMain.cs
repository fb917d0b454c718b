/*
 * Drives the player camera, which hangs under the selected node's cameraTracker. Each frame it
 * loads the "End" scene once no nodes remain and eases the camera into place. Holding Cancel fades
 * in a quit overlay and quits, while a Cancel press toggles the menu. Fire3 fires a degauss with a
 * cooldown, and the mixer snapshot follows the node's corruption mode. A ray from the selected
 * node along the camera's forward picks a neighbouring node, which Fire2 travels to.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public class CameraMain : MonoBehaviour {
    public Ray ray;
    public RaycastHit hit;
    public LayerMask myLayerMask;

    public GameObject currentlySelected;
    public Transform newSelection;

    public GameObject uiCamera;

    public GameObject MenuObj;
    public GameObject QuitObj;
    public AudioSource menuSound;
    public AudioSource menuSound2;
    public AudioSource DegaussSound;
    public AudioSource ListeningSound;
    public AudioSource TravelSound;
    public float quittingFloat;
    public GameObject idName;
    /// <summary>
    /// Degauss cooldown: a degauss sets it to 100 and Update drains it at 50 per second, so the
    /// next degauss unlocks after about two seconds.
    /// </summary>
    public float degaussnumber;

    public float offset = -2.0f;
    public bool candegauss = true;

    public UnityEngine.Audio.AudioMixerSnapshot NormalSound;
    public UnityEngine.Audio.AudioMixerSnapshot CorruptedSound;

    public GameObject nodeCounter;
    // Use this for initialization
    void Start () {
        GoToSelected(currentlySelected);
        Cursor.visible = false;


    }
	
	// Update is called once per frame
	void Update () {
        if (nodeCounter.GetComponent<nodesCollected>().nodecount == 0)
        {
            Application.LoadLevel("End");
        }
        Vector3 forward = transform.TransformDirection(Vector3.forward);
        Vector3 targetposition = new Vector3(0.0f, 0.0f, offset);

        // Eases toward (0, 0, offset) under the current parent. At 60 fps each frame covers about
        // 7/60, roughly 12%, of the remaining distance.
        transform.localPosition = Vector3.Lerp(transform.localPosition, targetposition, 7 * Time.deltaTime);

        // A new random width between 0.02 and 0.04 every frame makes the link line flicker.
        gameObject.GetComponent<LineRenderer>().SetWidth(Random.Range(0.02f, 0.04f), Random.Range(0.02f, 0.04f));


        if (Input.GetButton("Cancel"))
        {
            // quittingFloat counts held seconds, capped near 1.5. The overlay alpha is
            // quittingFloat - 0.5, so nothing shows for the first half second, and one second of
            // holding gives alpha 0.5.
            if(quittingFloat < 1.5)
            {
                quittingFloat += Time.deltaTime;

            }
            QuitObj.SetActive(true);

            if (quittingFloat > 0.5f)
            {
                Color newcolor = new Color(QuitObj.GetComponent<Image>().color.r, QuitObj.GetComponent<Image>().color.g, QuitObj.GetComponent<Image>().color.b, quittingFloat - 0.5f);
                QuitObj.GetComponent<Image>().color = newcolor;


            }
        }
        else
        {
            // After release the count drains at the same rate and the overlay fades back out with
            // it.
            if (quittingFloat > 0.0f)
            {
                quittingFloat -= Time.deltaTime;

                Color newcolor = new Color(QuitObj.GetComponent<Image>().color.r, QuitObj.GetComponent<Image>().color.g, QuitObj.GetComponent<Image>().color.b, quittingFloat - 0.5f);
                QuitObj.GetComponent<Image>().color = newcolor;

            }
        }
        // The threshold of 1.45 sits just below the 1.5 cap, so about 1.45 seconds of continuous
        // holding quits.
        if(quittingFloat > 1.45f)
        {
            Application.Quit();
        }


        // Spikes the UI camera's vignette and chromatic aberration, which correctVigVhrom then
        // eases back. Corruption is cleared only if the selected node is corrupted and already in
        // corruption mode.
        if (Input.GetButtonDown("Fire3") && candegauss)
        {
            uiCamera.GetComponent<VignetteAndChromaticAberration>().intensity = -10;
            uiCamera.GetComponent<VignetteAndChromaticAberration>().chromaticAberration = 200;
            DegaussSound.Play();
            
            

            if (currentlySelected.GetComponent<EntryScript>().corrupted && currentlySelected.GetComponent<EntryScript>().incorruptionmode)
            {
                currentlySelected.GetComponent<EntryScript>().corrupted = false;

            }


            candegauss = false;
            degaussnumber = 100;
        }


        // The same Cancel press that toggles the menu also starts the hold count above.
        if (Input.GetButtonDown("Cancel"))
        {
            MenuObj.SetActive(!MenuObj.activeInHierarchy);

            if (MenuObj.activeInHierarchy) {
                menuSound.Play();
            }
            if (!MenuObj.activeInHierarchy)
            {
                menuSound2.Play();
            }

        }
        if(degaussnumber > 0)
        {
            degaussnumber -= 50* Time.deltaTime;


        }
        else
        {
            degaussnumber = 0;
        }

        // Hitting the zero clamp is what re-enables degauss, e.g. 100 drains to 0 after two
        // seconds.
        if(degaussnumber == 0)
        {
            candegauss = true;
        }

        // Corruption mode overwrites the lerped x and y with a jitter of up to 0.02 every frame,
        // keeping z.
        if (currentlySelected.GetComponent<EntryScript>().incorruptionmode)
        {
            transform.localPosition = new Vector3(Random.Range(-0.02f, 0.02f), Random.Range(-0.02f, 0.02f), transform.localPosition.z);
            CorruptedSound.TransitionTo(0.01f);


        }

        if (!currentlySelected.GetComponent<EntryScript>().incorruptionmode)
        {
            NormalSound.TransitionTo(0.01f);

        }
        // The ray starts at the selected node rather than the camera and reaches 5.6 units through
        // myLayerMask; the drawn debug ray length has no effect.
        if (Physics.Raycast(currentlySelected.transform.position, forward, out hit, 5.6f, myLayerMask))
        {

            Debug.DrawRay(currentlySelected.transform.position, transform.forward * 3.6f, Color.red);


            if (hit.collider != null)
            {

                // The collider hit is a child of a node, so its parent is taken as the candidate
                // node and must carry EntryScript.
                newSelection = hit.collider.gameObject.transform.parent;

                if (Input.GetButtonDown("Fire2"))
                {

                    // Travel needs a link recorded on either side and is refused while the current
                    // node plays its message. Clearing the old selectedNode before setting the new
                    // one keeps only one node selected.
                    if (newSelection.gameObject.GetComponent<EntryScript>().nearbyNodes.Contains(currentlySelected) || currentlySelected.gameObject.GetComponent<EntryScript>().nearbyNodes.Contains(newSelection.gameObject))
                    {
                        if (!currentlySelected.GetComponent<EntryScript>().isPlayingMessage)
                        {
                            currentlySelected.GetComponent<EntryScript>().selectedNode = false;
                            GoToSelected(newSelection.gameObject);
                            currentlySelected = newSelection.gameObject;
                            currentlySelected.GetComponent<EntryScript>().selectedNode = true;

                            TravelSound.Play();
                        }
                    }

                }

                // Shows the line from the current node to the hit collider only for a linked
                // candidate; otherwise it is hidden.
                if ((newSelection != null && currentlySelected.GetComponent<EntryScript>().nearbyNodes.Contains(newSelection.gameObject)) || (newSelection != null && newSelection.gameObject.GetComponent<EntryScript>().nearbyNodes.Contains(currentlySelected)))
                {
                    gameObject.GetComponent<LineRenderer>().enabled = true;
                    gameObject.GetComponent<LineRenderer>().SetPosition(1, currentlySelected.transform.position);
                    gameObject.GetComponent<LineRenderer>().SetPosition(0, hit.collider.gameObject.transform.position);

                }
                else
                {
                    gameObject.GetComponent<LineRenderer>().enabled = false;
                }
            }


        }
        else
        {

            Debug.DrawRay(currentlySelected.transform.position, transform.forward * 3.6f, Color.green);
            gameObject.GetComponent<LineRenderer>().enabled = false;

        }
        

       

       

    }

    /// <summary>
    /// Setting the parent keeps the world position, so Update's lerp then glides the camera from
    /// where it was to the new tracker.
    /// </summary>
    public void GoToSelected(GameObject target)
    {
        transform.parent = target.GetComponent<EntryScript>().cameraTracker.transform;
    }
}
