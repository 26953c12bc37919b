/*
 * Counts on each pull and wraps at size. It returns nextValue and then advances it, so from 0 with
 * size 3 it yields 0, 1, 2, 0.
 */
using UnityEngine;

public class Iterator : NiModularBase {
	public int nextValue;
	public IntSource output = new IntSource();
	
	public int size = 16;
	
	public override void SetPortNames(){
		output.portName = "Iterator, size " + size.ToString();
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
		int outputValue = nextValue;
		nextValue = (nextValue + 1) % size;
		return outputValue;
	}
}
