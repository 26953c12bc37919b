/*
 * Publishes the rigidbody's angular velocity on the output port, read fresh on each pull and never
 * null.
 */
using UnityEngine;

public class GetAngularVelocity : NiModularBase {
	public Vector3Source output = new Vector3Source();
	
	public override void SetPortNames () {
		output.portName = "Get Angular Velocity";
	}
	public override Port[] ListPorts () {
		return new Port[] { output };
	}
	
	protected override void Awake () {
		base.Awake();
		output.onGetValue = OnGetValue;
	}

	private Vector3? OnGetValue () {
		return rigidbody.angularVelocity;
	}
}
