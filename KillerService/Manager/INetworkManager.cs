/*
 * Central network contract. It raises events when an interface connects or network info changes,
 * and lists networks and interfaces, either all of them or only those currently connected. It also
 * scans for and connects to Wi-Fi access points, and reads or writes bandwidth limits. Some calls
 * return lists directly, while others return a bool with an out list.
 */
using System;
using System.Collections.Generic;

namespace KillerService
{
    public interface INetworkManager
    {
        event EventHandler<NetworkInterfaceConnectedEventArgs> NetworkInterfaceConnected;
        event EventHandler<NetworkInfoChangedEventArgs> NetworkInfoChanged;

        void RefreshCachedData();

        bool ClearNetworkInfoAndInterfaceLists();

        // Access Points - WIFI

        bool DoesAcessPointHaveAProfile(IAccessPointInfo accessPointInfo, out bool bHasProfile);
        /// <summary>
        /// Both trailing parameters are optional, so a caller may pass only the access point.
        /// </summary>
        bool ConnectToAccessPoint(IAccessPointInfo accessPointInfo, List<string> listPreferredBSSID = null, string strInterfaceGUID="");

        // Multi Station Support
        bool GetMultiStationCount(out int iCount);
        bool SetMultiStationCount(int iCount);

        bool GetAvailableAccessPointList(out List<IAccessPointInfo> listAccessPointInfo);
        bool GetConnectedAccessPointDetailsList(out List<IAccessPointInfoConnected> listAccessPointInfoConnected);

        bool GetAvailableWifiNetworkInterfaceList(out List<IWifiNetworkInterfaceInfo> listWifiNetworkInterfaceInfo);

        List<INetworkInfo> GetNetworkInfoList();
        List<INetworkInterfaceInfoDetailed> GetNetworkInterfaceInfoDetailedList();
        List<INetworkInterfaceInfo> GetNetworkInterfaceInfoList();

        /// <summary>
        /// Looks up a single interface by MAC address string, while the list methods return every
        /// interface at once.
        /// </summary>
        bool GetNetworkInterfaceDetails(string strMACAddress, out INetworkInterfaceInfoDetailed networkInterfaceInfoDetailed);

        bool SetNetworkInfoLimits(INetworkInfo networkInfo);
        bool GetDefaultNetworkInterfaceLimits(out long lBandwidthUp, out long lBandwidthDown);

        List<INetworkInfo> GetCurrentlyConnectedNetworkInfoList();
        List<INetworkInterfaceInfoDetailed> GetCurrentlyConnectedNetworkInterfaceInfoDetailedList();
        List<INetworkInterfaceInfo> GetCurrentlyConnectedNetworkInterfaceInfoList();

        /// <summary>
        /// Maps an interface ID to its network ID through an out int.
        /// GetNetworkInfoForNetworkInterfaceInfoID, just below, returns the matching INetworkInfo
        /// object instead.
        /// </summary>
        bool GetNetworkInfoIDFromNetworkInterfaceInfoID(int iNetworkInterfaceInfoID, out int iNetworkInfoID);
        INetworkInfo GetNetworkInfoForNetworkInterfaceInfoID(int iNetworkInterfaceInfoID);
        /// <summary>
        /// Reads the upload and download limits for the given network into two long out parameters.
        /// </summary>
        bool GetCurrentUploadDownloadLimits(INetworkInfo networkInfo, out long lUploadLimit, out long lDownloadLimit);
    }
}
