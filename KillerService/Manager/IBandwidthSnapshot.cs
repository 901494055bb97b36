/*
 * Holds a bandwidth and rate pair with a read-only time of the last snapshot.
 */
using System;

namespace KillerService
{
    public interface IBandwidthSnapshot
    {
        long Bandwidth { get; set; }
        long Rate { get; set; }
        DateTime LastSnapshot { get; }
        string ToString();
    }
}
