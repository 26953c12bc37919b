/*
 * Repeats the pulled input array once for each entry of clones, adds that entry to every element,
 * and serves the joined result from Output.
 */
using UnityEngine;

public class FloatArrayOffsetCloner : NiModularBase {

	public float[] clones;

	public FloatArrayPuller input = new FloatArrayPuller();

	public FloatArraySource output = new FloatArraySource();


	public override void SetPortNames(){
		input.portName = "Input";
		output.portName = "Output";
	}
	
	public override Port[] ListPorts(){
		return new Port[]{input, output};
	}
	
	protected override void Awake(){
		base.Awake();
		output.onGetValue = GetValue;
	}
	
	float[] GetValue(){
		
		float[] array = input.GetValue();
		
		if (array.Length == 0) return new float[0];
		
		// The result is grouped by clone: input {0,1} with clones {10,20} gives {10,11,20,21}. An
		// empty clones array gives an empty result.
		float[] newArray = new float[array.Length * clones.Length];

		int newArrayCounter = 0;
		for (int i = 0; i < clones.Length; i++){
			for (int j = 0; j < array.Length; j++){
				newArray[newArrayCounter] = clones[i] + array[j];
				newArrayCounter++;
			}
		}

		return newArray;
	}
}
