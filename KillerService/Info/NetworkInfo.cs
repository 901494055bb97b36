/*
 * Describes one network with its addresses, bandwidth and last connection time. Name and ID are
 * fixed at construction, while DisplayName, the bandwidth values and Dirty stay writable.
 */
using System;

namespace KillerService
{
    /// <summary>
    /// a network: what an interface's gateway leads to
    /// </summary>
    public class NetworkInfo : INetworkInfo
    {
        public string MACAddress { get; private set; }
        public string Name { get; private set; }
        public string DisplayName { get; set; }
        public int ID { get; private set; }
        public bool Connected { get; private set; }
        public string IPV4Address { get; private set; }
        public string IPV6Address { get; private set; }
        public long BandwidthUp { get; set; }
        public long BandwidthDown { get; set; }
        public DateTime TimeLastConnected { get; private set; }
        /// <summary>
        /// The constructor does not set Dirty, so every new instance starts with it false.
        /// </summary>
        public bool Dirty { get; set; }

        public NetworkInfo(string strMACAddress, string strName, int iID, bool bConnected, string strIPV4Address, string strIPV6Address, long lBandwidthUp, long lBandwidthDown, DateTime dateTimeLastConnected)
        {
            MACAddress = strMACAddress;
            Name = strName;
            // DisplayName starts equal to Name, and later changes to DisplayName leave Name
            // untouched.
            DisplayName = strName;
            ID = iID;
            Connected = bConnected;
            IPV4Address = strIPV4Address;
            IPV6Address = strIPV6Address;
            BandwidthUp = lBandwidthUp;
            BandwidthDown = lBandwidthDown;
            TimeLastConnected = dateTimeLastConnected;
        }

        public string Dump()
        {
            // Dump prints DisplayName rather than Name, so a renamed network appears under its new
            // name, followed by key=value pairs.
            return string.Format("{0} {1} ID={2} Connected={3} IPv4={4} IPv6={5} Up={6} Down={7} Last={8}", MACAddress, DisplayName, ID, Connected, IPV4Address, IPV6Address, BandwidthUp, BandwidthDown, TimeLastConnected);
        }
    }
}
