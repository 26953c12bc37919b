/*
 * Runs the onImpulse delegate whenever this port receives an impulse or any kind of pull, so a
 * pull acts as a trigger. Every pull then returns null, which the pullers skip.
 */
using UnityEngine;
using System;

[Serializable]
public class ImpulseSink : NiModularBase.Port {
	
	/// <summary>
	/// This delegate is invoked by this ImpulseSink on impulses and pull requests.
	/// </summary>
	public OnImpulse onImpulse;
	public ImpulseSink () {}

	public delegate void OnImpulse ();
	
	public override void PushImpulse () {
		onImpulse();
	}
	public override double? PullDouble () {
		onImpulse();
		return null;
	}
	public override float? PullFloat () {
		onImpulse();
		return null;
	}
	public override int? PullInt () {
		onImpulse();
		return null;
	}
	public override string PullString () {
		onImpulse();
		return null;
	}
	public override Vector3? PullVector3 () {
		onImpulse();
		return null;
	}
	public override float[] PullFloatArray () {
		onImpulse();
		return null;
	}
}
