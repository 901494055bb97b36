// Stand-in for the Killer Network Service's network manager (see BandwidthControlManager.cs):
// networks and interfaces are this machine's own; a network is what an interface's gateway leads to.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;

namespace MibeNo
{
    /// <summary>
    /// one of this machine's network interfaces
    /// </summary>
    class LocalInterface
    {
        internal string MACAddress = "";
        internal string Name = "";
        internal string Description = "";
        internal string IPV4Address = "";
        internal string IPV6Address = "";
        internal string SubnetMask = "";
        internal string Gateway = "";
        internal string GatewayIPV6 = "";
        internal bool Up;
        internal bool Wireless;
        internal int LinkSpeedMbps;

        internal int Type
        {
            get { return Wireless ? (int)NetworkInterfaceType_Type.NETWORKINTERFACETYPE_TYPE_WIRELESS : (int)NetworkInterfaceType_Type.NETWORKINTERFACETYPE_TYPE_WIRED; }
        }

        internal static List<LocalInterface> GetAll()
        {
            var listLocalInterface = new List<LocalInterface>();
            foreach (NetworkInterface networkInterface in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (networkInterface.NetworkInterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.Loopback || networkInterface.Name == "lo")
                {
                    continue;
                }

                var localInterface = new LocalInterface();
                localInterface.Name = networkInterface.Name;
                localInterface.Description = networkInterface.Description;
                localInterface.MACAddress = string.Join(":", networkInterface.GetPhysicalAddress().GetAddressBytes().Select(b => b.ToString("X2")));
                localInterface.Up = networkInterface.OperationalStatus == OperationalStatus.Up;
                localInterface.Wireless = networkInterface.NetworkInterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.Wireless80211 || Directory.Exists("/sys/class/net/" + networkInterface.Name + "/wireless");
                try
                {
                    localInterface.LinkSpeedMbps = (int)(networkInterface.Speed / 1000000);
                    localInterface.LinkSpeedMbps = Math.Max(localInterface.LinkSpeedMbps, int.Parse(File.ReadAllText("/sys/class/net/" + networkInterface.Name + "/speed")));
                }
                catch (Exception)
                {
                    // no link speed known
                }

                IPInterfaceProperties ipInterfaceProperties = networkInterface.GetIPProperties();
                foreach (UnicastIPAddressInformation unicastIPAddressInformation in ipInterfaceProperties.UnicastAddresses)
                {
                    if (unicastIPAddressInformation.Address.AddressFamily == AddressFamily.InterNetwork && localInterface.IPV4Address == "")
                    {
                        localInterface.IPV4Address = unicastIPAddressInformation.Address.ToString();
                        try
                        {
                            localInterface.SubnetMask = unicastIPAddressInformation.IPv4Mask.ToString();
                        }
                        catch (Exception)
                        {
                            // no mask known
                        }
                    }
                    else if (unicastIPAddressInformation.Address.AddressFamily == AddressFamily.InterNetworkV6 && localInterface.IPV6Address == "")
                    {
                        localInterface.IPV6Address = unicastIPAddressInformation.Address.ToString();
                    }
                }
                foreach (GatewayIPAddressInformation gatewayIPAddressInformation in ipInterfaceProperties.GatewayAddresses)
                {
                    if (gatewayIPAddressInformation.Address.AddressFamily == AddressFamily.InterNetwork && localInterface.Gateway == "")
                    {
                        localInterface.Gateway = gatewayIPAddressInformation.Address.ToString();
                    }
                    else if (gatewayIPAddressInformation.Address.AddressFamily == AddressFamily.InterNetworkV6 && localInterface.GatewayIPV6 == "")
                    {
                        localInterface.GatewayIPV6 = gatewayIPAddressInformation.Address.ToString();
                    }
                }

                listLocalInterface.Add(localInterface);
            }
            return listLocalInterface;
        }
    }

    /// <summary>
    /// a network the service has seen, with the limits set for it
    /// </summary>
    class NetworkRecord
    {
        internal int ID;
        internal string MACAddress;
        internal string Name = "";
        internal string IPV4Address;
        internal string IPV6Address = "";
        internal long BandwidthUp = -1;
        internal long BandwidthDown = -1;
        internal DateTime TimeLastConnected;
        internal bool Connected;
    }

    /// <summary>
    /// the service's network manager: networks, interfaces, limits, Wi-Fi, and the network events on its connection point
    /// </summary>
    class NetworkManager : ServiceObject, INetworkManager, IConnectionPointContainer, IConnectionPoint
    {
        const int WatchIntervalMilliseconds = 1000;

        static readonly object _oLock = new object();
        static readonly Dictionary<string, NetworkRecord> _dictionaryGatewayToNetworkRecord = new Dictionary<string, NetworkRecord>();
        static readonly Dictionary<string, int> _dictionaryMACAddressToInterfaceID = new Dictionary<string, int>();
        static readonly HashSet<string> _hashSetProfiles = new HashSet<string>();
        static readonly Dictionary<int, _INetworkManagerEvents> _dictionaryCookieToSink = new Dictionary<int, _INetworkManagerEvents>();
        static Dictionary<string, string> _dictionaryMACAddressToState = new Dictionary<string, string>();
        static Timer _timerWatch = null;
        static int _iNextNetworkID = 1;
        static int _iNextInterfaceID = 1;
        static int _iNextCookie = 1;
        static int _iMultiStationCount = 0;
        static string _strConnectedSSID = null;
        static string _strConnectedBSSID = null;

        /// <summary>
        /// reads this machine's interfaces and brings the networks they lead to up to date
        /// </summary>
        static List<LocalInterface> Update(out List<NetworkRecord> listNetworkRecord)
        {
            List<LocalInterface> listLocalInterface = LocalInterface.GetAll();
            lock (_oLock)
            {
                foreach (NetworkRecord networkRecord in _dictionaryGatewayToNetworkRecord.Values)
                {
                    networkRecord.Connected = false;
                }
                foreach (LocalInterface localInterface in listLocalInterface)
                {
                    if (!_dictionaryMACAddressToInterfaceID.ContainsKey(localInterface.MACAddress))
                    {
                        _dictionaryMACAddressToInterfaceID[localInterface.MACAddress] = _iNextInterfaceID++;
                    }
                    if (!localInterface.Up || localInterface.Gateway == "")
                    {
                        continue;
                    }

                    NetworkRecord networkRecord;
                    if (!_dictionaryGatewayToNetworkRecord.TryGetValue(localInterface.Gateway, out networkRecord))
                    {
                        networkRecord = new NetworkRecord { ID = _iNextNetworkID++, IPV4Address = localInterface.Gateway, MACAddress = GetGatewayMACAddress(localInterface.Gateway) };
                        _dictionaryGatewayToNetworkRecord[localInterface.Gateway] = networkRecord;
                    }
                    networkRecord.IPV6Address = localInterface.GatewayIPV6;
                    networkRecord.Connected = true;
                    networkRecord.TimeLastConnected = DateTime.UtcNow;
                }
                listNetworkRecord = _dictionaryGatewayToNetworkRecord.Values.ToList();
            }
            return listLocalInterface;
        }

        /// <summary>
        /// the gateway's MAC address from the neighbour table, or its IP address where the table has none
        /// </summary>
        static string GetGatewayMACAddress(string strGateway)
        {
            try
            {
                foreach (string strLine in File.ReadAllLines("/proc/net/arp").Skip(1))
                {
                    string[] strArrayField = strLine.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    if (strArrayField.Length > 3 && strArrayField[0] == strGateway && strArrayField[3] != "00:00:00:00:00:00")
                    {
                        return strArrayField[3].ToUpperInvariant();
                    }
                }
            }
            catch (Exception)
            {
                // no neighbour table
            }
            return strGateway;
        }

        static int GetNetworkInfoID(LocalInterface localInterface, List<NetworkRecord> listNetworkRecord)
        {
            NetworkRecord networkRecord = listNetworkRecord.Find(x => x.IPV4Address == localInterface.Gateway);
            return (localInterface.Up && null != networkRecord) ? networkRecord.ID : -1;
        }

        static int GetInterfaceID(LocalInterface localInterface)
        {
            lock (_oLock)
            {
                return localInterface.Up ? _dictionaryMACAddressToInterfaceID[localInterface.MACAddress] : -1;
            }
        }

        /// <summary>
        /// the interface that leads to a network, which the applications' traffic takes, or null
        /// </summary>
        internal static LocalInterface GetRoutingInterface()
        {
            List<NetworkRecord> listNetworkRecord;
            return Update(out listNetworkRecord).Find(x => x.Up && x.Gateway != "");
        }

        /// <summary>
        /// the ID of the interface that leads to a network, or -1
        /// </summary>
        internal static int GetRoutingInterfaceID()
        {
            LocalInterface localInterface = GetRoutingInterface();
            return null == localInterface ? -1 : GetInterfaceID(localInterface);
        }

        public void GetNetworkInfoList(out string[] ppArrayMACAddress, out string[] ppArrayName, out int[] ppArrayID, out bool[] ppArrayConnected, out string[] ppArrayIPV4Address, out string[] ppArrayIPV6Address, out long[] ppArrayBandwidthUp, out long[] ppArrayBandwidthDown, out long[] ppArrayTimeLastConnected)
        {
            Check();
            List<NetworkRecord> listNetworkRecord;
            Update(out listNetworkRecord);
            lock (_oLock)
            {
                ppArrayMACAddress = listNetworkRecord.Select(x => x.MACAddress).ToArray();
                ppArrayName = listNetworkRecord.Select(x => x.Name).ToArray();
                ppArrayID = listNetworkRecord.Select(x => x.ID).ToArray();
                ppArrayConnected = listNetworkRecord.Select(x => x.Connected).ToArray();
                ppArrayIPV4Address = listNetworkRecord.Select(x => x.IPV4Address).ToArray();
                ppArrayIPV6Address = listNetworkRecord.Select(x => x.IPV6Address).ToArray();
                ppArrayBandwidthUp = listNetworkRecord.Select(x => x.BandwidthUp).ToArray();
                ppArrayBandwidthDown = listNetworkRecord.Select(x => x.BandwidthDown).ToArray();
                ppArrayTimeLastConnected = listNetworkRecord.Select(x => (long)(x.TimeLastConnected - new DateTime(1970, 1, 1)).TotalSeconds).ToArray();
            }
        }

        public void GetNetworkInterfaceList(out string[] ppArrayMACAddress, out string[] ppArrayName, out int[] ppArrayID, out int[] ppArrayNetworkInfoID, out int[] ppArrayNetworkInterfaceType, out int[] ppArrayConnected)
        {
            Check();
            List<NetworkRecord> listNetworkRecord;
            List<LocalInterface> listLocalInterface = Update(out listNetworkRecord);
            ppArrayMACAddress = listLocalInterface.Select(x => x.MACAddress).ToArray();
            ppArrayName = listLocalInterface.Select(x => x.Name).ToArray();
            ppArrayID = listLocalInterface.Select(x => GetInterfaceID(x)).ToArray();
            ppArrayNetworkInfoID = listLocalInterface.Select(x => GetNetworkInfoID(x, listNetworkRecord)).ToArray();
            ppArrayNetworkInterfaceType = listLocalInterface.Select(x => x.Type).ToArray();
            ppArrayConnected = listLocalInterface.Select(x => x.Up ? 1 : 0).ToArray();
        }

        public void GetNetworkInterfaceDetails(string bstrMACAddress, out string pbstrName, out int plID, out int plNetworkInfoID, out int plNetworkInterfaceType, out int plConnected, out string pbstrIPV4Address, out string pbstrIPV6Address, out string pbstrDefaultGateway, out string pbstrSubnetMask, out int plLinkSpeedUp, out int plLinkSpeedDown, out int plWirelessLinkMode, out int plWirelessAPBand, out int plWirelessSignalStrength)
        {
            Check();
            List<NetworkRecord> listNetworkRecord;
            LocalInterface localInterface = Update(out listNetworkRecord).Find(x => x.MACAddress == bstrMACAddress);
            if (null == localInterface)
            {
                throw new ArgumentException("no network interface has the MAC address " + bstrMACAddress);
            }
            pbstrName = localInterface.Description;
            plID = GetInterfaceID(localInterface);
            plNetworkInfoID = GetNetworkInfoID(localInterface, listNetworkRecord);
            plNetworkInterfaceType = localInterface.Type;
            plConnected = localInterface.Up ? 1 : 0;
            pbstrIPV4Address = localInterface.IPV4Address;
            pbstrIPV6Address = localInterface.IPV6Address;
            pbstrDefaultGateway = localInterface.Gateway;
            pbstrSubnetMask = localInterface.SubnetMask;
            plLinkSpeedUp = localInterface.LinkSpeedMbps;
            plLinkSpeedDown = localInterface.LinkSpeedMbps;
            plWirelessLinkMode = localInterface.Wireless ? (int)WirelessLinkMode.WIRELESSLINKMODE_STATION : 0;
            plWirelessAPBand = (int)APBand.APBAND_UNKNOWN;
            plWirelessSignalStrength = 0;
        }

        public void SetNetworkLimits(string bstrMACAddress, long i64BandwidthUp, long i64BandwidthDown)
        {
            Check();
            lock (_oLock)
            {
                NetworkRecord networkRecord = _dictionaryGatewayToNetworkRecord.Values.FirstOrDefault(x => x.MACAddress == bstrMACAddress);
                if (null == networkRecord)
                {
                    throw new ArgumentException("no network has the MAC address " + bstrMACAddress);
                }
                networkRecord.BandwidthUp = i64BandwidthUp;
                networkRecord.BandwidthDown = i64BandwidthDown;
            }
        }

        public void ClearNetworkInfoAndInterfaceLists()
        {
            Check();
            lock (_oLock)
            {
                _dictionaryGatewayToNetworkRecord.Clear();
                _dictionaryMACAddressToInterfaceID.Clear();
            }
        }

        /// <summary>
        /// no Wi-Fi scan can be made here: the access points in range are the lines of the file that the service's
        /// setting AccessPointsFile names, "SSID,BSSID,Channel,SignalStrength,Band,Score" each; none is seen by a Killer (Rivet) adapter
        /// </summary>
        static List<string[]> GetAccessPoints(bool bRivetOnly)
        {
            string strAccessPointsFile = KillerNetworkServiceSettings.AccessPointsFile;
            if (bRivetOnly || !File.Exists(strAccessPointsFile))
            {
                return new List<string[]>();
            }
            return File.ReadAllLines(strAccessPointsFile).Select(x => x.Split(',')).Where(x => x.Length == 6).ToList();
        }

        public void GetAvailableAccessPointList(bool bRivetOnly, out string[] ppArraySSID, out string[] ppArrayBSSID, out int[] ppArrayChannel, out int[] ppArraySignalStrength, out int[] ppArrayBand, out int[] ppArrayScore, out int[] ppArrayPhysicalType, out int[] ppArrayBSSChannelUtilization, out string[] ppArrayDataRates, out int[] ppArrayHT_ChannelWidth, out int[] ppArrayHT_ShortGuardInterval, out int[] ppArrayHT_MCS, out int[] ppArrayHT_SpatialStreams, out int[] ppArrayHT_MaxDataRate, out int[] ppArrayVHT_ChannelWidth, out int[] ppArrayVHT_ShortGuardInterval, out int[] ppArrayVHT_SUMIMOBeamforming)
        {
            Check();
            List<string[]> listAccessPoint = GetAccessPoints(bRivetOnly);
            ppArraySSID = listAccessPoint.Select(x => x[0]).ToArray();
            ppArrayBSSID = listAccessPoint.Select(x => x[1]).ToArray();
            ppArrayChannel = listAccessPoint.Select(x => int.Parse(x[2])).ToArray();
            ppArraySignalStrength = listAccessPoint.Select(x => int.Parse(x[3])).ToArray();
            ppArrayBand = listAccessPoint.Select(x => int.Parse(x[4])).ToArray();
            ppArrayScore = listAccessPoint.Select(x => int.Parse(x[5])).ToArray();
            ppArrayDataRates = listAccessPoint.Select(x => "").ToArray();
            ppArrayPhysicalType = ppArrayBSSChannelUtilization = ppArrayHT_ChannelWidth = ppArrayHT_ShortGuardInterval = ppArrayHT_MCS = ppArrayHT_SpatialStreams = ppArrayHT_MaxDataRate = ppArrayVHT_ChannelWidth = ppArrayVHT_ShortGuardInterval = ppArrayVHT_SUMIMOBeamforming = new int[listAccessPoint.Count];
        }

        /// <summary>
        /// the access point last connected to, while it is in range
        /// </summary>
        public void GetConnectedAccessPointDetailsList(out string[] ppArrayProfileName, out string[] ppArrayBSSID, out string[] ppArraySSID, out int[] ppArrayNetworkInterfaceInfoID, out bool[] ppArraySecurityEnabled, out int[] ppArrayPhysicalType, out int[] ppArraySignalStrength, out int[] ppArrayTxRate, out int[] ppArrayRxRate, out int[] ppArrayFCSErrors, out int[] ppArrayDecryptErrors, out int[] ppArrayRetries, out int[] ppArrayTransmissionErrors, out int[] ppArrayPacketErrors)
        {
            Check();
            List<string[]> listAccessPoint;
            lock (_oLock)
            {
                listAccessPoint = GetAccessPoints(false).Where(x => x[0] == _strConnectedSSID && (null == _strConnectedBSSID || x[1] == _strConnectedBSSID)).Take(1).ToList();
            }
            ppArrayProfileName = ppArraySSID = listAccessPoint.Select(x => x[0]).ToArray();
            ppArrayBSSID = listAccessPoint.Select(x => x[1]).ToArray();
            ppArraySecurityEnabled = new bool[listAccessPoint.Count];
            ppArraySignalStrength = listAccessPoint.Select(x => int.Parse(x[3])).ToArray();
            ppArrayNetworkInterfaceInfoID = listAccessPoint.Select(x => -1).ToArray();
            ppArrayPhysicalType = ppArrayTxRate = ppArrayRxRate = ppArrayFCSErrors = ppArrayDecryptErrors = ppArrayRetries = ppArrayTransmissionErrors = ppArrayPacketErrors = new int[listAccessPoint.Count];
        }

        /// <summary>
        /// the wireless interfaces of this machine; none is a Killer (Rivet) adapter
        /// </summary>
        public void GetAvailableWifiNetworkInterfaceList(bool bRivetOnly, out string[] ppArrayDescription, out int[] ppArrayWifiInterfaceState)
        {
            Check();
            List<LocalInterface> listLocalInterface = bRivetOnly ? new List<LocalInterface>() : LocalInterface.GetAll().FindAll(x => x.Wireless);
            ppArrayDescription = listLocalInterface.Select(x => x.Description).ToArray();
            ppArrayWifiInterfaceState = listLocalInterface.Select(x => (int)(x.Up ? WifiInterfaceState.WIFIINTERFACESTATE_CONNECTED : WifiInterfaceState.WIFIINTERFACESTATE_DISCONNECTED)).ToArray();
        }

        public bool DoesAcessPointHaveAProfile(string bstrSSID)
        {
            Check();
            lock (_oLock)
            {
                return _hashSetProfiles.Contains(bstrSSID);
            }
        }

        /// <summary>
        /// connects to the access point in range with that SSID, the first of the prioritized BSSIDs where any is given,
        /// and keeps a profile for it
        /// </summary>
        public void ConnectToAccessPoint(string bstrSSID, string[] pArrayPrioritizedBSSID, string bstrInterfaceGUID, bool bReserved, bool bAsync)
        {
            Check();
            string strBSSID = null == pArrayPrioritizedBSSID ? null : pArrayPrioritizedBSSID.FirstOrDefault();
            if (!GetAccessPoints(false).Exists(x => x[0] == bstrSSID && (null == strBSSID || x[1] == strBSSID)))
            {
                throw new ArgumentException("no access point in range is " + bstrSSID);
            }
            lock (_oLock)
            {
                _hashSetProfiles.Add(bstrSSID);
                _strConnectedSSID = bstrSSID;
                _strConnectedBSSID = strBSSID;
            }
        }

        public int MultiStationCount
        {
            get { Check(); return _iMultiStationCount; }
            set { Check(); _iMultiStationCount = value; }
        }

        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
        {
            // Throws NotSupportedException here, where a COM connection point container is
            // expected to hand back an enumerator over its connection points.
            throw new NotSupportedException();
        }

        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            Check();
            // An outgoing interface with no connection point gives null here without an error,
            // whereas a COM FindConnectionPoint reports the failure as CONNECT_E_NOCONNECTION.
            ppCP = riid == typeof(_INetworkManagerEvents).GUID ? this : null;
        }

        public void GetConnectionInterface(out Guid pIID)
        {
            pIID = typeof(_INetworkManagerEvents).GUID;
        }

        public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC)
        {
            ppCPC = this;
        }

        public void Advise(object pUnkSink, out int pdwCookie)
        {
            Check();
            lock (_oLock)
            {
                pdwCookie = _iNextCookie++;
                _dictionaryCookieToSink[pdwCookie] = (_INetworkManagerEvents)pUnkSink;
                if (null == _timerWatch)
                {
                    _dictionaryMACAddressToState = GetStates();
                    _timerWatch = new Timer(WatchInterfaces, null, WatchIntervalMilliseconds, WatchIntervalMilliseconds);
                }
            }
        }

        public void Unadvise(int dwCookie)
        {
            Check();
            lock (_oLock)
            {
                _dictionaryCookieToSink.Remove(dwCookie);
                if (0 == _dictionaryCookieToSink.Count && null != _timerWatch)
                {
                    _timerWatch.Dispose();
                    _timerWatch = null;
                }
            }
        }

        public void EnumConnections(out IEnumConnections ppEnum)
        {
            // Throws NotSupportedException here, where a COM connection point is expected to
            // return an enumerator over the connections currently advised on it.
            throw new NotSupportedException();
        }

        /// <summary>
        /// each interface's connected state and the gateway it leads to
        /// </summary>
        static Dictionary<string, string> GetStates()
        {
            return LocalInterface.GetAll().GroupBy(x => x.MACAddress).ToDictionary(x => x.Key, x => x.First().Up + "|" + x.First().Gateway + "|" + x.First().Type);
        }

        /// <summary>
        /// tells the advised sinks of interfaces that connect or disconnect, and of networks that change behind an interface
        /// </summary>
        static void WatchInterfaces(object oState)
        {
            if (!KillerNetworkServiceSettings.Running)
            {
                return;
            }

            Dictionary<string, string> dictionaryMACAddressToState = GetStates();
            List<_INetworkManagerEvents> listSink;
            Dictionary<string, string> dictionaryMACAddressToStatePrevious;
            lock (_oLock)
            {
                listSink = _dictionaryCookieToSink.Values.ToList();
                dictionaryMACAddressToStatePrevious = _dictionaryMACAddressToState;
                _dictionaryMACAddressToState = dictionaryMACAddressToState;
            }

            foreach (string strMACAddress in dictionaryMACAddressToState.Keys.Union(dictionaryMACAddressToStatePrevious.Keys))
            {
                string strState, strStatePrevious;
                dictionaryMACAddressToState.TryGetValue(strMACAddress, out strState);
                dictionaryMACAddressToStatePrevious.TryGetValue(strMACAddress, out strStatePrevious);
                if (strState == strStatePrevious)
                {
                    continue;
                }

                string[] strArrayState = (strState ?? strStatePrevious).Split('|');
                bool bConnected = null != strState && bool.Parse(strArrayState[0]);
                bool bConnectedPrevious = null != strStatePrevious && bool.Parse(strStatePrevious.Split('|')[0]);
                foreach (_INetworkManagerEvents sink in listSink)
                {
                    try
                    {
                        if (bConnected != bConnectedPrevious)
                        {
                            sink.NetworkInterfaceConnected(strMACAddress, int.Parse(strArrayState[2]), bConnected);
                        }
                        else
                        {
                            sink.NetworkInfoChanged(strMACAddress);
                        }
                    }
                    catch (Exception)
                    {
                        // a sink that fails does not stop the others
                    }
                }
            }
        }
    }
}
