/*
 * Reshapes a float through the curve field. Each pull on Output pulls Input, evaluates the
 * AnimationCurve at that value and returns the curve's result.
 */
using UnityEngine;

public class FloatCurveRelay : NiModularBase {
	public AnimationCurve curve;

	public FloatPuller input = new FloatPuller();
	public FloatSource output = new FloatSource();

	public override void SetPortNames(){
		input.portName = "Input";
		output.portName = "Output";
	}

	public override Port[] ListPorts(){
		return new Port[]{input, output
		};
	}

	protected override void Awake(){
		base.Awake();
		output.onGetValue = GetValue;
	}

	float? GetValue(){
		return curve.Evaluate(input.GetValue());
	}
}
