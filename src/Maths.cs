/*
 * Static float helpers for easing, clamping, rounding and random integers, plus shared constants.
 * The methods keep no state and call nothing in each other.
 */
using System;
using UnityEngine;
using Math = System.Math;

[Serializable]
public class Maths
{
    [NonSerialized]
    public static float EPSILON = 0.00001f;

    [NonSerialized]
    public static float PI_ON_180 = (float)Math.PI / 180f;

    [NonSerialized]
    public static float TWO_PI = (float)Math.PI * 2;

    [NonSerialized]
    public static float BigNumber = 16777214;

    /// <summary>
    /// Steps fSpeed*fDeltaTime toward the target without overshooting. From 0 toward 10 at speed 4
    /// and delta 0.5 it gives 2; from 9 it gives 10.
    /// </summary>
    public static float InterpolateNumber(float fActualValue, float fTargetValue, float fSpeed, float fDeltaTime)
    {
        if (fTargetValue > fActualValue)
        {
            fActualValue = Mathf.Min(fActualValue + fSpeed * fDeltaTime, fTargetValue);
            return fActualValue;
        }
        else if (fTargetValue < fActualValue)
        {
            fActualValue = Mathf.Max(fActualValue - fSpeed * fDeltaTime, fTargetValue);
            return fActualValue;
        }
        else
        {
            return fTargetValue;
        }
    }

    /// <summary>
    /// Moves fInterpSpeed*gap*fDeltaTime: 0 toward 10 with speed 2 and delta 0.1 gives 2. A gap or
    /// step within 0.0001 snaps to the target, and zero delta returns the value unchanged.
    /// </summary>
    public static float DeltaInterpolateTo(float fActualValue, float fTargetValue, float fDeltaTime, float fInterpSpeed)
    {
        if (fDeltaTime == 0f)
        {
            return fActualValue;
        }
        else if (Mathf.Abs(fTargetValue - fActualValue) >= 0.0001f)
        {
            float fDelta = fTargetValue - fActualValue;
            float fDeltaMove = fInterpSpeed * fDelta;

            float fDeltaTargetValue = fDeltaMove * fDeltaTime;
            // Comparing squares compares sizes whatever the sign, so a step past the gap lands
            // exactly on the target.
            if ( fDeltaTargetValue * fDeltaTargetValue > fDelta * fDelta)
            {
                fDeltaTargetValue = fDelta;
            }
            if (Mathf.Abs(fDeltaTargetValue) <= 0.0001f)
            {
                return fTargetValue;
            }
            return fActualValue + fDeltaTargetValue;
        }
        else
        {
            return fTargetValue;
        }
    }

    public static bool Approximately(float a, float b)
    {
        // The tolerance is 0.1, far coarser than EPSILON.
        return Mathf.Abs(a - b) < 0.1f;
    }

    public static int RandomInt(int iRange)
    {
        // Returns 0 to iRange-1.
        return UnityEngine.Random.Range(0, iRange);
    }

    public static float Clamp(float fNumber, float fMin, float fMax)
    {
        return Mathf.Clamp(fNumber, fMin, fMax);
    }

    public static float Round(float fNumber, float fRoundPrecision)
    {
        // Rounds to the nearest multiple of fRoundPrecision: Round(1.26, 0.1) gives
        // RoundToInt(12.6) = 13, then 13 / 10 = 1.3.
        float precision = 1 / fRoundPrecision;
        return Mathf.RoundToInt(fNumber * precision) / precision;
    }
}
