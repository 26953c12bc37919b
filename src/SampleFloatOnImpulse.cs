/*
 * Sample-and-hold for a float: Input is pulled only when Sample Float receives an impulse. Output
 * returns the last sample, or defaultValue before the first one.
 */
using UnityEngine;

public class SampleFloatOnImpulse : NiModularBase {
	public float defaultValue;

	public FloatPuller input = new FloatPuller();
	public ImpulseSink sample = new ImpulseSink();

	public FloatSource output = new FloatSource();
	
	private float sampledValue;
	private bool hasSampled;

	public override void SetPortNames(){
		input.portName = "Input";
		sample.portName = "Sample Float";
		output.portName = "Output";
	}
	
	public override Port[] ListPorts(){
		return new Port[]{input, sample, output};
	}
	
	protected override void Awake(){
		base.Awake();
		sample.onImpulse = OnImpulse;
		output.onGetValue = GetValue;
		// This runs in Awake, after serialized fields load, so the value set in the inspector
		// becomes the starting output.
		sampledValue = defaultValue;
	}

	void OnImpulse(){
		sampledValue = input.GetValue();
	}

	float? GetValue(){
		return sampledValue;
	}
}
