// Stand-in for the Unity engine (UnityEngine): AnimationCurve and Gradient, evaluated as Unity
// documents them. It is no engine.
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
		public Keyframe[] keys;

		public AnimationCurve(params Keyframe[] keys)
		{
			this.keys = (Keyframe[])keys.Clone();
			System.Array.Sort(this.keys, (p, q) => p.time.CompareTo(q.time));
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
			float s = (time - k0.time) / dt, s2 = s * s, s3 = s2 * s;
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
			int n = colorKeys.Length;
			if (n > 0)
			{
				float[] r = new float[n], g = new float[n], b = new float[n], t = new float[n];
				for (int i = 0; i < n; i++)
				{
					r[i] = colorKeys[i].color.r;
					g[i] = colorKeys[i].color.g;
					b[i] = colorKeys[i].color.b;
					t[i] = colorKeys[i].time;
				}
				c.r = Blend(t, r, time);
				c.g = Blend(t, g, time);
				c.b = Blend(t, b, time);
			}
			if (alphaKeys.Length > 0)
			{
				float[] a = new float[alphaKeys.Length], t = new float[alphaKeys.Length];
				for (int i = 0; i < a.Length; i++)
				{
					a[i] = alphaKeys[i].alpha;
					t[i] = alphaKeys[i].time;
				}
				c.a = Blend(t, a, time);
			}
			return c;
		}

		static float Blend(float[] times, float[] values, float time)
		{
			if (time <= times[0]) return values[0];
			for (int i = 1; i < times.Length; i++)
			{
				if (time <= times[i]) return Mathf.Lerp(values[i - 1], values[i], (time - times[i - 1]) / (times[i] - times[i - 1]));
			}
			return values[values.Length - 1];
		}
	}
}
