/*
 * Samples an array at a fractional position pulled from Input; an empty array gives null.
 */
using UnityEngine;

// returns a value from the array that lies between elements (smoothly interpolated)

public class IndexOnFloatArray : NiModularBase {
	public FloatPuller input = new FloatPuller();
	public FloatArrayPuller floatArrayPuller = new FloatArrayPuller();

	public FloatSource output = new FloatSource();

	public override void SetPortNames(){
		input.portName = "Input";
		floatArrayPuller.portName = "Float Array";
		output.portName = "Output";
	}

	public override Port[] ListPorts(){
		return new Port[]{input, floatArrayPuller, output};
	}

	protected override void Awake(){
		base.Awake();
		output.onGetValue = OnGetValue;
	}

	float? OnGetValue(){

		float value = input.GetValue();
		float[] array = floatArrayPuller.GetValue();

		if (array.Length == 0) return null;

		// Both indices are clamped, so positions past the end return the last element. For
		// example, array {0,10,20} at 1.25 blends 10 and 20 by 0.25, giving 12.5.
		float floorVal = array[Mathf.Clamp((int)value, 0, array.Length - 1)];
		float ceilVal = array[Mathf.Clamp((int)value + 1, 0, array.Length - 1)];
		return Mathf.Lerp(floorVal, ceilVal, value % 1f);
	}
}
