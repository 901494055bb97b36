/*
 * Read-only view of one Wi-Fi access point, as listed by
 * INetworkManager.GetAvailableAccessPointList and passed back to ConnectToAccessPoint or
 * DoesAcessPointHaveAProfile. Every member is a getter, so a consumer cannot alter a listed entry.
 */
using MibeNo;

namespace KillerService
{
    public interface IAccessPointInfo
    {
        string SSID { get; }
        string BSSID { get; }
        int Channel { get; }
        int SignalStrength { get; }
        APBand Band { get; }

        int Score { get; }
        Dot11PhysicalType PhysicalType { get; }
        int BSSChannelUtilization { get; }
        string DataRates { get; }
        int HT_ChannelWidth { get; }
        int HT_ShortGuardInterval { get; }
        int HT_MCS { get; }
        int HT_SpatialStreams { get; }
        int HT_MaxDataRate { get; }
        int VHT_ChannelWidth { get; }
        int VHT_ShortGuardInterval { get; }
        int VHT_SUMIMOBeamforming { get; }
    }
}
