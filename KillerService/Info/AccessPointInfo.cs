/*
 * Two read-only records describe Wi-Fi access points. One covers an access point in range, with
 * its channel, band, score and HT/VHT capabilities. The other covers the access point an interface
 * is connected to, with its link rates and error counters. Every property has a private setter and
 * is filled only by the constructor, so each instance is a snapshot, and newer values need a new
 * instance. Neither class checks or converts its arguments, so values keep whatever units and
 * ranges the caller used.
 */
using MibeNo;

namespace KillerService
{
    /// <summary>
    /// an access point in range
    /// </summary>
    public class AccessPointInfo : IAccessPointInfo
    {
        /// <summary>
        /// Several access points can share one SSID, but each has its own BSSID, so BSSID is the
        /// field that tells two entries of the same network apart.
        /// </summary>
        public string SSID { get; private set; }
        public string BSSID { get; private set; }
        public int Channel { get; private set; }
        public int SignalStrength { get; private set; }
        public APBand Band { get; private set; }
        public int Score { get; private set; }
        public Dot11PhysicalType PhysicalType { get; private set; }
        public int BSSChannelUtilization { get; private set; }
        public string DataRates { get; private set; }
        /// <summary>
        /// The HT_ fields hold 802.11n details and the VHT_ fields hold 802.11ac details. Both are
        /// plain ints, so an access point without a capability still carries a value.
        /// </summary>
        public int HT_ChannelWidth { get; private set; }
        public int HT_ShortGuardInterval { get; private set; }
        public int HT_MCS { get; private set; }
        public int HT_SpatialStreams { get; private set; }
        public int HT_MaxDataRate { get; private set; }
        public int VHT_ChannelWidth { get; private set; }
        public int VHT_ShortGuardInterval { get; private set; }
        public int VHT_SUMIMOBeamforming { get; private set; }

        /// <summary>
        /// The seventeen parameters are assigned in order. Because many neighbouring parameters are
        /// ints, swapping two at a call site still compiles and puts values in the wrong
        /// properties.
        /// </summary>
        public AccessPointInfo(string strSSID, string strBSSID, int iChannel, int iSignalStrength, APBand band, int iScore, Dot11PhysicalType physicalType,
            int iBSSChannelUtilization, string strDataRates, int iHT_ChannelWidth, int iHT_ShortGuardInterval, int iHT_MCS, int iHT_SpatialStreams,
            int iHT_MaxDataRate, int iVHT_ChannelWidth, int iVHT_ShortGuardInterval, int iVHT_SUMIMOBeamforming)
        {
            SSID = strSSID;
            BSSID = strBSSID;
            Channel = iChannel;
            SignalStrength = iSignalStrength;
            Band = band;
            Score = iScore;
            PhysicalType = physicalType;
            BSSChannelUtilization = iBSSChannelUtilization;
            DataRates = strDataRates;
            HT_ChannelWidth = iHT_ChannelWidth;
            HT_ShortGuardInterval = iHT_ShortGuardInterval;
            HT_MCS = iHT_MCS;
            HT_SpatialStreams = iHT_SpatialStreams;
            HT_MaxDataRate = iHT_MaxDataRate;
            VHT_ChannelWidth = iVHT_ChannelWidth;
            VHT_ShortGuardInterval = iVHT_ShortGuardInterval;
            VHT_SUMIMOBeamforming = iVHT_SUMIMOBeamforming;
        }
    }

    /// <summary>
    /// the access point an interface is connected to, with its counters
    /// </summary>
    public class AccessPointInfoConnected : IAccessPointInfoConnected
    {
        public string ProfileName { get; private set; }
        public string BSSID { get; private set; }
        public string SSID { get; private set; }
        public int NetworkInterfaceInfoID { get; private set; }
        public bool SecurityEnabled { get; private set; }
        public Dot11PhysicalType PhysicalType { get; private set; }
        public int SignalStrength { get; private set; }
        public int TxRate { get; private set; }
        public int RxRate { get; private set; }
        /// <summary>
        /// The error and retry counters hold the values passed at construction; nothing in this
        /// class adds to them.
        /// </summary>
        public int FCSErrors { get; private set; }
        public int DecryptErrors { get; private set; }
        public int Retries { get; private set; }
        public int TransmissionErrors { get; private set; }
        public int PacketErrors { get; private set; }

        public AccessPointInfoConnected(string strProfileName, string strBSSID, string strSSID, int iNetworkInterfaceInfoID, bool bSecurityEnabled,
            Dot11PhysicalType physicalType, int iSignalStrength, int iTxRate, int iRxRate, int iFCSErrors, int iDecryptErrors, int iRetries,
            int iTransmissionErrors, int iPacketErrors)
        {
            ProfileName = strProfileName;
            BSSID = strBSSID;
            SSID = strSSID;
            NetworkInterfaceInfoID = iNetworkInterfaceInfoID;
            SecurityEnabled = bSecurityEnabled;
            PhysicalType = physicalType;
            SignalStrength = iSignalStrength;
            TxRate = iTxRate;
            RxRate = iRxRate;
            FCSErrors = iFCSErrors;
            DecryptErrors = iDecryptErrors;
            Retries = iRetries;
            TransmissionErrors = iTransmissionErrors;
            PacketErrors = iPacketErrors;
        }
    }
}
