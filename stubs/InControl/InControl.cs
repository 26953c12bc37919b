// A small working replacement of the InControl input library (namespace InControl), written from
// its callers in src/: controls, devices, the input manager and keyboard/mouse/gyro profiles.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace InControl
{
	public enum InputControlType
	{
		None,
		LeftStickX, LeftStickY, RightStickX, RightStickY,
		DPadUp, DPadDown, DPadLeft, DPadRight,
		Action1, Action2, Action3, Action4,
		LeftBumper, RightBumper, LeftTrigger, RightTrigger,
		ScrollWheel
	}

	public class InputControl
	{
		public float Value { get; private set; }
		public bool IsPressed { get { return Value > 0; } }
		public bool WasPressed { get; private set; }

		internal bool UpdateWithValue(float value)
		{
			bool changed = value != Value;
			bool was = IsPressed;
			Value = value;
			WasPressed = IsPressed && !was;
			return changed;
		}

		public static implicit operator bool(InputControl control) { return control.IsPressed; }
		public static implicit operator float(InputControl control) { return control.Value; }
	}

	public class TwoAxisInputControl
	{
		/// <summary>How far an axis must go for its direction to count as pressed.</summary>
		public static float StateThreshold = 0.1f;

		public float X { get; private set; }
		public float Y { get; private set; }
		public InputControl Up = new InputControl();
		public InputControl Down = new InputControl();
		public InputControl Left = new InputControl();
		public InputControl Right = new InputControl();

		internal void UpdateWithAxes(float x, float y)
		{
			X = x;
			Y = y;
			Up.UpdateWithValue(y > StateThreshold ? y : 0);
			Down.UpdateWithValue(-y > StateThreshold ? -y : 0);
			Left.UpdateWithValue(-x > StateThreshold ? -x : 0);
			Right.UpdateWithValue(x > StateThreshold ? x : 0);
		}
	}

	public class InputDevice
	{
		Dictionary<InputControlType, InputControl> controls = new Dictionary<InputControlType, InputControl>();
		Dictionary<InputControlType, float> values = new Dictionary<InputControlType, float>();
		public TwoAxisInputControl Direction = new TwoAxisInputControl();
		public float LeftVibration;
		public float RightVibration;

		public InputDevice()
		{
			foreach (InputControlType type in Enum.GetValues(typeof(InputControlType))) controls[type] = new InputControl();
		}

		public InputControl GetControl(InputControlType type) { return controls[type]; }

		/// <summary>By the control type's name.</summary>
		public InputControl GetControlByName(string name)
		{
			return controls[(InputControlType)Enum.Parse(typeof(InputControlType), name)];
		}

		public InputControl LeftStickX { get { return controls[InputControlType.LeftStickX]; } }
		public InputControl LeftStickY { get { return controls[InputControlType.LeftStickY]; } }
		public InputControl RightStickX { get { return controls[InputControlType.RightStickX]; } }
		public InputControl RightStickY { get { return controls[InputControlType.RightStickY]; } }
		public InputControl LeftTrigger { get { return controls[InputControlType.LeftTrigger]; } }
		public InputControl RightTrigger { get { return controls[InputControlType.RightTrigger]; } }
		public InputControl Action1 { get { return controls[InputControlType.Action1]; } }
		public InputControl Action2 { get { return controls[InputControlType.Action2]; } }
		public InputControl Action3 { get { return controls[InputControlType.Action3]; } }
		public InputControl Action4 { get { return controls[InputControlType.Action4]; } }

		/// <summary>
		/// This stub only stores the two motor strengths. In InControl, Vibrate passes them on to
		/// the device's motors.
		/// </summary>
		public void Vibrate(float leftMotor, float rightMotor)
		{
			LeftVibration = leftMotor;
			RightVibration = rightMotor;
		}

		/// <summary>Sets a control as a gamepad would; it takes effect at the next update.</summary>
		public void SetValue(InputControlType type, float value) { values[type] = value; }

		protected virtual float ReadValue(InputControlType type)
		{
			float value;
			return values.TryGetValue(type, out value) ? value : 0;
		}

		// Returns whether any control changed.
		internal bool Update()
		{
			bool changed = false;
			foreach (KeyValuePair<InputControlType, InputControl> pair in controls) changed |= pair.Value.UpdateWithValue(ReadValue(pair.Key));
			float dx = Value(InputControlType.DPadRight) - Value(InputControlType.DPadLeft);
			float dy = Value(InputControlType.DPadUp) - Value(InputControlType.DPadDown);
			if (dx != 0 || dy != 0) Direction.UpdateWithAxes(dx, dy);
			else Direction.UpdateWithAxes(LeftStickX, LeftStickY);
			return changed;
		}

		float Value(InputControlType type) { return controls[type].Value; }
	}

	public static class InputManager
	{
		static List<InputDevice> devices = new List<InputDevice>();
		static InputDevice active;
		static InputDevice atRest = new InputDevice();
		static int updatedFrame = -1;

		public static List<InputDevice> Devices { get { UpdateDevices(); return devices; } }

		/// <summary>The device that last changed, else the first, else one at rest.</summary>
		public static InputDevice ActiveDevice
		{
			get
			{
				UpdateDevices();
				return active ?? (devices.Count > 0 ? devices[0] : atRest);
			}
		}

		public static void AttachDevice(InputDevice device) { devices.Add(device); }

		/// <summary>
		/// This stub attaches a device for the profile at once and ignores SupportedPlatforms.
		/// InControl uses a profile only on the platforms it supports.
		/// </summary>
		public static void AddCustomProfile(UnityInputDeviceProfile profile) { AttachDevice(new UnityInputDevice(profile)); }

		/// <summary>Detaches every device; the host calls it before a scene starts anew.</summary>
		public static void Reset()
		{
			devices.Clear();
			active = null;
			TwoAxisInputControl.StateThreshold = 0.1f;
		}

		// Every device updates once a frame, on first use in that frame.
		static void UpdateDevices()
		{
			if (updatedFrame == Time.frameCount) return;
			updatedFrame = Time.frameCount;
			foreach (InputDevice device in devices) if (device.Update()) active = device;
		}
	}
}
