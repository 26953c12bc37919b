/*
 * Returns a new random float between minValue and maxValue on every pull; Unity's float
 * Random.Range includes both ends. The port name shows the range.
 */
using UnityEngine;

public class RandomFloat : NiModularBase {
	public float minValue;
	public float maxValue;

	public FloatSource output = new FloatSource();

	public override void SetPortNames(){
		output.portName = "Random: " + minValue.ToString() + " to " + maxValue.ToString();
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
		return Random.Range(minValue, maxValue);
	}

}
