/*
 * Describes a network interface at two levels. The base record holds its MAC address, IDs, type
 * and connected flag, and a detailed record adds addresses, link speeds and wireless state. The
 * raw int type is wrapped in a NetworkInterfaceType object at construction, and every type or
 * device test goes through that object. Dump builds one line of text from the fields, and the
 * detailed record extends it.
 */
using MibeNo;

namespace KillerService
{
    /// <summary>
    /// a network interface of this PC; ID is -1 while it is not connected
    /// </summary>
    public class NetworkInterfaceInfo : INetworkInterfaceInfo
    {
        public string MACAddress { get; private set; }
        public string Name { get; private set; }
        public int ID { get; private set; }
        public int NetworkInfoID { get; private set; }
        public INetworkInterfaceType NetworkInterfaceType { get; private set; }
        public string DisplayNetworkInterfaceType { get; set; }
        public bool Connected { get; private set; }

        public NetworkInterfaceInfo(string strMACAddress, string strName, int iID, int iNetworkInfoID, int iNetworkInterfaceType, bool bConnected)
        {
            MACAddress = strMACAddress;
            Name = strName;
            ID = iID;
            NetworkInfoID = iNetworkInfoID;
            // The int type is wrapped once here, and IsWireless, IsWired, IsType and IsDevice all
            // ask this object, so the raw int is not stored separately.
            NetworkInterfaceType = new KillerService.NetworkInterfaceType(iNetworkInterfaceType);
            // This value is not derived from the type and stays empty until a caller sets it.
            DisplayNetworkInterfaceType = "";
            Connected = bConnected;
        }

        public bool IsWireless()
        {
            return IsType(NetworkInterfaceType_Type.NETWORKINTERFACETYPE_TYPE_WIRELESS);
        }

        public bool IsWired()
        {
            return IsType(NetworkInterfaceType_Type.NETWORKINTERFACETYPE_TYPE_WIRED);
        }

        public bool IsType(NetworkInterfaceType_Type networkInterfaceType_Type)
        {
            return NetworkInterfaceType.IsType(networkInterfaceType_Type);
        }

        public bool IsDevice(NetworkInterfaceType_Device networkInterfaceType_Device)
        {
            return NetworkInterfaceType.IsDevice(networkInterfaceType_Device);
        }

        /// <summary>
        /// Dump is virtual, so calling it on a NetworkInterfaceInfo reference that holds a detailed
        /// record returns the extended text.
        /// </summary>
        public virtual string Dump()
        {
            return string.Format("{0} {1} ID={2} NetworkInfoID={3} Type={4} Connected={5}", MACAddress, Name, ID, NetworkInfoID, NetworkInterfaceType.Dump(), Connected);
        }
    }

    /// <summary>
    /// a network interface with its addresses, link speeds and wireless state
    /// </summary>
    public class NetworkInterfaceInfoDetailed : NetworkInterfaceInfo, INetworkInterfaceInfoDetailed
    {
        public string IPV4Address { get; private set; }
        public string IPV6Address { get; private set; }
        public string DefaultGateway { get; private set; }
        public string SubnetMask { get; private set; }
        public int LinkSpeedUp { get; private set; }
        public int LinkSpeedDown { get; private set; }
        public WirelessLinkMode WirelessLinkMode { get; private set; }
        public APBand WirelessAPBand { get; private set; }
        public int WirelessSignalstrength { get; private set; }

        public NetworkInterfaceInfoDetailed(string strMACAddress, string strName, int iID, int iNetworkInfoID, int iNetworkInterfaceType, bool bConnected,
            string strIPV4Address, string strIPV6Address, string strDefaultGateway, string strSubnetMask, int iLinkSpeedUp, int iLinkSpeedDown,
            WirelessLinkMode wirelessLinkMode, APBand wirelessAPBand, int iWirelessSignalstrength)
            : base(strMACAddress, strName, iID, iNetworkInfoID, iNetworkInterfaceType, bConnected)
        {
            // The base constructor has already run at this point, so the type wrapper exists
            // before the detailed fields are set.
            IPV4Address = strIPV4Address;
            IPV6Address = strIPV6Address;
            DefaultGateway = strDefaultGateway;
            SubnetMask = strSubnetMask;
            LinkSpeedUp = iLinkSpeedUp;
            LinkSpeedDown = iLinkSpeedDown;
            WirelessLinkMode = wirelessLinkMode;
            WirelessAPBand = wirelessAPBand;
            WirelessSignalstrength = iWirelessSignalstrength;
        }

        public override string Dump()
        {
            // Appends the addresses, gateway, mask and link speeds to the base text. The wireless
            // link mode, band and signal strength are not printed.
            return base.Dump() + string.Format(" IPv4={0} IPv6={1} Gateway={2} Mask={3} Up={4} Down={5}", IPV4Address, IPV6Address, DefaultGateway, SubnetMask, LinkSpeedUp, LinkSpeedDown);
        }
    }
}
