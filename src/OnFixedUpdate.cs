/*
 * Sends an impulse on its single output port on every physics step, so one frame may send none or
 * several.
 */
using UnityEngine;

public class OnFixedUpdate : NiModularBase {
    public ImpulsePusher onFixedUpdate = new ImpulsePusher();

    public override void SetPortNames() {
        onFixedUpdate.portName = "On Fixed Update";
    }

    public override Port[] ListPorts() {
        return new Port[]{onFixedUpdate};
    }

    void FixedUpdate() {
        onFixedUpdate.SendImpulse();
    }
}
