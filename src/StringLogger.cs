/*
 * On each impulse at its sink port, pulls a string from its input port and writes it to the Unity
 * console with Debug.Log.
 */
using UnityEngine;

public class StringLogger : NiModularBase {
    public ImpulseSink trigger = new ImpulseSink();
    public StringPuller input = new StringPuller();

    public override void SetPortNames() {
        trigger.portName = "Impulse Logger";
        input.portName = "Input String";
    }

    public override Port[] ListPorts() {
        return new Port[]{trigger, input};
    }

    protected override void Awake() {
        base.Awake();
        trigger.onImpulse = OnImpulse;
    }

    void OnImpulse() {
        Debug.Log(input.GetString());
    }
}
