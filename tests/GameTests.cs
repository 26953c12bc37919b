/*
 * Drives the game's Init, Menu and Level scenes through Program and Engine, feeding keys and
 * gamepad 0, stepping frames with Scene.Step and reading the results from named sliders,
 * thumbsticks and the InputCore component. The small finders take a scene object by name and
 * unwrap the value its output port pulls. StartLevel hands each round test the level's InputCore.
 * Match reads the round's targets from that InputCore and sets every control to agree with them,
 * or with correct false to disagree, so a test can score a full hit or a full miss. Each test
 * starts its own scene, and some release the keys they pressed before returning.
 */
using InControl;
using UnityEngine;
using Xunit;

public class GameTests
{
	/// <summary>
	/// GameObject.Find returns null for a missing name, so a renamed object fails the test with a
	/// null reference rather than with an assertion message.
	/// </summary>
	static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
	/// <summary>
	/// The pulled value is unwrapped with .Value, so a port with nothing to give throws here
	/// instead of comparing as null.
	/// </summary>
	static float Value(string name) { return Find<FloatSlider>(name).sliderValue.PullFloat().Value; }
	static int Int(string name) { return Find<IntSlider>(name).sliderValue.PullInt().Value; }
	static float Angle(string name) { return Find<Thumbstick>(name).angle.PullFloat().Value; }

	/// <summary>
	/// Starts the Level and steps one frame before looking up InputCore, so the targets that tests
	/// read straight after come from that first frame.
	/// </summary>
	static InputCore StartLevel()
	{
		Program.Start("Level");
		Scene.Step(1);
		return Object.FindObjectOfType<InputCore>();
	}

	// Sets gamepad 0's control by its InControl name.
	static void Hold(string control, float value)
	{
		// Enum.Parse throws for any name that is not an InputControlType member, so the button
		// strings stored in InputCore must match the enum's spelling exactly.
		Program.Pad(0).SetValue((InputControlType)System.Enum.Parse(typeof(InputControlType), control), value);
	}

	/// <summary>
	/// Places the stick on the unit circle at angle degrees, counted from +X toward +Y: 90 gives x
	/// 0 and y 1, and 180 gives x -1 and y about 0.
	/// </summary>
	static void Stick(string x, string y, float angle)
	{
		Hold(x, Mathf.Cos(angle * Mathf.Deg2Rad));
		Hold(y, Mathf.Sin(angle * Mathf.Deg2Rad));
	}

	// Holds every control as the round's targets ask.
	static void Match(InputCore core, bool correct = true)
	{
		InputDevice pad = Program.Pad(0);
		// b.targetState == correct is true when the control should be held: with correct true that
		// is its target state, and with correct false its opposite.
		foreach (InputCore.SimpleButton b in new[] { core.a, core.b, core.x, core.y, core.leftBumper, core.rightBumper, core.leftTrigger, core.rightTrigger })
		{
			Hold(b.button, b.targetState == correct ? 1 : 0);
		}
		// A wrong stick points 180 degrees away from its target, as far off as it can be.
		Stick("LeftStickX", "LeftStickY", core.leftThumb.targetAngle + (correct ? 0 : 180));
		Stick("RightStickX", "RightStickY", core.rightThumb.targetAngle + (correct ? 0 : 180));
		float d = core.dPad.targetAngle + (correct ? 0 : 180);
		// The d-pad has only four buttons, so the angle becomes a direction by rounding its cosine
		// and sine: 45 gives cos 0.707 and sin 0.707, both rounding to 1, which presses right and
		// up; 90 gives dx 0 and dy 1, which presses up alone.
		int dx = Mathf.RoundToInt(Mathf.Cos(d * Mathf.Deg2Rad));
		int dy = Mathf.RoundToInt(Mathf.Sin(d * Mathf.Deg2Rad));
		// All four directions are set on every call, so a press left from an earlier Match is
		// released.
		pad.SetValue(InputControlType.DPadRight, dx > 0 ? 1 : 0);
		pad.SetValue(InputControlType.DPadLeft, dx < 0 ? 1 : 0);
		pad.SetValue(InputControlType.DPadUp, dy > 0 ? 1 : 0);
		pad.SetValue(InputControlType.DPadDown, dy < 0 ? 1 : 0);
	}

	[Fact]
	public void InitLoadsTheMenu()
	{
		// One frame after the start is enough for Init to hand over to the Menu scene.
		Program.Start("Init");
		Scene.Step(1);
		Assert.Equal("Menu", Engine.LoadedScene);
	}

	[Fact]
	public void AnyKeyButEscapeCountsDownToTheLevel()
	{
		Program.Start("Menu");
		Menu menu = Object.FindObjectOfType<Menu>();
		Scene.Step(1);
		Assert.True(Screen.lockCursor);
		// Before any key the countdown stands at 1; with a key held it reads 0.5 after 30 frames,
		// and after 61 frames the Level has loaded.
		Assert.Equal(1f, menu.countdownSource.PullFloat());
		Engine.SetKey("a", true);
		Scene.Step(30);
		Assert.Equal(0.5f, menu.countdownSource.PullFloat().Value, 2);
		Scene.Step(31);
		Assert.Equal("Level", Engine.LoadedScene);

		Program.Start("Menu");
		// With escape held the menu requests a quit and stays loaded through 70 frames, more than
		// the 61 that loaded the Level above.
		Engine.SetKey("escape", true);
		Scene.Step(70);
		Assert.True(Engine.QuitRequested);
		Assert.Equal("Menu", Engine.LoadedScene);
		Engine.SetKey("escape", false);
		Engine.SetKey("a", false);
	}

	[Fact]
	public void TheFirstFaderIsDestroyedAndLaterOnesFade()
	{
		// startOver is a static flag shared between starts, so it is cleared first: the first Menu
		// start destroys the fader and sets the flag, and the second start keeps its fader and
		// fades it to mid grey within 30 frames.
		MenuFader.startOver = false;
		Program.Start("Menu");
		Scene.Step(1);
		Assert.Null(GameObject.Find("Menu Fader"));
		Assert.True(MenuFader.startOver);

		Program.Start("Menu");
		Scene.Step(30);
		Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1), Find<Renderer>("Menu Fader").material.GetColor("_Color"));
	}

	[Fact]
	public void TheRoundDrawsItsRandomTargets()
	{
		// A fixed seed makes the drawn targets the same on every run.
		Random.seed = 5;
		InputCore core = StartLevel();
		Assert.Equal(core.x.targetState ? 1 : 0, Int("X Target"));
		Assert.Equal(core.rightBumper.targetState ? 1 : 0, Int("Right Bumper Target"));
		Assert.Equal(core.leftThumb.targetAngle, Angle("Left Stick Target"));
		Assert.Equal(1f, Find<Thumbstick>("Left Stick Target").magnitude.PullFloat());
		// The d-pad target is a multiple of 45 between -180 and 135, one of the eight directions
		// that Match can press.
		Assert.Equal(0, core.dPad.targetAngle % 45);
		Assert.InRange(core.dPad.targetAngle, -180, 135);
		Assert.False(core.leftTrigger.targetState && core.rightTrigger.targetState);
	}

	[Fact]
	public void EachFrameScoresTheControlsAndFillsOrDrainsTheWin()
	{
		InputCore core = StartLevel();
		// Held on target for 60 frames, completeness reaches 1 and the win gauge fills to 0.4, and
		// the current and sound sliders follow the targets.
		Match(core);
		Scene.Step(60);
		Assert.Equal(core.a.targetState ? 1 : 0, Int("A Current"));
		Assert.Equal(core.a.targetState ? 1 : 0, Int("A Sound"));
		Assert.Equal(core.leftThumb.targetAngle, Angle("Left Stick Current"), 3);
		Assert.Equal(core.dPad.targetAngle, Angle("D-Pad Current"), 3);
		Assert.Equal(1f, Value("Completeness"), 3);
		Assert.Equal(0.4f, Value("Win"), 2);

		// Every control wrong scores -1 and drains the win rather than filling it.
		Match(core, false);
		Scene.Step(30);
		Assert.Equal(-1f, Value("Completeness"), 3);
		Assert.Equal(0f, Value("Win"));
		Assert.Equal(core.a.targetState ? 0 : -1, Int("A Sound"));
	}

	[Fact]
	public void AWonRoundPlaysRaisesTheTitleAndReturnsToTheMenu()
	{
		InputCore core = StartLevel();
		Match(core);
		// Step counts add up: after 151 matched frames the core's AudioSource plays, 200 frames
		// later the title has risen to about 0.5, and 210 frames after that the Menu is loaded
		// again.
		Scene.Step(151);
		Assert.True(core.GetComponent<AudioSource>().isPlaying);
		Scene.Step(200);
		Assert.Equal(0.5f, Value("Title"), 1);
		Scene.Step(210);
		Assert.Equal("Menu", Engine.LoadedScene);

		// Escape during a round returns to the Menu within one frame.
		StartLevel();
		Engine.SetKey("escape", true);
		Scene.Step(1);
		Engine.SetKey("escape", false);
		Assert.Equal("Menu", Engine.LoadedScene);
	}

	[Fact]
	public void MirerexMixesSuccessAndFailThroughTheCurves()
	{
		InputCore core = StartLevel();
		MirerexDevice mirerex = Object.FindObjectOfType<MirerexDevice>();
		Match(core);
		Scene.Step(5);
		// Only five matched frames in, the success sound's pitch is already above 1.
		Assert.True(mirerex.successSound.pitch > 1);
		Scene.Step(55);
		Assert.True(mirerex.successSound.isPlaying);
		Assert.False(mirerex.failSound.isPlaying);
		// Faded in to 0.3 after 1 s, times 1 - 0.4 / 2 for the win progress.
		Assert.Equal(0.24f, mirerex.successSound.volume, 2);
		Assert.Equal(0f, mirerex.failSound.volume);

		// Missing every control swaps the sounds: within 60 frames success stops and fail plays at
		// 0.6.
		Match(core, false);
		Scene.Step(60);
		Assert.False(mirerex.successSound.isPlaying);
		Assert.True(mirerex.failSound.isPlaying);
		Assert.Equal(0.6f, mirerex.failSound.volume, 2);
	}

	[Fact]
	public void FloatersCircleTheJalribexByTheLeftStick()
	{
		InputCore core = StartLevel();
		JalribexDevice jalribex = Object.FindObjectOfType<JalribexDevice>();
		Match(core);
		Scene.Step(5);
		// Midway every floater stands at the same share of its distance.
		float share = jalribex.floaters[0].instance.transform.localPosition.magnitude / jalribex.floaters[0].distance;
		Assert.InRange(share, 0.1f, 0.9f);
		foreach (JalribexDevice.Floater floater in jalribex.floaters)
		{
			Assert.Equal(share, floater.instance.transform.localPosition.magnitude / floater.distance, 4);
		}
		// After 120 frames each floater sits on its circle at its own angleOffset plus the left
		// stick's target angle, within 0.05, and is still parented to the JalribexDevice.
		Scene.Step(115);
		for (int i = 0; i < jalribex.floaters.Length; i++)
		{
			JalribexDevice.Floater floater = jalribex.floaters[i];
			float angle = (floater.angleOffset + core.leftThumb.targetAngle) * Mathf.Deg2Rad;
			Assert.Same(jalribex.transform, floater.instance.transform.parent);
			Assert.True(Vector3.Distance(new Vector3(Mathf.Cos(angle), Mathf.Sin(angle), 0) * floater.distance, floater.instance.transform.localPosition) < 0.05f);
		}
	}

	[Fact]
	public void TheLevelCameraSwaysAndRendersDepth()
	{
		StartLevel();
		GameObject camera = GameObject.Find("Camera");
		Assert.Equal(DepthTextureMode.Depth, camera.GetComponent<Camera>().depthTextureMode);
		Scene.Step(300);
		// DeltaAngle turns the Euler z from the 0 to 360 range into a signed angle, so a small
		// roll to either side reads as a small number; after 300 frames the roll is nonzero and
		// within 12 degrees.
		float roll = Mathf.DeltaAngle(0, camera.transform.rotation.eulerAngles.z);
		Assert.NotEqual(0f, roll);
		Assert.InRange(roll, -12f, 12f);
	}

	// The scoring rules that each frame of a round rests on.
	[Fact]
	public void ScoringRules()
	{
		// Only Init is started: the three inputs are built standalone and updated by hand after
		// each frame, so their scoring is checked apart from any round.
		Program.Start("Init");
		InputCore.SimpleButton button = new InputCore.SimpleButton { button = "Action1", targetState = true };
		InputCore.DirectionalInput stick = new InputCore.DirectionalInput { xAxis = "LeftStickX", yAxis = "LeftStickY", targetAngle = 90 };
		InputCore.DirectionalInput dPad = new InputCore.DirectionalInput { useButtons = true, buttonLeft = "DPadLeft", buttonRight = "DPadRight", buttonUp = "DPadUp", buttonDown = "DPadDown", targetAngle = 90 };

		// The button is held on its target, up on the d-pad is 90 degrees as targeted, and the
		// stick at 100 degrees is 10 off.
		Program.Pad(0).SetValue(InputControlType.Action1, 1);
		Program.Pad(0).SetValue(InputControlType.DPadUp, 1);
		Stick("LeftStickX", "LeftStickY", 100);
		Scene.Step(1);
		button.Update();
		stick.Update();
		dPad.Update();
		Assert.Equal(1f, button.correctness);
		Assert.Equal(1f, stick.correctness, 4); // 10 degrees off snaps to the target
		Assert.Equal(1f, dPad.correctness, 4); // up is 90 degrees

		// DPadUp is still held from above, so adding DPadLeft makes up and left, the diagonal at
		// 135 degrees, 45 off the target.
		Program.Pad(0).SetValue(InputControlType.Action1, 0);
		Program.Pad(0).SetValue(InputControlType.DPadLeft, 1);
		Stick("LeftStickX", "LeftStickY", 135);
		Scene.Step(1);
		button.Update();
		stick.Update();
		dPad.Update();
		Assert.Equal(-1f, button.correctness);
		Assert.Equal(0.5f, stick.correctness, 4); // 45 degrees off at full tilt
		Assert.Equal(0.5f, dPad.correctness, 4); // the diagonal's 1.98 clamps to 1

		// Straight down at a quarter tilt, -90 degrees, is 180 degrees from the target of 90.
		Program.Pad(0).SetValue(InputControlType.LeftStickX, 0);
		Program.Pad(0).SetValue(InputControlType.LeftStickY, -0.25f);
		Scene.Step(1);
		stick.Update();
		Assert.Equal(-0.35f, stick.correctness, 4); // 180 degrees off, 0.25 times the 1.4 gain
	}
}
