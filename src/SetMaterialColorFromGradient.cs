/*
 * On each impulse, pulls a float, evaluates the gradient at that value, and writes the color to
 * the named shader property of this renderer's material.
 */
using UnityEngine;

public class SetMaterialColorFromGradient : NiModularBase {
    public Gradient gradient;
    public string parameter = "_Color";
    public ImpulseSink trigger = new ImpulseSink();
    public FloatPuller input = new FloatPuller();

    public override void SetPortNames() {
        trigger.portName = "Set Color";
        input.portName = "Get t";
    }

    public override Port[] ListPorts() {
        return new Port[]{trigger, input};
    }

    protected override void Awake() {
        base.Awake();
        trigger.onImpulse = OnImpulse;
    }

    void OnImpulse() {
        renderer.material.SetColor(parameter, gradient.Evaluate(input.GetValue()));
    }

    /// <summary>
    /// Reading renderer.material gives this object its own material copy, so that copy is destroyed
    /// together with the component.
    /// </summary>
    void OnDestroy() {
        DestroyImmediate(renderer.material);
    }
}
