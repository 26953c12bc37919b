/*
 * Concatenates strings pulled from every targeted connection in order. A null result adds nothing
 * but still counts, so the default string is returned only when no connection has a target.
 */
using UnityEngine;

[System.Serializable]
public class StringPuller : NiModularBase.Port {
	public string defaultString;
	
	public StringPuller () {}
	
	public string GetString () {
		bool hasValue = false;
		string newString = string.Empty;
		
		for (int i = 0; i < connections.Count; i++)
		{
			if (connections[i].targetConnection != null)
			{
				NiModularBase.Port target = connections[i].targetConnection.thisPort;
				newString += target.PullString();
				hasValue = true;
			}
		}
		if (hasValue)
		{
			return newString;
		} 
		return this.defaultString;
	}
}
