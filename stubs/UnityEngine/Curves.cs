// Stand-in for the Unity engine (UnityEngine): AnimationCurve and Gradient, evaluated as Unity
// documents them. It is no engine.
using System;

namespace UnityEngine
{
	public struct Keyframe
	{
		public float time;
		public float value;
		public float inTangent;
		public float outTangent;
		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			this.time = time;
			this.value = value;
			this.inTangent = inTangent;
			this.outTangent = outTangent;
		}
	}

	public class AnimationCurve
	{
		/// <summary>
		/// Here keys is a plain array, so writing keys[i] changes the curve at once. Unity's keys
		/// property returns a copy, which must be assigned back.
		/// </summary>
		public Keyframe[] keys;

		public AnimationCurve(params Keyframe[] keys)
		{
			this.keys = (Keyframe[])keys.Clone();
			Array.Sort(this.keys, (p, q) => p.time.CompareTo(q.time));
		}

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			float tangent = (valueEnd - valueStart) / (timeEnd - timeStart);
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0, tangent), new Keyframe(timeEnd, valueEnd, tangent, 0));
		}

		// Hermite segments between keys; the end values hold outside them; no keys give 0.
		public float Evaluate(float time)
		{
			if (keys.Length == 0) return 0;
			if (time <= keys[0].time) return keys[0].value;
			if (time >= keys[keys.Length - 1].time) return keys[keys.Length - 1].value;
			int i = 0;
			while (time > keys[i + 1].time) i++;
			Keyframe k0 = keys[i];
			Keyframe k1 = keys[i + 1];
			float dt = k1.time - k0.time;
			if (dt <= 0) return k1.value;
			float s = (time - k0.time) / dt;
			float s2 = s * s;
			float s3 = s2 * s;
			return (2 * s3 - 3 * s2 + 1) * k0.value + (s3 - 2 * s2 + s) * dt * k0.outTangent
				+ (-2 * s3 + 3 * s2) * k1.value + (s3 - s2) * dt * k1.inTangent;
		}
	}

	public struct GradientColorKey
	{
		public Color color;
		public float time;
		public GradientColorKey(Color color, float time)
		{
			this.color = color;
			this.time = time;
		}
	}

	public struct GradientAlphaKey
	{
		public float alpha;
		public float time;
		public GradientAlphaKey(float alpha, float time)
		{
			this.alpha = alpha;
			this.time = time;
		}
	}

	public class Gradient
	{
		public GradientColorKey[] colorKeys = new GradientColorKey[0];
		public GradientAlphaKey[] alphaKeys = new GradientAlphaKey[0];

		public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys)
		{
			this.colorKeys = colorKeys;
			this.alphaKeys = alphaKeys;
		}

		// Blends linearly between neighbouring keys; without keys, white.
		public Color Evaluate(float time)
		{
			Color c = Color.white;
			if (colorKeys.Length > 0)
			{
				c.r = Blend(colorKeys, k => k.time, k => k.color.r, time);
				c.g = Blend(colorKeys, k => k.time, k => k.color.g, time);
				c.b = Blend(colorKeys, k => k.time, k => k.color.b, time);
			}
			if (alphaKeys.Length > 0) c.a = Blend(alphaKeys, k => k.time, k => k.alpha, time);
			return c;
		}

		static float Blend<T>(T[] keys, Func<T, float> timeOf, Func<T, float> valueOf, float time)
		{
			if (time <= timeOf(keys[0])) return valueOf(keys[0]);
			for (int i = 1; i < keys.Length; i++)
			{
				float t0 = timeOf(keys[i - 1]);
				float t1 = timeOf(keys[i]);
				if (time <= t1) return Mathf.Lerp(valueOf(keys[i - 1]), valueOf(keys[i]), (time - t0) / (t1 - t0));
			}
			return valueOf(keys[keys.Length - 1]);
		}
	}
}
