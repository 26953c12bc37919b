/*
 * Passes a double through unchanged. Each pull on the Output port pulls the Input port and returns
 * its value, so the node only extends or reroutes a connection.
 */
using UnityEngine;

public class DoubleRelay : NiModularBase {

	public DoublePuller input = new DoublePuller();
	public DoubleSource output = new DoubleSource();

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

	double? GetValue(){
		return input.GetValue();
	}

}
