// Stand-in for the Unity engine (UnityEngine): Input, read from what the host set through Engine.
// It is no engine.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { A, D, F, S, W, Space, UpArrow, DownArrow, LeftArrow, RightArrow }

	public enum TouchPhase { Began }

	public struct Touch
	{
		public TouchPhase phase;
	}

	public class Gyroscope
	{
		/// <summary>
		/// A plain field that stays identity until set, unlike Unity's attitude, which is read-only
		/// and follows the device's sensor.
		/// </summary>
		public Quaternion attitude = Quaternion.identity;
	}

	public static class Input
	{
		static HashSet<string> held = new HashSet<string>();
		static HashSet<string> pressed = new HashSet<string>();
		static HashSet<string> down = new HashSet<string>();
		static List<Event> events = new List<Event>();
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static Vector2 pointer;
		internal static bool touchBegan;
		static bool touching;

		public static Gyroscope gyro = new Gyroscope();

		// Unity's names: KeyCode.UpArrow is "up", KeyCode.Space is "space".
		static string Name(KeyCode key) { return key.ToString().Replace("Arrow", "").ToLowerInvariant(); }

		internal static void SetKey(string name, bool isDown)
		{
			int button = name.StartsWith("mouse ") ? int.Parse(name.Substring(6)) : -1;
			if (isDown && held.Add(name))
			{
				pressed.Add(name);
				if (button >= 0) events.Add(new Event { type = EventType.MouseDown, button = button, mousePosition = pointer });
			}
			else if (!isDown && held.Remove(name) && button >= 0)
			{
				events.Add(new Event { type = EventType.MouseUp, button = button, mousePosition = pointer });
			}
		}

		// With a button held, moving the pointer drags.
		internal static void SetPointer(float x, float y)
		{
			pointer = new Vector2(x, y);
			for (int i = 0; i < 3; i++)
			{
				if (held.Contains("mouse " + i)) events.Add(new Event { type = EventType.MouseDrag, button = i, mousePosition = pointer });
			}
		}

		internal static void BeginFrame()
		{
			down = pressed;
			pressed = new HashSet<string>();
			touching = touchBegan;
			touchBegan = false;
		}

		internal static List<Event> TakeEvents()
		{
			List<Event> taken = events;
			events = new List<Event>();
			return taken;
		}

		internal static void EndFrame() { axes.Clear(); }

		public static bool GetKey(KeyCode key) { return held.Contains(Name(key)); }
		public static bool GetKeyDown(string name) { return down.Contains(name); }
		public static bool anyKeyDown { get { return down.Count > 0; } }
		public static bool GetMouseButton(int button) { return held.Contains("mouse " + button); }
		public static bool GetMouseButtonDown(int button) { return down.Contains("mouse " + button); }

		public static float GetAxisRaw(string axisName)
		{
			float value;
			return axes.TryGetValue(axisName, out value) ? value : 0;
		}

		// A touch lasts one frame, in which it begins.
		public static int touchCount { get { return touching ? 1 : 0; } }
		/// <summary>
		/// Ignores the index and always gives a touch in the Began phase, unlike Unity, which
		/// returns the touch at that index with its own phase.
		/// </summary>
		public static Touch GetTouch(int index) { return new Touch { phase = TouchPhase.Began }; }
	}
}
