/*
 * Data shapes for telemetry and diagnostics: per-day counters and a wrapper of count plus array,
 * both marked for data-contract serialization, and two diagnostic property bags.
 */
using System.Runtime.Serialization;

namespace WelvoLor
{
    /// <summary>
    /// Only members tagged DataMember are serialized by a data-contract serializer. Timestamp
    /// starts as null and all five counters start at 0.
    /// </summary>
    [DataContract]
    public class TelemtrySummaryStatsPerDay
    {
        [DataMember]
        public string Timestamp { get; set; } = null;
        [DataMember]
        public uint NumberOfTimes_PrioritizedData { get; set; } = 0;
        [DataMember]
        public uint NumberOfTimes_VoiceModeWithData { get; set; } = 0;
        [DataMember]
        public uint NumberOfTimes_TrafficShapedData { get; set; } = 0;
        [DataMember]
        public uint NumberOfTimes_SwitchedToBetterAP { get; set; } = 0;
        [DataMember]
        public uint NumberOfTimes_SwitchedToBetterNetwork { get; set; } = 0;
    }

    /// <summary>
    /// count and data_array are independent fields, and nothing here keeps count equal to the array
    /// length.
    /// </summary>
    [DataContract]
    public class TelemtrySummaryStats
    {
        [DataMember]
        public int count;

        [DataMember]
        public TelemtrySummaryStatsPerDay[] data_array;
    }

    /// <summary>
    /// Diag1 and Diag2 are plain property bags without DataContract attributes. Both carry blast
    /// and status strings, and Diag2 adds a bool VPNFound.
    /// </summary>
    public class Diag1
    {
        public string blast { get; set; }
        public string apscore { get; set; }
        public string adapterclass { get; set; }
        public string apclass { get; set; }
        public string status { get; set; }
    }

    public class Diag2
    {
        public string blast { get; set; }
        public string linkrate_tx_mbps { get; set; }
        public string linkrate_rx_mbps { get; set; }
        public bool VPNFound { get; set; }
        public string status { get; set; }
    }
}
