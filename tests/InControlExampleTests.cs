/*
 * Runs the InControl example scenes and checks how each one answers gamepad, keyboard, mouse, gyro
 * and touch input, read back from a cube's colour, rotation and position or from which menu button
 * has focus. Key sets one key and steps frames so that the scene sees the change before the next
 * assertion. The lookups find objects by name, defaulting to "Cube", and Yaw turns the cube's
 * Euler y into a signed angle with DeltaAngle so that turns to one side read negative.
 */
using InControl;
using UnityEngine;
using Xunit;

public class InControlExampleTests
{
	static GameObject Cube(string name = "Cube") { return GameObject.Find(name); }
	static Color Colour(string name = "Cube") { return Cube(name).GetComponent<Renderer>().material.color; }
	static float Yaw(string name = "Cube") { return Mathf.DeltaAngle(0, Cube(name).transform.rotation.eulerAngles.y); }

	static void Key(string name, bool down, int frames = 1)
	{
		Engine.SetKey(name, down);
		Scene.Step(frames);
	}

	[Fact]
	public void TheLeftStickTurnsTheBasicCube()
	{
		Program.Start("BasicExample");
		Program.Pad(0).SetValue(InputControlType.LeftStickY, 1);
		Scene.Step(6);
		// 500 degrees a second, full tilt, a tenth of a second: 50 degrees about the world's right axis.
		Assert.Equal(50f, Cube().transform.rotation.eulerAngles.x, 1);
	}

	[Fact]
	public void KeyboardAndMouseDriveTheCustomProfileCube()
	{
		Program.Start("CustomProfileExample");
		// Each colour is read one frame after its key goes down, and with everything released the
		// cube returns to white.
		Key("f", true);
		Assert.Equal(Color.green, Colour());
		Key("f", false);
		Key("mouse 2", true);
		Assert.Equal(Color.red, Colour());
		Key("mouse 2", false);
		Key("mouse 1", true);
		Assert.Equal(Color.blue, Colour());
		Key("mouse 1", false);
		Key("space", true);
		Assert.Equal(Color.yellow, Colour());
		Key("space", false);
		Assert.Equal(Color.white, Colour());

		// Holding d for 15 frames turns the cube to -125 degrees, and holding left for 15 frames
		// turns it back to 0, so the two keys turn it at the same rate in opposite directions.
		Key("d", true, 15);
		Key("d", false);
		Assert.Equal(-125f, Yaw(), 1);
		Key("left", true, 15);
		Key("left", false);
		Assert.Equal(0f, Yaw(), 1);
		// A Mouse X of 6 for a single frame turns the cube to -5 degrees.
		Engine.SetAxis("Mouse X", 6);
		Scene.Step(1);
		Assert.Equal(-5f, Yaw(), 1);

		// A scroll of 20 held for 10 frames moves the cube to z 2.
		Engine.SetAxis("Mouse ScrollWheel", 20);
		Scene.Step(10);
		Assert.Equal(2f, Cube().transform.position.z, 3);

		// Half the left trigger comes back as half left vibration on the same pad.
		Program.Pad(0).SetValue(InputControlType.LeftTrigger, 0.5f);
		Scene.Step(1);
		Assert.Equal(0.5f, Program.Pad(0).LeftVibration);
	}

	[Fact]
	public void TheScrollWheelDepthIsClamped()
	{
		Program.Start("CustomProfileExample");
		// Even a huge scroll held for 120 frames stops at z 25 one way and at z -10 the other.
		Engine.SetAxis("Mouse ScrollWheel", 1000);
		Scene.Step(120);
		Assert.Equal(25f, Cube().transform.position.z, 3);
		Engine.SetAxis("Mouse ScrollWheel", -1000);
		Scene.Step(120);
		Assert.Equal(-10f, Cube().transform.position.z, 3);
	}

	[Fact]
	public void TiltTurnsTheGyroCubeFromItsCalibration()
	{
		// The gyro is set before the start, so the scene calibrates against a 20-degree tilt, and
		// the yaw holds steady once 12 frames have passed.
		Engine.SetGyro(Quaternion.Euler(20, 0, 0));
		Program.Start("GyroExample");
		Scene.Step(12);
		float calibrated = Yaw();
		Scene.Step(30);
		Assert.Equal(calibrated, Yaw(), 3);

		// 45 more degrees of tilt turns the cube about 125 degrees from its calibrated yaw.
		Engine.SetGyro(Quaternion.Euler(65, 0, 0));
		Scene.Step(30);
		Assert.Equal(calibrated - 125f, Yaw(), 0);

		// A touch recalibrates the cube: its yaw then holds at the new value.
		Engine.Touch();
		Scene.Step(1);
		float recalibrated = Yaw();
		Scene.Step(30);
		Assert.Equal(recalibrated, Yaw(), 3);
		Engine.SetGyro(Quaternion.identity);
	}

	[Fact]
	public void EachCubeFollowsItsPlayersDevice()
	{
		Program.Start("MultiplayerExample");
		// Each pad moves only its own cube: Cube 0 and Cube 1 follow pads 0 and 1, and Cube 2,
		// whose pad is left untouched, reads white at 0.2 alpha.
		Program.Pad(0).SetValue(InputControlType.Action4, 1);
		Program.Pad(1).SetValue(InputControlType.Action1, 1);
		Program.Pad(1).SetValue(InputControlType.Action2, 1);
		Program.Pad(1).SetValue(InputControlType.LeftStickX, -0.5f);
		Scene.Step(15);
		Assert.Equal(Color.yellow, Colour("Cube 0"));
		Assert.Equal(Color.green, Colour("Cube 1"));
		Assert.Equal(62.5f, Yaw("Cube 1"), 1);
		Assert.Equal(0f, Yaw("Cube 0"), 3);
		Assert.Equal(new Color(1, 1, 1, 0.2f), Colour("Cube 2"));
	}

	[Fact]
	public void DirectionPressesMoveTheFocusAlongTheLinks()
	{
		Program.Start("InterfaceMovement");
		InterfaceMovement.ButtonManager manager = Object.FindObjectOfType<InterfaceMovement.ButtonManager>();
		// Half tilt down for two frames moves the focus to Button 1,1.
		Program.Pad(0).SetValue(InputControlType.LeftStickY, -0.5f);
		Scene.Step(2);
		Assert.Equal("Button 1,1", manager.focusedButton.name);

		// Full down held for 30 frames moves one more step, to Button 2,1: the focused button is
		// opaque, the one left behind is at half alpha, and the focus marker sits on the focused
		// button.
		Program.Pad(0).SetValue(InputControlType.LeftStickY, -1);
		Scene.Step(30);
		Assert.Equal("Button 2,1", manager.focusedButton.name);
		Assert.Equal(1f, Colour("Button 2,1").a);
		Assert.Equal(0.5f, Colour("Button 1,1").a);
		Assert.Equal(manager.focusedButton.transform.position, Cube("Button Focus").transform.position);

		// A diagonal press moves twice in one frame: up, then right.
		Program.Pad(0).SetValue(InputControlType.LeftStickY, 0);
		Scene.Step(1);
		Program.Pad(0).SetValue(InputControlType.DPadUp, 1);
		Program.Pad(0).SetValue(InputControlType.DPadRight, 1);
		Scene.Step(1);
		Assert.Equal("Button 1,2", manager.focusedButton.name);
	}
}
