/*
 * Builds each scene in code when the engine asks: Build adds an event system, then lays out the
 * menu, the game or the shop by index. Small factory helpers create named objects, texts, buttons
 * wired to listeners, box colliders, painted meshes and cameras, each parented before its active
 * state is set. The game scene makes its inactive prefab templates first, then the managers that
 * receive them, the canvas panels they show and hide, and the buttons that call into them. Every
 * reference a script uses is therefore assigned during building.
 */
using System;
using CompleteProject;
using SaveGameFree;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The scene table, build index 0 menu, 1 game, 2 shop: what Unity would load from the scene files,
/// built in code. Blank placeholders stand in for art.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Any index other than 0 or 1 builds the shop, so 2 does, and so would an out-of-range 5. The
	/// event system comes first in every scene.
	/// </summary>
	public static void Build(int index)
	{
		Make("EventSystem").AddComponent<EventSystem>();
		if (index == 0)
			Menu();
		else if (index == 1)
			Game();
		else
			Shop();
	}

	static GameObject Make(string name, Transform parent = null, bool active = true, string tag = "Untagged")
	{
		// SetActive comes after parenting, so an object made with active false is inactive from
		// the start.
		GameObject g = new GameObject(name) { tag = tag };
		if (parent != null)
			g.transform.SetParent(parent);
		g.SetActive(active);
		return g;
	}

	/// <summary>
	/// The position is a world position set after parenting, so it does not depend on where the
	/// parent is.
	/// </summary>
	static GameObject Make(string name, Transform parent, Vector3 position, string tag = "Untagged")
	{
		GameObject g = Make(name, parent, true, tag);
		g.transform.position = position;
		return g;
	}

	static Text MakeText(string name, Transform parent, string text = "")
	{
		Text t = Make(name, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}

	static Button MakeButton(string name, Transform parent, UnityAction action, bool active = true)
	{
		Button b = Make(name, parent, active).AddComponent<Button>();
		b.onClick.AddListener(action);
		return b;
	}

	/// <summary>
	/// Sizes are full extents along x, y and z. Ground's 400, 1, 400 box at y -0.5 therefore puts
	/// its top face at y 0.
	/// </summary>
	static Collider Box(GameObject g, float x, float y, float z, bool isTrigger = false)
	{
		Collider c = g.AddComponent<Collider>();
		c.size = new Vector3(x, y, z);
		c.isTrigger = isTrigger;
		return c;
	}

	static GameObject Painted(string name, Transform parent, Vector3 position, string material, Color color)
	{
		GameObject g = Make(name, parent, position);
		// Each painted object holds a single material that carries the colour, which Show lists by
		// material name.
		g.AddComponent<MeshRenderer>().materials = new[] { new Material(material) { color = color } };
		return g;
	}

	static Camera MakeCamera(string name, Transform parent, Vector3 position, Vector3 euler, bool active = true, string tag = "Untagged")
	{
		GameObject g = Make(name, parent, active, tag);
		g.transform.position = position;
		// Euler angles are in degrees; 90, 0, 0 turns the view to look straight down.
		g.transform.rotation = Quaternion.Euler(euler);
		return g.AddComponent<Camera>();
	}

	static void Menu()
	{
		// The camera is tagged MainCamera so Camera.main finds it; Host's OnScreen needs that
		// camera to turn objects into screen points.
		MakeCamera("Main Camera", null, new Vector3(0, 1, -10), Vector3.zero, true, "MainCamera");
		// Templates live under an inactive parent, so they are inactive in the hierarchy while
		// their own active flag stays on.
		Transform prefabs = Make("Prefabs", null, false).transform;
		Transform canvas = Make("Canvas").transform;

		CreateLoad createLoad = Make("CreateLoad").AddComponent<CreateLoad>();
		createLoad.LoadingPanel = Make("LoadingPanel", canvas);
		createLoad.NewGamePanel = Make("NewGamePanel", canvas, false);
		createLoad.InputField = MakeText("GameName", createLoad.NewGamePanel.transform);
		createLoad.InfoText = MakeText("InfoText", canvas);
		createLoad.GameList = Make("GameList", canvas, false);
		createLoad.panelToAttachButtonsTo = Make("Games", createLoad.GameList.transform);
		// The button template keeps its Label as its only child, child 0, which is where
		// Host.Click reads a label.
		GameObject gameButton = Make("GameButton", prefabs);
		gameButton.AddComponent<Button>();
		MakeText("Label", gameButton.transform);
		createLoad.buttonPrefab = gameButton;

		MakeButton("New", canvas, createLoad.CancelSaving);
		MakeButton("Cancel", createLoad.NewGamePanel.transform, createLoad.CancelSaving);
		MakeButton("Create", createLoad.NewGamePanel.transform, createLoad.SaveData);
		MakeButton("Load", canvas, createLoad.LoadData);
		MakeButton("Back", createLoad.GameList.transform, createLoad.CancelLoad);
		MakeButton("Empty", canvas, createLoad.EmptyGame);
		MakeButton("Shop", canvas, createLoad.Shop);
		MakeButton("Exit", canvas, createLoad.ExitGame);
	}

	/// <summary>
	/// The index is the build id given to SetToBuild and stored in Identity.ID: 0 to 3 are dominoes
	/// and 4 to 10 are kits. Each name becomes both the prefab name and the tool-box button name.
	/// </summary>
	static readonly string[] PieceNames = { "Domino0", "Domino1", "Domino2", "Domino3", "Slider", "Launcher", "Bridge", "Switcher", "CameraKit", "LightSwitch", "Axle" };

	static void Game()
	{
		// Looks straight down at the ground in front of where the starter goes: 50 px a unit.
		Camera main = MakeCamera("Main Camera", null, new Vector3(0, 20, 15), new Vector3(90, 0, 0), true, "MainCamera");
		// Looking down at 90, 0, 0, screen right is world +x and screen up is world +z, so world x
		// 0, z 15 sits at the screen centre. Size 6 spans 6 units from the centre to the top edge.
		main.orthographic = true;
		main.orthographicSize = 6f;
		main.gameObject.AddComponent<CameraFocus>();
		main.gameObject.AddComponent<CameraZoom>();
		// Cam starts inactive with its CameraTransform selected. The same object becomes
		// GameManager.Cam and CameraManager.DefCamera.
		GameObject focusCam = MakeCamera("FocusCam", null, new Vector3(0, 12.55f, 5), new Vector3(45, 0, 0)).gameObject;
		focusCam.AddComponent<CameraFocus>();
		GameObject cam = MakeCamera("Cam", null, new Vector3(0, 10, 5), new Vector3(40, 0, 0), false).gameObject;
		cam.AddComponent<CameraTransform>().selected = true;

		Box(Make("Ground", null, new Vector3(0, -0.5f, 0), "Ground"), 400, 1, 400);
		foreach (string name in new[] { "Sun", "Lamp" })
			Make(name, null, true, "Light").AddComponent<Light>().intensity = 0.75f;
		Transform dominoContainer = Make("DominoContainer").transform;
		Transform kitContainer = Make("KitContainer").transform;

		Transform prefabs = Make("Prefabs", null, false).transform;
		GameObject[] pieces = new GameObject[PieceNames.Length];
		for (int i = 0; i < pieces.Length; i++)
			pieces[i] = i <= 3 ? DominoPrefab(i, prefabs) : KitPrefab(i, prefabs, pieces[0]);
		GameObject starter = StarterPrefab(prefabs);

		Transform canvas = Make("Canvas").transform;
		GameObject controls = Make("Controls", canvas);

		CoinManager coinManager = Make("CoinManager").AddComponent<CoinManager>();
		coinManager.CoinText = MakeText("CoinText", canvas);

		Cloner cloner = Make("Cloner").AddComponent<Cloner>();
		cloner.DominoContainer = dominoContainer;
		cloner.KitContainer = kitContainer;
		cloner.Domino = pieces;
		// There is one limit per build id, matching the 11 entries of PieceNames.
		cloner.MaxBuild = new[] { 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10 };
		cloner.SelectedDominoText = MakeText("SelectedText", canvas);
		cloner.Starter = new[] { starter };
		cloner.CoinManager = coinManager;

		GameManager gameManager = Make("GameManager").AddComponent<GameManager>();
		gameManager.Cam = cam;
		gameManager.DominoControlCanvas = controls;
		gameManager.FocusCam = focusCam;
		gameManager.TimerPanel = Make("TimerPanel", canvas, false);
		gameManager.TimerText = MakeText("Timer", gameManager.TimerPanel.transform);
		gameManager.colors = new[] { Color.black, Color.white, Color.red, Color.green, Color.blue, Color.yellow };
		gameManager.KitContainer = kitContainer;
		gameManager.DominoContainer = dominoContainer;
		gameManager.ColorPanel = Make("ColorPanel", controls.transform);
		MakeText("ColorGuideTitle", gameManager.ColorPanel.transform);
		string[] colorNames = { "Black", "White", "Red", "Green", "Blue", "Yellow" };
		for (int i = 0; i < colorNames.Length; i++)
		{
			// The index is copied on each pass so every lambda keeps its own value. Capturing i
			// directly would give every colour button the loop's final value, 6.
			int color = i;
			MakeButton(colorNames[i], gameManager.ColorPanel.transform, () => gameManager.ChangeSelectedColor(color));
		}
		MakeButton("DominoColor", gameManager.ColorPanel.transform, () => gameManager.SetObjectToChangeColor(true));
		MakeButton("KitColor", gameManager.ColorPanel.transform, () => gameManager.SetObjectToChangeColor(false));

		// The tool box: one button per build id over two pages.
		gameManager.MainToolBoxCanvas = Make("ToolBoxPanel", canvas, false);
		Pagination pagination = gameManager.MainToolBoxCanvas.AddComponent<Pagination>();
		// Page1 shows first and Page2 starts hidden; the Next and Prev buttons sit beside the
		// pages.
		pagination.pages = new[] { Make("Page1", gameManager.MainToolBoxCanvas.transform), Make("Page2", gameManager.MainToolBoxCanvas.transform, false) };
		pagination.NextButton = MakeButton("Next", gameManager.MainToolBoxCanvas.transform, pagination.Next);
		pagination.PrevButton = MakeButton("Prev", gameManager.MainToolBoxCanvas.transform, pagination.Prev);
		for (int i = 0; i < PieceNames.Length; i++)
		{
			int id = i;
			// Ids 0 to 5 go on Page1 and 6 to 10 on Page2. id is copied for the same reason as
			// color above.
			MakeButton(PieceNames[i], pagination.pages[i <= 5 ? 0 : 1].transform, () => gameManager.SetToBuild(id));
		}
		MakeButton("ToolBox", controls.transform, gameManager.OpenMainToolBoxPanel);
		MakeButton("Delete", controls.transform, cloner.DeleteDomino);
		MakeButton("Focus", controls.transform, cloner.FocusTopCam);

		StarterTool starterTool = Make("StarterTool").AddComponent<StarterTool>();
		starterTool.ToolPanel = Make("StarterPanel", canvas, false);
		starterTool.Tools = new[] { starter };
		MakeButton("Starter", controls.transform, () => starterTool.ShowPanel(true));
		MakeButton("CloneStarter", starterTool.ToolPanel.transform, () => starterTool.CloneStarter(0));
		MakeButton("CloseStarter", starterTool.ToolPanel.transform, () => starterTool.ShowPanel(false));

		SaveLoad saveLoad = Make("SaveLoad").AddComponent<SaveLoad>();
		saveLoad.cloner = cloner;
		saveLoad.SaveLoadPanel = Make("SavePanel", canvas, false);
		// The save name is an InputField, unlike the menu's GameName, which is a Text; Host.Type
		// writes to either.
		saveLoad.InputField = Make("SaveName", saveLoad.SaveLoadPanel.transform).AddComponent<InputField>();
		saveLoad.InfoText = MakeText("SaveInfo", saveLoad.SaveLoadPanel.transform);
		// The game's loading panel starts hidden, while the menu's starts shown.
		saveLoad.LoadingPanel = Make("LoadingPanel", canvas, false);
		MakeButton("Save", controls.transform, saveLoad.CancelSaving);
		MakeButton("SaveGame", saveLoad.SaveLoadPanel.transform, saveLoad.SaveData);
		MakeButton("CloseSave", saveLoad.SaveLoadPanel.transform, saveLoad.CancelSaving);

		CameraManager cameraManager = Make("CameraManager").AddComponent<CameraManager>();
		cameraManager.DefCamera = cam;

		Menu menu = Make("Menu").AddComponent<Menu>();
		menu.MenuPanel = Make("MenuPanel", canvas, false);
		MakeButton("OpenMenu", controls.transform, menu.OpenPanel);
		MakeButton("MainMenu", menu.MenuPanel.transform, menu.GoToMainMenu);
		MakeButton("Shop", menu.MenuPanel.transform, menu.GoToShop);

		MakeButton("Play", canvas, gameManager.Play);
		gameManager.CameraListPanel = Make("CameraList", canvas, false);
		Transform list = gameManager.CameraListPanel.transform;
		// The camera buttons start hidden. The default camera's button passes -1, and the others
		// pass their camera numbers 1 to 3.
		gameManager.CameraButton = new[]
		{
			MakeButton("DefaultCamera", list, () => cameraManager.SetCamera(-1), false),
			MakeButton("Cam1", list, () => cameraManager.SetCamera(1), false),
			MakeButton("Cam2", list, () => cameraManager.SetCamera(2), false),
			MakeButton("Cam3", list, () => cameraManager.SetCamera(3), false),
		};
		MakeButton("Reset", list, gameManager.Reset);
	}

	/// <summary>Rot and Drag handles above a piece, hidden unless it is selected.</summary>
	static GameObject Handle(string name, GameObject root, float x, bool isCam = false)
	{
		// The handle is tagged with its own name, so the two handles carry the tags Rot and Drag.
		// Each sits at world height 0.6 on its x offset, with a thin 0.3 by 0.1 by 0.3 box that
		// Physics.Raycast can hit.
		GameObject handle = Make(name, root.transform, new Vector3(x, 0.6f, 0), name);
		Box(handle, 0.3f, 0.1f, 0.3f);
		DominoTransform dominoTransform = handle.AddComponent<DominoTransform>();
		dominoTransform.root = root.transform;
		// isCam is true only for the handles of the camera kit, id 8.
		dominoTransform.isCam = isCam;
		return handle;
	}

	/// <summary>
	/// There is one colour per domino id, 0 to 3.
	/// </summary>
	static readonly Color[] DominoColors = { Color.white, Color.red, Color.blue, Color.green };

	/// <summary>A placed piece's root: lifted by DesiredPosition before Identity records its pose.</summary>
	static GameObject Piece(int id, Transform prefabs, string tag, float width, float depth)
	{
		GameObject root = Make(PieceNames[id], prefabs, true, tag);
		root.AddComponent<DesiredPosition>();
		Identity identity = root.AddComponent<Identity>();
		identity.ID = id;
		identity.me = root.transform;
		// Every piece root gets a box one unit high; width runs along x and depth along z.
		Box(root, width, 1f, depth);
		return root;
	}

	static GameObject DominoPrefab(int id, Transform prefabs)
	{
		GameObject domino = Piece(id, prefabs, "Domino", 0.4f, 0.15f);
		Rigidbody body = domino.AddComponent<Rigidbody>();
		// While kinematic, the physics step neither moves the domino nor applies forces to it.
		// With mass 0.1, a force changes its velocity ten times as much as it would on a body of
		// default mass 1.
		body.isKinematic = true;
		body.mass = 0.1f;
		domino.AddComponent<AudioSource>();
		ColorController colorController = domino.AddComponent<ColorController>();
		// Even ids take the material paint and odd ids take maincolor, coloured from DominoColors.
		// For example, id 2 is paint in red and id 3 is maincolor in green.
		colorController.DominoObject = new[] { Painted("Body", domino.transform, Vector3.zero, id % 2 == 0 ? "paint" : "maincolor", DominoColors[id]) };
		colorController.BodyObject = new GameObject[0];
		Domino script = domino.AddComponent<Domino>();
		script.RotButton = Handle("Rot", domino, -0.35f);
		script.DragButton = Handle("Drag", domino, 0.35f);
		return domino;
	}

	static GameObject KitPrefab(int id, Transform prefabs, GameObject domino)
	{
		// Id 8, the camera kit, is tagged Camera and every other kit is tagged Kit; all kits share
		// a 1.2 by 1.2 footprint.
		GameObject root = Piece(id, prefabs, id == 8 ? "Camera" : "Kit", 1.2f, 1.2f);
		ColorController colorController = root.AddComponent<ColorController>();
		colorController.DominoObject = new[] { Painted("DominoPart", root.transform, new Vector3(0, 0.6f, 0), "maincolor", Color.white) };
		colorController.BodyObject = new[] { Painted("Body", root.transform, Vector3.zero, "paint", Color.black) };
		Kit kit = root.AddComponent<Kit>();
		kit.RotButton = Handle("Rot", root, -0.8f, id == 8);
		kit.DragButton = Handle("Drag", root, 0.8f, id == 8);
		root.AddComponent<SelectedObject>();

		// Each kit id adds its own parts; Axle, id 10, is the only id that reaches the final
		// branch.
		if (id == 4)
		{
			kit.isSlider = true;
			root.AddComponent<Slider>().Ball = Ball(root.transform, new Vector3(0, 0, 0.3f));
		}
		else if (id == 5)
		{
			kit.isLauncher = true;
			root.AddComponent<Rigidbody>().isKinematic = true;
			KitLauncher launcher = root.AddComponent<KitLauncher>();
			launcher.FakeToFly = Make("LaunchPoint", root.transform, new Vector3(0, 1.1f, 0));
			// Euler -90 about x turns the launch point's forward axis to world up, 1.1 units above
			// the root.
			launcher.FakeToFly.transform.rotation = Quaternion.Euler(-90, 0, 0);
			// Detonator and Rocket sit under the prefab root, not under the kit. The rocket's body
			// is not kinematic, so it moves under physics wherever it is active.
			GameObject detonator = Make("Detonator", prefabs);
			GameObject rocket = Make("Rocket", prefabs);
			rocket.AddComponent<Rigidbody>();
			Box(rocket, 0.2f, 0.6f, 0.2f);
			rocket.AddComponent<Fly>().Detonator = detonator;
			launcher.ToFly = rocket;
		}
		else if (id == 6)
		{
			kit.isBridge = true;
			Bridge bridge = root.AddComponent<Bridge>();
			bridge.hasDomino = true;
			bridge.Domino = domino;
			bridge.DominoChild = new Transform[3];
			// Three placeholders sit half a unit apart along z, at -0.5, 0 and 0.5.
			for (int i = 0; i < 3; i++)
				bridge.DominoChild[i] = Painted("Placeholder" + (i + 1), root.transform, new Vector3(0, 0.5f, (i - 1) * 0.5f), "maincolor", Color.white).transform;
		}
		else if (id == 7)
		{
			kit.isSwitcher = true;
			GameObject theSwitch = Make("Switch", root.transform, new Vector3(0, 0.3f, -0.4f));
			// The switch box is a trigger, so contacts with it send OnTriggerEnter rather than
			// OnCollisionEnter and share no velocity.
			Box(theSwitch, 0.6f, 0.6f, 0.6f, true);
			Pusher pusher = theSwitch.AddComponent<Pusher>();
			pusher.SwitchObject = new GameObject[2];
			for (int i = 0; i < 2; i++)
			{
				// The two parts stand at x -0.3 and 0.3 as kinematic posts 0.8 tall.
				GameObject part = Make("Part" + (i + 1), root.transform, new Vector3(i * 0.6f - 0.3f, 0.5f, 0.4f));
				part.AddComponent<Rigidbody>().isKinematic = true;
				Box(part, 0.2f, 0.8f, 0.2f);
				pusher.SwitchObject[i] = part;
			}
			// Both arrays are sized to match the two parts.
			pusher.startpos = new Vector3[2];
			pusher.startrot = new Quaternion[2];
			root.AddComponent<Switcher>().theSwitch = theSwitch;
		}
		else if (id == 8)
		{
			kit.isCamera = true;
			// The kit camera is an inactive child 1.5 units up and 0.5 behind the root, tilted 20
			// degrees down.
			Camera kitCamera = MakeCamera("KitCamera", root.transform, new Vector3(0, 1.5f, -0.5f), new Vector3(20, 0, 0), false);
			root.AddComponent<CameraKit>().cam = kitCamera.gameObject;
			root.AddComponent<CameraTransform>();
			root.AddComponent<CameraPreview>().Cam = kitCamera.transform;
		}
		else if (id == 9)
		{
			kit.isLightSwitch = true;
			root.AddComponent<KitLightSwitch>();
		}
		else
		{
			root.AddComponent<KitAxle>();
			root.AddComponent<Animator>();
		}
		return root;
	}

	/// <summary>A held ball; its ConstantForce toward -z stands in for the slope of its ramp.</summary>
	static GameObject Ball(Transform parent, Vector3 position)
	{
		// The ball is tagged Hitter and held kinematic. Once the flag is cleared, the -3 force
		// along z on the default mass of 1 adds 3 units a second of speed toward -z for every
		// second that passes.
		GameObject ball = Make("Ball", parent, position, "Hitter");
		Box(ball, 0.4f, 0.4f, 0.4f);
		ball.AddComponent<Rigidbody>().isKinematic = true;
		ball.AddComponent<ConstantForce>().force = new Vector3(0, 0, -3f);
		return ball;
	}

	static GameObject StarterPrefab(Transform prefabs)
	{
		GameObject starter = Make("Starter", prefabs, true, "Starter");
		// The starter reuses the slider setup: a Slider holding its own ball at the starter's
		// origin.
		starter.AddComponent<Starter>().isSlider = true;
		starter.AddComponent<Slider>().Ball = Ball(starter.transform, Vector3.zero);
		return starter;
	}

	static void Shop()
	{
		MakeCamera("Main Camera", null, new Vector3(0, 1, -10), Vector3.zero, true, "MainCamera");
		Transform canvas = Make("Canvas").transform;
		GameObject storeObject = Make("Store");
		// Store and IAPManager share one object. ClosePurchase sits inside the purchase panel,
		// which starts hidden.
		Store store = storeObject.AddComponent<Store>();
		store.Info = MakeText("Info", canvas);
		store.PurchaseInfo = Make("PurchaseInfo", canvas, false);
		MakeButton("ClosePurchase", store.PurchaseInfo.transform, () => store.OpenPurchaseInfo(false));
		IAPManager iap = storeObject.AddComponent<IAPManager>();
		MakeButton("Buy150", canvas, iap.Buy1000Coin);
		MakeButton("Buy300", canvas, iap.Buy2000Coin);
		MakeButton("Buy500", canvas, iap.Buy3500Coin);
		MakeButton("Restore", canvas, iap.ReStorePurchases);
		MakeButton("Exit", canvas, store.ExitStore);
	}
}
