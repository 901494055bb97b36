/*
 * Holds one application or domain with its rule settings and traffic figures. Bandwidth readings
 * are single snapshots replaced on every update, while average latencies are passed to list
 * objects, so latency is kept per call and bandwidth only as the latest value. The constructor's
 * readings go through the same update path as later ones.
 */
using MibeNo;

namespace KillerService
{
    /// <summary>
    /// an application or domain, its rule and its traffic counters
    /// </summary>
    public class ProcessDomainInfo : IProcessDomainInfo
    {
        public string Name { get; set; }
        public string Category { get; set; }
        public string Description { get; set; }
        public string ImagePath { get; set; }
        public ProcessDomainType Type { get; set; }
        public bool Active { get; set; }
        public int NetworkInterfaceInfoID { get; set; }
        public bool Hidden { get; set; }
        public bool Pinned { get; set; }
        public RuleState RuleState { get; set; }
        public int Priority { get; set; }
        public int BandwidthLimitUp { get; set; }
        public int BandwidthLimitDown { get; set; }
        public IBandwidthSnapshot BandwidthUp { get; set; }
        public IBandwidthSnapshot BandwidthDown { get; set; }
        public IBandwidthSnapshot BandwidthDroppedUp { get; set; }
        public IBandwidthSnapshot BandwidthDroppedDown { get; set; }
        public NumberList AverageLatencyUp { get; set; }
        public NumberList AverageLatencyDown { get; set; }

        public ProcessDomainInfo(string strName, string strCategory, string strDescription, string strImagePath, ProcessDomainType type, bool bActive,
            int iNetworkInterfaceInfoID, bool bHidden, bool bPinned, RuleState ruleState, int iPriority, int iBandwidthLimitUp, int iBandwidthLimitDown,
            long lBandwidthUsageUp, long lBandwidthUsageDown, long lBandwidthDroppedUp, long lBandwidthDroppedDown, long lAverageLatencyUp, long lAverageLatencyDown)
        {
            Name = strName;
            Category = strCategory;
            Description = strDescription;
            ImagePath = strImagePath;
            Type = type;
            Active = bActive;
            NetworkInterfaceInfoID = iNetworkInterfaceInfoID;
            Hidden = bHidden;
            Pinned = bPinned;
            RuleState = ruleState;
            Priority = iPriority;
            BandwidthLimitUp = iBandwidthLimitUp;
            BandwidthLimitDown = iBandwidthLimitDown;
            // The lists must exist before UpdateBandwidthAndLatency runs, because it calls Add on
            // them. Moving that call above these lines would dereference null lists.
            AverageLatencyUp = new NumberList();
            AverageLatencyDown = new NumberList();

            UpdateBandwidthAndLatency(lBandwidthUsageUp, lBandwidthUsageDown, lBandwidthDroppedUp, lBandwidthDroppedDown, lAverageLatencyUp, lAverageLatencyDown);
        }

        public void UpdateBandwidthAndLatency(long lCurrentBandwidthUsageUp, long lCurrentBandwidthUsageDown, long lCurrentBandwidthDroppedUp, long lCurrentBandwidthDroppedDown, long lAverageLatencyUp, long lAverageLatencyDown)
        {
            // Each call creates four new BandwidthSnapshot objects, so a reference kept from an
            // earlier call still shows the old reading.
            BandwidthUp = new BandwidthSnapshot(lCurrentBandwidthUsageUp);
            BandwidthDown = new BandwidthSnapshot(lCurrentBandwidthUsageDown);
            BandwidthDroppedUp = new BandwidthSnapshot(lCurrentBandwidthDroppedUp);
            BandwidthDroppedDown = new BandwidthSnapshot(lCurrentBandwidthDroppedDown);
            // Unlike bandwidth, latency is not replaced: each call hands one value to Add on the
            // existing list.
            AverageLatencyUp.Add(lAverageLatencyUp);
            AverageLatencyDown.Add(lAverageLatencyDown);
        }

        public override string ToString()
        {
            // For Name "game", Category "Games" and Priority 3, the text is the Type value, a
            // space, then "game [Games] priority 3".
            return Type + " " + Name + " [" + Category + "] priority " + Priority;
        }
    }
}
