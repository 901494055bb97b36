/*
 * Read-only details and error counters for an access point the machine is currently joined to,
 * returned as a list by INetworkManager.GetConnectedAccessPointDetailsList.
 */
using MibeNo;

namespace KillerService
{
    public interface IAccessPointInfoConnected
    {
        string ProfileName { get; }
        string BSSID { get; }
        string SSID { get; }
        /// <summary>
        /// Refers to an interface by its integer ID, the same key INetworkManager takes when
        /// mapping interfaces to networks.
        /// </summary>
        int NetworkInterfaceInfoID { get; }
        bool SecurityEnabled { get; }
        Dot11PhysicalType PhysicalType { get; }
        int SignalStrength { get; }

        // Counters Info
        int TxRate { get; }
        int RxRate { get; }
        int FCSErrors { get; }
        int DecryptErrors { get; }
        int Retries { get; }
        int TransmissionErrors { get; }
        int PacketErrors { get; }
    }
}
