using System;
using System.Threading;

namespace KillerService
{
    /// <summary>
    /// keeps the connection to the killer network service: connects through BWCServiceController,
    /// watches that the connected service still answers, and reconnects once it is back
    /// </summary>
    static class ServiceConnection
    {
        /// <summary>
        /// This is both the first delay and the period of the watch timer.
        /// </summary>
        const int WatchIntervalMilliseconds = 1000;

        static readonly object _oLockConnection = new object();
        static readonly object _oLockWatch = new object();
        static readonly object _oLockState = new object();
        static Timer _timerWatch = null;
        static bool _bConnected = false;

        internal static event EventHandler<ServiceConnectionStateEventArgs> ServiceConnectionChangedState;

        /// <summary>
        /// drops the current connection, connects anew and reports a change of the connection state
        /// </summary>
        internal static bool ReConnectToService()
        {
            bool bConnected;

            lock (_oLockConnection)
            {
                // Releasing before connecting means a reconnect never leaves the old connection
                // open beside the new one.
                BWCServiceController.ReleaseServiceConnection();
                bConnected = BWCServiceController.ConnectToService();

                // The timer is made once, on the first call, and lives until Shutdown.
                if (null == _timerWatch)
                {
                    _timerWatch = new Timer(WatchService, null, WatchIntervalMilliseconds, WatchIntervalMilliseconds);
                }
            }

            // The state is reported after the connection lock is let go, so handlers do not run
            // while that lock is held.
            SetConnected(bConnected);
            return bConnected;
        }

        /// <summary>
        /// stops watching the service and lets go of it
        /// </summary>
        internal static void Shutdown()
        {
            // after a watch that is under way
            lock (_oLockWatch)
            {
                // The watch lock is taken before the connection lock, the same order WatchService
                // uses, so the two cannot block each other.
                lock (_oLockConnection)
                {
                    if (null != _timerWatch)
                    {
                        // A tick that is already queued can still run after Dispose. WatchService
                        // then finds the timer null and returns.
                        _timerWatch.Dispose();
                        _timerWatch = null;
                    }
                    BWCServiceController.ReleaseServiceConnection();
                }

                SetConnected(false);
            }
        }

        static void WatchService(object oState)
        {
            // A tick is skipped while the last tick or Shutdown holds the lock, so slow pings or
            // reconnects never pile up.
            if (!Monitor.TryEnter(_oLockWatch))
            {
                return;
            }
            try
            {
                if (null == _timerWatch)
                {
                    // shut down meanwhile
                    return;
                }
                if (!_bConnected)
                {
                    // While disconnected, every tick tries a full reconnect.
                    ReConnectToService();
                }
                else if (!BWCServiceController.PingService())
                {
                    lock (_oLockConnection)
                    {
                        BWCServiceController.ReleaseServiceConnection();
                    }
                    // The next tick sees the state as disconnected and reconnects.
                    SetConnected(false);
                }
            }
            finally
            {
                Monitor.Exit(_oLockWatch);
            }
        }

        static void SetConnected(bool bConnected)
        {
            // one change at a time, reported in its order
            lock (_oLockState)
            {
                // Only a real change raises the event.
                if (bConnected == _bConnected)
                {
                    return;
                }
                _bConnected = bConnected;

                var serviceConnectionChangedState = ServiceConnectionChangedState;
                if (null != serviceConnectionChangedState)
                {
                    // The sender is null because the class is static. Handlers run while the state
                    // lock is held.
                    serviceConnectionChangedState(null, new ServiceConnectionStateEventArgs(bConnected));
                }
            }
        }
    }
}
