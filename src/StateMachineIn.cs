/*
 * Entry point of a state held under the parent GameObject. Awake deactivates the parent, and an
 * impulse on Sink reactivates it and then forwards the impulse.
 */
using UnityEngine;

public class StateMachineIn : NiModularBase {
	public ImpulseSink sink = new ImpulseSink();
	public ImpulsePusher pusher = new ImpulsePusher();
	
	public override void SetPortNames(){
		sink.portName = "Sink";
		pusher.portName = "Pusher";
	}
	
	public override Port[] ListPorts(){
		return new Port[]{sink, pusher
		};
	}
	
	protected override void Awake(){
		base.Awake();
		sink.onImpulse = OnImpulse;
		transform.parent.gameObject.SetActive(false);
	}
	
	void OnImpulse(){
		// The parent is activated before the impulse is sent, so it is already active when the
		// impulse travels on.
		transform.parent.gameObject.SetActive(true);
		pusher.SendImpulse();	
	}
}
