/*
 * Builds a graph from the registered path connectors, where each linked pair forms a segment, and
 * finds the shortest route from a start point to an end point across it. The start and end join
 * the graph at the closest point of their nearest segment. PlotPath returns the route's nodes with
 * cumulative distances, and PathToAnimationCurves turns that route into three per-axis curves
 * keyed by distance travelled.
 */
using UnityEngine;
using System.Collections.Generic;

public static class PathFinder
{
	/// <summary>
	/// Graph vertex; visited, totalDistance and pathParent are search state that PlotPath writes on
	/// freshly built nodes, and connectedNodeIndexes are positions in PlotPath's node list.
	/// </summary>
	public class Node
	{
		public Vector3 position;
		public bool visited = false;
		public float totalDistance = 0;
		public Node pathParent = null;
		public List<int> connectedNodeIndexes = new List<int>();
		
		public Node (Vector3 position)
		{
			this.position = position;
		}
		public Node (Vector3 position, int[] connectedNodeIndexes)
		{
			this.position = position;
			this.connectedNodeIndexes = new List<int>(connectedNodeIndexes);
		}
	}

	/// <summary>
	/// Undirected segment between two connectors; a link listed from both ends is stored once.
	/// </summary>
	private class ConnectorPair
	{
		public PathConnector connectorA;
		public PathConnector connectorB;

		public ConnectorPair (PathConnector connectorA, PathConnector connectorB)
		{
			this.connectorA = connectorA;
			this.connectorB = connectorB;
		}
	}

	/// <summary>
	/// Returns null when no segment exists or the end cannot be reached.
	/// </summary>
	public static Node[] PlotPath (Vector3 start, Vector3 end, bool startFromPath = false, bool endAtPath = false)
	{
		List<PathConnector> pathConnectorsInScene = new List<PathConnector>();
		List<ConnectorPair> connectorPairs = new List<ConnectorPair>();
		// Entries that compare equal to null are skipped.
		for (int i = 0; i < PathConnector.connectorList.Count; i++)
		{
			PathConnector pathNode = PathConnector.connectorList[i];
			if (pathNode != null)
			{
				pathConnectorsInScene.Add(pathNode);
				for (int j = 0; j < pathNode.connector.connections.Count; j++)
				{
					PathConnector connectedPathNode = pathNode.connector.connections[j].targetComponent as PathConnector;
					if (connectedPathNode != null)
					{
						bool connectionPairExists = false;
						for (int k = 0; k < connectorPairs.Count; k++)
						{
							// Only the reversed order is checked, so when B also lists A the link
							// becomes one segment, not two.
							if (connectorPairs[k].connectorA == connectedPathNode && connectorPairs[k].connectorB == pathNode)
							{
								connectionPairExists = true;
							}
						}
						if (!connectionPairExists)
						{
							connectorPairs.Add(new ConnectorPair(pathNode, connectedPathNode));
						}
					}
				}
			}
		}
		// Without segments there is nothing to attach the start and end to.
		if (connectorPairs.Count == 0)
		{
			return null;
		}

		ConnectorPair startConnector = null;
		Vector3 startMiddleNodePosition = new Vector3();
		float nearestStartDistance = 0;
		ConnectorPair endConnector = null;
		Vector3 endMiddleNodePosition = new Vector3();
		float nearestEndDistance = 0;
		// Chooses the closest segment separately for start and end; the strict comparison keeps
		// the earlier segment on ties.
		for (int i = 0; i < connectorPairs.Count; i++)
		{
			ConnectorPair pair = connectorPairs[i];
			Vector3 nearestStartPoint = NearestPoint(pair.connectorA.transform.position, pair.connectorB.transform.position, start);
			Vector3 nearestEndPoint = NearestPoint(pair.connectorA.transform.position, pair.connectorB.transform.position, end);
			if (i == 0)
			{
				startConnector = pair;
				startMiddleNodePosition = nearestStartPoint;
				nearestStartDistance = (start - nearestStartPoint).magnitude;

				endConnector = pair;
				endMiddleNodePosition = nearestEndPoint;
				nearestEndDistance = (end - nearestEndPoint).magnitude;
			}
			else
			{
				if ((start - nearestStartPoint).magnitude < nearestStartDistance)
				{
					startConnector = pair;
					startMiddleNodePosition = nearestStartPoint;
					nearestStartDistance = (start - nearestStartPoint).magnitude;
				}
				if ((end - nearestEndPoint).magnitude < nearestEndDistance)
				{
					endConnector = pair;
					endMiddleNodePosition = nearestEndPoint;
					nearestEndDistance = (end - nearestEndPoint).magnitude;
				}
			}
		}

		
        // Fixed layout: node 0 is the start, 1 its attachment point, 2 the end's attachment point,
        // 3 the end; each is linked both ways to its partner.
        List<Node> plottingList = new List<Node>();
        plottingList.Add(new Node(start, new int[] {1}));
        plottingList.Add(new Node(startMiddleNodePosition, new int[] {0}));
        plottingList.Add(new Node(endMiddleNodePosition, new int[] {3}));
        plottingList.Add(new Node(end, new int[] {2}));
		
		// When both attach to the same segment, the two attachment points are joined directly and
		// no connector nodes are built.
		if (startConnector == endConnector)
		{
			plottingList[1].connectedNodeIndexes.Add(2);
			plottingList[2].connectedNodeIndexes.Add(1);
		}
		else
		{
			Dictionary<PathConnector, int> pathConnectorsIndexing = new Dictionary<PathConnector, int>();
			
			// Connector i becomes node i + 4, behind the four fixed nodes.
			for (int i = 0; i < pathConnectorsInScene.Count; i++)
			{
				plottingList.Add(new Node(pathConnectorsInScene[i].transform.position));
				pathConnectorsIndexing.Add(pathConnectorsInScene[i], i + 4);
			}

			for (int i = 0; i < connectorPairs.Count; i++)
			{
				ConnectorPair pair = connectorPairs[i];
				// The start segment is split at node 1, so its connectors link to node 1 rather
				// than to each other; the end segment is split at node 2 likewise, and every other
				// segment links its connectors directly.
				if (pair == startConnector)
				{
					plottingList[pathConnectorsIndexing[pair.connectorA]].connectedNodeIndexes.Add(1);
					plottingList[pathConnectorsIndexing[pair.connectorB]].connectedNodeIndexes.Add(1);
					plottingList[1].connectedNodeIndexes.Add(pathConnectorsIndexing[pair.connectorA]);
					plottingList[1].connectedNodeIndexes.Add(pathConnectorsIndexing[pair.connectorB]);
				}
				else if (pair == endConnector)
				{
					plottingList[pathConnectorsIndexing[pair.connectorA]].connectedNodeIndexes.Add(2);
					plottingList[pathConnectorsIndexing[pair.connectorB]].connectedNodeIndexes.Add(2);
					plottingList[2].connectedNodeIndexes.Add(pathConnectorsIndexing[pair.connectorA]);
					plottingList[2].connectedNodeIndexes.Add(pathConnectorsIndexing[pair.connectorB]);
				}
				else
				{
					plottingList[pathConnectorsIndexing[pair.connectorA]].connectedNodeIndexes.Add(pathConnectorsIndexing[pair.connectorB]);
					plottingList[pathConnectorsIndexing[pair.connectorB]].connectedNodeIndexes.Add(pathConnectorsIndexing[pair.connectorA]);
				}
			}
		}
		// startFromPath and endAtPath swap the raw start or end for its attachment point on the
		// path.
		int startIndex = 0;
		if (startFromPath)
		{
			startIndex = 1;
		}
		int endIndex = 3;
		if (endAtPath)
		{
			endIndex = 2;
		}
        // Queue-based relaxation: a node is queued again whenever a shorter total distance to it
        // appears, so the totals settle at the shortest distances from the start node.
        Queue<Node> plottingQueue = new Queue<Node>();
        plottingQueue.Enqueue(plottingList[startIndex]);
        while (plottingQueue.Count > 0)
        {
            Node node = plottingQueue.Dequeue();
            node.visited = true;
            for (int i = 0; i < node.connectedNodeIndexes.Count; i++)
            {
                Node connectedNode = plottingList[node.connectedNodeIndexes[i]];
                float connectedDistance = Vector3.Distance(node.position, connectedNode.position);
                // An unvisited node takes its first distance; a visited one is updated and
                // requeued only when this route is shorter.
                if (!connectedNode.visited || (connectedNode.visited && node.totalDistance + connectedDistance < connectedNode.totalDistance))
                {
                    connectedNode.visited = true;
                    connectedNode.totalDistance = node.totalDistance + connectedDistance;
                    connectedNode.pathParent = node;
                    plottingQueue.Enqueue(connectedNode);
                }
            }
        }
        // The start node never gets a parent, so a null parent here means the end was never
        // reached.
        if (plottingList[endIndex].pathParent == null)
        {
            return null;
        }
        else
        {
			// Walks parents back from the end, then reverses, so the array runs from start to end
			// with totalDistance increasing.
			List<Node> resultList = new List<Node>();
			Node pathNode = plottingList[endIndex];
			while (pathNode.pathParent != null)
			{
				resultList.Add(pathNode);
				pathNode = pathNode.pathParent;
			}
			resultList.Add(pathNode);
            resultList.Reverse();
            return resultList.ToArray();
        }
	}
	/// <summary>
	/// Keys every axis at each node's totalDistance, so evaluating the three curves at one distance
	/// gives a point on the route; returns the route length and needs at least one node to read it.
	/// </summary>
	public static float PathToAnimationCurves (Node[] path, out AnimationCurve xCurve, out AnimationCurve yCurve, out AnimationCurve zCurve, bool sharpTangents = true)
	{
        Keyframe[] xKeyframes = new Keyframe[path.Length];
        Keyframe[] yKeyframes = new Keyframe[path.Length];
        Keyframe[] zKeyframes = new Keyframe[path.Length];
		
        for (int i = 0; i < path.Length; i++)
        {
            xKeyframes[i].time = path[i].totalDistance;
            xKeyframes[i].value = path[i].position.x;
            yKeyframes[i].time = path[i].totalDistance;
            yKeyframes[i].value = path[i].position.y;
            zKeyframes[i].time = path[i].totalDistance;
            zKeyframes[i].value = path[i].position.z;
			// tan(atan2(dy, dt)) equals dy/dt, so each tangent is the slope of the straight
			// segment to its neighbour: a rise of 3 over distance 2 gives 1.5. The out tangent
			// negates both differences and keeps that slope. Without sharpTangents, tangents stay
			// at a fresh Keyframe's zero.
			if (sharpTangents)
			{
				if (i > 0)
				{
					xKeyframes[i].inTangent =  Mathf.Tan(Mathf.Atan2((path[i].position.x - path[i-1].position.x), (path[i].totalDistance - path[i-1].totalDistance)));
					yKeyframes[i].inTangent =  Mathf.Tan(Mathf.Atan2((path[i].position.y - path[i-1].position.y), (path[i].totalDistance - path[i-1].totalDistance)));
					zKeyframes[i].inTangent =  Mathf.Tan(Mathf.Atan2((path[i].position.z - path[i-1].position.z), (path[i].totalDistance - path[i-1].totalDistance)));
				}
				if (i < path.Length - 1)
				{
					xKeyframes[i].outTangent =  Mathf.Tan(Mathf.Atan2((path[i].position.x - path[i+1].position.x), (path[i].totalDistance - path[i+1].totalDistance)));
					yKeyframes[i].outTangent =  Mathf.Tan(Mathf.Atan2((path[i].position.y - path[i+1].position.y), (path[i].totalDistance - path[i+1].totalDistance)));
					zKeyframes[i].outTangent =  Mathf.Tan(Mathf.Atan2((path[i].position.z - path[i+1].position.z), (path[i].totalDistance - path[i+1].totalDistance)));
				}
			}
        }

        xCurve = new AnimationCurve(xKeyframes);
        yCurve = new AnimationCurve(yKeyframes);
        zCurve = new AnimationCurve(zKeyframes);

		return path[path.Length - 1].totalDistance;
	}
	
	// Helper function for finding out the nearest point to a line
	private static Vector3 NearestPoint (Vector3 lineStart, Vector3 lineEnd, Vector3 point)
	{
		// Projects the point onto the segment direction and clamps the distance to 0..length,
		// giving the closest point on the segment rather than the infinite line; segment (0,0,0)
		// to (10,0,0) with point (12,5,0) gives (10,0,0).
		Vector3 startToEnd = lineEnd - lineStart;
		Vector3 startToEndNormal = Vector3.Normalize(startToEnd);
		
		float projection = Vector3.Dot(point - lineStart, startToEndNormal) / Vector3.Dot(startToEndNormal, startToEndNormal);
		
		return lineStart + Mathf.Clamp(projection, 0, Vector3.Magnitude(startToEnd)) * startToEndNormal;
	}
}
