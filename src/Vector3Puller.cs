/*
 * Pulls a vector from each connected port and blends the non-null results by addition,
 * component-wise multiplication or running average, then scales the result by amplify. With no
 * usable connection the default vector is returned, also scaled.
 */
using UnityEngine;

[System.Serializable]
public class Vector3Puller : NiModularBase.Port {
	public enum Blending { Addition, Multiply, Average };
	public Blending blending;
	public Vector3 defaultVector = Vector3.zero;
	public float amplify = 1;
	
	public Vector3Puller () {}
	
	public Vector3 GetVector () {
		Vector3 vector = defaultVector;
		int j = 1;
		for (int i = 0; i < connections.Count; i++)
		{
			if (connections[i].targetConnection != null)
			{
				NiModularBase.Port target = connections[i].targetConnection.thisPort;
				Vector3? pullValue = target.PullVector3();
				if (pullValue != null)
				{
					if (j == 1)
					{
						vector = (Vector3)pullValue;
					}
					else
					{					
						switch (blending)
						{
						case Blending.Addition:
							vector += (Vector3)pullValue;
							break;
						case Blending.Multiply:
							// Multiplies per component: (1, 2, 3) and (2, 2, 0) give (2, 4, 0).
							vector = Vector3.Scale(vector, (Vector3)pullValue);
							break;
						case Blending.Average:
							Vector3 partiallyCalculatedAverage = vector / j * (j - 1);
							Vector3 currentValueToAverage = (Vector3)pullValue / j;
							vector = partiallyCalculatedAverage + currentValueToAverage;
							break;
						}
					}
					j++;
				}
			}
		}
		// Amplify applies to the default too, so amplify 2 with default (0, 1, 0) and no
		// connections returns (0, 2, 0).
		return vector * amplify;
	}
}
