/*
 * Exposes a vector produced by onGetValue as a port: float and double pulls give its magnitude,
 * integer pulls the rounded magnitude, strings use Vector3.ToString and arrays hold x, y, z. A
 * null vector yields null for every pull type.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Vector3Source : NiModularBase.Port {

	/// <summary>
	/// This delegate is invoked by this Vector3Source during pull requests and impulses.
	/// </summary>
	public OnGetValue onGetValue;
	public Vector3Source () {}

	public delegate Vector3? OnGetValue ();
	
	public override Vector3? PullVector3 () {
		return onGetValue();
	}
	public override double? PullDouble () {
		Vector3? val = onGetValue();
		if (val != null) {
			return val.Value.magnitude;
		}
		return null;
	}
	public override float? PullFloat () {
		Vector3? val = onGetValue();
		if (val != null) {
			return val.Value.magnitude;
		}
		return null;
	}
	public override int? PullInt () {
		Vector3? val = onGetValue();
		if (val != null) {
			// (3, 4, 0) has magnitude 5 and returns 5; (1, 1, 0) has magnitude about 1.41 and
			// returns 1.
			return Mathf.RoundToInt(((Vector3) val).magnitude);
		}
		return null;
	}
	public override string PullString () {
		Vector3? val = onGetValue();
		if (val != null) {
			return val.ToString();
		}
		return null;
	}
	public override float[] PullFloatArray () {
		Vector3? val = onGetValue();
		if (val != null) {
			return new float[] { val.Value.x, val.Value.y, val.Value.z };
		}
		return null;
	}
	/// <summary>
	/// Calls the delegate and discards the vector.
	/// </summary>
	public override void PushImpulse () {
		onGetValue();
	}
}
