/*
 * Exposes an int produced by onGetValue as a port, widening it to double or float, formatting it
 * as a string, repeating it in all vector components or wrapping it in a one-element array. A null
 * result stays null for every pull type; impulses call the delegate and ignore the value.
 */
using UnityEngine;
using System;

[System.Serializable]
public class IntSource : NiModularBase.Port {

	/// <summary>
	/// This delegate is invoked by this IntSource during pull requests and impulses.
	/// </summary>
	public OnGetValue onGetValue;
	public IntSource () {}

	public delegate int? OnGetValue ();
	
	public override int? PullInt () {
		return onGetValue();
	}
	public override double? PullDouble () {
		int? val = onGetValue();
		return val != null ? (double) val : (double?) null;
	}

	public override float? PullFloat () {
		int? val = onGetValue();
		return val != null ? (float) val : (float?) null;
	}
	public override string PullString () {
		int? val = onGetValue();
		if (val != null) {
			return val.ToString();
		}
		return null;
	}
	public override Vector3? PullVector3 () {
		int? val = onGetValue();
		if (val != null) {
			// A value of 3 gives (3, 3, 3).
			return new Vector3((float) val, (float) val, (float) val);
		}
		return null;
	}
	public override float[] PullFloatArray () {
		int? val = onGetValue();
		if (val != null) {
			return new float[] { (float) val };
		}
		return null;
	}
	public override void PushImpulse () {
		onGetValue();
	}
}
