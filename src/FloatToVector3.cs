/*
 * Builds a Vector3 from three separately pulled floats.
 */
using UnityEngine;

public class FloatToVector3 : NiModularBase {
	public FloatPuller xInput = new FloatPuller();
	public FloatPuller yInput = new FloatPuller();
	public FloatPuller zInput = new FloatPuller();

	public Vector3Source vector = new Vector3Source();

	public override void SetPortNames(){
		xInput.portName = "X to Vector3";
		yInput.portName = "Y to Vector3";
		zInput.portName = "Z to Vector3";
		vector.portName = "Vector3";
	}

	public override Port[] ListPorts(){
		return new Port[]{xInput, yInput, zInput, vector
		};
	}

	protected override void Awake(){
		base.Awake();
		vector.onGetValue = GetVector;
	}

	Vector3? GetVector(){
		// C# evaluates arguments left to right, so the pulls happen in the order X, Y, Z, each
		// once per pull of the Vector3 port.
		return new Vector3(xInput.GetValue(), yInput.GetValue(), zInput.GetValue());
	}
}
