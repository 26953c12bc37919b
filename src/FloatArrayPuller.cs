/*
 * Pulls a float array from every connected port and blends them element by element into one array
 * as long as the longest input. Connections without a target, and null results, are skipped. If
 * nothing is left, the shared one-element zero array is returned. Shorter inputs are stretched by
 * repeating their last element.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class FloatArrayPuller : NiModularBase.Port {
	public enum Blending { Addition, Multiply, Lowest, Highest, Average };
	public Blending blending;
	/// <summary>
	/// The same instance is returned on every call that pulls nothing, so a caller writing into the
	/// result changes what later calls return.
	/// </summary>
	private float[] defaultValue = new float[1];
	
	public FloatArrayPuller () {}
	
	public float[] GetValue () {
		int longestLength = 0;
		List<float[]> floatArrayList = new List<float[]>();
		
		for (int i = 0; i < connections.Count; i++) {
			if (connections[i].targetConnection != null) {
				NiModularBase.Port target = connections[i].targetConnection.thisPort;
				float[] pullValue = target.PullFloatArray();
				if (pullValue == null) {
					continue;
				}
				if (pullValue.Length > 0) {
					longestLength = Mathf.Max(longestLength, pullValue.Length);
				}
				floatArrayList.Add(pullValue);
			}
		}
		if (floatArrayList.Count == 0) {
			return this.defaultValue;
		}
		// j counts non-empty inputs taken so far, starting at 1; the first non-empty input
		// initialises each element and later ones blend in. If every pulled array is empty the
		// result is an empty array.
		int j = 1;
		float[] newFloatArray = new float[longestLength];
		for (int k = 0; k < floatArrayList.Count; k++)
		{
			float[] inputFloatArray = floatArrayList[k];
			if (inputFloatArray.Length == 0)
			{
				continue;
			}
			for (int i = 0; i < longestLength; i++)
			{
				if (j == 1)
				{
					newFloatArray[i] = GetFloatAtIndex(inputFloatArray, i);
				}
				else
				{
					switch (this.blending)
					{
						case FloatArrayPuller.Blending.Addition:
							newFloatArray[i] += GetFloatAtIndex(inputFloatArray, i);
							break;
						case FloatArrayPuller.Blending.Multiply:
							newFloatArray[i] *= GetFloatAtIndex(inputFloatArray, i);
							break;
						case FloatArrayPuller.Blending.Lowest:
							newFloatArray[i] = Mathf.Min(newFloatArray[i], GetFloatAtIndex(inputFloatArray, i));
							break;
						case FloatArrayPuller.Blending.Highest:
							newFloatArray[i] = Mathf.Max(newFloatArray[i], GetFloatAtIndex(inputFloatArray, i));
							break;
						case Blending.Average:
							// Running mean: the previous mean of j-1 values is reweighted and the
							// new value added at weight 1/j, so a mean of 4 over two values plus a
							// third value 7 gives 4/3*2 + 7/3 = 5.
							float partiallyCalculatedAverage = newFloatArray[i] / j * (j - 1);
							float currentValueToAverage = GetFloatAtIndex(inputFloatArray, i) / j;
							newFloatArray[i] = partiallyCalculatedAverage + currentValueToAverage;
							break;
					}
				}
			}
			j++;
		}
		
		return newFloatArray;
	}

	public float GetFloatAtIndex (float[] floatArray, int index) {
		// Indexes past the end fall back to the last element, so [1, 2] read at index 3 gives 2;
		// GetValue skips empty arrays, so it never calls this with one.
		return floatArray[Mathf.Min(floatArray.Length - 1, index)];
	}
}
