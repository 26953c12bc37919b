/*
 * Sends a single impulse from Start, which Unity calls once, after this component's Awake.
 */
using UnityEngine;

public class OnStart : NiModularBase {
    public ImpulsePusher onStart = new ImpulsePusher();

    public override void SetPortNames() {
        onStart.portName = "On Start";
    }

    public override Port[] ListPorts() {
        return new Port[]{onStart};
    }

    void Start() {
        onStart.SendImpulse();
    }
}
