/*
 * Exposes this GameObject's Rigidbody velocity on the Get Velocity port, read fresh on every pull.
 */
using UnityEngine;

public class GetVelocity : NiModularBase {
	public Vector3Source output = new Vector3Source();

	public override void SetPortNames(){
		output.portName = "Get Velocity";
	}

	public override Port[] ListPorts(){
		return new Port[]{output
		};
	}

	protected override void Awake(){
		base.Awake();
		output.onGetValue = OnGetValue;
	}

	Vector3? OnGetValue(){
		return rigidbody.velocity;
	}

}
