/*
 * Sends an impulse to the target port of every connection that has one, in connection order,
 * skipping connections without a target.
 */
using UnityEngine;
using System;

[Serializable]
public class ImpulsePusher : NiModularBase.Port {
	
	public ImpulsePusher () {}
	
	public void SendImpulse () {
		for (int i = 0; i < connections.Count; i++)
		{
			if (connections[i].targetConnection != null)
			{
				NiModularBase.Port target = connections[i].targetConnection.thisPort;
				target.PushImpulse();
			}
		}
	}
}
