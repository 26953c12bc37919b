/*
 * Returns a random int on each pull. Unity's int Random.Range includes minValue and excludes
 * maxValue, so 0 to 3 gives 0, 1 or 2.
 */
using UnityEngine;

public class RandomInt : NiModularBase {
	public int minValue;
	public int maxValue;

	public IntSource output = new IntSource();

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

	int? GetValue(){
		return Random.Range(minValue, maxValue);
	}

}
