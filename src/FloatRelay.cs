/*
 * Passes a float through unchanged. Each pull on Output pulls Input and returns that value.
 */
using UnityEngine;

public class FloatRelay : NiModularBase {

	public FloatPuller input = new FloatPuller();
	public FloatSource output = new FloatSource();

	public override void SetPortNames(){
		input.portName = "Input";
		output.portName = "Output";
	}

	public override Port[] ListPorts(){
		return new Port[]{input, output
		};
	}

	protected override void Awake(){
		base.Awake();
		output.onGetValue = GetValue;
	}

	float? GetValue(){
		return input.GetValue();
	}
}
