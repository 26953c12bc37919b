/*
 * On each impulse at its sink port, pulls a float from its input port and writes it to the
 * intensity of the Light on this GameObject.
 */
using UnityEngine;

public class SetLightIntensity : NiModularBase {
    public ImpulseSink trigger = new ImpulseSink();
    public FloatPuller input = new FloatPuller();

    public override void SetPortNames() {
        trigger.portName = "Set Light Intensity";
        input.portName = "Get Light Intensity";
    }

    public override Port[] ListPorts() {
        return new Port[]{trigger, input};
    }

    protected override void Awake() {
        base.Awake();
        trigger.onImpulse = OnImpulse;
    }

    void OnImpulse() {
        light.intensity = input.GetValue();
    }
}
