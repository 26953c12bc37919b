/*
 * Serves the floatArray field itself on every pull, with a fixed port name.
 */
using UnityEngine;

public class StaticFloatArray : NiModularBase {

	public float[] floatArray;
	public FloatArraySource output = new FloatArraySource();

	public override void SetPortNames(){
		output.portName = "Float Array";
	}

	public override Port[] ListPorts(){
		return new Port[]{output
		};
	}

	protected override void Awake(){
		base.Awake();
		output.onGetValue = GetValue;
	}

	float[] GetValue(){
		return floatArray;
	}
}
