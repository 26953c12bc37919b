using System.Collections;
using UnityEngine;
using InControl;


namespace GyroExample
{
	public class CubeController : MonoBehaviour
	{
		void Start()
		{
			StartCoroutine( CalibrateGyro() );
		}


		/// <summary>
		/// Runs once, 0.1 s after start. Touches can recalibrate later.
		/// </summary>
		IEnumerator CalibrateGyro()
		{
			// Give the device a moment before calibrating.
			yield return new WaitForSeconds( 0.1f );
			UnityGyroAxisSource.Calibrate();
		}


		void Update()
		{
			if (Input.touchCount > 0)
			{
				// Allow recalibration by tapping the screen (off to the side somewhere please).
				for (int i = 0; i < Input.touchCount; i++)
				{
					// Every touch beginning this frame recalibrates, so several simultaneous
					// touches calibrate several times.
					if (Input.GetTouch( i ).phase == TouchPhase.Began)
					{
						UnityGyroAxisSource.Calibrate();
					}
				}
			}


			var inputDevice = InControl.InputManager.ActiveDevice;

			transform.Rotate( Vector3.down, 500.0f * Time.deltaTime * inputDevice.LeftStickX, Space.World );
			transform.Rotate( Vector3.right, 500.0f * Time.deltaTime * inputDevice.LeftStickY, Space.World );
		}
	}
}
