using InControl;


namespace GyroExample
{
	// The following Profile maps the gyro's tilt onto the left stick.

	// It is loaded with the InputManager's AddCustomProfile() method.

	public class GyroProfile : UnityInputDeviceProfile
	{
		/// <summary>
		/// Tilt through the gyro drives the left stick.
		/// </summary>
		public GyroProfile()
		{
			Name = "Gyro";

			AnalogMappings = new[]
			{
				new InputControlMapping
				{
					Handle = "Tilt X",
					Target = InputControlType.LeftStickX,
					Source = new UnityGyroAxisSource( UnityGyroAxisSource.GyroAxis.X ),
					Raw = true
				},
				new InputControlMapping
				{
					Handle = "Tilt Y",
					Target = InputControlType.LeftStickY,
					Source = new UnityGyroAxisSource( UnityGyroAxisSource.GyroAxis.Y ),
					Raw = true
				}
			};
		}
	}
}
