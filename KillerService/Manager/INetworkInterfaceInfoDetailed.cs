/*
 * Extends INetworkInterfaceInfo with IP settings, link speeds, and the wireless mode, band and
 * signal strength.
 */
using MibeNo;

namespace KillerService
{
    public interface INetworkInterfaceInfoDetailed : INetworkInterfaceInfo
    {

        string IPV4Address { get; }
        string IPV6Address { get; }
        string DefaultGateway { get; }
        string SubnetMask { get; }
        int LinkSpeedUp { get; }
        int LinkSpeedDown { get; }

        WirelessLinkMode WirelessLinkMode { get; }
        APBand WirelessAPBand { get; }
        int WirelessSignalstrength { get; }

        /// <summary>
        /// Same signature as the inherited IsType, so it hides that member; a single public method
        /// in a class satisfies both.
        /// </summary>
        bool IsType(NetworkInterfaceType_Type networkInterfaceType_Type);
    }
}
