/*
 * Sends an impulse on its single output port once per rendered frame, from Update.
 */
using UnityEngine;

public class OnUpdate : NiModularBase {
    public ImpulsePusher onUpdate = new ImpulsePusher();

    public override void SetPortNames() {
        onUpdate.portName = "On Update";
    }

    public override Port[] ListPorts() {
        return new Port[]{onUpdate};
    }

    void Update() {
        onUpdate.SendImpulse();
    }
}
