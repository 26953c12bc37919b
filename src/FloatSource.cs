/*
 * Exposes a float produced by onGetValue as a port. It widens the value to double, rounds it to
 * int, formats it as a string, repeats it in a vector or wraps it in a one-element array. A null
 * result stays null for every pull type; impulses call the delegate and ignore the value.
 */
using UnityEngine;
using System;

[System.Serializable]
public class FloatSource : NiModularBase.Port {

	/// <summary>
	/// This delegate is invoked by this FloatSource during pull requests and impulses.
	/// </summary>
	public OnGetValue onGetValue;
	public FloatSource () {}

	public delegate float? OnGetValue ();
	
	public override float? PullFloat () {
		return onGetValue();
	}
	public override double? PullDouble () {
		float? val = onGetValue();
		return val != null ? (double) val : (double?) null;
	}
	public override int? PullInt () {
		float? val = onGetValue();
		if (val != null) {
			// Mathf.RoundToInt sends halves to the even neighbour, so 0.5 gives 0 and 1.5 gives 2.
			return Mathf.RoundToInt((float) val);
		}
		return null;
	}
	public override string PullString () {
		float? val = onGetValue();
		if (val != null) {
			return val.ToString();
		}
		return null;
	}
	public override Vector3? PullVector3 () {
		float? val = onGetValue();
		if (val != null) {
			return new Vector3((float) val, (float) val, (float) val);
		}
		return null;
	}
	public override float[] PullFloatArray () {
		float? val = onGetValue();
		if (val != null) {
			return new float[] { (float) val };
		}
		return null;
	}
	public override void PushImpulse () {
		onGetValue();
	}
}
