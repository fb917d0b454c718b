/*
 * Plays the game's scenes through the host's static Scenes and EngineHost and asserts on the state
 * the scripts leave in components: reviving nodes by holding Fire1, corruption and degauss with
 * Fire3, travel with Fire2, node names, the Cancel menu and quit hold, and the end screen. The
 * helpers build on each other: StartMain loads Main and idles, Travel taps Fire2, ReviveAhead adds
 * a full message, and ReachCorrupted travels once more. Scenes, Time and EngineHost are static, so
 * every test shares that state, which is why the assembly attribute turns off parallel runs.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds a scene with the host's Scenes and plays it with held buttons and axes, frame by frame.
public class GameTests
{
    const float Frame = 1 / 60f;

    static CameraMain Main
    {
        get { return Scenes.Camera.GetComponent<CameraMain>(); }
    }

    static EntryScript Entry(int index)
    {
        return Scenes.Nodes[index].GetComponent<EntryScript>();
    }

    static float Value(GameObject slider)
    {
        return slider.GetComponent<Slider>().value;
    }

    static string Remaining()
    {
        return Scenes.Remaining.GetComponent<Text>().text;
    }

    static void StartMain()
    {
        Scenes.Load("Main");
        Scenes.Run(0.5f);
    }

    /// <summary>
    /// Fire2 is held for a tenth of a second and then let go, and the half second after it is
    /// enough for the camera to settle: the travel test finds it within 0.1 units of its spot.
    /// </summary>
    static void Travel()
    {
        Scenes.Run(0.1f, "Fire2");
        Scenes.Run(0.5f);
    }

    // From the start node: travels to the node ahead and plays its message through.
    static void ReviveAhead()
    {
        StartMain();
        Travel();
        // 3.2 seconds of Fire1 plays the message to its end: the revive test then sees the
        // progress slider at exactly 1 and the count drop from 3 to 2.
        Scenes.Run(3.2f, "Fire1");
    }

    // Past the first node, at the corrupted one.
    static void ReachCorrupted()
    {
        ReviveAhead();
        Travel();
    }

    [Fact]
    public void TravellingAheadAndHoldingFire1RevivesTheNode()
    {
        ReviveAhead();

        Assert.Same(Scenes.Nodes[1], Main.currentlySelected);
        Assert.True(Entry(1).activated);
        Assert.Equal(1f, Value(Scenes.Progress));
        Assert.Equal("2 NODES REMAINING", Remaining());
    }

    [Fact]
    public void LettingGoEarlyStopsTheMessageAndTheNodeStaysUnrevived()
    {
        StartMain();
        Travel();
        AudioSource message = Scenes.Nodes[1].GetComponent<AudioSource>();
        Scenes.Run(1.5f, "Fire1");
        Assert.True(message.isPlaying);
        Assert.InRange(Value(Scenes.Progress), 0.45f, 0.55f);

        // One frame without Fire1 stops the message and rewinds it to 0, yet the slider only
        // falls: 0.3 to 0.45 after that frame and under 0.01 after half a second more.
        Scenes.Run(Frame);
        Assert.False(message.isPlaying);
        Assert.Equal(0, message.time);
        Assert.InRange(Value(Scenes.Progress), 0.3f, 0.45f);
        Scenes.Run(0.5f);
        Assert.InRange(Value(Scenes.Progress), 0, 0.01f);
        Assert.False(Entry(1).activated);
        Assert.Equal("3 NODES REMAINING", Remaining());
    }

    [Fact]
    public void TheCorruptedMessageTurnsCorruptAtItsPointAndEndsUnrevivedWithoutADegauss()
    {
        ReachCorrupted();
        EntryScript node = Entry(2);
        AudioSource message = Scenes.Nodes[2].GetComponent<AudioSource>();
        // At most 150 frames, two and a half seconds, so a node that never turns corrupt fails the
        // assert below instead of looping on.
        for (int i = 0; i < 150 && !node.incorruptionmode; i++)
        {
            Scenes.Run(Frame, "Fire1");
        }
        Assert.True(node.incorruptionmode);
        // corrupttime is a fraction of the clip's length, and the mode is expected to start 4 to 6
        // hundredths of the clip before it.
        Assert.InRange(message.time / message.clip.length, node.corrupttime - 0.06f, node.corrupttime - 0.04f);
        Scenes.Run(Frame, "Fire1");
        Assert.True(Scenes.Overlay.GetComponent<Image>().enabled);
        Assert.Same(Main.CorruptedSound, EngineHost.Snapshot);
        Vector3 shaken = Scenes.Camera.transform.localPosition;
        Scenes.Run(Frame, "Fire1");
        Assert.NotEqual(shaken, Scenes.Camera.transform.localPosition);
        Assert.InRange(Scenes.Camera.transform.localPosition.x, -0.02f, 0.02f);

        for (int i = 0; i < 150 && node.incorruptionmode; i++)
        {
            Scenes.Run(Frame, "Fire1");
        }
        // Left to run without a degauss, the clip reaches 97% or more before the mode ends, and
        // one frame later the node stays unrevived, the overlay is hidden and the normal snapshot
        // is back.
        Assert.InRange(message.time / message.clip.length, 0.97f, 1);
        Scenes.Run(Frame, "Fire1");
        Assert.False(node.incorruptionmode);
        Assert.False(node.activated);
        Assert.False(Scenes.Overlay.GetComponent<Image>().enabled);
        Assert.Same(Main.NormalSound, EngineHost.Snapshot);
    }

    [Fact]
    public void ADegaussDuringCorruptionClearsItAndItsCooldownRunsForTwoSeconds()
    {
        ReachCorrupted();
        VignetteAndChromaticAberration effect = Main.uiCamera.GetComponent<VignetteAndChromaticAberration>();
        Scenes.Run(0.2f, "Fire1");
        Scenes.Run(Frame, "Fire1", "Fire3");
        // In the frame of the Fire3 press the effect jumps to -10 and 200; one second on both are
        // within a unit of zero, and by 2.1 seconds intensity is exactly 0.
        Assert.Equal(-10, effect.intensity);
        Assert.Equal(200, effect.chromaticAberration);
        Scenes.Run(Frame, "Fire1");
        Assert.True(Entry(2).corrupted);
        Assert.False(Scenes.DegaussText.GetComponent<Text>().enabled);
        Assert.False(Scenes.DegaussIcon.GetComponent<Image>().enabled);
        // The cooldown slider starts near 1 and drains about half per second: 0.45 to 0.5 after
        // one second and 0 after 2.1, when the degauss text shows again.
        Assert.InRange(Value(Scenes.DegaussSlider), 0.95f, 1);

        Scenes.Run(1, "Fire1");
        Assert.InRange(Value(Scenes.DegaussSlider), 0.45f, 0.5f);
        Assert.InRange(effect.intensity, -1, 0);
        Assert.InRange(effect.chromaticAberration, 0, 1);
        Scenes.Run(1.1f, "Fire1");
        Assert.Equal(0, Value(Scenes.DegaussSlider));
        Assert.True(Scenes.DegaussText.GetComponent<Text>().enabled);
        Assert.Equal(0, effect.intensity);

        Assert.True(Entry(2).incorruptionmode);
        Scenes.Run(Frame, "Fire1", "Fire3");
        // A second Fire3 once the cooldown is over clears corrupted, and 0.8 seconds more of Fire1
        // revives the node.
        Assert.False(Entry(2).corrupted);
        Scenes.Run(0.8f, "Fire1");
        Assert.True(Entry(2).activated);
    }

    [Fact]
    public void AimingAtALinkedNodeShowsThePointerAndFire2TravelsUnlessBlocked()
    {
        Scenes.Load("Main");
        // The pointer line is off at load and on after a tenth of a second, with newSelection on
        // the node in view.
        Assert.False(Scenes.Camera.GetComponent<LineRenderer>().enabled);
        Scenes.Run(0.1f);
        Assert.True(Scenes.Camera.GetComponent<LineRenderer>().enabled);
        Assert.Same(Scenes.Nodes[1].transform, Main.newSelection);

        Travel();
        Assert.Same(Scenes.Nodes[1], Main.currentlySelected);
        Assert.True(Entry(1).selectedNode);
        Assert.False(Entry(0).selectedNode);
        Assert.Same(Entry(1).cameraTracker.transform, Scenes.Camera.transform.parent);
        Assert.InRange((Scenes.Camera.transform.position - new Vector3(0, 0, 2)).magnitude, 0, 0.1f);

        Assert.Same(Scenes.Nodes[2].transform, Main.newSelection);
        // Node 2 is in view, yet Fire2 leaves the selection at node 1.
        Scenes.Run(0.1f, "Fire2");
        Assert.Same(Scenes.Nodes[1], Main.currentlySelected);

        Scenes.Run(2.25f, "Horizontal=-1");
        Assert.Same(Scenes.Nodes[0].transform, Main.newSelection);
        Scenes.Run(0.2f, "Fire1");
        // Fire2 pressed while Fire1 is held does not travel; the idle tenth of a second then lets
        // go of both, so the next Fire2 is a fresh press and reaches node 0.
        Scenes.Run(0.1f, "Fire1", "Fire2");
        Assert.Same(Scenes.Nodes[1], Main.currentlySelected);
        Scenes.Run(0.1f);
        Scenes.Run(0.1f, "Fire2");
        Assert.Same(Scenes.Nodes[0], Main.currentlySelected);
    }

    [Fact]
    public void TheAxesTurnTheViewToTheSideNode()
    {
        ReachCorrupted();
        Scenes.Run(0.5f);
        Assert.NotSame(Scenes.Nodes[3].transform, Main.newSelection);

        Scenes.Run(1.1f, "Horizontal=-1");
        Assert.Same(Scenes.Nodes[3].transform, Main.newSelection);
    }

    [Fact]
    public void NodeNamesDrawEveryPrefixAndSuffixAndTheHudShowsNameAndCount()
    {
        HashSet<string> prefixes = new HashSet<string>(), suffixes = new HashSet<string>();
        // Names are drawn at random, so 40 loads are used to see all 4 prefixes and 5 suffixes;
        // every number must fall from 100 to 998.
        for (int i = 0; i < 40; i++)
        {
            Scenes.Load("Main");
            Scenes.Run(Frame);
            foreach (GameObject node in Scenes.Nodes)
            {
                Match name = Regex.Match(node.GetComponent<EntryScript>().nodeID, "^(PATIENT|SUBJECT|MEMBER|SPECIMEN) ([0-9]{3})([ABCZE])$");
                Assert.True(name.Success, node.GetComponent<EntryScript>().nodeID);
                Assert.InRange(int.Parse(name.Groups[2].Value), 100, 998);
                prefixes.Add(name.Groups[1].Value);
                suffixes.Add(name.Groups[3].Value);
            }
        }
        Assert.Equal(4, prefixes.Count);
        Assert.Equal(5, suffixes.Count);
        Assert.Equal(Entry(0).nodeID, Scenes.NodeName.GetComponent<Text>().text);
        Assert.Equal("3 NODES REMAINING", Remaining());
    }

    [Fact]
    public void RevivingTheLastNodeLoadsEnd()
    {
        ReachCorrupted();
        // Works through the corrupted node with Fire1 and a Fire3 press, turns left toward side
        // node 3 as in the axes test and travels there; the scene stays Main until 3.2 seconds of
        // Fire1 at node 3.
        Scenes.Run(2.4f, "Fire1");
        Scenes.Run(0.1f, "Fire1", "Fire3");
        Scenes.Run(1, "Fire1");
        Scenes.Run(1.1f, "Horizontal=-1");
        Travel();
        Assert.Equal("Main", Scenes.Current);
        Scenes.Run(3.2f, "Fire1");
        Assert.Equal("End", Scenes.Current);
    }

    [Fact]
    public void CancelOpensTheMenuThatFadesAndSlidesInAndASecondPressClosesIt()
    {
        StartMain();
        Scenes.Run(Frame, "Cancel");
        Assert.True(Main.MenuObj.activeSelf);
        Assert.True(Main.menuSound.isPlaying);
        // One frame of Cancel opens the menu with the panel's alpha at 0 and the title at y 60;
        // 0.3 seconds later the panel is fully shown and the title is still on its way, reaching y
        // 100 after 2 seconds more.
        Assert.Equal(0, Scenes.Panel.GetComponent<CanvasRenderer>().GetAlpha());
        Assert.Equal(60, Scenes.Title.transform.localPosition.y);

        Scenes.Run(0.3f);
        Assert.Equal(1, Scenes.Panel.GetComponent<CanvasRenderer>().GetAlpha());
        Assert.InRange(Scenes.Title.transform.localPosition.y, 61, 70);
        Scenes.Run(2);
        Assert.Equal(100, Scenes.Title.transform.localPosition.y, 3);

        Scenes.Run(Frame, "Cancel");
        Assert.False(Main.MenuObj.activeSelf);
        Assert.True(Main.menuSound2.isPlaying);
    }

    [Fact]
    public void HoldingCancelFadesInTheQuitOverlayAndQuitsButAShortHoldDoesNot()
    {
        StartMain();
        Image overlay = Main.QuitObj.GetComponent<Image>();
        // After 0.4 seconds of Cancel the quit overlay is active but clear, and 0.6 seconds more
        // brings it to about half; letting go for 0.3 seconds lowers it to about 0.2, and the quit
        // comes after 0.8 seconds more of holding, not at 0.7.
        Scenes.Run(0.4f, "Cancel");
        Assert.True(Main.QuitObj.activeSelf);
        Assert.Equal(0, overlay.color.a);
        Scenes.Run(0.6f, "Cancel");
        Assert.InRange(overlay.color.a, 0.45f, 0.55f);

        Scenes.Run(0.3f);
        Assert.InRange(overlay.color.a, 0.15f, 0.25f);
        Assert.False(EngineHost.QuitRequested);
        Scenes.Run(0.7f, "Cancel");
        Assert.False(EngineHost.QuitRequested);
        Scenes.Run(0.1f, "Cancel");
        Assert.True(EngineHost.QuitRequested);
    }

    [Fact]
    public void TheEndScreenTypesItsMessageAndContinueWaitsThenLoadsAFullMain()
    {
        ReviveAhead();
        Scenes.Load("End");
        Text message = Scenes.Message.GetComponent<Text>();
        Scenes.Run(Frame);
        // The message is typed out over frames: one letter after the first frame, six characters
        // after half a second more.
        Assert.Equal("A", message.text);
        Scenes.Run(0.5f);
        Assert.Equal("ALL NO", message.text);
        Assert.True(Cursor.visible);

        // The first Continue keeps End loaded; the camera stays put for half a second and then
        // moves under the axes, and once the message is complete a second Continue loads Main with
        // all three nodes to revive again.
        Scenes.Click("Continue");
        Assert.Equal("End", Scenes.Current);
        Transform camera = Scenes.Camera.transform;
        Vector3 still = camera.position;
        Scenes.Run(0.5f);
        Assert.Equal(still, camera.position);
        Scenes.Run(2.5f, "Horizontal=1", "Vertical=1");
        Assert.NotEqual(still, camera.position);
        Assert.Equal("ALL NODES REVIVED.", message.text);

        Scenes.Click("Continue");
        Assert.Equal("Main", Scenes.Current);
        Scenes.Run(Frame);
        Assert.Equal("3 NODES REMAINING", Remaining());

        Scenes.Load("End");
        Scenes.Click("Exit");
        Assert.True(EngineHost.QuitRequested);
    }
}
