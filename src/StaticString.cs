/*
 * Serves the fixed stringContent on every pull and shows that text in the port name.
 */
using UnityEngine;

public class StaticString : NiModularBase {
	public string stringContent;

	public StringSource output = new StringSource();

	public override void SetPortNames(){
		output.portName = "String: " + stringContent;
	}

	public override Port[] ListPorts(){
		return new Port[]{output
		};
	}

	protected override void Awake(){
		base.Awake();
		output.onGetValue = GetString;
	}

	string GetString(){
		return stringContent;
	}
}
