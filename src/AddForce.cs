/*
 * Applies a force to the rigidbody whenever an impulse reaches the trigger port, pulling the force
 * vector from the input port at that moment and applying it along local axes when space is Self,
 * world axes otherwise.
 */
using UnityEngine;

public class AddForce : NiModularBase {
	public Space space;
	public ForceMode forceMode;
	public ImpulseSink trigger = new ImpulseSink();
	public Vector3Puller input = new Vector3Puller();
	public override void SetPortNames () {
		trigger.portName = "Add Force";
		input.portName = "Get Force";
	}
	public override Port[] ListPorts () {
		return new Port[] {trigger, input};
	}
		
	protected override void Awake () 
	{
		base.Awake();
		trigger.onImpulse = OnImpulse;
	}
	
	private void OnImpulse () {
		if (space == Space.Self)
		{
			rigidbody.AddRelativeForce(input.GetVector(), forceMode);
		} 
		else 
		{
			rigidbody.AddForce(input.GetVector(), forceMode);
		}
	}
}
