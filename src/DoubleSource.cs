/*
 * Exposes a double produced by the onGetValue delegate as a port, converting it for each pull
 * type. A null result passes through as null for every type, and impulses call the delegate but
 * discard its value.
 */
using UnityEngine;
using System;

[Serializable]
public class DoubleSource : NiModularBase.Port {

	/// <summary>
	/// This delegate is invoked by this DoubleSource during pull requests and impulses.
	/// </summary>
	public OnGetValue onGetValue;
	public DoubleSource () {}

	public delegate double? OnGetValue ();
	
	public override double? PullDouble () {
		return onGetValue();
	}
	public override float? PullFloat () {
		double? val = onGetValue();
		if (val != null) {
			return (float) val;
		}
		return null;
	}
	public override int? PullInt () {
		double? val = onGetValue();
		if (val != null) {
			// The value is narrowed to float before rounding, and Mathf.RoundToInt sends halves to
			// the even neighbour, so 2.5 gives 2 and 3.5 gives 4.
			return Mathf.RoundToInt((float) val);
		}
		return null;
	}
	public override string PullString () {
		double? val = onGetValue();
		if (val != null) {
			return val.ToString();
		}
		return null;
	}
	public override Vector3? PullVector3 () {
		double? val = onGetValue();
		if (val != null) {
			// The scalar is repeated in all three components, so 1.5 gives (1.5, 1.5, 1.5).
			return new Vector3((float) val, (float) val, (float) val);
		}
		return null;
	}
	public override float[] PullFloatArray () {
		double? val = onGetValue();
		if (val != null) {
			return new float[] { (float) val };
		}
		return null;
	}
	public override void PushImpulse () {
		onGetValue();
	}
}
