/*
 * Moves toward a pulled target at a limited rate, rising by attack units per second and falling by
 * decay units per second. Time is measured between successive pulls of Output, and the first pull
 * jumps straight to the target.
 */
using UnityEngine;

public class FloatEnvelopeAD : NiModularBase {
	float lastCallTime;
	float currentValue;
	bool firstCall = true;

	public float attack = 1;
	public float decay = 1;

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
		float desiredValue = input.GetValue();

		if (firstCall){
			lastCallTime = Time.timeSinceLevelLoad;
			currentValue = desiredValue;
			firstCall = false;
		}

		float deltaTime = Time.timeSinceLevelLoad - lastCallTime;
		lastCallTime = Time.timeSinceLevelLoad;

		// Min and Max stop each step at the target, so the value never passes it; for example,
		// current 0, target 2, attack 1 and 0.5 s since the last pull give 0.5.
		if (currentValue < desiredValue){
			currentValue = Mathf.Min(currentValue + attack * deltaTime, desiredValue);
		} else if (currentValue > desiredValue){
			currentValue = Mathf.Max(currentValue - decay * deltaTime, desiredValue);
		}

		return currentValue;
	}
}
