/*
 * Forwards impulses: each impulse that arrives at Sink immediately sends one impulse out of
 * Pusher.
 */
using UnityEngine;

public class ImpulseRelay : NiModularBase {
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
	}

	void OnImpulse(){
		pusher.SendImpulse();

	}
}
