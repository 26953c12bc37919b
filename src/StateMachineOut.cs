/*
 * Exit point of a state held under the parent GameObject. Awake deactivates the parent, and an
 * impulse on Sink deactivates it again and then forwards the impulse.
 */
using UnityEngine;

public class StateMachineOut : NiModularBase {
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
		// The state is switched off before the impulse is sent on to whatever it connects to next.
		transform.parent.gameObject.SetActive(false);
		pusher.SendImpulse();	
	}
}
