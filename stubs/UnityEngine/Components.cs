// Stand-in for the Unity engine (UnityEngine): audio, light, renderer, camera and rigidbody as
// plain state, with no engine behind them.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioSource : Component
	{
		public float volume = 1;
		public float pitch = 1;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
	}

	public class Light : Component
	{
		public float intensity = 1;
	}

	public class Material : Object
	{
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
		public Color GetColor(string propertyName)
		{
			Color c;
			return colors.TryGetValue(propertyName, out c) ? c : Color.white;
		}
	}

	public class Renderer : Component
	{
		Material own;

		// This renderer's own copy, made on first use (and again once destroyed).
		public Material material
		{
			get
			{
				if (own == null) own = new Material { name = gameObject.name + " (Instance)" };
				return own;
			}
			set { own = value; }
		}
	}

	public enum DepthTextureMode { None, Depth }

	public class Camera : Component
	{
		public DepthTextureMode depthTextureMode;
	}

	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		public float mass = 1;
		public Vector3 velocity;
		public Vector3 angularVelocity;

		public void AddForce(Vector3 force, ForceMode mode) { velocity += Change(force, mode); }
		public void AddRelativeForce(Vector3 force, ForceMode mode) { AddForce(transform.rotation * force, mode); }
		public void AddTorque(Vector3 torque, ForceMode mode) { angularVelocity += Change(torque, mode); }
		public void AddRelativeTorque(Vector3 torque, ForceMode mode) { AddTorque(transform.rotation * torque, mode); }

		// Force and Acceleration act over one fixed step; Impulse and VelocityChange at once.
		Vector3 Change(Vector3 v, ForceMode mode)
		{
			switch (mode)
			{
				case ForceMode.Force: return v / mass * Time.fixedDeltaTime;
				case ForceMode.Acceleration: return v * Time.fixedDeltaTime;
				case ForceMode.Impulse: return v / mass;
				default: return v;
			}
		}
	}
}
