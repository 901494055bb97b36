/*
 * Carries one interface change from the service to handlers: the interface's MAC address string,
 * its type as a MibeNo NetworkInterfaceType_Type value, and whether it is now connected. All three
 * are fixed at construction.
 */
using System;
using MibeNo;

namespace KillerService
{
    /// <summary>
    /// raised when the service reports a network interface (dis)connected
    /// </summary>
    public class NetworkInterfaceConnectedEventArgs : EventArgs
    {
        public string MACAddress { get; private set; }
        public NetworkInterfaceType_Type NetworkInterfaceType { get; private set; }
        public bool Connected { get; private set; }

        public NetworkInterfaceConnectedEventArgs(string strMACAddress, NetworkInterfaceType_Type networkInterfaceType, bool bConnected)
        {
            MACAddress = strMACAddress;
            NetworkInterfaceType = networkInterfaceType;
            Connected = bConnected;
        }
    }
}
