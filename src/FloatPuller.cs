/*
 * Pulls a float from each connected port and blends the non-null results into one value, then
 * optionally rescales, rounds and clamps it, in that order. With no usable connection the default
 * value goes through the same post-processing.
 */
using UnityEngine;

[System.Serializable]
public class FloatPuller : NiModularBase.Port {
	public enum Blending { Addition, Multiply, Lowest, Highest, Average };
	public Blending blending;
	public float defaultValue = 0;
	public bool rescale = false;
	public float rescaleFromFirst = 0, rescaleFromSecond = 1;
	public float rescaleToFirst = 0, rescaleToSecond = 1;
	public bool round = false;
	public bool clamp = false;
	public float clampMin = 0, clampMax = 1;

	public FloatPuller () {}

    public float GetValue()
    {
        float newFloat = this.defaultValue;
        // j is one more than the number of values taken; the first value replaces the default
        // instead of blending with it.
        int j = 1;
		for (int i = 0; i < connections.Count; i++)
		{
			if (connections[i].targetConnection != null)
			{
                NiModularBase.Port target = connections[i].targetConnection.thisPort;
                float? pullValue = target.PullFloat();
				if (pullValue != null)
				{
					if (j == 1)
					{
						newFloat = (float)pullValue;
					}
					else
					{
						switch (blending)
						{
							case Blending.Addition:
								newFloat += (float)pullValue;
								break;
							case Blending.Multiply:
								newFloat *= (float)pullValue;
								break;
							case Blending.Lowest:
								newFloat = Mathf.Min(newFloat, (float)pullValue);
								break;
							case Blending.Highest:
								newFloat = Mathf.Max(newFloat, (float)pullValue);
								break;
							case Blending.Average:
								// Running mean: pulled values 2, 4, 9 give 2, then 2/2*1 + 4/2 =
								// 3, then 3/3*2 + 9/3 = 5.
								float partiallyCalculatedAverage = newFloat / j * (j - 1);
								float currentValueToAverage = (float)pullValue / j;
								newFloat = partiallyCalculatedAverage + currentValueToAverage;
								break;
						}
					}
					j++;
				}
			}
		}
        if (rescale)
        {
            // Linear map from the range rescaleFromFirst..rescaleFromSecond onto
            // rescaleToFirst..rescaleToSecond, extrapolating outside it; mapping 0..1 onto 10..20
            // sends 0.5 to 15 and 2 to 30.
            newFloat = rescaleToFirst + ((newFloat - rescaleFromFirst) * (rescaleToSecond - rescaleToFirst) / (rescaleFromSecond - rescaleFromFirst));
        }
        if (round)
        {
            newFloat = Mathf.Round(newFloat);
        }
        // Clamping runs after rounding, so a fractional clamp bound can leave a non-integer result
        // even with round set.
        if (clamp)
        {
            newFloat = Mathf.Clamp(newFloat, clampMin, clampMax);
        }
		return newFloat;
    }
}
