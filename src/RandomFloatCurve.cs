/*
 * Samples randomCurve at a uniformly random point in [0,1] on each pull, so the curve's shape sets
 * the output distribution.
 */
using UnityEngine;

public class RandomFloatCurve : NiModularBase {
	public AnimationCurve randomCurve;

	public FloatSource output = new FloatSource();

	public override void SetPortNames(){
		output.portName = "Random on Curve";
	}

	public override Port[] ListPorts(){
		return new Port[]{output
		};
	}

	protected override void Awake(){
		base.Awake();
		output.onGetValue = GetValue;
	}

	float? GetValue(){
		return randomCurve.Evaluate(Random.value);
	}

}
