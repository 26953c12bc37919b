/*
 * Clocks musical steps from the audio DSP clock. After a start delay, FixedUpdate advances a step
 * time and, on each step, sends an impulse on every trigger whose interval divides the step count.
 * It also exposes the last step time plus scheduleOffset as a double output, which is null before
 * the start.
 */
using UnityEngine;

public class StepGenerator : NiModularBase {
    public DoubleSource dspTimeOutput = new DoubleSource();
    public float waitUntilStart = 1;
    public double chaseTime = 0.4;
    public double beatsPerMinute = 120;
    public double stepsPerBeat = 4;
    public double scheduleOffset = 0.3;
    public StepTrigger[] stepTriggers = new StepTrigger[0];

    bool hasStarted = false;
    int stepCounter = 0;
    double lastDspTime;

    [System.Serializable]
    public class StepTrigger {
        public int interval = 1;
        public ImpulsePusher onStep = new ImpulsePusher();
    }

    public override void SetPortNames() {
        for(int i=0; i<stepTriggers.Length; i++) {
            stepTriggers[i].onStep.portName = "Interval: " + stepTriggers[i].interval;
        }
        dspTimeOutput.portName = "DSP Time";
    }

    public override Port[] ListPorts() {
        Port[] ports = new Port[stepTriggers.Length + 1];
        for(int i=0; i<stepTriggers.Length; i++) {
            ports[i] = stepTriggers[i].onStep;
        }
        ports[ports.Length - 1] = dspTimeOutput;
        return ports;
    }

    protected override void Awake() {
        base.Awake();
        dspTimeOutput.onGetValue = new DoubleSource.OnGetValue(GetDSPTime);
    }

    void Update() {
        if(hasStarted == false) {
            // waitUntilStart counts down in frame time and is used up; the clock starts on the
            // first frame it reaches 0.
            waitUntilStart = Mathf.Max(waitUntilStart - Time.deltaTime, 0);
            if(waitUntilStart == 0) {
                lastDspTime = AudioSettings.dspTime;
                hasStarted = true;
            }
        }
    }

    void FixedUpdate() {
        if(hasStarted == true) {
            // If the step time lags the clock by more than chaseTime, it jumps forward so at most
            // chaseTime of missed steps are replayed; a clock of 10.0 and a step time of 9.5 with
            // chaseTime 0.4 give 9.6.
            if(AudioSettings.dspTime > lastDspTime + chaseTime) {
                lastDspTime = AudioSettings.dspTime - chaseTime;
            }
            // One step lasts (60 / stepsPerBeat) / beatsPerMinute seconds, 0.125 at 120 BPM and 4
            // steps per beat; at most one step fires per FixedUpdate.
            if(AudioSettings.dspTime > lastDspTime + (60/stepsPerBeat)/beatsPerMinute) {
                lastDspTime += (60/stepsPerBeat)/beatsPerMinute;
                for(int i=0; i<stepTriggers.Length; i++) {
                    // Interval 4 fires on steps 0, 4, 8 and so on; OnValidate keeps intervals at 1
                    // or more, so the modulo never divides by zero.
                    if(stepCounter % stepTriggers[i].interval == 0) {
                        stepTriggers[i].onStep.SendImpulse();
                    }
                }
                stepCounter++;
            }
        }
    }

    double? GetDSPTime() {
        if(hasStarted == true) {
            return lastDspTime + scheduleOffset;
        } else {
            return null;
        }
    }

    protected override void OnValidate() {
        base.OnValidate();
        for(int i=0; i<stepTriggers.Length; i++) {
            if(stepTriggers[i].interval < 1) {
                stepTriggers[i].interval = 1;
            }
        }
    }
}
