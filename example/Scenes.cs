/*
 * Builds each scene in code and registers its builder with Engine under the name that
 * Engine.LoadScene and Application.LoadLevel take. Each builder first calls Octopus, which puts
 * the shared managers on one object. It then creates the scene's objects, sets their fields and
 * joins NiModular ports with Program.Connect. The builders run inside Engine.LoadScene, which
 * holds back every Awake until the builder returns, so fields set after AddComponent are in place
 * when the components wake; only OnValidate runs at once, inside AddComponent.
 */
using InControl;
using UnityEngine;

/// <summary>
/// The scenes, built in code as Unity would read them from scene files.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Program.Start calls this before every fresh start. RegisterScene stores builders by name in
	/// a dictionary, so a repeat call replaces the same entries rather than adding more.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterScene("Init", Init);
		Engine.RegisterScene("Menu", Menu);
		Engine.RegisterScene("Level", Level);
		Engine.RegisterScene("BasicExample", () =>
		{
			Octopus();
			Cube<BasicExample.CubeController>("Cube");
		});
		Engine.RegisterScene("CustomProfileExample", () =>
		{
			Octopus();
			// AddCustomProfile attaches a device for the profile at once, so it is already in
			// InputManager's list when the scene's components wake.
			InputManager.AddCustomProfile(new CustomProfileExample.KeyboardAndMouseProfile());
			Cube<CustomProfileExample.CubeController>("Cube");
		});
		Engine.RegisterScene("GyroExample", () =>
		{
			Octopus();
			InputManager.AddCustomProfile(new GyroExample.GyroProfile());
			Cube<GyroExample.CubeController>("Cube");
		});
		Engine.RegisterScene("MultiplayerExample", Multiplayer);
		Engine.RegisterScene("InterfaceMovement", InterfaceMovement);
	}

	/// <summary>The managers that the scripts ask NiOctopus for, with blank placeholder textures.</summary>
	public static GameObject Octopus()
	{
		GameObject octopus = new GameObject("Octopus");
		octopus.AddComponent<NiOctopus>();
		octopus.AddComponent<NiModularManager>();
		GUIManager gui = octopus.AddComponent<GUIManager>();
		gui.thumbstickBackground = new Texture2D(64, 64);
		gui.thumbstickIndicator = new Texture2D(8, 8);
		GameManager game = octopus.AddComponent<GameManager>();
		// Linear makes a two-key Hermite curve whose tangents keep it straight. successCurve and
		// winFadeOutCurve rise from 0 at time 0 to 1 at time 1, and failCurve falls from 1 at time
		// -1 to 0 at time 0, so failCurve.Evaluate(-0.5) is 0.5. Outside each range the end value
		// holds.
		game.successCurve = AnimationCurve.Linear(0, 0, 1, 1);
		game.failCurve = AnimationCurve.Linear(-1, 1, 0, 0);
		game.winFadeOutCurve = AnimationCurve.Linear(0, 0, 1, 1);
		return octopus;
	}

	static void Init()
	{
		// Octopus comes first, so its components head the deferred Awake list and wake before
		// Init, in the order they were added.
		Octopus();
		new GameObject("Init").AddComponent<Init>();
	}

	static Gradient Fade(Color from, Color to)
	{
		Gradient gradient = new Gradient();
		// Two colour keys at times 0 and 1 and a single alpha key of 1, so alpha is 1 at every
		// time and the colour blends linearly: Fade(Color.black, Color.white) at 0.25 is a grey of
		// 0.25.
		gradient.SetKeys(new[] { new GradientColorKey(from, 0), new GradientColorKey(to, 1) }, new[] { new GradientAlphaKey(1, 0) });
		return gradient;
	}

	static void Menu()
	{
		Octopus();
		Menu menu = new GameObject("Menu").AddComponent<Menu>();
		new GameObject("Camera").AddComponent<Camera>().gameObject.AddComponent<CameraRotator>();

		GameObject fader = new GameObject("Menu Fader");
		fader.AddComponent<Renderer>();
		MenuFader menuFader = fader.AddComponent<MenuFader>();
		// "_Color" is the key that Material.color reads and writes, the colour that the show
		// command prints.
		menuFader.parameter = "_Color";
		menuFader.gradient = Fade(Color.black, Color.white);

		GameObject title = new GameObject("Title");
		title.transform.position = new Vector3(0, 2, 0);
		title.AddComponent<Renderer>();
		SetMaterialColorFromGradient color = title.AddComponent<SetMaterialColorFromGradient>();
		color.gradient = Fade(Color.black, Color.white);
		OnUpdate onUpdate = new GameObject("Title Update").AddComponent<OnUpdate>();
		onUpdate.transform.position = new Vector3(2, 2, 0);
		// Connect records the link on both ports, each entry naming the other component and that
		// port's identifier, so either side can find its partner.
		Program.Connect(onUpdate, onUpdate.onUpdate, color, color.trigger);
		Program.Connect(menu, menu.countdownSource, color, color.input);
	}

	// Each control of InputCore with the InControl names it reads, and its Target, Current and
	// Sound widgets in a row of the screen.
	static void Button(InputCore.SimpleButton button, string identifier, string control, int row)
	{
		button.identifier = identifier;
		button.button = control;
		// Columns 0, 1 and 2 of the given row. For row 3 the Sound slider sits at (4, -3, 0).
		Slider<IntSlider>(identifier + " Target", 0, row).minValue = 0;
		Slider<IntSlider>(identifier + " Current", 1, row).minValue = 0;
		Slider<IntSlider>(identifier + " Sound", 2, row).minValue = -1;
	}

	static void Direction(InputCore.DirectionalInput input, string identifier, string x, string y, int row)
	{
		input.identifier = identifier;
		input.xAxis = x;
		input.yAxis = y;
		Slider<Thumbstick>(identifier + " Target", 0, row);
		Slider<Thumbstick>(identifier + " Current", 1, row);
		Slider<FloatSlider>(identifier + " Sound", 2, row).minValue = -1;
	}

	/// <summary>
	/// Sets label, xPosition and yPosition by reflection, so every T passed here needs public
	/// instance fields of exactly those names; otherwise GetField gives null and SetValue throws a
	/// NullReferenceException. The object sits at (2x, -y, 0): column 3, row 2 gives (6, -2, 0).
	/// </summary>
	static T Slider<T>(string label, int x, int y) where T : NiModularBase
	{
		GameObject go = new GameObject(label);
		go.transform.position = new Vector3(x * 2, -y, 0);
		T widget = go.AddComponent<T>();
		typeof(T).GetField("label").SetValue(widget, label);
		typeof(T).GetField("xPosition").SetValue(widget, x);
		typeof(T).GetField("yPosition").SetValue(widget, y);
		return widget;
	}

	static void Level()
	{
		Octopus();
		GameObject core = new GameObject("Input Core");
		core.AddComponent<AudioSource>();
		InputCore input = core.AddComponent<InputCore>();
		// Rows 0 to 3 hold the face buttons and rows 10 to 13 the bumpers and triggers. The sticks
		// and the d-pad take rows 4, 6 and 8, and the row after each is left empty. Column 3, rows
		// 0 to 2, holds the Win, Title and Completeness sliders.
		Button(input.a, "A", "Action1", 0);
		Button(input.b, "B", "Action2", 1);
		Button(input.x, "X", "Action3", 2);
		Button(input.y, "Y", "Action4", 3);
		Direction(input.leftThumb, "Left Stick", "LeftStickX", "LeftStickY", 4);
		Direction(input.rightThumb, "Right Stick", "RightStickX", "RightStickY", 6);
		// The d-pad gets no axis names; its four DPad control names are set below, with useButtons
		// on.
		Direction(input.dPad, "D-Pad", null, null, 8);
		input.dPad.useButtons = true;
		input.dPad.buttonLeft = "DPadLeft";
		input.dPad.buttonRight = "DPadRight";
		input.dPad.buttonUp = "DPadUp";
		input.dPad.buttonDown = "DPadDown";
		Button(input.leftBumper, "Left Bumper", "LeftBumper", 10);
		Button(input.rightBumper, "Right Bumper", "RightBumper", 11);
		Button(input.leftTrigger, "Left Trigger", "LeftTrigger", 12);
		Button(input.rightTrigger, "Right Trigger", "RightTrigger", 13);
		input.winSlider = Slider<FloatSlider>("Win", 3, 0);
		input.titleSlider = Slider<FloatSlider>("Title", 3, 1);
		input.completenessSlider = Slider<FloatSlider>("Completeness", 3, 2);
		input.completenessSlider.minValue = -1;

		MirerexDevice mirerex = new GameObject("Mirerex").AddComponent<MirerexDevice>();
		mirerex.transform.position = new Vector3(8, 0, 0);
		mirerex.successSound = new GameObject("Success Sound").AddComponent<AudioSource>();
		mirerex.failSound = new GameObject("Fail Sound").AddComponent<AudioSource>();
		// Both sound objects become children of Mirerex. Destroying a game object takes its whole
		// child tree, so they go with it on the next scene load.
		mirerex.successSound.transform.parent = mirerex.failSound.transform.parent = mirerex.transform;
		Program.Connect(input.completenessSlider, input.completenessSlider.sliderValue, mirerex, mirerex.input);

		// MakePrefab takes Floater out of the scene list and marks it an asset, so the show
		// command never lists it and it never wakes. The Renderer added after this still joins the
		// deferred Awake list, but LoadScene filters assets out of that list.
		GameObject floater = Engine.MakePrefab(new GameObject("Floater"));
		floater.AddComponent<Renderer>();
		JalribexDevice jalribex = new GameObject("Jalribex").AddComponent<JalribexDevice>();
		jalribex.transform.position = new Vector3(8, -4, 0);
		jalribex.floaters = new JalribexDevice.Floater[3];
		for (int i = 0; i < 3; i++)
		{
			// All three floaters share one prefab, with distance 1, 2 and 3 and angleOffset 0, 120
			// and 240.
			jalribex.floaters[i] = new JalribexDevice.Floater { prefab = floater, distance = 1 + i, angleOffset = i * 120, inputToAngleOffset = 1, subToAngle = 0 };
		}
		// Depends on the name Direction gave the left stick's Current widget. The widget exists at
		// this point but has not yet woken.
		Thumbstick stick = GameObject.Find("Left Stick Current").GetComponent<Thumbstick>();
		Program.Connect(stick, stick.angle, jalribex, jalribex.angleInput);
		Program.Connect(stick, stick.magnitude, jalribex, jalribex.magnitudeInput);

		GameObject camera = new GameObject("Camera");
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<CameraRotator>();
		camera.AddComponent<EnableCameraDepthInForward>();
	}

	static T Cube<T>(string name) where T : Component
	{
		GameObject cube = new GameObject(name);
		cube.AddComponent<Renderer>();
		return cube.AddComponent<T>();
	}

	static void Multiplayer()
	{
		Octopus();
		for (int i = 0; i < 4; i++)
		{
			MultiplayerExample.CubeController cube = Cube<MultiplayerExample.CubeController>("Cube " + i);
			cube.playerNum = i;
			// x = 3i - 4.5 places the four cubes at -4.5, -1.5, 1.5 and 4.5, centred on the
			// origin, with playerNum 0 to 3.
			cube.transform.position = new Vector3(i * 3 - 4.5f, 0, 0);
		}
	}

	// A 3 by 3 grid of buttons linked to their neighbours, focused in the middle.
	static void InterfaceMovement()
	{
		Octopus();
		InterfaceMovement.ButtonManager manager = new GameObject("Button Manager").AddComponent<InterfaceMovement.ButtonManager>();
		InterfaceMovement.Button[,] grid = new InterfaceMovement.Button[3, 3];
		for (int row = 0; row < 3; row++)
		{
			for (int column = 0; column < 3; column++)
			{
				InterfaceMovement.Button button = Cube<InterfaceMovement.Button>("Button " + row + "," + column);
				button.transform.parent = manager.transform;
				// Rows grow downward: the button at row r, column c sits at (2c, -2r, 0), so
				// Button 2,1 is at (2, -4, 0).
				button.transform.position = new Vector3(column * 2, -row * 2, 0);
				grid[row, column] = button;
			}
		}
		// A second pass is needed because every button must exist before neighbours can be linked.
		// Edge buttons keep null in any direction that leaves the grid; grid[0, 0] gets only down
		// and right.
		for (int row = 0; row < 3; row++)
		{
			for (int column = 0; column < 3; column++)
			{
				InterfaceMovement.Button button = grid[row, column];
				if (row > 0) button.up = grid[row - 1, column];
				if (row < 2) button.down = grid[row + 1, column];
				if (column > 0) button.left = grid[row, column - 1];
				if (column < 2) button.right = grid[row, column + 1];
			}
		}
		manager.focusedButton = grid[1, 1];
		GameObject focus = new GameObject("Button Focus");
		focus.transform.parent = manager.transform;
		focus.AddComponent<InterfaceMovement.ButtonFocus>();
	}
}
