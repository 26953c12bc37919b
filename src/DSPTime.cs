/*
 * Exposes the audio system clock, AudioSettings.dspTime in seconds, as a double output port whose
 * getter reads the clock again on every pull.
 */
using UnityEngine;

public class DSPTime : NiModularBase {
    public DoubleSource dspTime = new DoubleSource();

    public override void SetPortNames() {
        dspTime.portName = "DSP Time";
    }

    public override Port[] ListPorts() {
        return new Port[]{dspTime};
    }

    protected override void Awake() {
        base.Awake();
        dspTime.onGetValue = new DoubleSource.OnGetValue(OnGetValue);
    }

    double? OnGetValue() {
        return AudioSettings.dspTime;
    }
}
