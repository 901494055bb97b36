/*
 * Exposes the service's networks, network interfaces and Wi-Fi access points to callers. Every
 * member passes through to the static BWCServiceController. The two events attach handlers
 * directly to the controller's static events. Some members report success with a bool and fill out
 * values. Others return a list or object directly with no success flag. Networks and interfaces
 * are linked by integer info IDs, which two members turn from an interface ID into its network's
 * ID or its network object.
 */
using System;
using System.Collections.Generic;

namespace KillerService
{
    /// <summary>
    /// networks, interfaces, their limits and Wi-Fi, handed on to BWCServiceController
    /// </summary>
    class NetworkManager : INetworkManager
    {
        /// <summary>
        /// Adding here adds to the controller's static event. The same delegate can be removed
        /// through this or any other NetworkManager, and it stays subscribed until it is removed.
        /// </summary>
        public event EventHandler<NetworkInterfaceConnectedEventArgs> NetworkInterfaceConnected
        {
            add { BWCServiceController.NetworkInterfaceConnected += value; }
            remove { BWCServiceController.NetworkInterfaceConnected -= value; }
        }

        public event EventHandler<NetworkInfoChangedEventArgs> NetworkInfoChanged
        {
            add { BWCServiceController.NetworkInfoChanged += value; }
            remove { BWCServiceController.NetworkInfoChanged -= value; }
        }

        /// <summary>
        /// RefreshCachedData returns nothing, so a failed refresh cannot be seen from this method.
        /// </summary>
        public void RefreshCachedData()
        {
            BWCServiceController.RefreshCachedData();
        }

        public bool ClearNetworkInfoAndInterfaceLists()
        {
            return BWCServiceController.ClearNetworkInfoAndInterfaceLists();
        }

        public bool DoesAcessPointHaveAProfile(IAccessPointInfo accessPointInfo, out bool bHasProfile)
        {
            return BWCServiceController.DoesAcessPointHaveAProfile(accessPointInfo, out bHasProfile);
        }

        /// <summary>
        /// The defaults, a null preferred BSSID list and an empty interface GUID string, are passed
        /// to the controller unchanged, and this method gives them no meaning of its own.
        /// </summary>
        public bool ConnectToAccessPoint(IAccessPointInfo accessPointInfo, List<string> listPreferredBSSID = null, string strInterfaceGUID = "")
        {
            return BWCServiceController.ConnectToAccessPoint(accessPointInfo, listPreferredBSSID, strInterfaceGUID);
        }

        public bool GetMultiStationCount(out int iCount)
        {
            return BWCServiceController.GetMultiStationCount(out iCount);
        }

        public bool SetMultiStationCount(int iCount)
        {
            return BWCServiceController.SetMultiStationCount(iCount);
        }

        public bool GetAvailableAccessPointList(out List<IAccessPointInfo> listAccessPointInfo)
        {
            return BWCServiceController.GetAvailableAccessPointList(out listAccessPointInfo);
        }

        public bool GetConnectedAccessPointDetailsList(out List<IAccessPointInfoConnected> listAccessPointInfoConnected)
        {
            return BWCServiceController.GetConnectedAccessPointDetailsList(out listAccessPointInfoConnected);
        }

        public bool GetAvailableWifiNetworkInterfaceList(out List<IWifiNetworkInterfaceInfo> listWifiNetworkInterfaceInfo)
        {
            return BWCServiceController.GetAvailableWifiNetworkInterfaceList(out listWifiNetworkInterfaceInfo);
        }

        /// <summary>
        /// Unlike the bool methods, the list getters give no success flag. The caller receives
        /// whatever list object the controller returns, with no copy made at this level.
        /// </summary>
        public List<INetworkInfo> GetNetworkInfoList()
        {
            return BWCServiceController.GetNetworkInfoList();
        }

        public List<INetworkInterfaceInfoDetailed> GetNetworkInterfaceInfoDetailedList()
        {
            return BWCServiceController.GetNetworkInterfaceInfoDetailedList();
        }

        public List<INetworkInterfaceInfo> GetNetworkInterfaceInfoList()
        {
            return BWCServiceController.GetNetworkInterfaceInfoList();
        }

        public bool GetNetworkInterfaceDetails(string strMACAddress, out INetworkInterfaceInfoDetailed networkInterfaceInfoDetailed)
        {
            return BWCServiceController.GetNetworkInterfaceDetails(strMACAddress, out networkInterfaceInfoDetailed);
        }

        public bool SetNetworkInfoLimits(INetworkInfo networkInfo)
        {
            return BWCServiceController.SetNetworkInfoLimits(networkInfo);
        }

        /// <summary>
        /// The default interface limits are 64-bit up and down values, the same width as
        /// IConfigurationManager.GetNetworkBandwidthDefaults.
        /// </summary>
        public bool GetDefaultNetworkInterfaceLimits(out long lBandwidthUp, out long lBandwidthDown)
        {
            return BWCServiceController.GetDefaultNetworkInterfaceLimits(out lBandwidthUp, out lBandwidthDown);
        }

        /// <summary>
        /// The CurrentlyConnected getters mirror the three full list getters above, one each for
        /// networks, detailed interfaces and plain interfaces.
        /// </summary>
        public List<INetworkInfo> GetCurrentlyConnectedNetworkInfoList()
        {
            return BWCServiceController.GetCurrentlyConnectedNetworkInfoList();
        }

        public List<INetworkInterfaceInfoDetailed> GetCurrentlyConnectedNetworkInterfaceInfoDetailedList()
        {
            return BWCServiceController.GetCurrentlyConnectedNetworkInterfaceInfoDetailedList();
        }

        public List<INetworkInterfaceInfo> GetCurrentlyConnectedNetworkInterfaceInfoList()
        {
            return BWCServiceController.GetCurrentlyConnectedNetworkInterfaceInfoList();
        }

        /// <summary>
        /// This returns only the network's ID behind a bool, while
        /// GetNetworkInfoForNetworkInterfaceInfoID below returns the network object itself for the
        /// same kind of ID, with no success flag.
        /// </summary>
        public bool GetNetworkInfoIDFromNetworkInterfaceInfoID(int iNetworkInterfaceInfoID, out int iNetworkInfoID)
        {
            return BWCServiceController.GetNetworkInfoIDFromNetworkInterfaceInfoID(iNetworkInterfaceInfoID, out iNetworkInfoID);
        }

        public INetworkInfo GetNetworkInfoForNetworkInterfaceInfoID(int iNetworkInterfaceInfoID)
        {
            return BWCServiceController.GetNetworkInfoForNetworkInterfaceInfoID(iNetworkInterfaceInfoID);
        }

        /// <summary>
        /// Reads the current upload and download limits for a given network object as longs;
        /// SetNetworkInfoLimits above writes limits from the same kind of object.
        /// </summary>
        public bool GetCurrentUploadDownloadLimits(INetworkInfo networkInfo, out long lUploadLimit, out long lDownloadLimit)
        {
            return BWCServiceController.GetCurrentUploadDownloadLimits(networkInfo, out lUploadLimit, out lDownloadLimit);
        }
    }
}
