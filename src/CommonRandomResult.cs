/*
 * Makes resultCount weighted random picks from itemRates and returns them as an array, and a null
 * or empty map gives an empty array. Weights are added into running totals in dictionary
 * enumeration order, and each draw takes the first key whose total exceeds a uniform number in [0,
 * 1).
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class CommonRandomResult
{
    public static T[] GetRandomResult<T>(Dictionary<T, float> itemRates,int resultCount = 1)
    {
        Dictionary<T, float> cumulativeRates = new Dictionary<T, float>();
        List<T> result = new List<T>();
        float nowRate = 0;

        if (itemRates == null || itemRates.Count == 0)
        {
            return result.ToArray();
        }

        // With weights A 0.2, B 0.5 and C 0.3 the totals are 0.2, 0.7 and 1.0, so a draw of 0.65
        // picks B; if the weights sum below 1, a draw past the last total adds nothing and the
        // array comes back shorter.
        foreach (KeyValuePair<T, float> item in itemRates)
        {
            nowRate += item.Value;
            cumulativeRates.Add(item.Key, nowRate);
        }

        for (int i = 0; i < resultCount; i++)
        {
            System.Random random = new System.Random(Guid.NewGuid().GetHashCode());
            float number = Convert.ToSingle(random.NextDouble());
            foreach (KeyValuePair<T, float> item in cumulativeRates)
            {
                if (item.Value > number)
                {
                    result.Add(item.Key);
                    break;
                }
            }
        }
        return result.ToArray();
    }
}
