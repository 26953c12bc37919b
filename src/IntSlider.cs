/*
 * Integer version of the slider widget. It draws a label and slider while showGUI is set, exposes
 * the current int as an output port, and sends an impulse on each change of value, whether from
 * dragging or from SetSliderValue.
 */
using UnityEngine;

public class IntSlider : NiModularBase {
    public string label = "Int Slider";
    public ImpulsePusher onSliderUpdate = new ImpulsePusher();
    public IntSource sliderValue = new IntSource();
    public int defaultValue = 0;
    public int minValue = 0;
    public int maxValue = 1;
    public int xPosition = 0;
    public int yPosition = 0;

    private int lastSliderValue;
    private int currentSliderValue;

    public override void SetPortNames() {
        sliderValue.portName = label + ": Value";
        onSliderUpdate.portName = label + ": Slider Update";
    }

    public override Port[] ListPorts() {
        return new Port[]{onSliderUpdate, sliderValue};
    }

    protected override void Awake() {
        base.Awake();
        sliderValue.onGetValue = new IntSource.OnGetValue(OnGetValue);
        currentSliderValue = lastSliderValue = defaultValue;
    }

    int? OnGetValue() {
        return currentSliderValue;
    }

    void OnGUI() {
        if(NiOctopus.GetManager<GUIManager>().showGUI == true) {
            GUI.Label(new Rect(20 + xPosition * 200, 20 + yPosition * 50, 150, 20), label + " " + currentSliderValue.ToString());
            // The slider's float position is rounded to the nearest integer on each GUI pass. With
            // range 0..1, a drag to 0.6 reads as 1, and only crossing a rounding boundary fires an
            // impulse.
            currentSliderValue = Mathf.RoundToInt(GUI.HorizontalSlider(new Rect(20 + xPosition * 200, 40 + yPosition * 50, 150, 30), currentSliderValue, minValue, maxValue));
            if(lastSliderValue != currentSliderValue) {
                lastSliderValue = currentSliderValue;
                onSliderUpdate.SendImpulse();
            }
        }
    }

    /// <summary>
    /// Sets both copies so OnGUI sees no change and only this call's impulse is sent.
    /// </summary>
    public void SetSliderValue(int sliderValue) {
        currentSliderValue = lastSliderValue = sliderValue;
        onSliderUpdate.SendImpulse();
    }
}
