/*
 * One network adapter, identified by MAC address and integer ID and linked to a network record
 * through NetworkInfoID. It offers checks against MibeNo interface type and device values.
 */
using MibeNo;

namespace KillerService
{
    public interface INetworkInterfaceInfo
    {
        string MACAddress { get; }
        string Name { get; }
        int ID { get; }
        int NetworkInfoID { get; }
        INetworkInterfaceType NetworkInterfaceType { get; }
        bool IsWireless();
        bool IsWired();
        bool IsType(NetworkInterfaceType_Type networkInterfaceType_Type);
        bool IsDevice(NetworkInterfaceType_Device networkInterfaceType_Device);
        string DisplayNetworkInterfaceType { get; set; }
        bool Connected { get; }
        string Dump();
    }
}
