using UnityEngine;
using InControl;

namespace InterfaceMovement
{
	public class ButtonManager : MonoBehaviour
	{
		// Keeps track of what is the current focused button.
		public Button focusedButton;


		void Awake() 
		{
			// Set a more sensitive threshold for our direction than the default 0.1.
			TwoAxisInputControl.StateThreshold = 0.7f;
		}


		void Update()
		{
			InputDevice inputDevice = InputManager.ActiveDevice;

			// Use our active device to check which direction we push the directional pad in.
			// Then move the focused button in that direction.
			if (inputDevice.Direction.Up.WasPressed) 
			{
				// Each direction is checked in turn against the updated focus. A diagonal press
				// can move twice in one frame, for example up and then left.
				MoveFocusTo( focusedButton.up );
			}
			if (inputDevice.Direction.Down.WasPressed)
			{
				MoveFocusTo( focusedButton.down );
			}
			if (inputDevice.Direction.Left.WasPressed) 
			{
				MoveFocusTo( focusedButton.left );
			}
			if (inputDevice.Direction.Right.WasPressed) 
			{
				MoveFocusTo( focusedButton.right );
			}
		}


		// Moves the focus to a new button.
		void MoveFocusTo( Button newFocusedButton )
		{
			// Check if there is a button in the input direction.
			if (newFocusedButton != null) 
			{
				focusedButton = newFocusedButton;
			}
		}
	}
}
