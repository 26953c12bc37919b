/*
 * Sample-and-hold for an int: Input is pulled only on a Sample Int impulse. Output returns the
 * last sample, or defaultValue before the first one.
 */
using UnityEngine;

public class SampleIntOnImpulse : NiModularBase {
	public int defaultValue;

	public IntPuller input = new IntPuller();
	public ImpulseSink sample = new ImpulseSink();

	public IntSource output = new IntSource();
	
	private int sampledValue;
	private bool hasSampled;

	public override void SetPortNames(){
		input.portName = "Input";
		sample.portName = "Sample Int";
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

	int? GetValue(){
		return sampledValue;
	}
}
