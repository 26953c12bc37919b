/*
 * Serves the fixed doubleValue on every pull and shows that value in the port name.
 */
using UnityEngine;

public class StaticDouble : NiModularBase {
	public double doubleValue;

	public DoubleSource output = new DoubleSource();

	public override void SetPortNames(){
		output.portName = "Double: " + doubleValue.ToString();
	}

	public override Port[] ListPorts(){
		return new Port[]{output
		};
	}

	protected override void Awake(){
		base.Awake();
		output.onGetValue = GetValue;
	}

	double? GetValue(){
		return doubleValue;
	}
}
