using UnityEngine;

namespace InterfaceMovement
{
	public class Button : MonoBehaviour
	{
		public Button up;		// The button to use when up is pressed.
		public Button down;		// The button to use when down is pressed.
		public Button left;		// The button to use when left is pressed.
		public Button right;	// The button to use when right is pressed.

		
		void Update()
		{
			// Compare this button with the button manager's focused button.
			var focused = transform.parent.GetComponent<ButtonManager>().focusedButton == this;

			// Fade in this button if it is focused; otherwise, fade it out.
			var color = renderer.material.color;
			// At 3 per second, a full swing between 0.5 and 1 takes about 0.17 s.
			color.a = Mathf.MoveTowards( color.a, focused ? 1.0f : 0.5f, Time.deltaTime * 3.0f );
			renderer.material.color = color;
		}
	}
}
