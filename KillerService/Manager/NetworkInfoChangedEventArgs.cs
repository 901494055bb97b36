using System;

namespace KillerService
{
    /// <summary>
    /// raised when the service reports a change of the network behind an interface
    /// </summary>
    public class NetworkInfoChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Identifies the interface only by its MAC address; the value is stored as given, null
        /// included.
        /// </summary>
        public string MACAddress { get; private set; }

        public NetworkInfoChangedEventArgs(string strMACAddress)
        {
            MACAddress = strMACAddress;
        }
    }
}
