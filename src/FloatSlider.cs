/*
 * Draws a labelled on-screen slider while the shared GUIManager's showGUI flag is set, exposes the
 * slider's float as an output port, and sends an impulse whenever the value changes. A value can
 * change by dragging in OnGUI or through SetSliderValue. Both paths keep the last-seen copy in
 * step, so each change fires one impulse.
 */
using UnityEngine;

public class FloatSlider : NiModularBase {
    public string label = "Float Slider";
    public ImpulsePusher onSliderUpdate = new ImpulsePusher();
    public FloatSource sliderValue = new FloatSource();
    public float defaultValue = 0;
    public float minValue = 0;
    public float maxValue = 1;
    public int xPosition = 0;
    public int yPosition = 0;

    private float lastSliderValue;
    private float currentSliderValue;

    public override void SetPortNames() {
        sliderValue.portName = label + ": Value";
        onSliderUpdate.portName = label + ": Slider Update";
    }

    public override Port[] ListPorts() {
        return new Port[]{onSliderUpdate, sliderValue};
    }

    protected override void Awake() {
        base.Awake();
        sliderValue.onGetValue = new FloatSource.OnGetValue(OnGetValue);
        currentSliderValue = lastSliderValue = defaultValue;
    }

    float? OnGetValue() {
        return currentSliderValue;
    }

    /// <summary>
    /// Widgets sit on a grid of 200-pixel columns and 50-pixel rows, with the label above the
    /// slider; xPosition 1 and yPosition 2 put the label at (220, 120).
    /// </summary>
    void OnGUI() {
        if(NiOctopus.GetManager<GUIManager>().showGUI == true) {
            GUI.Label(new Rect(20 + xPosition * 200, 20 + yPosition * 50, 150, 20), label + " " + currentSliderValue.ToString("F3"));
            currentSliderValue = GUI.HorizontalSlider(new Rect(20 + xPosition * 200, 40 + yPosition * 50, 150, 30), currentSliderValue, minValue, maxValue);
            if(lastSliderValue != currentSliderValue) {
                lastSliderValue = currentSliderValue;
                onSliderUpdate.SendImpulse();
            }
        }
    }

    /// <summary>
    /// Sets both copies at once so the next OnGUI sees no change and does not send a second
    /// impulse.
    /// </summary>
    public void SetSliderValue(float sliderValue) {
        currentSliderValue = lastSliderValue = sliderValue;
        onSliderUpdate.SendImpulse();
    }
}
