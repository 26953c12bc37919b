/*
 * Base type for the managers that NiOctopus looks up or creates; it carries a static display name.
 */
using UnityEngine;

public class NiManagerBase : MonoBehaviour {
	
	public static string GetName(){
		return "NiManager Base";
	}
}
