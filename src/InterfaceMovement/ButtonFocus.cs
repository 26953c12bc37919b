using UnityEngine;

namespace InterfaceMovement
{
	public class ButtonFocus : MonoBehaviour
	{
		void Update()
		{
			// Move this transform to the position of the button manager's focused button.
			Button focused = transform.parent.GetComponent<ButtonManager>().focusedButton;
			// Moves at 10 units per second. The parent's manager must have a non-null
			// focusedButton.
			transform.position = Vector3.MoveTowards( transform.position, focused.transform.position, Time.deltaTime * 10.0f );
		}
	}
}
