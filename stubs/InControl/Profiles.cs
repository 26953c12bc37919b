// A small working replacement of the InControl input library (namespace InControl): device
// profiles that map Unity's keyboard, mouse and gyro onto a device's controls.
using System;
using UnityEngine;

namespace InControl
{
	public interface InputControlSource
	{
		float GetValue();
	}

	public class InputControlMapping
	{
		public string Handle;
		public InputControlType Target;
		public InputControlSource Source;
		public bool Raw;
		public float Scale = 1;
	}

	public class UnityInputDeviceProfile
	{
		public string Name;
		public string Meta;
		public string[] SupportedPlatforms;
		public float Sensitivity = 1;
		public float LowerDeadZone = 0.2f;
		public float UpperDeadZone = 0.9f;
		public InputControlMapping[] ButtonMappings = new InputControlMapping[0];
		public InputControlMapping[] AnalogMappings = new InputControlMapping[0];

		class Source : InputControlSource
		{
			Func<float> read;
			public Source(Func<float> read) { this.read = read; }
			public float GetValue() { return read(); }
		}

		protected static InputControlSource MouseButton0 = new Source(() => Input.GetMouseButton(0) ? 1 : 0);
		protected static InputControlSource MouseButton1 = new Source(() => Input.GetMouseButton(1) ? 1 : 0);
		protected static InputControlSource MouseButton2 = new Source(() => Input.GetMouseButton(2) ? 1 : 0);
		protected static InputControlSource MouseXAxis = new Source(() => Input.GetAxisRaw("Mouse X"));
		protected static InputControlSource MouseYAxis = new Source(() => Input.GetAxisRaw("Mouse Y"));
		protected static InputControlSource MouseScrollWheel = new Source(() => Input.GetAxisRaw("Mouse ScrollWheel"));

		protected static InputControlSource KeyCodeButton(params KeyCode[] keys)
		{
			return new Source(() => Array.Exists(keys, Input.GetKey) ? 1 : 0);
		}

		protected static InputControlSource KeyCodeAxis(KeyCode negative, KeyCode positive)
		{
			return new Source(() => (Input.GetKey(positive) ? 1 : 0) - (Input.GetKey(negative) ? 1 : 0));
		}

		// A value that is not Raw passes the dead zones and Sensitivity; Scale multiplies. Where
		// several mappings feed one target, the largest magnitude wins.
		internal float Read(InputControlType target)
		{
			float result = 0;
			foreach (InputControlMapping[] mappings in new[] { ButtonMappings, AnalogMappings })
			{
				foreach (InputControlMapping mapping in mappings)
				{
					if (mapping.Target != target) continue;
					float value = mapping.Source.GetValue();
					if (!mapping.Raw)
					{
						float magnitude = Mathf.Clamp01((Math.Abs(value) - LowerDeadZone) / (UpperDeadZone - LowerDeadZone));
						value = Math.Sign(value) * magnitude * Sensitivity;
					}
					value *= mapping.Scale;
					if (Math.Abs(value) > Math.Abs(result)) result = value;
				}
			}
			return result;
		}
	}

	/// <summary>A device that reads its controls through a profile.</summary>
	public class UnityInputDevice : InputDevice
	{
		UnityInputDeviceProfile profile;
		public UnityInputDevice(UnityInputDeviceProfile profile) { this.profile = profile; }
		protected override float ReadValue(InputControlType type) { return profile.Read(type); }
	}

	/// <summary>One tilt axis of Input.gyro.attitude, measured from the attitude that Calibrate
	/// last took: -1 to 1 over -90 to 90 degrees.</summary>
	public class UnityGyroAxisSource : InputControlSource
	{
		public enum GyroAxis { X, Y }
		static Quaternion calibration = Quaternion.identity;
		GyroAxis axis;

		public UnityGyroAxisSource(GyroAxis axis) { this.axis = axis; }

		public static void Calibrate() { calibration = Input.gyro.attitude; }

		public float GetValue()
		{
			Vector3 euler = (Quaternion.Inverse(calibration) * Input.gyro.attitude).eulerAngles;
			float angle = axis == GyroAxis.X ? euler.x : euler.y;
			return Mathf.Clamp(Mathf.DeltaAngle(0, angle) / 90, -1, 1);
		}
	}
}
