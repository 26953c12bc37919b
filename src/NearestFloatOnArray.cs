/*
 * Returns the element of a pulled float array closest to a pulled input value, or null when the
 * array is empty.
 */
using UnityEngine;

public class NearestFloatOnArray : NiModularBase {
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

		float nearestValue = array[0];
		float dist = Mathf.Abs(nearestValue - value);

		// A linear scan with strict less-than means the earlier element wins a tie; for example,
		// input 1.5 in {1,2} gives 1.
		for (int i = 1; i < array.Length; i++){
			float thisDist = Mathf.Abs(array[i] - value);
			if (thisDist < dist){
				dist = thisDist;
				nearestValue = array[i];
			}
		}

		return nearestValue;
	}
}
