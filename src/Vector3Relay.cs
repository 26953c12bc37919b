/*
 * Passes a Vector3 through unchanged. Each pull on Output calls GetVector on Input and returns
 * that vector.
 */
using UnityEngine;

public class Vector3Relay : NiModularBase {

	public Vector3Puller input = new Vector3Puller();
	public Vector3Source output = new Vector3Source();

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

	Vector3? GetValue(){
		return input.GetVector();
	}

}
