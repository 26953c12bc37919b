/*
 * Smooths a pulled float toward its input with Mathf.SmoothDamp, tuned by smoothTime and maxSpeed.
 * The elapsed time is taken between pulls of Output, not per frame.
 */
using UnityEngine;

public class FloatSmoothDamp : NiModularBase {
	float lastCallTime;
	float currentValue;
	float currentVelocity;
	bool firstCall = true;

	public float smoothTime = 0.5f;
	public float maxSpeed = 5;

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

		// The first pull starts exactly at the target with zero velocity and zero elapsed time, so
		// it returns the input and sets the time baseline.
		if (firstCall){
			lastCallTime = Time.timeSinceLevelLoad;
			currentValue = desiredValue;
			firstCall = false;
		}

		float deltaTime = Time.timeSinceLevelLoad - lastCallTime;
		lastCallTime = Time.timeSinceLevelLoad;
		

		currentValue = Mathf.SmoothDamp(currentValue, desiredValue, ref currentVelocity, smoothTime, maxSpeed, deltaTime);
		
		return currentValue;	
	}
}
