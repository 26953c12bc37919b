/*
 * Registers each awake path node in a static list, which PathFinder scans, and removes it on
 * destroy. The single port's connections to other path nodes define the segments of the path
 * graph.
 */
using UnityEngine;
using System.Collections.Generic;

public class PathConnector : NiModularBase {
	public static List<PathConnector> connectorList = new List<PathConnector>();
	public PathPort connector = new PathPort();

	public override void SetPortNames () {
		connector.portName = "Node";
	}
	public override Port[] ListPorts () {
		return new Port[] {connector};
	}

	#region Registration
	protected override void Awake () {
		base.Awake();
		connectorList.Add(this);
	}
	void OnDestroy () {
		connectorList.Remove(this);
	}
	#endregion
}
