using UnityEngine;


namespace CustomProfileExample
{
	/// <summary>
	/// Colours the cube by the held action, rotates it with direction and right stick, and moves
	/// its depth with the scroll wheel.
	/// </summary>
	public class CubeController : MonoBehaviour
	{
		Vector3 targetPosition;


		void Start()
		{
			targetPosition = transform.position;
		}


		void Update()
		{
			var inputDevice = InControl.InputManager.ActiveDevice;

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


			// Here we get an input control directly by enum, and use it in the same way as a normal axis.

			InControl.InputControl scrollWheel = inputDevice.GetControl( InControl.InputControlType.ScrollWheel );
			// Depth stays within -10..25, and the cube chases it at 25 units per second.
			targetPosition.z = Mathf.Clamp( targetPosition.z + scrollWheel, -10.0f, 25.0f );
			transform.position = Vector3.MoveTowards( transform.position, targetPosition, Time.deltaTime * 25.0f );


			// Pretty simple vibration convenience method. Values must be 0.0 to 1.0.
			InControl.InputManager.ActiveDevice.Vibrate( inputDevice.LeftTrigger, inputDevice.RightTrigger );
		}
	}
}
