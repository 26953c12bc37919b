/*
 * Passes an int through unchanged. Each pull on Output pulls Input and returns that value.
 */
using UnityEngine;

public class IntRelay : NiModularBase {

	public IntPuller input = new IntPuller();
	public IntSource output = new IntSource();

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

	int? GetValue(){
		return input.GetValue();
	}

}
