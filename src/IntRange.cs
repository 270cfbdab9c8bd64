/*
 * Holds a min and max for random integer picks, plus one static seed that setSeed gives to Unity's
 * generator.
 */
using System;
using UnityEngine;


[Serializable]
public class IntRange
{
    public int m_Min;
    public int m_Max;
    public static int seed;

    public IntRange(int min, int max)
    {
        m_Min = min;
        m_Max = max;

    }

    public static void setSeed()
    {
       
        UnityEngine.Random.InitState(seed);
    }


    public int Random
    {
        // The integer overload excludes m_Max, so IntRange(3, 10) yields 3 to 9.
        get { return UnityEngine.Random.Range(m_Min, m_Max); }
    }
}
