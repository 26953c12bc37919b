/*
 * Picks a string from strings by a pulled index, clamped to the array bounds.
 */
using UnityEngine;

public class StringList : NiModularBase {

	public string[] strings;


	public IntPuller stringSelector = new IntPuller();

	public StringSource output = new StringSource();

	public override void SetPortNames(){
		stringSelector.portName = "String Selector";
		output.portName = "String Output";
	}

	public override Port[] ListPorts(){
		return new Port[]{stringSelector, output
		};
	}
	
	protected override void Awake(){
		base.Awake();
		output.onGetValue = GetValue;
	}
	
	string GetValue(){
		if (strings.Length == 0) return null;
		// For example, with three strings, -1 selects index 0 and 7 selects index 2; an empty
		// array returns null before the selector is pulled.
		int selectedString = Mathf.Clamp(stringSelector.GetValue(), 0, strings.Length - 1);
		return strings[selectedString];
	}
}
