using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Class for displaying ads in random order by custom cicle and fixed weight.
/// </summary>
public class InteligentAdSequence : AdSequenceReader
{
    /// <summary>
    /// Per-name weight, expected in [0, 1] and defaulting to 1, plus show counts since the last
    /// weight change.
    /// </summary>
    private Dictionary<string, float> adsWeight;
    private Dictionary<string, float> adsProportions;
    private Dictionary<string, int> adsCounter;

    private int adsCount;
    private float adsWeightSum;
    private bool equalWeight;

    /// <summary>
    /// Loads the ad sequence.
    /// </summary>
    /// <param name="sequence">
    /// String description of sequence <seealso cref="GetNextAd"/>
    /// </param>
    public override void LoadAdSequence(string sequence)
    {
        base.LoadAdSequence(sequence);

        adsWeight = new Dictionary<string, float>();
        adsProportions = new Dictionary<string, float>();
        adsCounter = new Dictionary<string, int>();

        // Each distinct name gets weight 1 and a proportion equal to its queue entries divided by
        // the number of distinct names. "2-A;B" gives A 1.0 and B 0.5.
        foreach (Ad ad in adQueue)
        {
            if (!adsWeight.ContainsKey(ad.Name))
            {
                adsWeight.Add(ad.Name, 1f);
                adsCounter.Add(ad.Name, 0);
            }

            if (!adsProportions.ContainsKey(ad.Name))
            {
                adsProportions.Add(ad.Name, 1f);
            }
            else
            {
                adsProportions[ad.Name] = 1f + adsProportions[ad.Name];
            }
        }
        equalWeight = true;

        foreach (KeyValuePair<string, float> entry in adsWeight)
        {
            adsProportions[entry.Key] = adsProportions[entry.Key] / adsProportions.Count;
        }
        // While all weights are 1, the sum equals the number of distinct names.
        adsWeightSum = adsProportions.Count;
    }

    private void ResetCounters()
    {
        foreach (KeyValuePair<string, float> entry in adsWeight)
        {
            adsCounter[entry.Key] = 0;
        }

        adsCount = 0;
    }

    /// <summary>
    /// Updates the ad weight.
    /// </summary>
    /// <param name="ad">
    /// Name of the Ad.
    /// </param>
    /// <param name="weight">
    /// Weight of the Ad ([0f; 1f]).
    /// </param>
    public void UpdateAdWeight(string ad, float weight)
    {
        // An unknown name changes no weight, but the sum is still recomputed and the counters
        // reset.
        if (adsWeight.ContainsKey(ad))
        {
            adsWeight[ad] = weight;
        }

        adsWeightSum = 0f;
        foreach (KeyValuePair<string, float> entry in adsWeight)
        {
            adsWeightSum += entry.Value;
        }

        // Once any weight other than 1 is set, equalWeight stays false even if that weight is
        // later set back to 1.
        if (weight != 1)
        {
            equalWeight = false;
        }

        ResetCounters();
    }


    private bool ShouldDisplayAd(string ad)
    {
        // With every weight at 0 no draw can pass, so the ads are then taken in turn as with equal
        // weights.
        if (equalWeight || adsWeightSum <= 0f)
        {
            adsCounter[ad] = 1 + adsCounter[ad];
            adsCount++;
            return true;
        }

        // Accepts with probability weight / sum; weights 1 and 0.5 give 2/3 and 1/3 per draw.
        if (UnityEngine.Random.value <= adsWeight[ad] / adsWeightSum)
        {
            adsCounter[ad] = 1 + adsCounter[ad];
            adsCount++;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Gets the next ad.
    /// </summary>
    /// <returns>
    /// Next ad.
    /// </returns>
    public override Ad GetNextAd()
    {
        Ad result = base.GetNextAd();

        // Rejected ads are skipped and the next one in the cycle is tried until one is accepted. An
        // empty sequence gives its empty ad as it is.
        while (Count > 0 && !ShouldDisplayAd(result.Name))
        {
            result = base.GetNextAd();
        }

        return result;
    }
}
