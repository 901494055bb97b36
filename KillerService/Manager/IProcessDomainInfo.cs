/*
 * Rule record for a process or domain, holding display data, rule state, priority, bandwidth
 * limits, and bandwidth and latency snapshots. Every property is settable.
 */
using MibeNo;

namespace KillerService
{
    public interface IProcessDomainInfo
    {
        string Name { get; set; }
        string Category { get; set; }
        string Description { get; set; }
        string ImagePath { get; set; }
        ProcessDomainType Type { get; set; }
        bool Active { get; set; }
        int NetworkInterfaceInfoID { get; set; }
        bool Hidden { get; set; }
        bool Pinned { get; set; }
        RuleState RuleState { get; set; }
        int Priority { get; set; }
        int BandwidthLimitUp { get; set; }
        int BandwidthLimitDown { get; set; }
        IBandwidthSnapshot BandwidthUp { get; set; }
        IBandwidthSnapshot BandwidthDown { get; set; }
        IBandwidthSnapshot BandwidthDroppedUp { get; set; }
        IBandwidthSnapshot BandwidthDroppedDown { get; set; }
        /// <summary>
        /// Takes current up and down usage, dropped up and down amounts, and average up and down
        /// latency in one call. These match the four snapshots and two latency lists declared
        /// around it.
        /// </summary>
        void UpdateBandwidthAndLatency(long lCurrentBandwidthUsageUp, long lCurrentBandwidthUsageDown, long lCurrentBandwidthDroppedUp, long lCurrentBandwidthDroppedDown, long lAverageLatencyUp, long lAverageLatencyDown);
        NumberList AverageLatencyUp { get; set; }
        NumberList AverageLatencyDown { get; set; }
        string ToString();
    }
}
