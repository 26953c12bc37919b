/*
 * Chooses one of several float-array inputs by a pulled integer. Each input port is named after
 * its title, and each pull on Output first pulls Selector and then returns the array of the input
 * at that index.
 */
using UnityEngine;

public class FloatArrayInputSelector : NiModularBase {
	[System.Serializable]
	public class SelectableInput{
		public string title;
		public FloatArrayPuller input = new FloatArrayPuller();
	}
	public SelectableInput[] selectableInputs = new SelectableInput[]{};

	public IntPuller selector = new IntPuller();
	public FloatArraySource output = new FloatArraySource();


	public override void SetPortNames(){
		for (int i = 0; i < selectableInputs.Length; i++){
			selectableInputs[i].input.portName = selectableInputs[i].title;
		}
		selector.portName = "Selector";
		output.portName = "Output";
	}


	public override Port[] ListPorts(){
		// Ports are listed as all inputs, then Selector, then Output; for example, three inputs
		// give five ports, with Selector at index 3 and Output at index 4.
		Port[] outputPorts = new Port[selectableInputs.Length + 2];
		for (int i = 0; i < selectableInputs.Length; i++){
			outputPorts[i] = selectableInputs[i].input;
		}
		outputPorts[selectableInputs.Length] = selector;
		outputPorts[selectableInputs.Length + 1] = output;
		return outputPorts;
	}
	
	protected override void Awake(){
		base.Awake();
		output.onGetValue = GetValue;
	}
	
	float[] GetValue(){
		return selectableInputs[selector.GetValue()].input.GetValue();
	}
	


}
