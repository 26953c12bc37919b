using UnityEngine;
using InControl;


namespace CustomProfileExample
{
	// The following Profile is built to use keyboard and mouse.

	// This profile can be placed under a Plugins/InControl/Devices folder in your
	// project to have it automatically added to InControl on startup.

	// Or, it can be loaded manually using the InputManager's AddCustomProfile() method.

	// Full documentation for writing input profiles is located here:
	// http://www.gallantgames.com/pages/incontrol-input-profiles

	public class KeyboardAndMouseProfile : UnityInputDeviceProfile
	{	
		/// <summary>
		/// Maps keyboard and mouse onto InControl's gamepad controls, so game code reads either
		/// through the same actions.
		/// </summary>
		public KeyboardAndMouseProfile()
		{
			Name = "Keyboard/Mouse";
			Meta = "A keyboard and mouse combination profile appropriate for FPS.";

			SupportedPlatforms = new[]
			{
				"Windows",
				"Mac",
				"Linux"
			};

			Sensitivity = 1.0f;
			// A lower dead zone of 0 and an upper of 1 leave key and mouse values unclipped.
			LowerDeadZone = 0.0f;
			UpperDeadZone = 1.0f;

			ButtonMappings = new[]
			{
				new InputControlMapping
				{
					// The next mapping also targets Action1, so either the mouse button or F
					// fires.
					Handle = "Fire - Mouse",
					Target = InputControlType.Action1,
					Source = MouseButton0
				},
				new InputControlMapping
				{
					Handle = "Fire - Keyboard",
					Target = InputControlType.Action1,
					Source = KeyCodeButton( KeyCode.F )
				},
				new InputControlMapping
				{
					Handle = "AltFire",
					Target = InputControlType.Action2,
					Source = MouseButton2
				},
				new InputControlMapping
				{
					Handle = "Middle",
					Target = InputControlType.Action3,
					Source = MouseButton1
				},
				new InputControlMapping
				{
					Handle = "Jump",
					Target = InputControlType.Action4,
					Source = KeyCodeButton( KeyCode.Space )
				}
			};

			// Arrow keys repeat the WASD mappings. Mouse axes feed the right stick and scroll
			// wheel, scaled by 0.1.
			AnalogMappings = new[]
			{
				new InputControlMapping
				{
					Handle = "Move X",
					Target = InputControlType.LeftStickX,
					Source = KeyCodeAxis( KeyCode.A, KeyCode.D )
				},
				new InputControlMapping
				{
					Handle = "Move Y",
					Target = InputControlType.LeftStickY,
					Source = KeyCodeAxis( KeyCode.S, KeyCode.W )
				},
				new InputControlMapping
				{
					Handle = "Move X Alternate",
					Target = InputControlType.LeftStickX,
					Source = KeyCodeAxis( KeyCode.LeftArrow, KeyCode.RightArrow )
				},
				new InputControlMapping
				{
					Handle = "Move Y Alternate",
					Target = InputControlType.LeftStickY,
					Source = KeyCodeAxis( KeyCode.DownArrow, KeyCode.UpArrow )
				},
				new InputControlMapping
				{
					Handle = "Look X",
					Target = InputControlType.RightStickX,
					Source = MouseXAxis,
					Raw = true,
					Scale = 0.1f
				},
				new InputControlMapping
				{
					Handle = "Look Y",
					Target = InputControlType.RightStickY,
					Source = MouseYAxis,
					Raw = true,
					Scale = 0.1f
				},
				new InputControlMapping
				{
					Handle = "Look Z",
					Target = InputControlType.ScrollWheel,
					Source = MouseScrollWheel,
					Raw = true,
					Scale = 0.1f
				}
			};
		}
	}
}
