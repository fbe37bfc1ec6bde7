/*
 * Builds a row of pieces in the build scene, presses Play and checks what follows. Play runs a
 * three-second countdown, during which building is blocked and pieces stay kinematic, and then
 * releases them to physics. The checks read the sound and animation lines printed to Screen, the
 * kinematic flags, masses, lights and cameras. Reset restores the built state so a second Play can
 * run, and Screen keeps all lines across both runs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests : Play
{
    static readonly string[] Pages2 = { "Bridge", "Switcher", "CameraKit", "LightSwitch", "Axle" };

    /// <summary>A starter, then each piece one after the other toward -z, 2 units apart from z 18.5.</summary>
    static void Row(params string[] pieces)
    {
        Host.Start(1);
        Host.Click("Starter");
        Host.Click("CloneStarter");
        for (int i = 0; i < pieces.Length; i++)
        {
            Host.Click("ToolBox");
            // Next is clicked only when the wanted piece's page differs from the page on show,
            // judged by whether Page2 exists.
            if (Pages2.Contains(pieces[i]) != (Host.Find("Page2") != null))
                Host.Click("Next");
            Host.Click(pieces[i]);
            // Each tap is 100 pixels lower on screen, which lands 2 units further toward -z: i 0
            // taps y 475 for z 18.5, and i 1 taps y 375 for z 16.5.
            Host.Tap(400, 475 - 100 * i);
        }
    }

    static Rigidbody Body(string name) { return Host.Find(name).GetComponent<Rigidbody>(); }

    [Fact]
    public void PlayCountsDownThenReleasesThePieces()
    {
        Row("Domino0");
        Host.Click("Play");
        Assert.Equal("3", TextOf("Timer"));
        Assert.Null(Host.Find("Controls"));
        Assert.Null(Host.Find("FocusCam"));
        Assert.NotNull(Host.Find("Cam"));
        Host.Tap(400, 200);
        // A tap during the countdown places nothing.
        Assert.Equal(1, Host.Find("DominoContainer").transform.childCount);

        Host.Wait(1.5f);
        Host.Click("Play");
        // A second Play click does not restart the countdown: after 1.5 s it reads 1, and the
        // domino is still kinematic.
        Assert.Equal("1", TextOf("Timer"));
        Assert.True(Body("Domino-1").isKinematic);
        Host.Wait(1.5f);
        Assert.Null(Host.Find("TimerPanel"));
        Assert.NotNull(Host.Find("CameraList/DefaultCamera"));
        // Once the countdown ends, the timer panel is gone, the camera list appears, pieces lose
        // their kinematic flag and drag handles, and the starter's ball is released.
        Assert.False(Body("Domino-1").isKinematic);
        Assert.Null(Host.Find("Domino-1/Drag"));
        Assert.False(Body("Starter(Clone)/Ball").isKinematic);
    }

    [Fact]
    public void TheChainFallsInTurnAndResetStandsItUpAgain()
    {
        Row("Domino0", "Domino0", "Domino0");
        Host.Click("Play");
        Host.Wait(7);
        string[] sounds = Screen.ToString().Split('\n').Where(l => l.StartsWith("sound:")).Select(l => l.Trim()).ToArray();
        Assert.Equal(new[] { "sound: Domino-1", "sound: Domino-2", "sound: Domino-3" }, sounds);
        // Domino-3 has mass 2 during play.
        Assert.Equal(2f, Body("Domino-3").mass);

        Host.Click("Reset");
        Assert.Equal(new Vector3(0, 0.5f, 16.5f), Host.Find("Domino-2").transform.position);
        Assert.True(Body("Domino-2").isKinematic);
        // Reset puts Domino-2 back at z 16.5, kinematic, with mass 0.1.
        Assert.Equal(0.1f, Body("Domino-2").mass);
        Assert.NotNull(Host.Find("Domino-3/Drag"));
        Assert.NotNull(Host.Find("Controls"));
        Assert.Null(Host.Find("CameraList"));
        Assert.True(Body("Starter(Clone)/Ball").isKinematic);

        Host.Click("Play");
        Host.Wait(7);
        // Screen keeps the first run's three sound lines, so the second run brings the count to
        // six.
        Assert.Equal(6, Screen.ToString().Split('\n').Count(l => l.StartsWith("sound:")));
    }

    [Fact]
    public void LauncherFiresOneRocketThatDetonatesAtHeightTen()
    {
        Row("Domino0", "Launcher");
        Host.Click("Play");
        Host.Wait(6.2f);
        GameObject rocket = GameObject.Find("Rocket(Clone)");
        // The launcher is the second piece, at z 16.5, and its launch point sits at height 1.6.
        Assert.Equal(new Vector3(0, 1.6f, 16.5f), Host.Find("Kit-1/LaunchPoint").transform.position);
        Assert.True(rocket.transform.position.y > 10);
        Assert.NotNull(GameObject.Find("Detonator(Clone)"));
        Host.Wait(2);
        Assert.Null(GameObject.Find("Detonator(Clone)"));
        // The detonator is gone after two more seconds, and exactly one rocket object exists.
        Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name == "Rocket(Clone)");
        Assert.True(Body("Kit-1").isKinematic);

        // The next Play's rocket meets a domino on its way up.
        Host.Click("Reset");
        Host.Click("Play");
        Host.Wait(4.6f);
        GameObject second = GameObject.FindGameObjectsWithTag("Untagged").Last(g => g.name == "Rocket(Clone)");
        // The domino is placed half a unit above the rocket to meet it.
        Host.Find("Domino-1").transform.position = second.transform.position + new Vector3(0, 0.5f, 0);
        Host.Wait(0.3f);
        // A destroyed Unity object compares as false, so the rocket was destroyed by the hit,
        // below height 5.
        Assert.False(second);
        Assert.True(GameObject.Find("Detonator(Clone)").transform.position.y < 5);
    }

    [Fact]
    public void BridgeSwitcherLightsAxleAndSliderAnswerTheChain()
    {
        // In this row the kits are numbered in order: Kit-1 Slider, Kit-2 Bridge, Kit-3 Switcher,
        // Kit-4 LightSwitch and Kit-5 Axle.
        Row("Domino0", "Slider", "Bridge", "Switcher", "LightSwitch", "Axle");
        Host.Click("Play");
        Host.Wait(3.1f);
        // The bridge has released three dominoes with no parent and hidden its first placeholder.
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("Domino").Count(g => g.transform.parent == null));
        Assert.False(Host.Find("Kit-2/Placeholder1").GetComponent<Renderer>().enabled);
        // A bridge's own domino takes no drag, so nothing is duplicated during play.
        Host.Drag(GameObject.FindGameObjectsWithTag("Domino").First(g => g.transform.parent == null).name, 250, 0);
        Assert.Equal(5, Host.Find("KitContainer").transform.childCount);
        Host.Wait(6);
        Assert.False(Body("Kit-1/Ball").isKinematic);
        Assert.False(Body("Kit-3/Part1").isKinematic);
        // The light switch has dimmed the sun to 0.05, and the axle has printed its HIT animation
        // line.
        Assert.Equal(0.05f, Host.Find("Sun").GetComponent<Light>().intensity);
        Assert.Contains("animation: Kit-5 HIT", Screen.ToString());

        Host.Click("Reset");
        Host.Wait(0.1f);
        // Reset removes the released dominoes after a short wait. It also restores the
        // placeholder, the kinematic flags and the sun's 0.75.
        Assert.Equal(0, GameObject.FindGameObjectsWithTag("Domino").Count(g => g.transform.parent == null));
        Assert.Equal(1, Host.Find("DominoContainer").transform.childCount);
        Assert.True(Host.Find("Kit-2/Placeholder1").GetComponent<Renderer>().enabled);
        Assert.True(Body("Kit-1/Ball").isKinematic);
        Assert.True(Body("Kit-3/Part1").isKinematic);
        Assert.Equal(0.75f, Host.Find("Sun").GetComponent<Light>().intensity);
    }

    [Fact]
    public void CameraListGivesEachCameraKitItsTurn()
    {
        Row("CameraKit", "CameraKit");
        Host.Click("Play");
        Host.Wait(3.1f);
        // Two camera kits give the buttons Cam1 and Cam2, and no Cam3.
        Assert.Null(Host.Find("CameraList/Cam3"));
        Host.Click("Cam2");
        Assert.NotNull(Host.Find("Cam-2/KitCamera"));
        Assert.True(Host.Find("Cam-2").GetComponent<CameraTransform>().enabled);
        Assert.False(Host.Find("Cam-1").GetComponent<CameraTransform>().enabled);
        // Choosing Cam2 gives Cam-2 a KitCamera and enables only its CameraTransform, so drags now
        // pan Cam-2.
        Assert.False(Host.Find("Cam").GetComponent<CameraTransform>().enabled);
        Host.Drag(400, 300, 100, 0);
        Assert.True(Host.Find("Cam-2").transform.position.x < -0.5f);

        Host.Click("DefaultCamera");
        Assert.True(Host.Find("Cam").GetComponent<CameraTransform>().enabled);
        Host.Tap(400, 300);
        Host.Drag(400, 300, 100, 0);
        // With the default camera back, a drag turns Cam away from its 40 degree pitch.
        Assert.NotEqual(Quaternion.Euler(40, 0, 0), Host.Find("Cam").transform.rotation);

        Host.Click("Reset");
        Assert.Null(Host.Find("Cam-2/KitCamera"));
    }
}
