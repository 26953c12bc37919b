/*
 * Pulls a double from the partner port of every connection and folds the results into one value,
 * then optionally maps, rounds and clamps it. Partners that yield null are skipped. The first
 * non-null value replaces defaultValue, and later ones are combined with the running result by the
 * chosen blending mode. The steps run in a fixed order: rescale, then round, then clamp, so
 * clamping sees the rounded value.
 */
using System;

using UnityEngine;

[Serializable]
public class DoublePuller : NiModularBase.Port {
    public float rescaleFromFirst;
    public float rescaleToFirst;
    public float rescaleFromSecond = 1;
    public float rescaleToSecond = 1;
    public float clampMin;
    public float clampMax = 1;
    public bool round;
    public bool clamp;
    public bool rescale;
    public float defaultValue;
    public Blending blending;
    public enum Blending {Addition, Multiply, Average};
    /// <summary>
    /// With no usable connection the result is defaultValue, still passed through rescale, round
    /// and clamp. Reading targetConnection.thisPort relies on the partner component's Awake having
    /// set it.
    /// </summary>
    public double GetValue() {
        double value = defaultValue;
        int count = 1;
        for(int i=0; i<connections.Count; i++) {
            if(connections[i].targetConnection != null) {
                NiModularBase.Port otherPort = connections[i].targetConnection.thisPort;
                double? otherValue = otherPort.PullDouble();
                if(otherValue != null) {
                    if(count == 1) {
                        value = (double)otherValue;
                    } else {
                        switch(blending) {
                            case Blending.Addition:
                                value = value + (double)otherValue;
                                break;
                            case Blending.Multiply:
                                value = value * (double)otherValue;
                                break;
                            case Blending.Average:
                                // Running average: with count-1 values already averaged, the old
                                // average is scaled by (count-1)/count and the new value over
                                // count is added; inputs 2, 4, 6 give 2, then 3, then 4.
                                double partiallyCalculatedAverage = value/count * (count-1);
                                double currentValueToAverage = (double)otherValue/count;
                                value = partiallyCalculatedAverage + currentValueToAverage;
                                break;
                        }
                    }
                    count++;
                }
            }
        }
        if(rescale == true) {
            // Linear map of the range rescaleFromFirst..rescaleFromSecond onto
            // rescaleToFirst..rescaleToSecond; mapping 0..1 onto 0..10 turns 0.25 into 2.5.
            value = rescaleToFirst + (value - rescaleFromFirst) * (rescaleToSecond-rescaleToFirst) / (rescaleFromSecond-rescaleFromFirst);
        }
        if(round == true) {
            value = System.Math.Round(value);
        }
        if(clamp == true) {
            if(value < clampMin) {
                value = clampMin;
            }
            if(value > clampMax) {
                value = clampMax;
            }
        }
        return value;
    }
}
