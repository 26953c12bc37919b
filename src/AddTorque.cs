/*
 * Applies a torque to the rigidbody whenever an impulse reaches the trigger port, pulling the
 * torque vector from the port named output at that moment and applying it along local axes when
 * space is Self, world axes otherwise.
 */
using UnityEngine;

public class AddTorque : NiModularBase {
	public Space space;
	public ForceMode forceMode;
	public ImpulseSink trigger = new ImpulseSink();
	public Vector3Puller output = new Vector3Puller();
	
	public override void SetPortNames () {
		trigger.portName = "Add Torque";
		output.portName = "Get Torque";
	}
	public override Port[] ListPorts () {
		return new Port[] {trigger, output};
	}
	
	protected override void Awake () 
	{
		base.Awake();
		trigger.onImpulse = OnImpulse;
	}
	
	private void OnImpulse () {
		if (space == Space.Self)
		{
			rigidbody.AddRelativeTorque(output.GetVector(), forceMode);
		} 
		else 
		{
			rigidbody.AddTorque(output.GetVector(), forceMode);
		}
	}
}
