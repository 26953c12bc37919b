/*
 * Gates impulses. An impulse on Relay Next Impulse arms the node, and the next Sink impulse is
 * forwarded once and disarms it; Sink impulses that arrive while unarmed are dropped.
 */
using UnityEngine;

public class RelayNextImpulse : NiModularBase {
	private bool relayNext;
	public ImpulseSink relayNextSink = new ImpulseSink();

	public ImpulseSink sink = new ImpulseSink();
	public ImpulsePusher pusher = new ImpulsePusher();

	public override void SetPortNames(){
		relayNextSink.portName = "Relay Next Impulse";
		sink.portName = "Sink";
		pusher.portName = "Pusher";
	}

	public override Port[] ListPorts(){
		return new Port[]{relayNextSink, sink, pusher};
	}

	protected override void Awake(){
		base.Awake();
		relayNextSink.onImpulse = ActivateRelayNext;
		sink.onImpulse = RelayImpulse;
	}

	void ActivateRelayNext(){
		// Arming several times before a Sink impulse still lets only one impulse through.
		relayNext = true;
	}

	void RelayImpulse(){
		if (relayNext){
			// Cleared before sending, so a re-arm made while the pulse propagates holds.
			relayNext = false;
			pusher.SendImpulse();
		}
	}
}
