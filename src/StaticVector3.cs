/*
 * Serves the fixed vector3 on every pull and shows that value in the port name.
 */
using UnityEngine;

public class StaticVector3 : NiModularBase {
	public Vector3 vector3;

	public Vector3Source output = new Vector3Source();

	public override void SetPortNames(){
		output.portName = "Vector3: " + vector3.ToString();
	}

	public override Port[] ListPorts(){
		return new Port[]{output
		};
	}

	protected override void Awake(){
		base.Awake();
		output.onGetValue = GetVector3;
	}


	Vector3? GetVector3(){
		return vector3;
	}
}
