/*
 * Draws a 64-pixel thumbstick on the GUI grid that the left mouse button drags and the right mouse
 * button resets. It exposes the thumbstick's angle in degrees and its magnitude as float outputs.
 * Each change from the mouse or from SetThumbstick sends an impulse on the update port.
 */
using UnityEngine;

public class Thumbstick : NiModularBase {
    public string label = "Thumbstick";
    public FloatSource angle = new FloatSource();
    public FloatSource magnitude = new FloatSource();
    public ImpulsePusher onUpdate = new ImpulsePusher();
    public int xPosition = 0;
    public int yPosition = 0;

    private float currentAngle;
    private float currentMagnitude;
    private bool mouseDrag = false;
    private float xMouse;
    private float yMouse;
    private float mouseAngle;
    private float mouseMagnitude;

    public override void SetPortNames() {
        angle.portName = label + ": Angle";
        magnitude.portName = label + ": Magnitude";
        onUpdate.portName = label + ": Update";
    }

    public override Port[] ListPorts() {
        return new Port[]{angle, magnitude, onUpdate};
    }

    protected override void Awake() {
        base.Awake();
        angle.onGetValue = new FloatSource.OnGetValue(OnGetAngle);
        magnitude.onGetValue = new FloatSource.OnGetValue(OnGetMagnitude);
    }

    float? OnGetAngle() {
        return currentAngle;
    }

    float? OnGetMagnitude() {
        return currentMagnitude;
    }

    void OnGUI() {
        if(NiOctopus.GetManager<GUIManager>().showGUI == true) {
            GUI.Label(new Rect(20 + xPosition * 200, 20 + yPosition * 50, 150, 20), label + ": " + Mathf.RoundToInt(currentAngle) + ", " + currentMagnitude.ToString("F2"));

            float upperLeftX = 20 + xPosition * 200;
            float upperLeftY = 40 + yPosition * 50;

            Rect position = new Rect(upperLeftX, upperLeftY, 64, 64);
            GUI.DrawTexture(position, NiOctopus.GetManager<GUIManager>().thumbstickBackground);

            Event e = Event.current;
            // Mouse offset from the widget center, which lies 32 pixels in from the upper-left
            // corner.
            xMouse = e.mousePosition.x - (upperLeftX + 32);
            yMouse = e.mousePosition.y - (upperLeftY + 32);
            // GUI y grows downward, so y is negated to make straight up read as 90 degrees;
            // magnitude is the distance divided by the 32-pixel radius.
            mouseAngle = Mathf.Atan2(-yMouse, xMouse) * Mathf.Rad2Deg;
            Vector2 mouseMagnitudeVector = new Vector2(xMouse, yMouse);
            mouseMagnitude = mouseMagnitudeVector.magnitude / 32;

            // A left press must land inside the circle to start a drag, but a left release
            // anywhere ends it.
            if(mouseMagnitude <= 1 && e.type == EventType.MouseDown && e.button == 0) {
                mouseDrag = true;
            }
            if(e.type == EventType.MouseUp && e.button == 0) {
                mouseDrag = false;
            }
            // While dragging, every GUI event updates the values and sends an impulse; outside the
            // circle the magnitude is capped at 1.
            if(mouseDrag) {
                currentAngle = mouseAngle;
                currentMagnitude = Mathf.Min(mouseMagnitude, 1);
                onUpdate.SendImpulse();
            }
            if(mouseMagnitude <= 1 && e.type == EventType.MouseDown && e.button == 1) {
                currentAngle = currentMagnitude = 0;
                onUpdate.SendImpulse();
            }

            // Converts back to screen space for the 8-pixel knob; angle 90 with magnitude 0.5
            // places the knob's center 16 pixels above the widget center.
            Vector2 knobVector = new Vector2(Mathf.Cos(currentAngle * Mathf.Deg2Rad), -Mathf.Sin(currentAngle * Mathf.Deg2Rad));
            knobVector = Vector2.Scale(knobVector, Vector2.one * currentMagnitude);
            Rect positionIndicator = new Rect(upperLeftX - 4 + 32 + knobVector.x * 32, upperLeftY - 4 + 32 + knobVector.y * 32, 8, 8);
            GUI.DrawTexture(positionIndicator, NiOctopus.GetManager<GUIManager>().thumbstickIndicator);
        }
    }

    /// <summary>
    /// Stores the values as given and sends one impulse.
    /// </summary>
    public void SetThumbstick(float newAngle, float newMagnitude) {
        currentAngle = newAngle;
        currentMagnitude = newMagnitude;
        onUpdate.SendImpulse();
    }
}
