/*
 * Receives network manager notifications through the _INetworkManagerEvents interface and raises
 * them again as .NET events. ClassInterfaceType.None exposes only the implemented interface to
 * COM, not a generated class interface.
 */
using System;
using System.Runtime.InteropServices;
using MibeNo;

namespace KillerService
{
    /// <summary>
    /// the sink advised on the network manager's connection point; turns its calls into events
    /// </summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.None)]
    class BWCServiceControllerEventSink : _INetworkManagerEvents
    {
        internal event EventHandler<NetworkInterfaceConnectedEventArgs> NetworkInterfaceConnectedEventHandler;
        internal event EventHandler<NetworkInfoChangedEventArgs> NetworkInfoChangedEventHandler;

        public void NetworkInterfaceConnected(string bstrMACAddress, int lNetworkInterfaceType, bool bConnected)
        {
            // The handler is copied to a local first, so a subscriber removed between the null
            // check and the call cannot leave a null delegate to invoke. With no subscribers the
            // notification is dropped.
            var networkInterfaceConnectedEventHandler = NetworkInterfaceConnectedEventHandler;
            if (null != networkInterfaceConnectedEventHandler)
            {
                // The int is cast without a check, so a value with no named member of
                // NetworkInterfaceType_Type is passed on unchanged.
                networkInterfaceConnectedEventHandler(this, new NetworkInterfaceConnectedEventArgs(bstrMACAddress, (NetworkInterfaceType_Type)lNetworkInterfaceType, bConnected));
            }
        }

        public void NetworkInfoChanged(string bstrMACAddress)
        {
            var networkInfoChangedEventHandler = NetworkInfoChangedEventHandler;
            if (null != networkInfoChangedEventHandler)
            {
                networkInfoChangedEventHandler(this, new NetworkInfoChangedEventArgs(bstrMACAddress));
            }
        }
    }
}
