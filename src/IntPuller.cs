/*
 * Pulls an int from each connected port and blends the non-null results as floats. It then
 * optionally rescales and clamps, and rounds once at the end. Carrying the blend as a float keeps
 * fractional averages and rescaled values until that final rounding.
 */
using UnityEngine;

[System.Serializable]
public class IntPuller : NiModularBase.Port {
	public enum Blending { Addition, Multiply, Lowest, Highest, Average };
	public Blending blending;
	public int defaultValue = 0;
	public bool rescale = false;
	public float rescaleFromFirst = 0, rescaleFromSecond = 1;
	public float rescaleToFirst = 0, rescaleToSecond = 1;
	public bool clamp = false;
	public int clampMin = 0, clampMax = 1;

	public IntPuller () {}

    public int GetValue()
    {
        // Kept as a float despite the name, so intermediate results like an average of 2.5 are not
        // truncated before the end.
        float newInt = this.defaultValue;
        int j = 1;
		for (int i = 0; i < connections.Count; i++)
		{
			if (connections[i].targetConnection != null)
			{
                NiModularBase.Port target = connections[i].targetConnection.thisPort;
                int? pullValue = target.PullInt();
				if (pullValue != null)
				{
					if (j == 1)
					{
						newInt = (float)pullValue;
					}
					else
					{
						switch (blending)
						{
							case Blending.Addition:
								newInt += (float)pullValue;
								break;
							case Blending.Multiply:
								newInt *= (float)pullValue;
								break;
							case Blending.Lowest:
								newInt = Mathf.Min(newInt, (float)pullValue);
								break;
							case Blending.Highest:
								newInt = Mathf.Max(newInt, (float)pullValue);
								break;
							case Blending.Average:
								// Running mean over ints: 1 then 2 gives 1/2*1 + 2/2 = 1.5, which
								// stays fractional until the final rounding.
								float partiallyCalculatedAverage = newInt / j * (j - 1);
								float currentValueToAverage = (float)pullValue / j;
								newInt = partiallyCalculatedAverage + currentValueToAverage;
								break;
						}
					}
					j++;
				}
			}
		}
        if (rescale)
        {
			newInt = rescaleToFirst + ((newInt - rescaleFromFirst) * (rescaleToSecond - rescaleToFirst) / (rescaleFromSecond - rescaleFromFirst));
        }
        if (clamp)
        {
            newInt = Mathf.Clamp(newInt, clampMin, clampMax);
        }
        // Mathf.RoundToInt sends halves to the even neighbour, so a blended 1.5 returns 2 and 2.5
        // returns 2; clamping with the int bounds has already been applied.
        return Mathf.RoundToInt(newInt);
    }
}
