/*
 * Serves the fixed intValue on every pull and shows that value in the port name.
 */
using UnityEngine;

public class StaticInt : NiModularBase {
	public int intValue;

	public IntSource output = new IntSource();

	public override void SetPortNames(){
		output.portName = "Int: " + intValue.ToString();
	}

	public override Port[] ListPorts(){
		return new Port[]{output
		};
	}

	protected override void Awake(){
		base.Awake();
		output.onGetValue = GetValue;
	}

	int? GetValue(){
		return intValue;
	}
}
