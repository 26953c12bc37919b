/*
 * Passes a float array through unchanged. Each pull on Output pulls Input and returns the same
 * array it received.
 */
using UnityEngine;

public class FloatArrayRelay : NiModularBase {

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
		return input.GetValue();
	}

}
