using System;

namespace KillerService
{
    /// <summary>
    /// raised when the connection to the killer network service is made or lost
    /// </summary>
    public class ServiceConnectionStateEventArgs : EventArgs
    {
        /// <summary>
        /// True when the connection to the service was made, false when it was lost.
        /// </summary>
        public bool Connected { get; private set; }

        public ServiceConnectionStateEventArgs(bool bConnected)
        {
            Connected = bConnected;
        }
    }
}
