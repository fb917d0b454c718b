// The host's part: builds the game's two scenes in code, each reference set as the scene files would
// set it (placeholder text, blank art), and runs frames of 1/60 s with the buttons and axes held.
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public static class Scenes
{
    /// <summary>
    /// Each node's pointCollider is put on this layer, and CameraMain's mask is 1 &lt;&lt; 8 = 256,
    /// which selects that layer alone.
    /// </summary>
    public const int PointerLayer = 8;

    public static string Current;
    /// <summary>
    /// Read by Program.Status; a Load replaces the ones its build sets, and the rest keep the
    /// objects of the last build that set them.
    /// </summary>
    public static GameObject Camera, NodeName, Remaining, Progress, DegaussText, DegaussIcon, DegaussSlider, Overlay, Panel, Title;
    public static GameObject Message, Continue;
    public static GameObject[] Nodes;

    // Clears the scene and builds the named one; false for an unknown name.
    public static bool Load(string name)
    {
        // The name is checked before Clear, so an unknown level leaves the current scene running.
        if (name != "Main" && name != "End")
        {
            return false;
        }
        // Clear also resets LevelRequested and QuitRequested, so a request made in the old scene
        // does not carry into the new one.
        EngineHost.Clear();
        Current = name;
        if (name == "Main")
        {
            BuildMain();
        }
        else
        {
            BuildEnd();
        }
        return true;
    }

    // Holds the buttons ("Fire1") and axes ("Horizontal=-1") for that long; stops when quitting is asked.
    public static void Run(float seconds, params string[] held)
    {
        // Each run command replaces what is held rather than adding to it: "1 Fire1" then "1"
        // releases Fire1 for the second second.
        EngineHost.Buttons.Clear();
        EngineHost.Axes.Clear();
        foreach (string hold in held)
        {
            string[] axis = hold.Split('=');
            if (axis.Length == 2)
            {
                EngineHost.Axes[axis[0]] = float.Parse(axis[1], System.Globalization.CultureInfo.InvariantCulture);
            }
            else
            {
                EngineHost.Buttons.Add(hold);
            }
        }
        // Runs Round(seconds times 60) frames: 0.5 gives 30, 0.01 gives 1 (0.6 rounds up) and
        // 0.005 gives none; the loop also stops after the frame in which quitting is asked.
        for (int i = 0; i < System.Math.Round(seconds * 60) && !EngineHost.QuitRequested; i++)
        {
            EngineHost.Frame(1 / 60f);
            // A level asked for during a frame is loaded before the next frame, so the rest of the
            // command's frames run in the new scene with the same held input.
            LoadRequested();
        }
    }

    // Clicks the UI button of that name, as the event system does: only while active and interactable.
    public static void Click(string name)
    {
        // Find sees only objects active in the hierarchy, so Main's Exit, under the inactive Menu,
        // cannot be clicked until the menu is shown; a name that matches nothing does nothing.
        GameObject target = GameObject.Find(name);
        Button button = target ? target.GetComponent<Button>() : null;
        if (button && button.interactable)
        {
            button.onClick.Invoke();
            LoadRequested();
        }
    }

    static void LoadRequested()
    {
        // After a successful Load, Clear has already reset the request; only a failed one needs
        // clearing here, so its error prints once.
        string level = EngineHost.LevelRequested;
        if (level != null && !Load(level))
        {
            System.Console.WriteLine("unknown level: " + level);
            EngineHost.LevelRequested = null;
        }
    }

    static void BuildMain()
    {
        // Each UI object gets its Text, Slider or Image before its script: on an active object
        // AddComponent runs Awake and OnEnable at once, so the sibling is already there when they
        // run.
        NodeName = Make("NodeName", null);
        NodeName.AddComponent<Text>();
        NodeName.AddComponent<nodeName>();
        Remaining = Make("NodesRemaining", null);
        Remaining.AddComponent<Text>();
        Remaining.AddComponent<nodesCollected>();
        Progress = Make("Progress", null);
        Progress.AddComponent<Slider>();
        Progress.AddComponent<TimeTracker>();
        DegaussIcon = Make("DegaussIcon", null);
        DegaussIcon.AddComponent<Image>();
        DegaussText = Make("DegaussText", null);
        DegaussText.AddComponent<Text>().text = "DEGAUSS READY";
        DegaussText.AddComponent<degaussImage>().icon = DegaussIcon;
        DegaussSlider = Make("DegaussSlider", null);
        DegaussSlider.AddComponent<Slider>();
        DegaussSlider.AddComponent<degaussSliderScript>();
        Overlay = Make("Corruption", null);
        Overlay.AddComponent<Image>().enabled = false;
        Overlay.AddComponent<Animator>();
        Overlay.AddComponent<CorruptionDetection>();
        GameObject quit = Make("QuitOverlay", null);
        quit.AddComponent<Image>().color = new Color(0, 0, 0, 0);
        quit.AddComponent<QuitGameImage>();
        quit.SetActive(false);

        GameObject menu = Make("Menu", null);
        // The menu is deactivated before anything is added under it, so none of its scripts wake
        // until it is first activated, which sends each Awake and, if enabled, OnEnable.
        menu.SetActive(false);
        menu.AddComponent<menuScript>();
        Panel = Make("Panel", menu);
        Panel.AddComponent<Image>();
        Panel.AddComponent<CanvasRenderer>();
        Panel.AddComponent<inbetweenFade>().tweentime = 0.2f;
        Title = Make("Title", menu);
        Title.transform.localPosition = new Vector3(0, 100, 0);
        Title.AddComponent<Image>();
        Title.AddComponent<CanvasRenderer>();
        Title.AddComponent<inbetweenText>();
        Wire(Make("Exit", menu), "", true);

        GameObject line = Make("Line", null);
        line.AddComponent<LineRenderer>();
        line.AddComponent<LineScript>();
        line.SetActive(false);
        // The nodes form a chain: 0 to 1, 1 to 2 and 2 to 3 are 4 apart, while 1 to 3 is about
        // 5.66 and 0 to 2 is 8; two spheres of radius 2.5 overlap only when their centres are
        // under 5 apart.
        Nodes = new GameObject[]
        {
            Node("Node0", new Vector3(0, 0, 0), line),
            Node("Node1", new Vector3(0, 0, 4), line),
            Node("Node2", new Vector3(0, 0, 8), line),
            Node("Node3", new Vector3(4, 0, 8), line),
        };
        EntryScript start = Nodes[0].GetComponent<EntryScript>();
        // Node0 starts revived and selected, is left out of the total, and loses the Node tag that
        // Node() gave it, so a search by that tag finds only Node1 to Node3.
        start.activated = start.selectedNode = true;
        start.countstowardtotal = false;
        Nodes[0].tag = "Untagged";
        Nodes[2].GetComponent<EntryScript>().corrupted = true;

        GameObject ui = Make("UICamera", null);
        ui.AddComponent<VignetteAndChromaticAberration>();
        ui.AddComponent<correctVigVhrom>();
        Camera = Make("Main Camera", null);
        Camera.tag = "MainCamera";
        Camera.transform.position = new Vector3(0, 0, -2);
        Camera.AddComponent<LineRenderer>().enabled = false;
        // The fields below are set after AddComponent has already run Awake and OnEnable; they are
        // in place for Start, which comes with the first frame.
        CameraMain main = Camera.AddComponent<CameraMain>();
        main.currentlySelected = Nodes[0];
        main.myLayerMask = 1 << PointerLayer;
        main.uiCamera = ui;
        main.MenuObj = menu;
        main.QuitObj = quit;
        main.menuSound = Sound(Camera, 1);
        main.menuSound2 = Sound(Camera, 1);
        main.DegaussSound = Sound(Camera, 1);
        main.ListeningSound = Sound(Camera, 1);
        main.TravelSound = Sound(Camera, 1);
        main.NormalSound = new AudioMixerSnapshot { name = "Normal" };
        main.CorruptedSound = new AudioMixerSnapshot { name = "Corrupted" };
        main.nodeCounter = Remaining;
    }

    static GameObject Node(string name, Vector3 position, GameObject line)
    {
        GameObject node = Make(name, null);
        node.tag = "Node";
        node.transform.position = position;
        Sound(node, 3);
        // A radius 2.5 sphere sits on the node itself and a 0.6 one on pointCollider, the only
        // collider placed on the layer that CameraMain's mask selects.
        node.AddComponent<SphereCollider>().radius = 2.5f;
        EntryScript entry = node.AddComponent<EntryScript>();
        entry.core = Make("core", node);
        entry.core.AddComponent<Animator>();
        entry.core.AddComponent<Renderer>();
        entry.core.AddComponent<RotateObject>();
        entry.emitterSlow = Particles("emitterSlow", node);
        entry.emitterFast = Particles("emitterFast", node);
        entry.emitterReviving = Particles("emitterReviving", node);
        entry.corruptionParticle = Particles("corruptionParticle", node);
        entry.pointCollider = Make("pointCollider", node);
        entry.pointCollider.layer = PointerLayer;
        entry.pointCollider.AddComponent<SphereCollider>().radius = 0.6f;
        entry.pointCollider.AddComponent<PonterCollider>();
        entry.cameraTracker = Make("cameraTracker", node);
        entry.cameraTracker.AddComponent<ManualRotation>();
        entry.lineRendererObj = line;
        entry.completeSound = Sound(Make("completeSound", node), 1);
        entry.disabledCol = new Color(0.3f, 0.3f, 0.3f, 1);
        entry.enabledCol = Color.green;
        entry.newcorruptionPartColor = Color.red;
        return node;
    }

    static void BuildEnd()
    {
        // Inactive while its fields are set, so that AutoTyperAlt's Awake sees them, as with a scene file.
        Message = Make("Message", null);
        Message.SetActive(false);
        Message.AddComponent<Text>().text = "ALL NODES REVIVED.";
        Sound(Message, 0.1f);
        // Both the Message sound and the key clip come to 0.1 s: 0.1 times 44100 gives 4410
        // samples.
        Message.AddComponent<AutoTyperAlt>().sound = AudioClip.Create("key", 4410, 1, 44100, false);
        Message.SetActive(true);
        Continue = Make("Continue", null);
        // Continue loads Main but starts non-interactable, so "click Continue" does nothing until
        // something sets interactable to true.
        Wire(Continue, "Main", false).interactable = false;
        Continue.AddComponent<Postponebutton>();
        // This Exit has no parent, so it can be clicked as soon as End is built.
        Wire(Make("Exit", null), "", true);

        GameObject core = Make("Core", null);
        core.AddComponent<RotateObject>();
        Camera = Make("Camera", null);
        Camera.transform.position = new Vector3(0, 1, -5);
        CameraScript orbit = Camera.AddComponent<CameraScript>();
        orbit.playerObj = core;
        orbit.lerpspeed = 2;
    }

    static GameObject Make(string name, GameObject parent)
    {
        GameObject made = new GameObject(name);
        if (parent)
        {
            made.transform.parent = parent.transform;
            // The parent setter keeps the new object's world position at the origin; zeroing
            // localPosition afterwards moves it onto its parent, so Node1's children land at (0,
            // 0, 4).
            made.transform.localPosition = Vector3.zero;
        }
        return made;
    }

    // A button with GoToScene, wired to load its level or to quit.
    static Button Wire(GameObject owner, string level, bool exit)
    {
        Button button = owner.AddComponent<Button>();
        GoToScene scene = owner.AddComponent<GoToScene>();
        scene.levelname = level;
        // The listener is chosen once here: exit buttons get exitGame, the others gotoFunction
        // with the levelname set just above.
        button.onClick.AddListener(exit ? scene.exitGame : scene.gotoFunction);
        return button;
    }

    static AudioSource Sound(GameObject owner, float seconds)
    {
        AudioSource source = owner.AddComponent<AudioSource>();
        // The sample count is seconds times 44100, truncated, in one channel at 44100 Hz, not
        // streamed; a 1 s clip has 44100 samples and takes the owner's name.
        source.clip = AudioClip.Create(owner.name, (int)(seconds * 44100), 1, 44100, false);
        return source;
    }

    static GameObject Particles(string name, GameObject parent)
    {
        GameObject made = Make(name, parent);
        made.AddComponent<ParticleSystem>();
        return made;
    }
}
