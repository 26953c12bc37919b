/*
 * Sends an impulse on any frame a key is first pressed, ignoring left mouse clicks, which also set
 * anyKeyDown.
 */
using UnityEngine;

public class OnAnyKey : NiModularBase {
    public ImpulsePusher onAnyKey = new ImpulsePusher();

    public override void SetPortNames() {
        onAnyKey.portName = "On Any Key";
    }

    public override Port[] ListPorts() {
        return new Port[]{onAnyKey};
    }

    void Update() {
        if(Input.anyKeyDown == true && Input.GetMouseButtonDown(0) == false) {
            onAnyKey.SendImpulse();
        }
    }
}
