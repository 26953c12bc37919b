/*
 * Exposes a string produced by onGetValue as a port, parsing it with TryParse in the current
 * culture's number format for numeric pulls. Null or unparsable strings yield null. Vector and
 * array pulls parse the whole string as one float, then repeat or wrap it. Impulses call the
 * delegate and ignore the result.
 */
using UnityEngine;
using System;

[System.Serializable]
public class StringSource : NiModularBase.Port {

	/// <summary>
	/// This delegate is invoked by this StringSource during pull requests and impulses.
	/// </summary>
	public OnGetValue onGetValue;
	public StringSource () {}

	public delegate string OnGetValue ();
	
	public override string PullString () {
		return onGetValue();
	}
	public override double? PullDouble () {
		string val = onGetValue();
		double newDouble;
		if (val != null && double.TryParse(val, out newDouble)) {
			return newDouble;
		} 
		return null;
	}
	public override float? PullFloat () {
		string val = onGetValue();
		float newFloat;
		if (val != null && float.TryParse(val, out newFloat)) {
			return newFloat;
		} 
		return null;
	}
	public override int? PullInt () {
		string val = onGetValue();
		int newInt;
		// int.TryParse accepts only integer text, so a decimal string that PullFloat reads yields
		// null here.
		if (val != null && int.TryParse(val, out newInt)) {
			return newInt;
		} 
		return null;
	}
	public override Vector3? PullVector3 () {
		string val = onGetValue();
		float newFloat;
		if (val != null && float.TryParse(val, out newFloat)) {
			return new Vector3(newFloat, newFloat, newFloat);
		}
		return null;
	}
	public override float[] PullFloatArray () {
		string val = onGetValue();
		float newFloat;
		if (val != null && float.TryParse(val, out newFloat)) {
			return new float[] { newFloat };
		}
		return null;
	}
	public override void PushImpulse () {
		onGetValue();
	}
}
