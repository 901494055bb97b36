/*
 * One network record holding addresses, connection state and last-connected time, with settable
 * display name, upload and download limits and a Dirty flag.
 */
using System;

namespace KillerService
{
    public interface INetworkInfo
    {
        string MACAddress { get; }
        string Name { get; }
        string DisplayName { get; set; }
        int ID { get; }
        bool Connected { get; }
        string IPV4Address { get; }
        string IPV6Address { get; }
        /// <summary>
        /// Settable, and INetworkManager.SetNetworkInfoLimits takes an INetworkInfo, so the limits
        /// travel on this object.
        /// </summary>
        long BandwidthUp { get; set; }
        long BandwidthDown { get; set; }
        DateTime TimeLastConnected { get; }
        bool Dirty { get; set; }
        string Dump();
    }
}
