/*
 * Drives the build scene (scene 1) through Host by clicking named UI, tapping and dragging at
 * screen points, holding the stick and pinching. It then checks piece positions, the coin text and
 * the Cloner's per-kit allowance. The coin checks take 300 coins as the starting balance, so a
 * domino brings it to 299 and a kit to 295. Most tests first call StartWithStarter, which places
 * the starter and picks one piece from the tool box; the next tap then places that piece.
 */
using UnityEngine;
using Xunit;

public class BuildTests : Play
{
    /// <summary>
    /// The build index picks from the list below: 0 to 3 are dominoes, 4 Slider, 5 Launcher, then 6
    /// to 10 from Bridge to Axle. Indexes above 5 sit on the tool box's second page, so Next is
    /// clicked first; for example, 8 clicks Next and then CameraKit.
    /// </summary>
    static void StartWithStarter(int build)
    {
        Host.Start(1);
        Host.Click("Starter");
        Host.Click("CloneStarter");
        Host.Click("ToolBox");
        if (build > 5)
            Host.Click("Next");
        Host.Click(new[] { "Domino0", "Domino1", "Domino2", "Domino3", "Slider", "Launcher", "Bridge", "Switcher", "CameraKit", "LightSwitch", "Axle" }[build]);
    }

    /// <summary>
    /// Looked up by name on every access. RemainingkitCount takes the same index as
    /// StartWithStarter, so the Slider is 4.
    /// </summary>
    static Cloner Cloner { get { return GameObject.Find("Cloner").GetComponent<Cloner>(); } }

    [Fact]
    public void StarterIsPlacedOnceAndUnlocksBuilding()
    {
        Host.Start(1);
        // Nothing is placed before a starter exists.
        Host.Tap(400, 400);
        Assert.Equal(0, Host.Find("DominoContainer").transform.childCount);

        Host.Click("Starter");
        Host.Click("CloneStarter");
        // A second clone request still leaves one starter, at z 19.849.
        Host.Click("Starter");
        Host.Click("CloneStarter");
        Assert.Single(GameObject.FindGameObjectsWithTag("Starter"));
        Assert.Equal(19.849f, GameObject.FindGameObjectWithTag("Starter").transform.position.z);

        // The first tap after the starter places Domino-1 at z 17, takes one coin and selects it.
        Host.Tap(400, 400);
        Host.Wait(0.1f);
        GameObject domino = Host.Find("DominoContainer/Domino-1");
        Assert.Equal(new Vector3(0, 0.5f, 17), domino.transform.position);
        Assert.Equal("Coin: 299", TextOf("CoinText"));
        Assert.Equal("Domino-1", TextOf("SelectedText"));
    }

    [Fact]
    public void ToolBoxPagesAndKitsCostFiveAndLowerTheirAllowance()
    {
        Host.Start(1);
        Host.Click("ToolBox");
        Host.Click("Next");
        Assert.NotNull(Host.Find("Axle"));
        Assert.Null(Host.Find("Slider"));
        Host.Click("Prev");
        Assert.NotNull(Host.Find("Slider"));
        Host.Click("Slider");
        // Picking a piece closes the tool box panel.
        Assert.Null(Host.Find("ToolBoxPanel"));

        Host.Click("Starter");
        Host.Click("CloneStarter");
        Host.Tap(500, 300);
        Assert.NotNull(Host.Find("KitContainer/Kit-1"));
        Assert.Equal("Coin: 295", TextOf("CoinText"));
        // Placing a kit costs five coins and takes one from that kit's allowance, 10 to 9.
        Assert.Equal(9, Cloner.RemainingkitCount(4));

        // A press held past 0.2 s pans instead.
        Host.Drag(300, 300, 0, 0);
        Assert.Equal(1, Host.Find("KitContainer").transform.childCount);

        // Once the allowance is spent, no more of that kit is placed.
        Host.Stick(1, 0, 3);
        // Held for three seconds, the stick would make more copies than the nine left, so the
        // count stops at ten and the allowance reads 0.
        Assert.Equal(10, Host.Find("KitContainer").transform.childCount);
        Assert.Equal(0, Cloner.RemainingkitCount(4));
    }

    [Fact]
    public void TooFewCoinsPlaceNothing()
    {
        // Four coins are one short of a kit's five, so the tap places nothing and the balance
        // stays 4.
        PlayerPrefs.SetInt("_GOLD_", 4);
        StartWithStarter(4);
        Host.Tap(400, 400);
        Assert.Equal(0, Host.Find("KitContainer").transform.childCount);
        Assert.Equal("Coin: 4", TextOf("CoinText"));
    }

    [Fact]
    public void StickAndSidewaysDragDuplicateTheSelection()
    {
        StartWithStarter(0);
        Host.Tap(400, 400);
        Host.Stick(0, -1, 0.3f);
        // Holding the stick toward -z for 0.3 s duplicates from the selection in steps of 1.5: 17
        // gives 15.5 and then 14, and only two copies.
        Assert.Equal(new Vector3(0, 0.5f, 15.5f), Host.Find("Domino-2").transform.position);
        Assert.Equal(new Vector3(0, 0.5f, 14f), Host.Find("Domino-3").transform.position);
        Assert.Null(Host.Find("Domino-4"));

        Host.Drag("Domino-3", 250, 0);
        // A 250-pixel sideways drag on the last copy duplicates sideways, placing Domino-4 at x
        // 0.5 and then Domino-5.
        Assert.Equal(new Vector3(0.5f, 0.5f, 14f), Host.Find("Domino-4").transform.position);
        Assert.NotNull(Host.Find("Domino-5"));
        Assert.Null(Host.Find("Domino-6"));
    }

    [Fact]
    public void TappingSelectsAndHandlesMoveAndTurnThePiece()
    {
        StartWithStarter(0);
        Host.Tap(400, 400);
        Host.Tap(300, 400);
        // Domino-2 was selected by its placement, so tapping Domino-1 moves the selection back,
        // and only the selected piece shows a Drag handle.
        Host.Tap("Domino-1");
        Assert.Equal("Domino-1", TextOf("SelectedText"));
        Assert.NotNull(Host.Find("Domino-1/Drag"));
        Assert.Null(Host.Find("Domino-2/Drag"));

        Host.Drag("Domino-1/Drag", 100, 50);
        Transform domino = Host.Find("Domino-1").transform;
        Assert.True(domino.position.x > 0.1f && domino.position.z > 17.05f);
        // After a move, the Identity component's stored position matches the transform.
        Assert.Equal(domino.position, domino.GetComponent<Identity>().pos);

        Host.Drag("Domino-1/Rot", 100, 0);
        // A 100-pixel drag on the Rot handle gives a 50 degree yaw, and Identity.rot follows it.
        Assert.Equal(50f, domino.rotation.eulerAngles.y, 2);
        Assert.Equal(domino.rotation, domino.GetComponent<Identity>().rot);
    }

    [Fact]
    public void DeleteRefundsByKind()
    {
        StartWithStarter(9);
        Host.Tap(400, 400);
        Host.Click("Delete");
        // A kit refunds its full five coins (295 back to 300) and returns its allowance to 10.
        Assert.Equal("Coin: 300", TextOf("CoinText"));
        Assert.Equal(10, Cloner.RemainingkitCount(9));
        Assert.Equal("Nothing Selected", TextOf("SelectedText"));
        Host.Wait(0.1f);
        Assert.Null(Host.Find("Kit-1"));

        Host.Click("ToolBox");
        // The tool box reopens on the page last shown, so Prev is needed for Domino0 and Next
        // again for CameraKit.
        Host.Click("Prev");
        Host.Click("Domino0");
        Host.Tap(400, 400);
        Host.Click("Delete");
        Assert.Equal("Coin: 300", TextOf("CoinText"));

        // A camera kit is a kit: its duplicate joins the kits, and deleting it refunds a kit.
        Host.Click("ToolBox");
        Host.Click("Next");
        Host.Click("CameraKit");
        Host.Tap(400, 400);
        Host.Stick(1, 0, 0.1f);
        Assert.Equal(2, Host.Find("KitContainer").transform.childCount);
        Host.Click("Delete");
        Assert.Equal("Coin: 295", TextOf("CoinText"));
        // 300 minus two kits of 5 is 290, and the delete refunds 5 to give 295. The allowance goes
        // 10, 8, then 9.
        Assert.Equal(9, Cloner.RemainingkitCount(8));
    }

    [Fact]
    public void ColourButtonsRecolourTheSelectedPart()
    {
        StartWithStarter(4);
        Host.Click("Red");
        Host.Tap(400, 400);
        // With a kit selected, Red recolours its DominoPart. After KitColor, Blue recolours the
        // Body instead, and the guide title follows the mode.
        Host.Click("Red");
        Assert.Equal(Color.red, Host.Find("Kit-1/DominoPart").GetComponent<Renderer>().materials[0].color);
        Host.Click("KitColor");
        Assert.Equal("Change Kit Color", TextOf("ColorGuideTitle"));
        Host.Click("Blue");
        Assert.Equal(Color.blue, Host.Find("Kit-1/Body").GetComponent<Renderer>().materials[0].color);
        Host.Click("DominoColor");
        Assert.Equal("Change Domino Color", TextOf("ColorGuideTitle"));
    }

    [Fact]
    public void CameraPansZoomsFocusesAndPreviewsCameraKits()
    {
        StartWithStarter(8);
        Host.Tap(250, 300);
        Transform main = Camera.main.transform;
        Host.Drag(400, 200, 100, 0);
        // Dragging on empty space by +100 pixels in x moves the camera toward -x, and FocusCam
        // keeps the same x.
        Assert.True(main.position.x < -0.1f);
        Assert.Equal(main.position.x, Host.Find("FocusCam").transform.position.x);

        Host.Pinch(100);
        // Pinching clamps the orthographic size to the range 1.5 to 12.
        Assert.Equal(1.5f, Camera.main.orthographicSize);
        Host.Pinch(-1000);
        Assert.Equal(12f, Camera.main.orthographicSize);

        Host.Click("Focus");
        Host.Wait(0.5f);
        // Focus moves the camera over half a second to x -3.
        Assert.Equal(-3f, main.position.x, 3);

        Host.Tap("Kit-1");
        // Tapping a camera kit moves FocusCam onto that kit's fifth child.
        Assert.Equal(Host.Find("Kit-1").transform.GetChild(4).position, Host.Find("FocusCam").transform.position);
    }

    [Fact]
    public void MenuPanelLeadsToTheMenuAndTheShop()
    {
        Host.Start(1);
        Host.Click("OpenMenu");
        // OpenMenu toggles the panel, so a second click closes it.
        Host.Click("OpenMenu");
        Assert.Null(Host.Find("MenuPanel"));
        Host.Click("OpenMenu");
        Host.Click("Shop");
        Assert.Equal(2, Engine.LoadedScene);
        Host.Start(1);
        Host.Click("OpenMenu");
        Host.Click("MainMenu");
        Assert.Equal(0, Engine.LoadedScene);
    }
}
