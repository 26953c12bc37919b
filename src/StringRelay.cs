/*
 * Passes a string through unchanged. Each pull on Output calls GetString on Input and returns the
 * result.
 */
using UnityEngine;

public class StringRelay : NiModularBase {

	public StringPuller input = new StringPuller();
	public StringSource output = new StringSource();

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

	string GetValue(){
		return input.GetString();
	}

}
