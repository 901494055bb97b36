/*
 * Turns successive lists of per-process and per-domain byte counters into bytes-per-second rates.
 * ProcessForRate remembers the previous list's entries under a Type:Name key. For each entry it
 * finds again, it sets the Rate of all four snapshots from how much the counter grew over the time
 * between the two snapshots, with GetRate doing the arithmetic. Switching EnableRateTracking
 * either way empties that memory, so the first list afterwards gets no new rates.
 * BandwidthSnapshot stamps each counter with the time it was made, and that stamp is what the rate
 * divides by.
 */
using System;
using System.Collections.Generic;

namespace KillerService
{
    /// <summary>
    /// while enabled, turns the byte counters of successive process and domain lists into rates (bytes per second)
    /// </summary>
    class ProcessDomainRateTracking : IProcessDomainRateTracking
    {
        readonly object _oLock = new object();
        bool _bEnableRateTracking = false;
        /// <summary>
        /// the entries of the last list processed, by Type:Name key; the whole dictionary is
        /// replaced on each enabled call, so an entry missing from one list has no basis for a rate
        /// in the next
        /// </summary>
        Dictionary<string, IProcessDomainInfo> _dictionaryPreviousProcessDomainInfo = new Dictionary<string, IProcessDomainInfo>();

        public bool EnableRateTracking
        {
            get { return _bEnableRateTracking; }
            set
            {
                lock (_oLock)
                {
                    _bEnableRateTracking = value;
                    // clearing on every switch means counters from before a pause are never
                    // compared with counters taken after it
                    _dictionaryPreviousProcessDomainInfo.Clear();
                }
            }
        }

        public List<IProcessDomainInfo> ProcessForRate(List<IProcessDomainInfo> listProcessDomainInfo)
        {
            lock (_oLock)
            {
                if (!_bEnableRateTracking)
                {
                    return listProcessDomainInfo;
                }

                var dictionaryProcessDomainInfo = new Dictionary<string, IProcessDomainInfo>();
                foreach (IProcessDomainInfo processDomainInfo in listProcessDomainInfo)
                {
                    // Type is part of the key, so entries of different Type that share a Name keep
                    // separate histories
                    string strKey = processDomainInfo.Type + ":" + processDomainInfo.Name;
                    IProcessDomainInfo processDomainInfoPrevious;
                    // an entry seen for the first time keeps whatever Rate it arrived with
                    if (_dictionaryPreviousProcessDomainInfo.TryGetValue(strKey, out processDomainInfoPrevious))
                    {
                        processDomainInfo.BandwidthUp.Rate = GetRate(processDomainInfoPrevious.BandwidthUp, processDomainInfo.BandwidthUp);
                        processDomainInfo.BandwidthDown.Rate = GetRate(processDomainInfoPrevious.BandwidthDown, processDomainInfo.BandwidthDown);
                        processDomainInfo.BandwidthDroppedUp.Rate = GetRate(processDomainInfoPrevious.BandwidthDroppedUp, processDomainInfo.BandwidthDroppedUp);
                        processDomainInfo.BandwidthDroppedDown.Rate = GetRate(processDomainInfoPrevious.BandwidthDroppedDown, processDomainInfo.BandwidthDroppedDown);
                    }
                    // if one list holds the same key twice, both get rates from the same previous
                    // entry, and the later one becomes the basis for the next call
                    dictionaryProcessDomainInfo[strKey] = processDomainInfo;
                }
                _dictionaryPreviousProcessDomainInfo = dictionaryProcessDomainInfo;
            }

            // the same list object comes back, its entries changed in place
            return listProcessDomainInfo;
        }

        static long GetRate(IBandwidthSnapshot bandwidthSnapshotPrevious, IBandwidthSnapshot bandwidthSnapshot)
        {
            double dSeconds = (bandwidthSnapshot.LastSnapshot - bandwidthSnapshotPrevious.LastSnapshot).TotalSeconds;
            // a span of zero or less, from two snapshots in the same clock tick or a clock set
            // back, keeps the previous rate instead of dividing by it
            if (dSeconds <= 0)
            {
                return bandwidthSnapshotPrevious.Rate;
            }
            // a counter that went down gives 0; for example 1000 then 4000 bytes two seconds apart
            // gives 3000 / 2 = 1500, and 1000 bytes over 3 seconds gives 333 because the cast
            // truncates
            return (long)(Math.Max(0, bandwidthSnapshot.Bandwidth - bandwidthSnapshotPrevious.Bandwidth) / dSeconds);
        }
    }

    /// <summary>
    /// a byte counter read at one time, with the rate worked out from the counter before it
    /// </summary>
    public class BandwidthSnapshot : IBandwidthSnapshot
    {
        public long Bandwidth { get; set; }
        public long Rate { get; set; }
        public DateTime LastSnapshot { get; private set; }

        public BandwidthSnapshot(long lBandwidth)
        {
            Bandwidth = lBandwidth;
            // local time at construction; the setter is private, so this stamp never moves after
            // the snapshot is made
            LastSnapshot = DateTime.Now;
        }

        public override string ToString()
        {
            // for example Bandwidth 5000 and Rate 1500 print as "5000 (1500/s)"
            return Bandwidth + " (" + Rate + "/s)";
        }
    }
}
