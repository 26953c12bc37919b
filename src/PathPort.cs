/*
 * Plain port type that PathConnector uses to link path nodes.
 */
using UnityEngine;

[System.Serializable]
public class PathPort : NiModularBase.Port {
	public PathPort () {}
}
