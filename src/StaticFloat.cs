/*
 * Serves the fixed floatValue on every pull and shows that value in the port name.
 */
using UnityEngine;

public class StaticFloat : NiModularBase {
	public float floatValue;

	public FloatSource output = new FloatSource();

	public override void SetPortNames(){
		output.portName = "Float: " + floatValue.ToString();
	}

	public override Port[] ListPorts(){
		return new Port[]{output
		};
	}

	protected override void Awake(){
		base.Awake();
		output.onGetValue = GetValue;
	}

	float? GetValue(){
		return floatValue;
	}
}
