/*
 * Exposes a float array produced by onGetValue as a port: scalar pulls take the first element,
 * string pulls format it, and vector pulls fill components from up to the first three elements. An
 * empty array yields null for scalar, string and vector pulls; impulses call the delegate and
 * discard the array.
 */
using UnityEngine;
using System;

[System.Serializable]
public class FloatArraySource : NiModularBase.Port {

	/// <summary>
	/// This delegate is invoked by this FloatArraySource during pull requests and impulses.
	/// </summary>
	public OnGetValue onGetValue;
	public FloatArraySource () {}

	public delegate float[] OnGetValue ();
	
	public override float[] PullFloatArray () {
		return onGetValue();
	}
	public override int? PullInt () {
		float[] val = onGetValue();
		if (val.Length >= 1) {
			return Mathf.RoundToInt(val[0]);
		}
		return null;
	}
	public override float? PullFloat () {
		float[] val = onGetValue();
		if (val.Length >= 1) {
			return val[0];
		} 
		return null;
	}
	public override double? PullDouble () {
		float[] val = onGetValue();
		if (val.Length >= 1) {
			return val[0];
		} 
		return null;
	}
	public override string PullString () {
		float[] val = onGetValue();
		if (val.Length >= 1) {
			return val[0].ToString();
		}
		return null;
	}
	public override Vector3? PullVector3 () {
		float[] val = onGetValue();
		if (val.Length == 1) {
			return new Vector3(val[0], val[0], val[0]);
		}
		if (val.Length == 2) {
			// Two elements use the two-argument Vector3 constructor, which leaves z at 0, so [1,
			// 2] gives (1, 2, 0).
			return new Vector3(val[0], val[1]);
		}
		if (val.Length >= 3) {
			return new Vector3(val[0], val[1], val[2]);
		}
		return null;
	}
	public override void PushImpulse () {
		onGetValue();
	}
}
