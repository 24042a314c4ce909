using System;
using System.Collections.Generic;

/// <summary>
/// Class for providing next ad for displaying in sequence of ads on some section
/// </summary>
public class AdSequenceReader
{
    /// <summary>
    /// Ads in display order; GetNextAd cycles through them endlessly.
    /// </summary>
    protected Queue<Ad> adQueue;

    /// <summary>
    /// Gets ad queue length.
    /// </summary>
    public int Count
    {
        get
        {
            if (adQueue == null)
            {
                return 0;
            }

            return adQueue.Count;
        }
    }

    /// <summary>
    /// Loads the ad sequence.
    /// </summary>
    /// <param name="sequence">
    /// String description of sequence <seealso cref="GetNextAd"/>
    /// </param>
    virtual public void LoadAdSequence(string sequence)
    {
        // Entries are separated by ';', each either "name" or "count-name"; "2-A;B" gives A, A, B.
        // Empty entries, entries with more than one '-', and non-numeric counts are skipped, and a
        // count of 0 or less adds nothing.
        string[] entries = sequence.Split(';');

        adQueue = new Queue<Ad>();

        if (entries.Length > 0)
        {
            for (int i = 0; i != entries.Length; ++i)
            {
                if (entries[i] == null || entries[i] == string.Empty)
                    continue;

                string[] parts = entries[i].Split('-');

                if (parts.Length == 0 || parts.Length > 2)
                {
                    //error, skip substring
                    continue;
                }

                if (parts.Length == 1)
                {
                    adQueue.Enqueue(new Ad(parts[0]));
                }
                else
                {
                    int repeat = 0;
                    if (int.TryParse(parts[0], out repeat))
                    {
                        for (int j = 0; j < repeat; j++)
                        {
                            adQueue.Enqueue(new Ad(parts[1]));
                        }
                    }
                    else
                    {
                        //error, skip substring
                        continue;
                    }
                }
            }
        }
        Logger.Log("Sequence " + sequence + " is splitted to " + adQueue.Count + " parts");
    }

    /// <summary>
    /// Gets the next ad.
    /// </summary>
    /// <returns>
    /// Next ad.
    /// </returns>
    virtual public Ad GetNextAd()
    {
        // An empty queue yields an Ad with an empty name instead of throwing.
        if (adQueue.Count == 0)
        {
            return new Ad(string.Empty);
        }

        // Dequeued then enqueued again, so the sequence repeats.
        Ad neededAd = adQueue.Dequeue();

        adQueue.Enqueue(neededAd);

        return neededAd;
    }
}
