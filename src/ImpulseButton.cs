/*
 * Draws a labelled button on the GUI grid while showGUI is set. It sends an impulse on its output
 * port when the button is clicked or when Trigger is called from code.
 */
using UnityEngine;

public class ImpulseButton : NiModularBase {
    public string label = "Button";
    public ImpulsePusher onButton = new ImpulsePusher();
    public int xPosition = 0;
    public int yPosition = 0;

    public override void SetPortNames() {
        onButton.portName = label;
    }

    public override Port[] ListPorts() {
        return new Port[]{onButton};
    }

    void OnGUI() {
        if(NiOctopus.GetManager<GUIManager>().showGUI == true) {
            if(GUI.Button(new Rect(20 + xPosition * 200, 20 + yPosition * 50, 150, 20), label)) {
                onButton.SendImpulse();
            }
        }
    }

    /// <summary>
    /// Fires the same impulse as a click, even while the GUI is hidden.
    /// </summary>
    public void Trigger() {
        onButton.SendImpulse();
    }
}
