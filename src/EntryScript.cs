/*
 * A collectable node. Holding Fire1 while it is selected plays its stored message, and reaching
 * 98% of the clip activates it unless it is corrupted. A corrupted node enters corruption mode at
 * a random tenth of progress, and only CameraMain's degauss can clear corrupted. Activation
 * recolours the core and re-arms its trigger, so OnTriggerEnter links it to overlapping nodes
 * through line objects and nearbyNodes, which CameraMain uses for travel.
 */
using UnityEngine;
using UnityEngine.UI;


public class EntryScript : MonoBehaviour
{
    public GameObject lineRendererObj;
    public int idnum;
    public bool activated;
    public bool selectedNode;
    public bool createdlines;
    public GameObject senseCollider;
    public GameObject pointCollider;
    public GameObject core;
    public GameObject emitterSlow;
    public GameObject emitterFast;
    public GameObject emitterReviving;
    public GameObject corruptionParticle;
    public string nodeID;
    public bool countstowardtotal = true;



    Color colorlerp;
    public Color disabledCol;
    public Color enabledCol;

    Color originalcorruptionPartColor;
    public Color newcorruptionPartColor;


    
    Animator coreAnimator;
    public GameObject cameraTracker;
    AudioSource storedMessage;
    public bool isPlayingMessage;




    public bool corrupted;
    public float corrupttime;
    public bool incorruptionmode;

    public AudioSource completeSound;

    public System.Collections.Generic.List<GameObject> nearbyNodes = new System.Collections.Generic.List<GameObject>();

	
    bool collectedit = false;

    /// <summary>
    /// Shared by all nodes. Each counting node adds one, once, on activation, guarded by
    /// collectedit.
    /// </summary>
    public static int Collected;
    // Use this for initialization
    void Start ()
    {
        // Other nodes name the line objects they create toward this node after this number.
        idnum = Random.Range(100000000, 999999999);
       
        coreAnimator = core.GetComponent<Animator>();

        storedMessage = GetComponent<AudioSource>();



        string[] prefixarray = new string[] {"Patient", "Subject", "Member", "Specimen", };
        string[] suffixarray = new string[5] {"A", "B", "C", "Z", "E"};
        int randomNumber = Random.Range(100, 999);
        // Builds an upper-case label, e.g. prefix index 1, number 472 and suffix index 2 give
        // "SUBJECT 472C".
        nodeID = prefixarray[Random.Range(0, prefixarray.Length)].ToUpper() + " " + randomNumber.ToString().ToUpper() + suffixarray[Random.Range(0, suffixarray.Length)].ToUpper();








        if (corrupted)
        {
            // Picks a tenth between 0.3 and 0.7, e.g. 0.46 becomes 4.6, rounds to 5 and gives 0.5.
            // It is compared with progress rounded the same way.
            corrupttime = Mathf.Round(Random.Range(0.3f, 0.7f) * 10f) / 10f;

        }
        // Kept so the reviving emitter's colour can be restored after the corruption tint.
        originalcorruptionPartColor = emitterReviving.GetComponent<ParticleSystem>().startColor;
    }

    // Update is called once per frame
    void Update()
    {

        emitterSlow.GetComponent<ParticleSystem>().enableEmission = activated;
        emitterFast.GetComponent<ParticleSystem>().enableEmission = activated;

        // Progress rounded to tenths, e.g. 3.3 s of a 10 s clip gives 0.33, then 3.3, then 3, so
        // 0.3. A clip must be assigned.
        float storedProgress = Mathf.Round((storedMessage.time / storedMessage.clip.length) * 10f) / 10f;



        if (!corrupted)
        {
             incorruptionmode = false;
        }

        // Corruption mode starts only in the frames where rounded progress equals corrupttime
        // during playback. After that it lasts until playback stops or corrupted is cleared.
        if (corrupted && storedProgress == corrupttime && isPlayingMessage)
        {
            incorruptionmode = true;
        }

        if (incorruptionmode && isPlayingMessage)
        {
            corruptionParticle.GetComponent<ParticleSystem>().enableEmission = true;
            emitterReviving.GetComponent<ParticleSystem>().startColor = newcorruptionPartColor;
        }
        else
        {
            emitterReviving.GetComponent<ParticleSystem>().startColor = originalcorruptionPartColor;
            corruptionParticle.GetComponent<ParticleSystem>().enableEmission = false;


        }

        if (!isPlayingMessage)
        {
            incorruptionmode = false;

        }



        if (activated == false)
        {
            core.GetComponent<Renderer>().material.SetColor("_Color", disabledCol );
            coreAnimator.speed = 0.3f;










        }

        if (activated == true)
        {

            core.GetComponent<Renderer>().material.SetColor("_Color", enabledCol );
            coreAnimator.speed = 1f;

            emitterReviving.GetComponent<ParticleSystem>().enableEmission = false;

        }

        if (activated == true && collectedit == false && countstowardtotal)
        {
            Collected++;
            collectedit = true;
        }


        // Playback starts only when the source is idle, so holding the button does not restart the
        // clip each frame.
        if (Input.GetButton("Fire1") && selectedNode == true)
        {

            if (activated == false)
            {
                if (!GetComponent<AudioSource>().isPlaying)
                {
                    {
                        storedMessage.Play();
                        isPlayingMessage = true;
                        emitterReviving.GetComponent<ParticleSystem>().enableEmission = true;

                    }

                }
            }




        }

        if (Input.GetButtonUp("Fire1") && isPlayingMessage && selectedNode == true)
        {
            if (activated == false)
            {
                {
                    storedMessage.Stop();
                    isPlayingMessage = false;
                    incorruptionmode = false;
                    emitterReviving.GetComponent<ParticleSystem>().enableEmission = false;
                }
            }
        }

        // At 98% a clean node activates. A corrupted one only leaves corruption mode, because
        // activation needs corrupted to be false.
        if (storedMessage.time / storedMessage.clip.length >= 0.98f)
        {
            if (activated == false)
            {
                if (corrupted == false)
                {

                    activated = true;
                    completeSound.Play();
                    // Turning the collider off and on lets overlapping triggers be entered again,
                    // now that the activated check in OnTriggerEnter passes.
                    gameObject.GetComponent<SphereCollider>().enabled = false;
                    gameObject.GetComponent<SphereCollider>().enabled = true;
                    isPlayingMessage = false;
                }

                incorruptionmode = false;
            }



        }
    }








    void OnTriggerEnter(Collider other)
    {
        // Links only from an activated node into a "Node"-tagged collider that has EntryScript.
        // The line is parented here, spans both nodes' local positions and is named after the
        // other node's idnum.
        if (other.gameObject.tag == "Node" && activated == true)
        {
            GameObject line = Instantiate(lineRendererObj, transform.localPosition, Quaternion.identity) as GameObject;
            line.name = other.GetComponent<EntryScript>().idnum.ToString();

            line.transform.parent = transform;


            line.GetComponent<LineRenderer>().SetPosition(0, transform.localPosition);

            line.GetComponent<LineRenderer>().SetPosition(1, other.transform.localPosition);
            nearbyNodes.Add(other.gameObject);
        }






    }
}
