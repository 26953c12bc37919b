using UnityEngine;
using InControl;


namespace MultiplayerExample
{
	/// <summary>
	/// Each cube follows one player slot. playerNum indexes InputManager.Devices from 0.
	/// </summary>
	public class CubeController : MonoBehaviour
	{
		public int playerNum;


		void Update()
		{
			// Slots at or beyond the device count get null and show a faint cube until a device
			// fills that index.
			InputDevice inputDevice = (InputManager.Devices.Count > playerNum) ? InputManager.Devices[playerNum] : null;
			if (inputDevice == null)
			{
				// No device, so fade out cube.
				renderer.material.color = new Color( 1.0f, 1.0f, 1.0f, 0.2f );
			}
			else
			{
				UpdateCubeWithInputDevice( inputDevice );
			}
		}


		void UpdateCubeWithInputDevice( InputDevice inputDevice )
		{
			// InControl's mapping enables us to think in terms of symbolic
			// actions rather than raw button / key input:

			if (inputDevice.Action1)
			{
				// Checked in order, so when several actions are held the earliest one sets the
				// colour.
				renderer.material.color = Color.green;
			}
			else
			if (inputDevice.Action2)
			{
				renderer.material.color = Color.red;
			}
			else
			if (inputDevice.Action3)
			{
				renderer.material.color = Color.blue;
			}
			else
			if (inputDevice.Action4)
			{
				renderer.material.color = Color.yellow;
			}
			else
			{
				renderer.material.color = Color.white;
			}

			// InControl exposes a rather slick Vector2 input control called
			// inputDevice.Direction. It is the equivalent of combining two
			// InputControls in a single structure, which enables normalization
			// and circularization of the input.

			transform.Rotate( Vector3.down, 500.0f * Time.deltaTime * inputDevice.Direction.X, Space.World );
			transform.Rotate( Vector3.right, 500.0f * Time.deltaTime * inputDevice.Direction.Y, Space.World );


			// The right stick rotates the cube as well.

			transform.Rotate( Vector3.down, 500.0f * Time.deltaTime * inputDevice.RightStickX, Space.World );
			// Adds to the direction rotation, so both at full tilt turn 1000° per second.
			transform.Rotate( Vector3.right, 500.0f * Time.deltaTime * inputDevice.RightStickY, Space.World );
		}
	}
}
