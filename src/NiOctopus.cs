/*
 * Finds or creates one manager component for each manager type. GetManager first checks a static
 * cache keyed by type, then searches the scene. As a last resort it adds the manager to an
 * existing NiOctopus GameObject, or to a new one, and logs which case happened. Every manager
 * found or created is cached, so later calls for that type return the same instance until it is
 * destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class NiOctopus : MonoBehaviour {
	
	static Dictionary<System.Type, NiManagerBase> instances = new Dictionary<System.Type, NiManagerBase>();
	
	public static T GetManager <T>() where T : NiManagerBase{
		System.Type type = typeof(T);
		
		// check the local dictionary.
		if (instances.ContainsKey(type)){
			// A destroyed Unity object compares equal to null, so a stale entry is removed and the
			// lookup falls through to the scene search.
			if (instances[type] != null) return instances[type] as T;
			instances.Remove(type);
		}
		
		// failing that, look in the scene.
		UnityEngine.Object findManager = GameObject.FindObjectOfType(type);
		if (findManager != null){
			instances.Add(type, findManager as NiManagerBase);
			return findManager as T;
		}
		
		// Look for an octopus - if there isn't one, then add a ghost one
		NiOctopus octopus = GameObject.FindObjectOfType<NiOctopus>();
		if (octopus == null){
			if (Application.isPlaying){
				Debug.LogWarning("A script needs a " + type.ToString() + " but there is no NiOctopus. This is added temporarily, but consider setting it up in the scene.");
				octopus = new GameObject("Ghost Octopus").AddComponent<NiOctopus>();
			} else {
				Debug.Log("A script needs a " + type.ToString() + " but there was no NiOctopus. This is now added to your scene.");
				octopus = new GameObject("Octopus").AddComponent<NiOctopus>();
			}
		} else if (Application.isPlaying){
			Debug.LogWarning("A script needs a " + type.ToString() + " but it's not present on a NiOctopus. This is added temporarily, but consider setting it up in the scene.");
		} else {
			Debug.Log("A script needs a " + type.ToString() + " but it's not present on a NiOctopus. One is now added automatically.");			
		}
		
		// The cache entry is added only after the component exists, so each type gets at most one
		// entry.
		NiManagerBase newNiManager = octopus.gameObject.AddComponent(type) as NiManagerBase;
		instances.Add(type, newNiManager);			
		return newNiManager as T;
	}
	
	
}
