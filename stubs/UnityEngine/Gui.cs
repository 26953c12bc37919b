// Stand-in for the Unity engine (UnityEngine): immediate-mode GUI and gizmos. Nothing is rendered:
// the Repaint pass's text goes to Engine.ScreenText and each gizmo drawn to Engine.DrawGizmos. It is
// no engine.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;
		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
		public bool Contains(Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
	}

	public enum EventType { MouseDown, MouseUp, MouseDrag, Repaint }

	public class Event
	{
		public static Event current;
		public EventType type;
		public int button;
		public Vector2 mousePosition;
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
	}

	public static class GUI
	{
		public static void Label(Rect position, string text)
		{
			if (Event.current.type == EventType.Repaint) Engine.ScreenText.Add(text);
		}

		// True on a left button's release inside it.
		public static bool Button(Rect position, string text)
		{
			Label(position, "[" + text + "]");
			Event e = Event.current;
			return e.type == EventType.MouseUp && e.button == 0 && position.Contains(e.mousePosition);
		}

		// A left press or drag inside it sets the value from the pointer's x.
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			Event e = Event.current;
			if ((e.type == EventType.MouseDown || e.type == EventType.MouseDrag) && e.button == 0 && position.Contains(e.mousePosition))
			{
				return Mathf.Lerp(leftValue, rightValue, (e.mousePosition.x - position.x) / position.width);
			}
			return value;
		}

		public static void DrawTexture(Rect position, Texture image) { }
	}

	public static class Gizmos
	{
		internal static List<string> drawn = new List<string>();
		public static Color color = Color.white;
		public static Matrix4x4 matrix = Matrix4x4.identity;

		public static void DrawLine(Vector3 from, Vector3 to)
		{
			drawn.Add("line " + matrix.MultiplyPoint(from) + " to " + matrix.MultiplyPoint(to) + " " + color);
		}

		public static void DrawFrustum(Vector3 center, float fov, float maxRange, float minRange, float aspect)
		{
			drawn.Add("frustum at " + matrix.MultiplyPoint(center) + " toward " + matrix.MultiplyVector(Vector3.forward) + " fov " + fov.ToString(CultureInfo.InvariantCulture) + " " + color);
		}
	}
}
