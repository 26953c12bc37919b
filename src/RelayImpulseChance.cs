/*
 * Passes each incoming impulse on only when the pulled Chance is greater than a fresh
 * Random.value. A chance of 0 or less never passes, and a chance of 1 or more almost always does.
 */
using UnityEngine;

public class RelayImpulseChance : NiModularBase {
	public FloatPuller chance = new FloatPuller();

	public ImpulseSink sink = new ImpulseSink();
	public ImpulsePusher pusher = new ImpulsePusher();

	public override void SetPortNames(){
		chance.portName = "Chance";
		sink.portName = "Sink";
		pusher.portName = "Pusher";
	}

	public override Port[] ListPorts(){
		return new Port[]{chance, sink, pusher};
	}

	protected override void Awake(){
		base.Awake();
		sink.onImpulse = OnImpulse;
	}

	void OnImpulse(){
		if (chance.GetValue() > Random.value){
			pusher.SendImpulse();
		}
	}
}
