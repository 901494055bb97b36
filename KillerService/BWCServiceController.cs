/*
 * Exposes the bandwidth control service's COM managers as static methods that return a success
 * flag. ConnectToService creates the root manager, obtains the other managers from its factory,
 * registers an event sink on the network manager and fills the network caches;
 * ReleaseServiceConnection undoes this. Most operations have two overloads: a private one that
 * calls the manager and lets COM errors throw, and an internal one that catches the error, pings
 * the service, reconnects through ServiceConnection and retries once. Network and interface data
 * is cached in lock-guarded static collections, rebuilt by RefreshCachedData after connecting and
 * on each network event; readers get copies.
 */
using MibeNo;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Collections;

namespace KillerService
{
    /// <summary>
    /// All state is static, so the connection, the cached lists and the events are shared by the
    /// whole process. The manager fields are null until ConnectToService runs, and most private
    /// operations test their manager for null first, returning false with default outputs instead
    /// of calling the service.
    /// </summary>
    class BWCServiceController
    {
        /// <summary>
        /// Cookie written by IConnectionPoint.Advise for the sink below; 0 means nothing is
        /// advised, and both SetServiceEventListener and ReleaseServiceEventListener compare it
        /// with 0 before acting.
        /// </summary>
        static int _cookie_BWCServiceControllerEventSink = 0;
        /// <summary>
        /// Sink registered with the network manager's connection point; while it is non-null this
        /// class has its two network handlers attached to it.
        /// </summary>
        static BWCServiceControllerEventSink _pBWCServiceControllerEventSink = null;

        /// <summary>
        /// Root COM object created in ConnectToService. Every other manager reference below is
        /// obtained from it through the factory manager, and PingService calls it to test whether
        /// the service still answers.
        /// </summary>
        static IBandwidthControlManager _pIBandwidthControlManager = null;
        static IFactoryManager _pIFactoryManager = null;
        static MibeNo.IRulesManager _pIRulesManager = null;
        static MibeNo.ICategoriesManager _pICategoriesManager = null;
        static MibeNo.INetworkManager _pINetworkManager = null;
        static MibeNo.IConfigurationManager _pIConfigurationManager = null;
        static ISpeedTestManager _pISpeedTestManager = null;
        static MibeNo.IServiceManager _pIServiceManager = null;
        static MibeNo.IConfigurationFileManager _pIConfigurationFileManager = null;
        static MibeNo.IMultiInterfaceManager _pIMultiInterfaceManager = null;
        /// <summary>
        /// At most one of the two routing manager fields is filled, chosen by the type number the
        /// multi-interface manager reports, 1 or 2; the routing methods branch on that same number
        /// before using either field.
        /// </summary>
        static MibeNo.IMultiInterfaceRoutingManagerType1 _pIMultiInterfaceRoutingManagerType1 = null;
        static MibeNo.IMultiInterfaceRoutingManagerType2 _pIMultiInterfaceRoutingManagerType2 = null;
        static MibeNo.IActivityManager _pIActivityManager = null;
        static MibeNo.IGroupBoostManager _pIGroupBoostManager = null;

        /// <summary>
        /// Each cached collection has its own lock object. Where RefreshCachedData nests them it
        /// takes network info before connected network info, interface info before connected
        /// interface info, and detailed, then connected detailed, then interface info; new code
        /// that nests these locks should keep those orders so two threads cannot each hold a lock
        /// the other waits for.
        /// </summary>
        static readonly object _oLockListNetworkInterfaceInfo = new object();
        /// <summary>
        /// Interface list as last fetched by RefreshCachedData. The field is replaced by a new list
        /// object on each refresh, so other code must lock and copy rather than keep a reference;
        /// GetNetworkInterfaceDetails also reads it to copy display types.
        /// </summary>
        private static List<INetworkInterfaceInfo> _listNetworkInterfaceInfo = new List<INetworkInterfaceInfo>();

        static readonly object _oLockListNetworkInterfaceInfoDetailed = new object();
        /// <summary>
        /// One detailed entry per cached interface whose detail fetch succeeded, in the same order
        /// as the cached interface list.
        /// </summary>
        private static List<INetworkInterfaceInfoDetailed> _listNetworkInterfaceInfoDetailed = new List<INetworkInterfaceInfoDetailed>();

        static readonly object _oLockListNetworkInterfaceInfoCurrentlyConnected = new object();
        /// <summary>
        /// Filled by RefreshCachedData with the cached interfaces whose ID is not -1; the
        /// interface's Connected flag is not consulted for membership.
        /// </summary>
        private static List<INetworkInterfaceInfo> _listNetworkInterfaceInfoCurrentlyConnected = new List<INetworkInterfaceInfo>();

        static readonly object _oLockListNetworkInterfaceInfoDetailedCurrentlyConnected = new object();
        /// <summary>
        /// Detailed entries for interfaces whose ID is not -1; it holds the same object references
        /// as the full detailed list, not copies.
        /// </summary>
        private static List<INetworkInterfaceInfoDetailed> _listNetworkInterfaceInfoDetailedCurrentlyConnected = new List<INetworkInterfaceInfoDetailed>();

        static readonly object _oLockListNetworkInfo = new object();
        /// <summary>
        /// Network list from the service, sorted connected-first and with display names assigned;
        /// the field is replaced wholesale on each refresh.
        /// </summary>
        private static List<INetworkInfo> _listNetworkInfo = new List<INetworkInfo>();

        static readonly object _oLockListNetworkInfoCurrentlyConnected = new object();
        /// <summary>
        /// Networks whose Connected flag is true, rebuilt from the network list in the same locked
        /// block, and only when that fetch succeeds.
        /// </summary>
        private static List<INetworkInfo> _listNetworkInfoCurrentlyConnected = new List<INetworkInfo>();

        static readonly object _oLockDictionaryNetworkInterfaceInfoIDToNetworkInfo = new object();
        /// <summary>
        /// Maps an interface ID to the network that interface belongs to; built by matching each
        /// interface's NetworkInfoID against network IDs, and read through
        /// GetNetworkInfoForNetworkInterfaceInfoID.
        /// </summary>
        private static Dictionary<int, INetworkInfo> _dictionaryNetworkInterfaceInfoIDToNetworkInfo = new Dictionary<int, INetworkInfo>();

        /// <summary>
        /// The connected flag becomes true only when ConnectToService obtained every manager plus
        /// one routing manager; the mismatch flag is set when a connect attempt throws the
        /// version-mismatch HRESULT.
        /// </summary>
        static bool _bServiceConnected = false;
        static bool _bServiceVersionMismatch = false;
        /// <summary>
        /// Version numbers read from the root manager by UpdateServiceVersion; both are 0 until a
        /// read succeeds.
        /// </summary>
        static int _iServerCOMAPIVersionMajor = 0;
        static int _iServerCOMAPIVersionMinor = 0;

        /// <summary>
        /// Fallback up and down limits used by GetCurrentUploadDownloadLimits when a network's own
        /// limit is -1. Initialize sets them to -1 and each cache refresh reloads them from the
        /// configuration manager.
        /// </summary>
        static long _lDefaultBandwidthUpLimit = 0;
        static long _lDefaultBandwidthDownLimit = 0;

        /// <summary>
        /// Post-processes every process and domain list the GetProcessDomainlist wrapper returns;
        /// EnableRateTracking reads and writes its switch.
        /// </summary>
        static IProcessDomainRateTracking _processDomainRateTracking = new ProcessDomainRateTracking();

        /// <summary>
        /// The state event is relayed from ServiceConnection with the original sender. The two
        /// network events are raised from a worker thread after the caches have been refreshed,
        /// with a null sender.
        /// </summary>
        internal static event EventHandler<ServiceConnectionStateEventArgs> ServiceConnectionChangedState;
        internal static event EventHandler<NetworkInterfaceConnectedEventArgs> NetworkInterfaceConnected;
        internal static event EventHandler<NetworkInfoChangedEventArgs> NetworkInfoChanged;

        /// <summary>
        /// Reconnects through ServiceConnection without subscribing to its state event, unlike
        /// Initialize; the result is passed through unchanged.
        /// </summary>
        internal static bool InitializeConnection()
        {
            return ServiceConnection.ReConnectToService();
        }
        /// <summary>
        /// Drops the sink and all manager references; the cached network lists are left as they
        /// are.
        /// </summary>
        internal static void CleanupConnection()
        {
            ReleaseServiceConnection();
        }
        /// <summary>
        /// The listener is released first because ReleaseServiceEventListener needs
        /// _pINetworkManager to find the connection point; nulling the managers first would make
        /// its guard skip Unadvise and leave the sink registered with the service.
        /// </summary>
        internal static void ReleaseServiceConnection()
        {
            ReleaseServiceEventListener();

            _pIBandwidthControlManager = null;
            _pIFactoryManager = null;
            _pIRulesManager = null;
            _pICategoriesManager = null;
            _pINetworkManager = null;
            _pIConfigurationManager = null;
            _pISpeedTestManager = null;
            _pIServiceManager = null;
            _pIConfigurationFileManager = null;
            _pIMultiInterfaceManager = null;
            _pIMultiInterfaceRoutingManagerType1 = null;
            _pIMultiInterfaceRoutingManagerType2 = null;
            _pIActivityManager = null;
            _pIGroupBoostManager = null;

            _bServiceConnected = false;
        }
        /// <summary>
        /// Called through the COM event sink when an interface connects. The refresh and the
        /// re-raise run on a new thread, so the sink call returns without waiting for the service
        /// calls the refresh makes, and subscribers receive the event only after the cache already
        /// reflects the change.
        /// </summary>
        static void NetworkInterfaceConnectedCallback(object sender, NetworkInterfaceConnectedEventArgs networkInterfaceConnectedEventArgs)
        {
            new Thread(() =>
            {
                RefreshCachedData(true);

                if (null != NetworkInterfaceConnected)
                {
                    NetworkInterfaceConnected(null, networkInterfaceConnectedEventArgs);
                }
            }).Start();
        }
        /// <summary>
        /// Same pattern for network info changes. Each event starts its own thread, so two events
        /// in quick succession run two refreshes that are ordered only by the cache locks, and
        /// their events may arrive in either order.
        /// </summary>
        static void NetworkInfoChangedCallback(object sender, NetworkInfoChangedEventArgs networkInfoChangedEventArgs)
        {
            new Thread(() =>
            {
                RefreshCachedData(true);

                if (null != NetworkInfoChanged)
                {
                    NetworkInfoChanged(null, networkInfoChangedEventArgs);
                }
            }).Start();
        }
        /// <summary>
        /// The state handler is attached before reconnecting so a state change raised during the
        /// reconnect reaches subscribers. Events allow duplicate handlers, so each call adds one
        /// more subscription until Shutdown removes one.
        /// </summary>
        static bool InitializeService()
        {
            ServiceConnection.ServiceConnectionChangedState += ServiceConnectionChangedStateCallback;
            return ServiceConnection.ReConnectToService();
        }

        /// <summary>
        /// The default limits are reset to -1 before connecting and stay so until a cache refresh
        /// reloads them from the configuration manager.
        /// </summary>
        internal static bool Initialize()
        {
            _lDefaultBandwidthUpLimit = -1;
            _lDefaultBandwidthDownLimit = -1;

            return InitializeService();
        }
        /// <summary>
        /// Detaching first means the state change raised by ServiceConnection's shutdown, if any,
        /// no longer reaches this class's subscribers.
        /// </summary>
        internal static void Shutdown()
        {
            ServiceConnection.ServiceConnectionChangedState -= ServiceConnectionChangedStateCallback;

            ServiceConnection.Shutdown();
        }
        internal static bool ServiceConnected()
        {
            return _bServiceConnected;
        }
        internal static bool ServiceVersionMismatch()
        {
            return _bServiceVersionMismatch;
        }
        /// <summary>
        /// Always returns true; the values are the last ones UpdateServiceVersion read, 0 and 0 if
        /// no read has succeeded.
        /// </summary>
        internal static bool GetVersion(out int iVersionMajor, out int iVersionMinor)
        {
            iVersionMajor = _iServerCOMAPIVersionMajor;
            iVersionMinor = _iServerCOMAPIVersionMinor;

            return true;
        }
        /// <summary>
        /// False both when there is no root manager and when Ping throws. The retry wrappers use
        /// this to tell a dead connection, which they rebuild, from a live one, where the original
        /// error is reported as a plain failure.
        /// </summary>
        internal static bool PingService()
        {
            var bSuccessReConnect = false;

            if (null != _pIBandwidthControlManager)
            {
                try
                {
                    bSuccessReConnect = _pIBandwidthControlManager.Ping();
                }
                catch (Exception)
                {
                    // aborted upon failure
                    //   the server should never fail to respond, unless its been restarted
                }
            }

            return bSuccessReConnect;
        }
        /// <summary>
        /// Unregisters the sink from the network manager's connection point, then detaches this
        /// class's handlers from it. Failures in either step are swallowed, so this can run during
        /// teardown of a connection that is already broken.
        /// </summary>
        internal static void ReleaseServiceEventListener()
        {
            // Unadvise needs a manager to query, a sink that was registered and a non-zero cookie;
            // if any is absent nothing is registered to remove.
            if (null != _pINetworkManager && null != _pBWCServiceControllerEventSink && 0 != _cookie_BWCServiceControllerEventSink)
            {
                var connectionPointContainer = _pINetworkManager as System.Runtime.InteropServices.ComTypes.IConnectionPointContainer;
                if (null != connectionPointContainer)
                {
                    // Looked up by the same interface GUID SetServiceEventListener advised on, so
                    // the cookie belongs to this connection point.
                    Guid riid = typeof(_INetworkManagerEvents).GUID;
                    System.Runtime.InteropServices.ComTypes.IConnectionPoint connectionPoint = null;
                    try
                    {
                        connectionPointContainer.FindConnectionPoint(ref riid, out connectionPoint);
                        if (null != connectionPoint)
                            connectionPoint.Unadvise(_cookie_BWCServiceControllerEventSink);
                    }
                    catch (Exception)
                    {
                        // aborted upon failure
                    }
                }
            }
            // Reset whether or not Unadvise succeeded, so a later SetServiceEventListener passes
            // its cookie test and can advise again.
            _cookie_BWCServiceControllerEventSink = 0;

            try
            {
                if (null != _pBWCServiceControllerEventSink)
                {
                    _pBWCServiceControllerEventSink.NetworkInterfaceConnectedEventHandler -= NetworkInterfaceConnectedCallback;
                    _pBWCServiceControllerEventSink.NetworkInfoChangedEventHandler -= NetworkInfoChangedCallback;
                    _pBWCServiceControllerEventSink = null;
                }
            }
            catch (Exception)
            {
                // aborted upon failure
            }
        }
        /// <summary>
        /// Registers a new sink only when the network manager is set and neither a sink nor a
        /// cookie exists, so repeated calls do not register twice. Exceptions from
        /// FindConnectionPoint or Advise are not caught here; ConnectToService's catch receives
        /// them.
        /// </summary>
        internal static void SetServiceEventListener()
        {
            if (null != _pINetworkManager && null == _pBWCServiceControllerEventSink && 0 == _cookie_BWCServiceControllerEventSink)
            {
                var connectionPointContainer = _pINetworkManager as System.Runtime.InteropServices.ComTypes.IConnectionPointContainer;
                if (null != connectionPointContainer)
                {
                    System.Runtime.InteropServices.ComTypes.IConnectionPoint connectionPoint;
                    Guid riid = typeof(_INetworkManagerEvents).GUID;
                    connectionPointContainer.FindConnectionPoint(ref riid, out connectionPoint);

                    if (null != connectionPoint)
                    {
                        _pBWCServiceControllerEventSink = new BWCServiceControllerEventSink();

                        // Handlers are attached before Advise, so an event fired as soon as the
                        // sink is registered already reaches the callbacks.
                        _pBWCServiceControllerEventSink.NetworkInterfaceConnectedEventHandler += NetworkInterfaceConnectedCallback;
                        _pBWCServiceControllerEventSink.NetworkInfoChangedEventHandler += NetworkInfoChangedCallback;
                        // Advise writes the cookie straight into the static field that
                        // ReleaseServiceEventListener later hands to Unadvise.
                        connectionPoint.Advise(_pBWCServiceControllerEventSink, out _cookie_BWCServiceControllerEventSink);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds every cache in order: default limits, the network list with its connected
        /// subset and an ID map, the interface-to-network map, the interface list with its subset,
        /// and the detailed entries. Some inner calls are the non-retrying overloads, so their
        /// exceptions leave this method and reach the RefreshCachedData(bool) wrapper. The returned
        /// flag is whatever the last step assigned: the final detail fetch, or the interface fetch
        /// when the interface list is empty.
        /// </summary>
        static bool RefreshCachedData()
        {
            bool bSuccess = false;

            // Two arguments bind to the private overload, which writes -1 to both defaults when
            // the configuration manager is null.
            GetDefaultNetworkInterfaceLimits(out _lDefaultBandwidthUpLimit, out _lDefaultBandwidthDownLimit);

            // Temporary map from network ID to network, filled in the first step and used in the
            // second to resolve each interface's NetworkInfoID.
            Dictionary<int, INetworkInfo> dictionaryNetworkInterfaceInfoIDsToNetworkInfo = new Dictionary<int, INetworkInfo>();

            lock (_oLockListNetworkInfo)
            {
                // The extra true selects the retrying wrapper. Passing the field as the out
                // argument replaces the list object itself while its lock is held, so readers that
                // copied it earlier keep their copies.
                bSuccess = GetNetworkInfoList(out _listNetworkInfo, true);
                if (bSuccess)
                {
                    if (null != _listNetworkInfo)
                    {
                        lock (_oLockListNetworkInfoCurrentlyConnected)
                        {
                            // Reached only when the fetch succeeded; on failure the connected
                            // subset keeps its previous entries while the main list holds the
                            // empty list the wrapper assigned.
                            _listNetworkInfoCurrentlyConnected.Clear();
                            foreach (INetworkInfo networkInfo in _listNetworkInfo)
                            {
                                // A network with ID -1 is left out of the map but still joins the
                                // connected subset when its Connected flag is true.
                                if (-1 != networkInfo.ID)
                                {
                                    dictionaryNetworkInterfaceInfoIDsToNetworkInfo[networkInfo.ID] = networkInfo;
                                }
                                if (networkInfo.Connected)
                                {
                                    _listNetworkInfoCurrentlyConnected.Add(networkInfo);
                                }
                            }
                        }
                    }
                }
            }

            List<INetworkInterfaceInfo> listNetworkInterfaceInfo;
            // A separate fetch used only for building the map; the cached interface list is
            // fetched again in the next block.
            bSuccess = GetNetworkInterfaceList(out listNetworkInterfaceInfo, true);
            if (bSuccess)
            {
                lock (_oLockDictionaryNetworkInterfaceInfoIDToNetworkInfo)
                {
                    _dictionaryNetworkInterfaceInfoIDToNetworkInfo.Clear();
                    // Once this fetch succeeds the map is cleared even when nothing is added.
                    // Example: an interface with ID 7 and NetworkInfoID 3 maps 7 to the network
                    // whose ID is 3; an interface whose NetworkInfoID matches no network gets no
                    // entry.
                    if (null != listNetworkInterfaceInfo && dictionaryNetworkInterfaceInfoIDsToNetworkInfo.Count > 0)
                    {
                        foreach (INetworkInterfaceInfo networkInterfaceInfo in listNetworkInterfaceInfo)
                        {
                            if (dictionaryNetworkInterfaceInfoIDsToNetworkInfo.ContainsKey(networkInterfaceInfo.NetworkInfoID))
                            {
                                _dictionaryNetworkInterfaceInfoIDToNetworkInfo[networkInterfaceInfo.ID] = dictionaryNetworkInterfaceInfoIDsToNetworkInfo[networkInterfaceInfo.NetworkInfoID];
                            }
                        }
                    }
                }
            }

            lock (_oLockListNetworkInterfaceInfo)
            {
                if (null != _listNetworkInterfaceInfo)
                {
                    _listNetworkInterfaceInfo.Clear();
                    // One argument binds to the private overload, which does not retry, so a
                    // service error here throws out of this method into the wrapper. The Clear
                    // above emptied the old list object, which this call then replaces.
                    bSuccess = GetNetworkInterfaceList(out _listNetworkInterfaceInfo);
                    if (bSuccess)
                    {
                        if (null != _listNetworkInterfaceInfo)
                        {
                            lock (_oLockListNetworkInterfaceInfoCurrentlyConnected)
                            {
                                _listNetworkInterfaceInfoCurrentlyConnected.Clear();
                                foreach (INetworkInterfaceInfo networkInterfaceInfo in _listNetworkInterfaceInfo)
                                {
                                    // Membership here is by the interface ID not being -1, not by
                                    // the interface's Connected flag.
                                    if (-1 != networkInterfaceInfo.ID)
                                    {
                                        _listNetworkInterfaceInfoCurrentlyConnected.Add(networkInterfaceInfo);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Takes the detailed lock, then the connected-detailed lock, then the interface lock.
            // GetNetworkInterfaceDetails takes the interface lock again on this thread, which
            // Monitor permits without blocking.
            lock (_oLockListNetworkInterfaceInfoDetailed)
            {
                _listNetworkInterfaceInfoDetailed.Clear();

                lock (_oLockListNetworkInterfaceInfoDetailedCurrentlyConnected)
                {
                    _listNetworkInterfaceInfoDetailedCurrentlyConnected.Clear();

                    lock (_oLockListNetworkInterfaceInfo)
                    {
                        foreach (INetworkInterfaceInfo networkInterfaceInfo in _listNetworkInterfaceInfo)
                        {
                            INetworkInterfaceInfoDetailed networkInterfaceInfoDetailed;
                            // Binds to the private overload; a throw ends the loop and leaves the
                            // detailed lists holding only the entries added before it.
                            bSuccess = GetNetworkInterfaceDetails(networkInterfaceInfo.MACAddress, out networkInterfaceInfoDetailed);
                            if (bSuccess)
                            {
                                _listNetworkInterfaceInfoDetailed.Add(networkInterfaceInfoDetailed);

                                // Uses the same ID rule as the connected interface subset, so when
                                // every detail fetch succeeds the two connected subsets line up
                                // entry for entry.
                                if (networkInterfaceInfo.ID != -1)
                                {
                                    _listNetworkInterfaceInfoDetailedCurrentlyConnected.Add(networkInterfaceInfoDetailed);
                                }
                            }
                        }
                    }
                }
            }

            // When the interface list is empty, the detail loop never runs and this is the result
            // of the interface fetch above.
            return bSuccess;
        }
        /// <summary>
        /// Empties each cache under its own lock, one lock at a time with none nested.
        /// ConnectToService calls it after a failed attempt so no earlier network data stays
        /// visible; the default limits are left as they are.
        /// </summary>
        static void ClearCachedData()
        {
            lock (_oLockListNetworkInfo)
            {
                _listNetworkInfo.Clear();
            }
            lock (_oLockListNetworkInfoCurrentlyConnected)
            {
                _listNetworkInfoCurrentlyConnected.Clear();
            }
            lock (_oLockListNetworkInterfaceInfo)
            {
                _listNetworkInterfaceInfo.Clear();
            }
            lock (_oLockListNetworkInterfaceInfoCurrentlyConnected)
            {
                _listNetworkInterfaceInfoCurrentlyConnected.Clear();
            }
            lock (_oLockListNetworkInterfaceInfoDetailedCurrentlyConnected)
            {
                _listNetworkInterfaceInfoDetailedCurrentlyConnected.Clear();
            }
            lock (_oLockListNetworkInterfaceInfoDetailed)
            {
                _listNetworkInterfaceInfoDetailed.Clear();
            }
            lock (_oLockDictionaryNetworkInterfaceInfoIDToNetworkInfo)
            {
                _dictionaryNetworkInterfaceInfoIDToNetworkInfo.Clear();
            }
        }
        /// <summary>
        /// Creates the root manager, initializes it, reads the version and fetches every manager
        /// through the factory. The connection counts as up only when all managers and one routing
        /// manager are non-null; the event sink is then registered. Any exception ends the attempt
        /// with false. On success the caches are refreshed, otherwise they are emptied. Manager
        /// fields filled before a failure keep their values.
        /// </summary>
        internal static bool ConnectToService()
        {
            bool bSuccess = false;

            // Cleared first so ServiceConnected reports false for the whole attempt and stays
            // false if anything below throws.
            _bServiceConnected = false;

            try
            {
                /*
                 * get bandwidth control manager objects
                 */
            _pIBandwidthControlManager = new MibeNo.BandwidthControlManager();
            if (null != _pIBandwidthControlManager)
            {
                _pIBandwidthControlManager.Initialize(6, 0, 0, "", "");

                // Read right after Initialize, so the version fields are filled even when fetching
                // the managers afterwards fails.
                UpdateServiceVersion();

                // Each explicit cast queries the COM object for that interface and throws
                // InvalidCastException if it is not supported; the catch below turns that into a
                // failed connect.
                _pIFactoryManager = (IFactoryManager)_pIBandwidthControlManager.GetFactoryManager();
                    if (null != _pIFactoryManager)
                {
                    _pIRulesManager = (MibeNo.IRulesManager)_pIFactoryManager.GetRulesManager();
                    _pICategoriesManager = (MibeNo.ICategoriesManager)_pIFactoryManager.GetCategoriesManager();
                    _pINetworkManager = (MibeNo.INetworkManager)_pIFactoryManager.GetNetworkManager();
                    _pIConfigurationManager = (MibeNo.IConfigurationManager)_pIFactoryManager.GetConfigurationManager();
                    _pISpeedTestManager = (ISpeedTestManager)_pIFactoryManager.GetSpeedTestManager();
                    _pIServiceManager = (MibeNo.IServiceManager)_pIFactoryManager.GetServiceManager();
                    _pIConfigurationFileManager = (MibeNo.IConfigurationFileManager)_pIFactoryManager.GetConfigurationFileManager();
                    _pIMultiInterfaceManager = (MibeNo.IMultiInterfaceManager)_pIFactoryManager.GetMultiInterfaceManager();
                    _pIActivityManager = (MibeNo.IActivityManager)_pIFactoryManager.GetActivityManager();
                    _pIGroupBoostManager = (MibeNo.IGroupBoostManager)_pIFactoryManager.GetGroupBoostManager();

                    if (null != _pIMultiInterfaceManager)
                    {
                        // Example: a reported type of 2 fills only the type-2 field; a type of 0
                        // or 3 fills neither, and the check below then fails.
                        int iMultiInterfaceRoutingManagerType = _pIMultiInterfaceManager.MultiInterfaceRoutingManagerType;
                        switch (iMultiInterfaceRoutingManagerType)
                        {
                            case 1:
                                _pIMultiInterfaceRoutingManagerType1 = (MibeNo.IMultiInterfaceRoutingManagerType1)_pIMultiInterfaceManager.GetMultiInterfaceRoutingManager(iMultiInterfaceRoutingManagerType);
                                break;
                            case 2:
                                _pIMultiInterfaceRoutingManagerType2 = (MibeNo.IMultiInterfaceRoutingManagerType2)_pIMultiInterfaceManager.GetMultiInterfaceRoutingManager(iMultiInterfaceRoutingManagerType);
                                break;
                            default:
                                break;
                        }
                    }
                }

                // Example: every manager present with the type-1 routing manager gives true; a
                // null group boost manager gives false even though all the others were obtained.
                bool bServiceConnected = (null != _pIBandwidthControlManager && null != _pIFactoryManager && null != _pIRulesManager &&
                  null != _pICategoriesManager && null != _pINetworkManager && null != _pIConfigurationManager && null != _pISpeedTestManager &&
                  null != _pIServiceManager && null != _pIConfigurationFileManager && null != _pIMultiInterfaceManager &&
                  (null != _pIMultiInterfaceRoutingManagerType1 || null != _pIMultiInterfaceRoutingManagerType2) && null != _pIActivityManager && null != _pIGroupBoostManager);

                _bServiceConnected = bServiceConnected;
                bSuccess = bServiceConnected;

                // A partial connection gets no sink from this call, so network events are not
                // registered while some managers are null.
                if (bSuccess)
                    SetServiceEventListener();
            }
            }
            catch (Exception ex)
            {
                // The HRESULT is compared by value with the named constant. On a match the version
                // is re-read, so GetVersion reports what the root manager returns if it still
                // answers; any other exception just leaves the result false.
                const int KillerNetworkInterfaceCOMErr_ServerVersionMisMatch = unchecked((int)0x80010110);

                if (ex.HResult == KillerNetworkInterfaceCOMErr_ServerVersionMisMatch)
                {
                    _bServiceVersionMismatch = true;
                    UpdateServiceVersion();
                }
            }

            // Placed after the try, so a successful connect is followed by a refresh and a failed
            // one by emptying the caches.
            if (bSuccess)
            {
                RefreshCachedData(true);
            }
            else
            {
                ClearCachedData();
            }

            return bSuccess;
        }
        /// <summary>
        /// False when there is no root manager or GetVersion throws; the failure is swallowed and
        /// the callers here ignore the result.
        /// </summary>
        static bool UpdateServiceVersion()
        {
            bool bSuccess = false;

            if (null != _pIBandwidthControlManager)
            {
                try
                {
                    _pIBandwidthControlManager.GetVersion(out _iServerCOMAPIVersionMajor, out _iServerCOMAPIVersionMinor);

                    bSuccess = true;
                }
                catch (Exception)
                {
                    // aborted upon failure
                    //   the server should never fail to respond, unless its been restarted
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// The raw DriverState number is cast to ServiceState as it comes; without a service
        /// manager the result is default(ServiceState) and false.
        /// </summary>
        static bool GetDriverState(out MibeNo.ServiceState eDriverState)
        {
            bool bSuccess = false;
            eDriverState = default(ServiceState);

            if (null != _pIServiceManager)
            {
                eDriverState = (MibeNo.ServiceState)_pIServiceManager.DriverState;
                bSuccess = true;
            }

            return bSuccess;
        }
        /// <summary>
        /// The service returns five parallel arrays where index i of each describes one service.
        /// The loop is bounded by the code-name array, so a shorter sibling array would throw
        /// IndexOutOfRangeException, which the wrapper catches. Type and state numbers are cast to
        /// their enums unchecked.
        /// </summary>
        static bool GetWin32ServiceList(bool bOnlyActive, out List<IWin32ServiceInfo> listWin32ServiceInfo)
        {
            bool bSuccess = false;
            List<IWin32ServiceInfo> listWin32ServiceInfoInternal = new List<IWin32ServiceInfo>();

            if (null != _pIServiceManager)
            {
                string[] strArrayServiceCodename;
                string[] strArrayServiceDisplayName;
                string[] strArrayServiceDescription;
                int[] iArrayServiceType;
                int[] iArrayServiceState;

                _pIServiceManager.GetWin32ServiceList(
                      bOnlyActive,
                  out strArrayServiceCodename,
                  out strArrayServiceDisplayName,
                  out strArrayServiceDescription,
                  out iArrayServiceType,
                  out iArrayServiceState);

                // With zero services the arrays are empty and the method still succeeds with an
                // empty list.
                for (int i = 0; i < strArrayServiceCodename.Length; i++)
                {
                    listWin32ServiceInfoInternal.Add(new Win32ServiceInfo(
                      strArrayServiceCodename[i],
                      strArrayServiceDisplayName[i],
                      strArrayServiceDescription[i],
                      (MibeNo.ServiceType)iArrayServiceType[i],
                      (MibeNo.ServiceState)iArrayServiceState[i]));
                }

                bSuccess = true;
            }

            listWin32ServiceInfo = listWin32ServiceInfoInternal;
            return bSuccess;
        }
        /// <summary>
        /// Zips seventeen parallel arrays into AccessPointInfo objects by index, casting band and
        /// PHY numbers to enums. GlobalManager._BriterelOnly is forwarded to the service unchanged.
        /// Without a network manager the result is an empty list and false.
        /// </summary>
        static bool GetAvailableAccessPointList(out List<IAccessPointInfo> listAccessPointInfo)
        {
            bool bSuccess = false;
            List<IAccessPointInfo> listAccessPointInfoInternal = new List<IAccessPointInfo>();

            if (null != _pINetworkManager)
            {
                string[] strArraySSID;
                string[] strArrayBSSID;
                int[] iArrayMHzFrequency;
                int[] iArrayRSSI;
                int[] iArrayAPBand;
                int[] iArrayChannel;
                int[] iArrayPhy;
                int[] iArrayMinBasicRate;
                string[] strArrayCountryCode;
                int[] iArraySecurityEnabled;
                int[] iArrayRSN;
                int[] iArrayWPA;
                int[] iArrayMixedMode;
                int[] iArrayWEP;
                int[] iArrayWPASK;
                int[] iArrayRSNSK;
                int[] iArrayProfileAlreadyExists;

                _pINetworkManager.GetAvailableAccessPointList(
                      GlobalManager._BriterelOnly,
                  out strArraySSID,
                  out strArrayBSSID,
                  out iArrayMHzFrequency,
                  out iArrayRSSI,
                  out iArrayAPBand,
                  out iArrayChannel,
                  out iArrayPhy,
                  out iArrayMinBasicRate,
                  out strArrayCountryCode,
                  out iArraySecurityEnabled,
                  out iArrayRSN,
                  out iArrayWPA,
                  out iArrayMixedMode,
                  out iArrayWEP,
                  out iArrayWPASK,
                  out iArrayRSNSK,
                  out iArrayProfileAlreadyExists);

                // Bounded by the SSID array; every other array is assumed to be at least as long.
                for (int i = 0; i < strArraySSID.Length; i++)
                {
                    listAccessPointInfoInternal.Add(new AccessPointInfo(
                      strArraySSID[i],
                      strArrayBSSID[i],
                      iArrayMHzFrequency[i],
                      iArrayRSSI[i],
                      (MibeNo.APBand)iArrayAPBand[i],
                      iArrayChannel[i],
                      (MibeNo.Dot11PhysicalType)iArrayPhy[i],
                      iArrayMinBasicRate[i],
                      strArrayCountryCode[i],
                      iArraySecurityEnabled[i],
                      iArrayRSN[i],
                      iArrayWPA[i],
                      iArrayMixedMode[i],
                      iArrayWEP[i],
                      iArrayWPASK[i],
                      iArrayRSNSK[i],
                      iArrayProfileAlreadyExists[i]
                    ));
                }

                bSuccess = true;
            }

            listAccessPointInfo = listAccessPointInfoInternal;
            return bSuccess;
        }
        /// <summary>
        /// Same zipping for access points that are connected: fourteen parallel arrays bounded by
        /// the SSID array. Only the PHY value is cast to an enum here; band, security, encryption
        /// and authentication stay plain ints.
        /// </summary>
        static bool GetConnectedAccessPointDetailsList(out List<IAccessPointInfoConnected> listAccessPointInfoConnected)
        {
            bool bSuccess = false;
            List<IAccessPointInfoConnected> listAccessPointInfoConnectedInternal = new List<IAccessPointInfoConnected>();

            if (null != _pINetworkManager)
            {
                string[] strArraySSID;
                string[] strArrayBSSID;
                string[] strArrayProfileName;
                int[] iArrayMHzFrequency;
                bool[] bArrayRoaming;
                int[] iArrayPhy;
                int[] iArrayMinBasicRate;
                int[] iArrayRxRate;
                int[] iArrayTxRate;
                int[] iArrayChannel;
                int[] iArrayAPBand;
                int[] iArraySecurityEnabled;
                int[] iArrayENC;
                int[] iArrayAUTH;

                _pINetworkManager.GetConnectedAccessPointDetailsList(
                  out strArraySSID,
                  out strArrayBSSID,
                  out strArrayProfileName,
                  out iArrayMHzFrequency,
                  out bArrayRoaming,
                  out iArrayPhy,
                  out iArrayMinBasicRate,
                  out iArrayRxRate,
                  out iArrayTxRate,
                  out iArrayChannel,
                  out iArrayAPBand,
                  out iArraySecurityEnabled,
                  out iArrayENC,
                  out iArrayAUTH);

                for (int i = 0; i < strArraySSID.Length; i++)
                {
                    listAccessPointInfoConnectedInternal.Add(new AccessPointInfoConnected(
                      strArraySSID[i],
                      strArrayBSSID[i],
                      strArrayProfileName[i],
                      iArrayMHzFrequency[i],
                      bArrayRoaming[i],
                      (MibeNo.Dot11PhysicalType)iArrayPhy[i],
                      iArrayMinBasicRate[i],
                      iArrayRxRate[i],
                      iArrayTxRate[i],
                      iArrayChannel[i],
                      iArrayAPBand[i],
                      iArraySecurityEnabled[i],
                      iArrayENC[i],
                      iArrayAUTH[i]
                    ));
                }

                bSuccess = true;
            }

            listAccessPointInfoConnected = listAccessPointInfoConnectedInternal;
            return bSuccess;
        }
        /// <summary>
        /// Pairs each MAC address with its state cast to WifiInterfaceState;
        /// GlobalManager._BriterelOnly is forwarded as the first argument.
        /// </summary>
        static bool GetAvailableWifiNetworkInterfaceList(out List<IWifiNetworkInterfaceInfo> listWifiNetworkInterfaceInfo)
        {
            bool bSuccess = false;
            List<IWifiNetworkInterfaceInfo> listWifiNetworkInterfaceInfoInternal = new List<IWifiNetworkInterfaceInfo>();

            if (null != _pINetworkManager)
            {
                string[] strArrayMACAddress;
                int[] iArrayState;

                _pINetworkManager.GetAvailableWifiNetworkInterfaceList(
                      GlobalManager._BriterelOnly,
                  out strArrayMACAddress,
                  out iArrayState);

                for (int i = 0; i < strArrayMACAddress.Length; i++)
                {
                    listWifiNetworkInterfaceInfoInternal.Add(new WifiNetworkInterfaceInfo(
                      strArrayMACAddress[i],
                      (MibeNo.WifiInterfaceState)iArrayState[i]));
                }

                bSuccess = true;
            }

            listWifiNetworkInterfaceInfo = listWifiNetworkInterfaceInfoInternal;
            return bSuccess;
        }
        /// <summary>
        /// Two-stage read: the service first lists category names, then one GetCategoryRule call
        /// per name supplies the flags and priority, so n names cost n + 1 service calls. The two
        /// limits it returns are read but not put into CategoryInfo.
        /// </summary>
        static bool GetCategoryList(out List<ICategoryInfo> listCategoryInfo)
        {
            bool bSuccess = false;
            List<ICategoryInfo> listCategoryInfoInternal = new List<ICategoryInfo>();

            if (null != _pICategoriesManager)
            {
                string[] strArrayCategoryName;

                _pICategoriesManager.GetCategoryList(out strArrayCategoryName);
                for (int i = 0; i < strArrayCategoryName.Length; i++)
                {
                    bool bHidden;
                    bool bPinned;
                    int iPriority;
                    int iBandwidthLimitUp;
                    int iBandwidthLimitDown;

                    _pICategoriesManager.GetCategoryRule(strArrayCategoryName[i],
                                                         out bHidden,
                                                         out bPinned,
                                                         out iPriority,
                                                         out iBandwidthLimitUp,
                                                         out iBandwidthLimitDown);

                    listCategoryInfoInternal.Add(new CategoryInfo(strArrayCategoryName[i], bHidden, bPinned, iPriority));
                }

                bSuccess = true;
            }

            listCategoryInfo = listCategoryInfoInternal;
            return bSuccess;
        }
        /// <summary>
        /// Writes the hidden, pinned and priority values for the category named by
        /// categoryInfo.Name. Both limit arguments are sent as -1, so no limit is taken from
        /// categoryInfo.
        /// </summary>
        static bool UpdateCategory(ICategoryInfo categoryInfo)
        {
            bool bSuccess = false;

            if (null != _pICategoriesManager)
            {
                _pICategoriesManager.SetCategoryRule(categoryInfo.Name,
                                                     categoryInfo.Hidden,
                                                     categoryInfo.Pinned,
                                                     categoryInfo.Priority,
                                                     -1,
                                                     -1);

                bSuccess = true;
            }

            return bSuccess;
        }
        /// <summary>
        /// Success means the clear call returned; an error from the service throws to the wrapper
        /// instead of returning false.
        /// </summary>
        static bool ClearCategories()
        {
            bool bSuccess = false;

            if (null != _pICategoriesManager)
            {
                _pICategoriesManager.ClearCategories();

                bSuccess = true;
            }

            return bSuccess;
        }
        /// <summary>
        /// Builds one list from two service calls: processes first, tagged eProcess, then domains,
        /// tagged eDomain. For each entry a rule call fetches the stored name, flags, priority and
        /// limits, so n processes and m domains cost n + m + 2 calls. Rates, byte counts and VoIP
        /// figures come from the list arrays, not from the rule.
        /// </summary>
        static bool GetProcessDomainlist(bool bActive, out List<IProcessDomainInfo> listProcessDomainInfo)
        {
            bool bSuccess = false;
            List<IProcessDomainInfo> listProcessDomainInfoInternal = new List<IProcessDomainInfo>();

            if (null != _pIRulesManager)
            {
                string[] strArrayName;
                string[] strArrayStartupTime;
                string[] strArrayCategory;
                bool[] bArrayOverridden;
                int[] iArrayAppId;
                int[] iArrayState;
                long[] lArrayUpRate;
                long[] lArrayDownRate;
                long[] lArrayUpBytes;
                long[] lArrayDownBytes;
                int[] iArrayVoIPRxFramesLost;
                int[] iArrayVoIPRxFrameJitter;

                _pIRulesManager.GetProcessList(bActive,
                                                 out strArrayName,
                                                 out strArrayStartupTime,
                                                 out strArrayCategory,
                                                 out bArrayOverridden,
                                                 out iArrayAppId,
                                                 out iArrayState,
                                                 out lArrayUpRate,
                                                 out lArrayDownRate,
                                                 out lArrayUpBytes,
                                                 out lArrayDownBytes,
                                                 out iArrayVoIPRxFramesLost,
                                                 out iArrayVoIPRxFrameJitter
                                                 );

                for (int i = 0; i < strArrayName.Length; i++)
                {
                    string strName;
                    bool bHidden;
                    bool bPinned;
                    int iPriority;
                    int iBandwidthLimitUp;
                    int iBandwidthLimitDown;

                    // The rule lookup is keyed by the listed name; the name it returns becomes the
                    // constructor's second argument, beside the listed name.
                    _pIRulesManager.GetProcessRule(strArrayName[i],
                                                   out strName,
                                                   out bHidden,
                                                   out bPinned,
                                                   out iPriority,
                                                   out iBandwidthLimitUp,
                                                   out iBandwidthLimitDown);

                    listProcessDomainInfoInternal.Add(new ProcessDomainInfo(
                                                          strArrayName[i],
                                                          strName,
                                                          strArrayStartupTime[i],
                                                          strArrayCategory[i],
                                                          ProcessDomainType.eProcess,
                                                          bArrayOverridden[i],
                                                          iArrayAppId[i],
                                                          bHidden,
                                                          bPinned,
                                                          (MibeNo.RuleState)iArrayState[i],
                                                          iPriority,
                                                          iBandwidthLimitUp,
                                                          iBandwidthLimitDown,
                                                          lArrayUpRate[i],
                                                          lArrayDownRate[i],
                                                          lArrayUpBytes[i],
                                                          lArrayDownBytes[i],
                                                          iArrayVoIPRxFramesLost[i],
                                                          iArrayVoIPRxFrameJitter[i]
                                                          ));

                }

                // The same twelve arrays are reused; the out parameters overwrite the process
                // results, which were already copied into the list.
                _pIRulesManager.GetDomainList(bActive,
                                              out strArrayName,
                                              out strArrayStartupTime,
                                              out strArrayCategory,
                                              out bArrayOverridden,
                                              out iArrayAppId,
                                              out iArrayState,
                                              out lArrayUpRate,
                                              out lArrayDownRate,
                                              out lArrayUpBytes,
                                              out lArrayDownBytes,
                                              out iArrayVoIPRxFramesLost,
                                              out iArrayVoIPRxFrameJitter
                                              );

                for (int i = 0; i < strArrayName.Length; i++)
                {
                    string strName;
                    bool bHidden;
                    bool bPinned;
                    int iPriority;
                    int iBandwidthLimitUp;
                    int iBandwidthLimitDown;

                    _pIRulesManager.GetDomainRule(strArrayName[i],
                                                  out strName,
                                                  out bHidden,
                                                  out bPinned,
                                                  out iPriority,
                                                  out iBandwidthLimitUp,
                                                  out iBandwidthLimitDown);

                    listProcessDomainInfoInternal.Add(new ProcessDomainInfo(
                                                          strArrayName[i],
                                                          strName,
                                                          strArrayStartupTime[i],
                                                        strArrayCategory[i],
                                                        ProcessDomainType.eDomain,
                                                        bArrayOverridden[i],
                                                        iArrayAppId[i],
                                                        bHidden,
                                                        bPinned,
                                                        (MibeNo.RuleState)iArrayState[i],
                                                        iPriority,
                                                        iBandwidthLimitUp,
                                                        iBandwidthLimitDown,
                                                        lArrayUpRate[i],
                                                        lArrayDownRate[i],
                                                        lArrayUpBytes[i],
                                                        lArrayDownBytes[i],
                                                        iArrayVoIPRxFramesLost[i],
                                                        iArrayVoIPRxFrameJitter[i]
                                                        ));

                }

                bSuccess = true;
            }

            listProcessDomainInfo = listProcessDomainInfoInternal;
            return bSuccess;
        }
        static bool GetRecentDomainList(out List<string> listDomains)
        {
            bool bSuccess = false;
            List<string> listDomainsInternal = new List<string>();

            if (null != _pIRulesManager)
            {
                string[] strArrayDomainName;

                _pIRulesManager.GetRecentDomainList(out strArrayDomainName);

                for (int i = 0; i < strArrayDomainName.Length; i++)
                {
                    listDomainsInternal.Add(strArrayDomainName[i]);
                }

                bSuccess = true;
            }

            listDomains = listDomainsInternal;
            return bSuccess;
        }
        /// <summary>
        /// Any Type other than eProcess takes the domain path. The listed name is sent as given,
        /// together with a pattern ProcessDomainUtils derives from it, and the rest of the rule
        /// comes straight from processDomainInfo.
        /// </summary>
        static bool UpdateRule(IProcessDomainInfo processDomainInfo)
        {
            bool bSuccess = false;

            if (null != _pIRulesManager)
            {
                if (ProcessDomainType.eProcess == processDomainInfo.Type)
                {
                    // Derived from the name on each update, so changing how the pattern is built
                    // changes what every later rule update stores.
                    string strNameRoot = ProcessDomainUtils.ProcessToRegex(processDomainInfo.Name);
                    _pIRulesManager.SetProcessRule(processDomainInfo.Name,
                                                   strNameRoot,
                                                   processDomainInfo.Category,
                                                   processDomainInfo.Hidden,
                                                   processDomainInfo.Pinned,
                                                   processDomainInfo.Priority,
                                                   processDomainInfo.BandwidthLimitUp,
                                                   processDomainInfo.BandwidthLimitDown);
                }
                else
                {
                    string strNameRoot = ProcessDomainUtils.DomainToRegex(processDomainInfo.Name);
                    _pIRulesManager.SetDomainRule(processDomainInfo.Name,
                                                   strNameRoot,
                                                   processDomainInfo.Category,
                                                   processDomainInfo.Hidden,
                                                   processDomainInfo.Pinned,
                                                   processDomainInfo.Priority,
                                                   processDomainInfo.BandwidthLimitUp,
                                                   processDomainInfo.BandwidthLimitDown);
                }

                bSuccess = true;
            }

            return bSuccess;
        }
        /// <summary>
        /// Removes every process and domain rule on the service side; cached lists held by callers
        /// are not touched.
        /// </summary>
        static bool ClearProcessDomainRules()
        {
            bool bSuccess = false;

            if (null != _pIRulesManager)
            {
                _pIRulesManager.ClearProcessDomainRules();

                bSuccess = true;
            }

            return bSuccess;
        }
        /// <summary>
        /// Success means the clear call returned; errors throw to the wrapper.
        /// </summary>
        static bool ClearConfigurationData()
        {
            bool bSuccess = false;

            if (null != _pIConfigurationManager)
            {
                _pIConfigurationManager.ClearConfigurationData();

                bSuccess = true;
            }

            return bSuccess;
        }
        /// <summary>
        /// Reads the routing type from the multi-interface manager, leaving 0 when the guard fails.
        /// The routing methods below branch on this number rather than on which routing field is
        /// set.
        /// </summary>
        static bool GetMultiInterfaceRoutingManagerType(out int iMultiInterfaceRoutingManagerType)
        {
            bool bSuccess = false;
            iMultiInterfaceRoutingManagerType = 0;

            if (null != _pIConfigurationManager)
            {
                iMultiInterfaceRoutingManagerType = _pIMultiInterfaceManager.MultiInterfaceRoutingManagerType;

                bSuccess = true;
            }

            return bSuccess;
        }
        static bool SetMultiInterfaceRoutingManagerType(int iMultiInterfaceRoutingManagerType)
        {
            bool bSuccess = false;
            return bSuccess;
        }

        /// <summary>
        /// Clears the data of the routing manager the current type selects; type 2's Clear takes an
        /// extra string argument. Any other type, or a null field for the selected type, returns
        /// false.
        /// </summary>
        static bool ClearMultiInterfaceRoutingTypeData()
        {
            bool bSuccess = false;

            int iMultiInterfaceRoutingManagerType = 0;
            if (GetMultiInterfaceRoutingManagerType(out iMultiInterfaceRoutingManagerType))
            {
                switch (iMultiInterfaceRoutingManagerType)
                {
                    case 1:
                        if (null != _pIMultiInterfaceRoutingManagerType1)
                        {
                            _pIMultiInterfaceRoutingManagerType1.Clear();
                            bSuccess = true;
                        }
                        break;
                    case 2:
                        if (null != _pIMultiInterfaceRoutingManagerType2)
                        {
                            _pIMultiInterfaceRoutingManagerType2.Clear("");
                            bSuccess = true;
                        }
                        break;
                    default:
                        break;
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Asks the service to clear its network and interface lists; the local caches keep their
        /// entries until the next refresh.
        /// </summary>
        static bool ClearNetworkInfoAndInterfaceLists()
        {
            bool bSuccess = false;

            if (null != _pINetworkManager)
            {
                _pINetworkManager.ClearNetworkInfoAndInterfaceLists();

                bSuccess = true;
            }

            return bSuccess;
        }
        /// <summary>
        /// The service is asked by SSID alone, so two access points sharing an SSID get the same
        /// answer.
        /// </summary>
        static bool DoesAcessPointHaveAProfile(IAccessPointInfo accessPointInfo, out bool bHasProfile)
        {
            bool bSuccess = false;
            bHasProfile = false;

            if (null != _pINetworkManager)
            {
                bHasProfile = _pINetworkManager.DoesAcessPointHaveAProfile(accessPointInfo.SSID);

                bSuccess = true;
            }

            return bSuccess;
        }
        /// <summary>
        /// Copies the preferred BSSIDs into an array in list order; a null list sends an empty
        /// array. The copy is made before the manager check, and with no network manager nothing is
        /// sent and false is returned.
        /// </summary>
        static bool ConnectToAccessPoint(IAccessPointInfo accessPointInfo, List<string> listPreferredBSSID, string strInterfaceGUID)
        {
            bool bSuccess = false;

            int iListPreferredBSSIDCount = 0;
            if (null != listPreferredBSSID)
            {
                iListPreferredBSSIDCount = listPreferredBSSID.Count;
            }

            string[] strArrayPrioritizedBSSIDs = new string[iListPreferredBSSIDCount];
            for (int i = 0; i < iListPreferredBSSIDCount; i++)
            {
                strArrayPrioritizedBSSIDs[i] = listPreferredBSSID[i];
            }

            if (null != _pINetworkManager)
            {
                _pINetworkManager.ConnectToAccessPoint(accessPointInfo.SSID, strArrayPrioritizedBSSIDs, strInterfaceGUID, false, true);

                bSuccess = true;
            }

            return bSuccess;
        }
        /// <summary>
        /// The multi-station count is read as the manager reports it; 0 and false when there is no
        /// network manager.
        /// </summary>
        static bool GetMultiStationCount(out int iCount)
        {
            bool bSuccess = false;
            iCount = 0;

            if (null != _pINetworkManager)
            {
                iCount = _pINetworkManager.MultiStationCount;
                bSuccess = true;
            }

            return bSuccess;
        }
        /// <summary>
        /// The count is sent without any range check here; the service decides what values it
        /// accepts.
        /// </summary>
        static bool SetMultiStationCount(int iCount)
        {
            bool bSuccess = false;

            if (null != _pINetworkManager)
            {
                _pINetworkManager.MultiStationCount = iCount;
                bSuccess = true;
            }

            return bSuccess;
        }

        /// <summary>
        /// Returns null for an ID not in the map, which is every ID until a refresh has matched
        /// interfaces to networks.
        /// </summary>
        internal static INetworkInfo GetNetworkInfoForNetworkInterfaceInfoID(int iNetworkInterfaceInfoID)
        {
            INetworkInfo networkInfo = null;

            lock (_oLockDictionaryNetworkInterfaceInfoIDToNetworkInfo)
            {
                if (_dictionaryNetworkInterfaceInfoIDToNetworkInfo.ContainsKey(iNetworkInterfaceInfoID))
                {
                    networkInfo = _dictionaryNetworkInterfaceInfoIDToNetworkInfo[iNetworkInterfaceInfoID];
                }
            }

            return networkInfo;
        }

        /// <summary>
        /// Treats the value as seconds since 1970-01-01 00:00; for example 86400 gives 1970-01-02
        /// 00:00. The result has DateTimeKind.Unspecified, so no UTC or local conversion is
        /// applied.
        /// </summary>
        private static DateTime TimeT_to_DateTime(long lTimeT)
        {
            var dateTimeStart = new DateTime(1970, 1, 1);
            return dateTimeStart.AddSeconds(lTimeT);
        }
        /// <summary>
        /// A fresh list is assigned to the out parameter first, so a caller passing a field sees it
        /// replaced at once. Nine parallel arrays become NetworkInfo objects with the
        /// last-connected time converted from seconds, and the finished list is sorted and given
        /// display names.
        /// </summary>
        static bool GetNetworkInfoList(out List<INetworkInfo> listNetworkInfo)
        {
            bool bSuccess = false;
            listNetworkInfo = new List<INetworkInfo>();

            if (null != _pINetworkManager)
            {
                string[] strArrayMACAddress;
                string[] strArrayWifiMACAddress;
                int[] iArrayType;
                bool[] bArrayConnected;
                string[] strArrayName;
                string[] strArraySSID;
                long[] lArrayBandwidthUp;
                long[] lArrayBandwidthDown;
                long[] lArrayLastConnected;

                _pINetworkManager.GetNetworkInfoList(
                  out strArrayMACAddress,
                  out strArrayWifiMACAddress,
                  out iArrayType,
                  out bArrayConnected,
                  out strArrayName,
                  out strArraySSID,
                  out lArrayBandwidthUp,
                  out lArrayBandwidthDown,
                  out lArrayLastConnected);

                for (int i = 0; i < strArrayMACAddress.Length; i++)
                {
                    INetworkInfo networkInfo = new NetworkInfo(
                                strArrayMACAddress[i],
                                strArrayWifiMACAddress[i],
                                iArrayType[i],
                                bArrayConnected[i],
                                strArrayName[i],
                                strArraySSID[i],
                                lArrayBandwidthUp[i],
                                lArrayBandwidthDown[i],
                                TimeT_to_DateTime(lArrayLastConnected[i]));

                    listNetworkInfo.Add(networkInfo);
                }

                // Sorts the list in place and sets DisplayName on each entry; it must run after
                // the list is complete so the unknown-network numbering covers every entry.
                UpdateNetworkInfoList_DisplayName(ref listNetworkInfo);

                bSuccess = true;
            }

            return bSuccess;
        }
        /// <summary>
        /// Sorts connected networks first, then sets DisplayName to Name, or the unknown-network
        /// resource text when Name is empty, suffixed from the second unnamed network on. Example:
        /// connected A unnamed and B named Home, disconnected C and D unnamed, give A the plain
        /// text, B Home, C the text plus 2 and D the text plus 3.
        /// </summary>
        private static void UpdateNetworkInfoList_DisplayName(ref List<INetworkInfo> listNetworkInfo)
        {
            // The comparer only separates connected from disconnected; List.Sort is not stable, so
            // the service's order within each group may change.
            listNetworkInfo.Sort(delegate (INetworkInfo networkInfo1, INetworkInfo networkInfo2)
            {
                int iCompare = 0;

                if (networkInfo1.Connected != networkInfo2.Connected)
                {
                    if (networkInfo1.Connected == true)
                    {
                        iCompare = -1;
                    }
                    else
                    {
                        iCompare = 1;
                    }
                }

                return iCompare;
            });

            int iCountUnknownNetworks = 0;
            // Two passes, connected then disconnected, so connected unnamed networks receive the
            // lower numbers.
            for (int i = 0; i < 2; i++)
            {
                bool bFirst;
                if (i == 0)
                {
                    bFirst = true;
                }
                else
                {
                    bFirst = false;
                }

                foreach (INetworkInfo networkInfo in listNetworkInfo)
                {
                    if (networkInfo.Connected == bFirst)
                    {
                        networkInfo.DisplayName = networkInfo.Name != "" ? networkInfo.Name : Properties.Resource.strUnknownNetwork;
                        if (networkInfo.Name == "")
                        {
                            // The counter spans both passes, so the numbering never restarts for
                            // the disconnected group.
                            iCountUnknownNetworks++;
                            if (iCountUnknownNetworks > 1)
                            {
                                networkInfo.DisplayName += " " + iCountUnknownNetworks;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The loop is bounded by the name array, and Connected is true only for the value 1. The
        /// finished list is sorted connected-first and given display type labels.
        /// </summary>
        static bool GetNetworkInterfaceList(out List<INetworkInterfaceInfo> listNetworkInterfaceInfo)
        {
            bool bSuccess = false;
            listNetworkInterfaceInfo = new List<INetworkInterfaceInfo>();

            if (null != _pINetworkManager)
            {
                string[] strArrayMACAddress;
                string[] strArrayName;
                int[] iArrayType;
                int[] iArrayRSSI;
                int[] iArrayPercentage;
                int[] iArrayConnected;

                _pINetworkManager.GetNetworkInterfaceList(
                  out strArrayMACAddress,
                  out strArrayName,
                  out iArrayType,
                  out iArrayRSSI,
                  out iArrayPercentage,
                  out iArrayConnected);

                for (int i = 0; i < strArrayName.Length; i++)
                {
                    NetworkInterfaceInfo networkInterfaceInfo = new NetworkInterfaceInfo(
                      strArrayMACAddress[i],
                      strArrayName[i],
                      iArrayType[i],
                      iArrayRSSI[i],
                      iArrayPercentage[i],
                      (iArrayConnected[i] == 1 ? true : false)
                    );

                    listNetworkInterfaceInfo.Add(networkInterfaceInfo);
                }

                UpdateNetworkInterfaceList_DisplayType(ref listNetworkInterfaceInfo);

                bSuccess = true;
            }

            return bSuccess;
        }
        /// <summary>
        /// Labels each interface by kind with a per-kind counter: the first of a kind gets the
        /// plain resource text, later ones get a space and their number. Multi-gig devices are
        /// tested first, so a multi-gig device that is also wired is labelled and counted as
        /// multi-gig. An interface matching none of the three kinds is not given a label here.
        /// </summary>
        private static void UpdateNetworkInterfaceList_DisplayType(ref List<INetworkInterfaceInfo> listNetworkInterfaceInfo)
        {
            listNetworkInterfaceInfo.Sort(delegate (INetworkInterfaceInfo networkInterfaceInfo1, INetworkInterfaceInfo networkInterfaceInfo2)
            {
                int iCompare = 0;

                if (networkInterfaceInfo1.Connected != networkInterfaceInfo2.Connected)
                {
                    if (networkInterfaceInfo1.Connected == true)
                    {
                        iCompare = -1;
                    }
                    else
                    {
                        iCompare = 1;
                    }
                }

                return iCompare;
            });

            int iCountWiredNetworks = 0;
            int iCountWirelessNetworks = 0;
            int iCountMultiGigNetworks = 0;

            // Example: connected wired, connected wireless, then disconnected wired and wireless
            // give the wired text, the wireless text, the wired text plus 2 and the wireless text
            // plus 2, because the counters carry across both passes.
            for (int i = 0; i < 2; i++)
            {
                bool bFirst;
                if (i == 0)
                {
                    bFirst = true;
                }
                else
                {
                    bFirst = false;
                }

                foreach (INetworkInterfaceInfo networkInterfaceInfo in listNetworkInterfaceInfo)
                {
                    if (networkInterfaceInfo.Connected == bFirst)
                    {
                        // Either of the two listed device kinds counts toward the same multi-gig
                        // counter.
                        if (networkInterfaceInfo.IsDevice(MibeNo.NetworkInterfaceType_Device.NETWORKINTERFACETYPE_DEVICE_AQUAN_10GIG) ||
                            networkInterfaceInfo.IsDevice(MibeNo.NetworkInterfaceType_Device.NETWORKINTERFACETYPE_DEVICE_AQUAN_5GIG))
                        {
                            networkInterfaceInfo.DisplayNetworkInterfaceType = Properties.Resource.strKillerNetworkTypeMultiGig;
                            iCountMultiGigNetworks++;
                            if (iCountMultiGigNetworks > 1)
                            {
                                networkInterfaceInfo.DisplayNetworkInterfaceType += " " + iCountMultiGigNetworks;
                            }
                        }
                        else if (networkInterfaceInfo.IsWired())
                        {
                            networkInterfaceInfo.DisplayNetworkInterfaceType = Properties.Resource.strKillerNetworkTypeWired;
                            iCountWiredNetworks++;
                            if (iCountWiredNetworks > 1)
                            {
                                networkInterfaceInfo.DisplayNetworkInterfaceType += " " + iCountWiredNetworks;
                            }
                        }
                        else if (networkInterfaceInfo.IsWireless())
                        {
                            networkInterfaceInfo.DisplayNetworkInterfaceType = Properties.Resource.strKillerNetworkTypeWireless;
                            iCountWirelessNetworks++;
                            if (iCountWirelessNetworks > 1)
                            {
                                networkInterfaceInfo.DisplayNetworkInterfaceType += " " + iCountWirelessNetworks;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Builds the detailed object for one MAC address; Connected is true only for 1, and link
        /// mode and band are cast to enums. The display type is copied from the cached interface
        /// whose MAC string is exactly equal, so a MAC not yet in the cache leaves the detailed
        /// entry without a copied display type.
        /// </summary>
        static bool GetNetworkInterfaceDetails(string strMACAddress, out INetworkInterfaceInfoDetailed networkInterfaceInfoDetailed)
        {
            bool bSuccess = false;
            networkInterfaceInfoDetailed = null;

            if (null != _pINetworkManager)
            {
                string strInterfaceDescription;
                int iPriority;
                int iNetworkType;
                int iDuplexType;
                int iConnected;
                string strMediaConnectState;
                string strMediaDuplexState;
                string strReceiveLinkSpeed;
                string strTransmitLinkSpeed;
                int iPercentage;
                int iRSSI;
                int iLinkMode;
                int iBand;
                int iChannel;

                _pINetworkManager.GetNetworkInterfaceDetails(
                  strMACAddress,
                  out strInterfaceDescription,
                  out iPriority,
                  out iNetworkType,
                  out iDuplexType,
                  out iConnected,
                  out strMediaConnectState,
                  out strMediaDuplexState,
                  out strReceiveLinkSpeed,
                  out strTransmitLinkSpeed,
                  out iPercentage,
                  out iRSSI,
                  out iLinkMode,
                  out iBand,
                  out iChannel);

                // The MAC the caller passed is stored, not one returned by the service.
                networkInterfaceInfoDetailed = new NetworkInterfaceInfoDetailed(
                  strMACAddress,
                  strInterfaceDescription,
                  iPriority,
                  iNetworkType,
                  iDuplexType,
                  (iConnected == 1 ? true : false),
                  strMediaConnectState,
                  strMediaDuplexState,
                  strReceiveLinkSpeed,
                  strTransmitLinkSpeed,
                  iPercentage,
                  iRSSI,
                  (MibeNo.WirelessLinkMode)iLinkMode,
                  (MibeNo.APBand)iBand,
                  iChannel
                );

                // Also taken when the caller already holds this lock, as RefreshCachedData does;
                // Monitor is re-entrant for the same thread, so this does not block there.
                lock (_oLockListNetworkInterfaceInfo)
                {
                    INetworkInterfaceInfo networkInterfaceInfo = _listNetworkInterfaceInfo.Find(x => x.MACAddress == strMACAddress);
                    if (networkInterfaceInfo != null)
                    {
                        networkInterfaceInfoDetailed.DisplayNetworkInterfaceType = networkInterfaceInfo.DisplayNetworkInterfaceType;
                    }
                }
                bSuccess = true;
            }

            return bSuccess;
        }
        /// <summary>
        /// Sends the network's MACAddress with its BandwidthUp and BandwidthDown as they stand, so
        /// callers set the limits on the INetworkInfo before calling.
        /// </summary>
        static bool SetNetworkInfoLimits(INetworkInfo networkInfo)
        {
            bool bSuccess = false;

            if (null != _pINetworkManager)
            {
                _pINetworkManager.SetNetworkLimits(networkInfo.MACAddress, networkInfo.BandwidthUp, networkInfo.BandwidthDown);

                bSuccess = true;
            }

            return bSuccess;
        }
        /// <summary>
        /// Both outputs start at -1 and stay so without a configuration manager; RefreshCachedData
        /// stores them as the defaults GetCurrentUploadDownloadLimits falls back on.
        /// </summary>
        static bool GetDefaultNetworkInterfaceLimits(out long lBandwidthUp, out long lBandwidthDown)
        {
            bool bSuccess = false;
            lBandwidthUp = -1;
            lBandwidthDown = -1;

            if (null != _pIConfigurationManager)
            {
                _pIConfigurationManager.GetNetworkBandwidthDefaults(out lBandwidthUp, out lBandwidthDown);

                bSuccess = true;
            }

            return bSuccess;
        }
        /// <summary>
        /// The poll interval is passed through as the service reports it; 0 and false without a
        /// configuration manager.
        /// </summary>
        static bool GetPollInterval(out int iPollInterval)
        {
            bool bSuccess = false;
            iPollInterval = 0;

            if (null != _pIConfigurationManager)
            {
                iPollInterval = _pIConfigurationManager.PollInterval;
                bSuccess = true;
            }

            return bSuccess;
        }
        /// <summary>
        /// The help path is returned as stored; an empty string and false without a configuration
        /// manager.
        /// </summary>
        static bool GetHelpBasePath(out string strHelpBasePath)
        {
            bool bSuccess = false;
            strHelpBasePath = "";

            if (null != _pIConfigurationManager)
            {
                strHelpBasePath = _pIConfigurationManager.HelpBasePath;
                bSuccess = true;
            }

            return bSuccess;
        }
        /// <summary>
        /// Converts the stored value through an int, so any non-zero number reads as true. Example:
        /// a stored 2 gives true, 0 false, and the string "1" gives true, while "true" fails
        /// Convert.ToInt32 and makes the method return false with bValue false.
        /// </summary>
        static bool GetConfigurationAttribute(string strAttribute, out bool bValue)
        {
            bool bSuccess = false;
            bValue = false;

            object oValue;
            bSuccess = GetConfigurationAttribute(strAttribute, out oValue);

            if (bSuccess)
            {
                try
                {
                    int i = Convert.ToInt32(oValue);
                    bValue = Convert.ToBoolean(i);
                }
                catch (Exception)
                {
                    bSuccess = false;
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// A null or absent attribute gives false with an empty string; any non-null value is
        /// formatted with Convert.ToString.
        /// </summary>
        static bool GetConfigurationAttribute(string strAttribute, out string strValue)
        {
            bool bSuccess = false;
            strValue = "";

            object oValue;
            bSuccess = GetConfigurationAttribute(strAttribute, out oValue);

            if (bSuccess)
            {
                try
                {
                    strValue = Convert.ToString(oValue);
                }
                catch (Exception)
                {
                    bSuccess = false;
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Convert.ToInt32 accepts numbers and numeric strings; a double 2.5 becomes 2 because it
        /// rounds half to even, and a non-numeric string gives false with iValue 0.
        /// </summary>
        static bool GetConfigurationAttribute(string strAttribute, out int iValue)
        {
            bool bSuccess = false;
            iValue = 0;

            object oValue;
            bSuccess = GetConfigurationAttribute(strAttribute, out oValue);

            if (bSuccess)
            {
                try
                {
                    iValue = Convert.ToInt32(oValue);
                }
                catch (Exception)
                {
                    bSuccess = false;
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Base overload the typed ones build on. A null from the service counts as failure, so an
        /// attribute stored as null cannot be told apart from an absent one.
        /// </summary>
        static bool GetConfigurationAttribute(string strAttribute, out object oValue)
        {
            bool bSuccess = false;
            oValue = null;

            if (null != _pIConfigurationManager)
            {
                oValue = _pIConfigurationManager.GetConfigurationAttribute(strAttribute);
                if (null != oValue)
                {
                    bSuccess = true;
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// The value is forwarded as an object without conversion; the typed getters reinterpret it
        /// when it is read back.
        /// </summary>
        static bool SetConfigurationAttribute(string strAttribute, object oValue)
        {
            bool bSuccess = false;

            if (null != _pIConfigurationManager)
            {
                _pIConfigurationManager.SetConfigurationAttribute(strAttribute, oValue);
                bSuccess = true;
            }

            return bSuccess;
        }
        /// <summary>
        /// Success means the remove call returned, whether or not the attribute existed before.
        /// </summary>
        static bool RemoveConfigurationAttribute(string strAttribute)
        {
            bool bSuccess = false;

            if (null != _pIConfigurationManager)
            {
                _pIConfigurationManager.RemoveConfigurationAttribute(strAttribute);
                bSuccess = true;
            }

            return bSuccess;
        }
        /// <summary>
        /// Mode 1 means enabled and any other number reads as disabled; the setter writes only 1 or
        /// 0, so a different number set elsewhere reads back as false.
        /// </summary>
        static bool GetBandwidthControlEnabled(out bool bBandwidthControlEnabled)
        {
            bool bSuccess = false;
            bBandwidthControlEnabled = false;

            if (null != _pIConfigurationManager)
            {
                bBandwidthControlEnabled = (1 == _pIConfigurationManager.BandwidthControlMode);
                bSuccess = true;
            }

            return bSuccess;
        }
        /// <summary>
        /// Maps true to 1 and false to 0, the same encoding the getter tests.
        /// </summary>
        static bool SetBandwidthControlEnabled(bool bBandwidthControlEnabled)
        {
            bool bSuccess = false;

            if (null != _pIConfigurationManager)
            {
                _pIConfigurationManager.BandwidthControlMode = (bBandwidthControlEnabled ? 1 : 0);
                bSuccess = true;
            }

            return bSuccess;
        }
        /// <summary>
        /// Same 1-or-0 encoding as bandwidth control, read from the activity manager's
        /// ActivityRulesMode.
        /// </summary>
        static bool GetActivityRulesEnabled(out bool bActivityRulesEnabled)
        {
            bool bSuccess = false;
            bActivityRulesEnabled = false;

            if (null != _pIConfigurationManager)
            {
                bActivityRulesEnabled = (1 == _pIActivityManager.ActivityRulesMode);
                bSuccess = true;
            }

            return bSuccess;
        }
        /// <summary>
        /// Writes 1 or 0 to the activity manager's mode so the getter reads it back unchanged.
        /// </summary>
        static bool SetActivityRulesEnabled(bool bActivityRulesEnabled)
        {
            bool bSuccess = false;

            if (null != _pIConfigurationManager)
            {
                _pIActivityManager.ActivityRulesMode = (bActivityRulesEnabled ? 1 : 0);
                bSuccess = true;
            }

            return bSuccess;
        }
        /// <summary>
        /// The group boost manager's number is cast to GroupBoostState; GROUPBOOSTSTATE_MANUAL_OFF
        /// is the result when the guard fails.
        /// </summary>
        static bool GetGroupBoostEnabledState(out MibeNo.GroupBoostState groupBoostEnabledState)
        {
            bool bSuccess = false;
            groupBoostEnabledState = GroupBoostState.GROUPBOOSTSTATE_MANUAL_OFF;

            if (null != _pIConfigurationManager)
            {
                groupBoostEnabledState = (MibeNo.GroupBoostState)_pIGroupBoostManager.GroupBoostEnabledState;
                bSuccess = true;
            }

            return bSuccess;
        }
        /// <summary>
        /// Sends the enum's underlying int, the inverse of the cast in the getter.
        /// </summary>
        static bool SetGroupBoostEnabledState(MibeNo.GroupBoostState groupBoostEnabledState)
        {
            bool bSuccess = false;

            if (null != _pIConfigurationManager)
            {
                _pIGroupBoostManager.GroupBoostEnabledState = (int)groupBoostEnabledState;
                bSuccess = true;
            }

            return bSuccess;
        }
        /// <summary>
        /// RunDriver is a bool property on the configuration manager, passed through both ways.
        /// </summary>
        static bool GetRunDriver(out bool bRun)
        {
            bool bSuccess = false;
            bRun = false;

            if (null != _pIConfigurationManager)
            {
                bRun = _pIConfigurationManager.RunDriver;
                bSuccess = true;
            }

            return bSuccess;
        }
        static bool SetRunDriver(bool bRun)
        {
            bool bSuccess = false;

            if (null != _pIConfigurationManager)
            {
                _pIConfigurationManager.RunDriver = bRun;
                bSuccess = true;
            }

            return bSuccess;
        }
        /// <summary>
        /// DYNAMICBANDWIDTHSERVICEMODE_OFF is the result when the guard fails; the stored int is
        /// cast to the enum unchecked.
        /// </summary>
        static bool GetDynamicBandwidthServiceMode(out MibeNo.DynamicBandwidthServiceMode eDynamicBandwidthServiceMode)
        {
            bool bSuccess = false;
            eDynamicBandwidthServiceMode = DynamicBandwidthServiceMode.DYNAMICBANDWIDTHSERVICEMODE_OFF;

            if (null != _pIConfigurationManager)
            {
                eDynamicBandwidthServiceMode = (MibeNo.DynamicBandwidthServiceMode)_pIConfigurationManager.DynamicBandwidthServiceMode;
                bSuccess = true;
            }

            return bSuccess;
        }
        /// <summary>
        /// Sends the enum's underlying int so the getter's cast restores the same member.
        /// </summary>
        static bool SetDynamicBandwidthServiceMode(MibeNo.DynamicBandwidthServiceMode eDynamicBandwidthServiceMode)
        {
            bool bSuccess = false;

            if (null != _pIConfigurationManager)
            {
                _pIConfigurationManager.DynamicBandwidthServiceMode = (int)eDynamicBandwidthServiceMode;
                bSuccess = true;
            }

            return bSuccess;
        }
        /// <summary>
        /// RunAPSuggestionService is a bool property passed through as it is.
        /// </summary>
        static bool GetRunAPSuggestionService(out bool bRun)
        {
            bool bSuccess = false;
            bRun = false;

            if (null != _pIConfigurationManager)
            {
                bRun = _pIConfigurationManager.RunAPSuggestionService;
                bSuccess = true;
            }

            return bSuccess;
        }
        static bool SetRunAPSuggestionService(bool bRun)
        {
            bool bSuccess = false;

            if (null != _pIConfigurationManager)
            {
                _pIConfigurationManager.RunAPSuggestionService = bRun;
                bSuccess = true;
            }

            return bSuccess;
        }
        /// <summary>
        /// RUNSPEEDTESTONNETWORKCONNECTTYPE_NEVER is the result when the guard fails; the stored
        /// int is cast unchecked.
        /// </summary>
        static bool GetRunSpeedTestOnNetworkConnect(out MibeNo.RunSpeedTestOnNetworkConnectType eRunSpeedTestOnNetworkConnectType)
        {
            bool bSuccess = false;
            eRunSpeedTestOnNetworkConnectType = RunSpeedTestOnNetworkConnectType.RUNSPEEDTESTONNETWORKCONNECTTYPE_NEVER;

            if (null != _pIConfigurationManager)
            {
                eRunSpeedTestOnNetworkConnectType = (MibeNo.RunSpeedTestOnNetworkConnectType)_pIConfigurationManager.RunSpeedTestOnNetworkConnect;
                bSuccess = true;
            }

            return bSuccess;
        }
        /// <summary>
        /// Sends the enum's underlying int; the getter casts it back.
        /// </summary>
        static bool SetRunSpeedTestOnNetworkConnect(MibeNo.RunSpeedTestOnNetworkConnectType eRunSpeedTestOnNetworkConnectType)
        {
            bool bSuccess = false;

            if (null != _pIConfigurationManager)
            {
                _pIConfigurationManager.RunSpeedTestOnNetworkConnect = (int)eRunSpeedTestOnNetworkConnectType;
                bSuccess = true;
            }

            return bSuccess;
        }
        /// <summary>
        /// The data collection value is a plain int passed through both ways with no mapping in
        /// this class.
        /// </summary>
        static bool GetDataCollection(out int iDataCollection)
        {
            bool bSuccess = false;
            iDataCollection = 0;

            if (null != _pIConfigurationManager)
            {
                iDataCollection = _pIConfigurationManager.DataCollection;
                bSuccess = true;
            }

            return bSuccess;
        }
        static bool SetDataCollection(int iDataCollection)
        {
            bool bSuccess = false;

            if (null != _pIConfigurationManager)
            {
                _pIConfigurationManager.DataCollection = iDataCollection;
                bSuccess = true;
            }

            return bSuccess;
        }
        /// <summary>
        /// True means the cancel call returned, not that a test was running.
        /// </summary>
        static bool CancelSpeedTest()
        {
            bool bSuccess = false;

            if (null != _pISpeedTestManager)
            {
                _pISpeedTestManager.Cancel();
                bSuccess = true;
            }

            return bSuccess;
        }
        /// <summary>
        /// Forwards the action code and three parameters unchanged; without a service manager the
        /// result is the empty array created at the start.
        /// </summary>
        static bool Diagnostics(int iAction, int iParameter1, int iParameter2, string strParameter3, out string[] strArrayDiagnosticsResults)
        {
            bool bSuccess = false;
            strArrayDiagnosticsResults = new string[0];

            if (null != _pIServiceManager)
            {
                _pIServiceManager.Diagnostics(iAction, iParameter1, iParameter2, strParameter3, out strArrayDiagnosticsResults);
                bSuccess = true;
            }

            return bSuccess;
        }
        /// <summary>
        /// Mode 1 reads as enabled, anything else as disabled.
        /// </summary>
        static bool GetMultiInterfaceEnabled(out bool bMultiInterfaceEnabled)
        {
            bMultiInterfaceEnabled = false;
            bool bSuccess = false;

            if (null != _pIMultiInterfaceManager)
            {
                bMultiInterfaceEnabled = (1 == _pIMultiInterfaceManager.MultiInterfaceMode);
                bSuccess = true;
            }

            return bSuccess;
        }
        /// <summary>
        /// Writes 1 or 0, matching the getter's test.
        /// </summary>
        static bool SetMultiInterfaceEnabled(bool bMultiInterfaceEnabled)
        {
            bool bSuccess = false;

            if (null != _pIMultiInterfaceManager)
            {
                _pIMultiInterfaceManager.MultiInterfaceMode = (bMultiInterfaceEnabled ? 1 : 0);
                bSuccess = true;
            }

            return bSuccess;
        }
        /// <summary>
        /// Same 1-or-0 encoding for smart redirection on the multi-interface manager.
        /// </summary>
        static bool GetMultiInterfaceSmartRedirectionEnabled(out bool bMultiInterfaceSmartRedirectionEnabled)
        {
            bMultiInterfaceSmartRedirectionEnabled = false;
            bool bSuccess = false;

            if (null != _pIMultiInterfaceManager)
            {
                bMultiInterfaceSmartRedirectionEnabled = (1 == _pIMultiInterfaceManager.MultiInterfaceSmartRedirectionMode);
                bSuccess = true;
            }

            return bSuccess;
        }
        static bool SetMultiInterfaceSmartRedirectionEnabled(bool bMultiInterfaceSmartRedirectionEnabled)
        {
            bool bSuccess = false;

            if (null != _pIMultiInterfaceManager)
            {
                _pIMultiInterfaceManager.MultiInterfaceSmartRedirectionMode = (bMultiInterfaceSmartRedirectionEnabled ? 1 : 0);
                bSuccess = true;
            }

            return bSuccess;
        }
        /// <summary>
        /// MULTIINTERFACEPRIORITYMAPPINGMODE_MANUAL is the result without a multi-interface
        /// manager; the stored int is cast unchecked.
        /// </summary>
        static bool GetMultiInterfacePriorityMappingMode(out MibeNo.MultiInterfacePriorityMappingMode emultiInterfacePriorityMappingMode)
        {
            emultiInterfacePriorityMappingMode = MultiInterfacePriorityMappingMode.MULTIINTERFACEPRIORITYMAPPINGMODE_MANUAL;
            bool bSuccess = false;

            if (null != _pIMultiInterfaceManager)
            {
                emultiInterfacePriorityMappingMode = (MibeNo.MultiInterfacePriorityMappingMode)_pIMultiInterfaceManager.MultiInterfacePriorityMappingMode;
                bSuccess = true;
            }

            return bSuccess;
        }
        static bool SetMultiInterfacePriorityMappingMode(MibeNo.MultiInterfacePriorityMappingMode emultiInterfacePriorityMappingMode)
        {
            bool bSuccess = false;

            if (null != _pIMultiInterfaceManager)
            {
                _pIMultiInterfaceManager.MultiInterfacePriorityMappingMode = (int)emultiInterfacePriorityMappingMode;
                bSuccess = true;
            }

            return bSuccess;
        }
        /// <summary>
        /// Reads priority routing from the routing manager the current type selects and zips the
        /// arrays into entries sorted ascending by PriorityNumber. At least one entry is needed for
        /// success; an empty result, a type other than 1 or 2, or a null routing field give false
        /// with an empty list. Example: priorities 3, 1, 2 come back ordered 1, 2, 3.
        /// </summary>
        static bool GetMultiInterfacePriorityRouting(bool bActive, out List<IMultiInterfacePriority> listMultiInterfacePriority)
        {
            listMultiInterfacePriority = new List<IMultiInterfacePriority>();
            bool bSuccess = false;

            int iMultiInterfaceRoutingManagerType = 0;
            if (GetMultiInterfaceRoutingManagerType(out iMultiInterfaceRoutingManagerType))
            {
                int[] iArrayPriorityNumber = null;
                int[] iArrayMultiInterfaceType_Type = null;
                string[] iArrayMACAddress = null;

                switch (iMultiInterfaceRoutingManagerType)
                {
                    case 1:
                        if (null != _pIMultiInterfaceRoutingManagerType1)
                        {
                            _pIMultiInterfaceRoutingManagerType1.GetPriorityRouting(bActive, out iArrayPriorityNumber, out iArrayMultiInterfaceType_Type, out iArrayMACAddress);
                        }
                        break;
                    case 2:
                        if (null != _pIMultiInterfaceRoutingManagerType2)
                        {
                            _pIMultiInterfaceRoutingManagerType2.GetPriorityRouting(bActive, "", out iArrayPriorityNumber, out iArrayMultiInterfaceType_Type, out iArrayMACAddress);
                        }
                        break;
                }

                // The arrays stay null when no routing call was made, and this check turns that
                // into failure.
                if (null != iArrayPriorityNumber && null != iArrayMultiInterfaceType_Type)
                {
                    if (iArrayPriorityNumber.Length > 0)
                    {
                        for (int i = 0; i < iArrayPriorityNumber.Length; i++)
                        {
                            listMultiInterfacePriority.Add(new MultiInterfacePriority(
                                iArrayPriorityNumber[i],
                                (NetworkInterfaceType_Type)iArrayMultiInterfaceType_Type[i],
                                iArrayMACAddress[i]
                            ));
                        }

                        // The sort orders by PriorityNumber alone; entries with equal numbers keep
                        // no defined order.
                        listMultiInterfacePriority.Sort(delegate (IMultiInterfacePriority first, IMultiInterfacePriority second)
                        {
                            return first.PriorityNumber.CompareTo(second.PriorityNumber);
                        });

                        bSuccess = true;
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Sorts the caller's list in place by PriorityNumber before copying it into three parallel
        /// arrays, so the caller sees its list reordered. A null or empty list sends nothing and
        /// returns false; otherwise the arrays go to the routing manager of the current type.
        /// </summary>
        static bool SetMultiInterfacePriorityRouting(List<IMultiInterfacePriority> listMultiInterfacePriority)
        {
            bool bSuccess = false;

            if (null != listMultiInterfacePriority)
            {
                if (listMultiInterfacePriority.Count > 0)
                {
                    listMultiInterfacePriority.Sort(delegate (IMultiInterfacePriority first, IMultiInterfacePriority second)
                    {
                        return first.PriorityNumber.CompareTo(second.PriorityNumber);
                    });

                    int[] iArrayPriorityNumber = new int[listMultiInterfacePriority.Count];
                    int[] iArrayMultiInterfaceType_Type = new int[listMultiInterfacePriority.Count];
                    string[] iArrayMACAddress = new string[listMultiInterfacePriority.Count];

                    for (int i = 0; i < listMultiInterfacePriority.Count; i++)
                    {
                        iArrayPriorityNumber[i] = listMultiInterfacePriority[i].PriorityNumber;
                        iArrayMultiInterfaceType_Type[i] = (int)listMultiInterfacePriority[i].NetworkInterfaceType_Type;
                        iArrayMACAddress[i] = listMultiInterfacePriority[i].MACAddress;
                    }

                    int iMultiInterfaceRoutingManagerType = 0;
                    if (GetMultiInterfaceRoutingManagerType(out iMultiInterfaceRoutingManagerType))
                    {
                        switch (iMultiInterfaceRoutingManagerType)
                        {
                            case 1:
                                if (null != _pIMultiInterfaceRoutingManagerType1)
                                {
                                    _pIMultiInterfaceRoutingManagerType1.SetPriorityRouting(
                                        iArrayPriorityNumber,
                                        iArrayMultiInterfaceType_Type,
                                        iArrayMACAddress
                                    );
                                    bSuccess = true;
                                }
                                break;
                            case 2:
                                if (null != _pIMultiInterfaceRoutingManagerType2)
                                {
                                    _pIMultiInterfaceRoutingManagerType2.SetPriorityRouting(
                                        "",
                                        iArrayPriorityNumber,
                                        iArrayMultiInterfaceType_Type,
                                        iArrayMACAddress
                                    );
                                    bSuccess = true;
                                }
                                break;
                        }
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Only routing type 2 provides a type order; type 1 and any other type give false with an
        /// empty list. Each int is cast to NetworkInterfaceType_Type unchecked.
        /// </summary>
        static bool GetMultiInterfaceTypeOrder(out IList<NetworkInterfaceType_Type> listNetworkInterfaceType_Type)
        {
            listNetworkInterfaceType_Type = new List<NetworkInterfaceType_Type>();
            bool bSuccess = false;

            int iMultiInterfaceRoutingManagerType = 0;
            if (GetMultiInterfaceRoutingManagerType(out iMultiInterfaceRoutingManagerType))
            {
                int[] iArrayNetworkInterfaceType_Type = null;

                switch (iMultiInterfaceRoutingManagerType)
                {
                    case 1:
                        // not supported
                        break;
                    case 2:
                        if (null != _pIMultiInterfaceRoutingManagerType2)
                        {
                            _pIMultiInterfaceRoutingManagerType2.GetTypeOrder("", out iArrayNetworkInterfaceType_Type);
                        }
                        break;
                }

                if (null != iArrayNetworkInterfaceType_Type)
                {
                    if (iArrayNetworkInterfaceType_Type.Length > 0)
                    {
                        for (int i = 0; i < iArrayNetworkInterfaceType_Type.Length; i++)
                        {
                            listNetworkInterfaceType_Type.Add((NetworkInterfaceType_Type)iArrayNetworkInterfaceType_Type[i]);
                        }

                        bSuccess = true;
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Type 2 only. The list is copied to an int array in order; a null or empty list sends
        /// nothing and returns false.
        /// </summary>
        static bool SetMultiInterfaceTypeOrder(List<NetworkInterfaceType_Type> listNetworkInterfaceType_Type)
        {
            bool bSuccess = false;

            int iMultiInterfaceRoutingManagerType = 0;
            if (GetMultiInterfaceRoutingManagerType(out iMultiInterfaceRoutingManagerType))
            {
                switch (iMultiInterfaceRoutingManagerType)
                {
                    case 1:
                        // not supported
                        break;
                    case 2:
                        if (null != _pIMultiInterfaceRoutingManagerType2)
                        {
                            if (null != listNetworkInterfaceType_Type)
                            {
                                if (listNetworkInterfaceType_Type.Count > 0)
                                {
                                    int[] iArrayNetworkInterfaceType_Type = new int[listNetworkInterfaceType_Type.Count];

                                    for (int i = 0; i < listNetworkInterfaceType_Type.Count; i++)
                                    {
                                        iArrayNetworkInterfaceType_Type[i] = (int)listNetworkInterfaceType_Type[i];
                                    }

                                    _pIMultiInterfaceRoutingManagerType2.SetTypeOrder("", iArrayNetworkInterfaceType_Type);
                                    bSuccess = true;
                                }
                            }
                        }
                        break;
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Type 2 only; with type 1 the minimum stays 0 and false is returned.
        /// </summary>
        static bool GetMultiInterfaceSignalStrengthMinimum(out int iSignalStrengthMinimum)
        {
            iSignalStrengthMinimum = 0;
            bool bSuccess = false;

            int iMultiInterfaceRoutingManagerType = 0;
            if (GetMultiInterfaceRoutingManagerType(out iMultiInterfaceRoutingManagerType))
            {
                switch (iMultiInterfaceRoutingManagerType)
                {
                    case 1:
                        // not supported
                        break;
                    case 2:
                        if (null != _pIMultiInterfaceRoutingManagerType2)
                        {
                            iSignalStrengthMinimum = _pIMultiInterfaceRoutingManagerType2.GetSignalStrengthMinimum("");
                            bSuccess = true;
                        }
                        break;
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Type 2 only; the value is sent without range checks here.
        /// </summary>
        static bool SetMultiInterfaceSignalStrengthMinimum(int iSignalStrengthMinimum)
        {
            bool bSuccess = false;

            int iMultiInterfaceRoutingManagerType = 0;
            if (GetMultiInterfaceRoutingManagerType(out iMultiInterfaceRoutingManagerType))
            {
                switch (iMultiInterfaceRoutingManagerType)
                {
                    case 1:
                        // not supported
                        break;
                    case 2:
                        if (null != _pIMultiInterfaceRoutingManagerType2)
                        {
                            _pIMultiInterfaceRoutingManagerType2.SetSignalStrengthMinimum("", iSignalStrengthMinimum);
                            bSuccess = true;
                        }
                        break;
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Looks up one speed test server by index; without the speed test manager all five strings
        /// are empty and false is returned.
        /// </summary>
        static bool GetSpeedTestServerDetails(int iServerIndex, out string strTargetHostName, out string strHostedBy, out string strServerLocation, out string strDistance, out string strLatency)
        {
            bool bSuccess = false;
            strTargetHostName = "";
            strHostedBy = "";
            strServerLocation = "";
            strDistance = "";
            strLatency = "";

            if (null != _pISpeedTestManager)
            {
                _pISpeedTestManager.GetServerDetails(iServerIndex, out strTargetHostName, out strHostedBy, out strServerLocation, out strDistance, out strLatency);
                bSuccess = true;
            }

            return bSuccess;
        }
        /// <summary>
        /// Runs the test against the network's ID and returns the reported downstream figure; a
        /// null networkInfo returns false with 0 without calling the service.
        /// </summary>
        static bool RunDownloadSpeedTest(INetworkInfo networkInfo, out long lBandwidthDown)
        {
            bool bSuccess = false;
            lBandwidthDown = 0;

            if (null != _pISpeedTestManager && null != networkInfo)
            {
                _pISpeedTestManager.RunDownloadTest(networkInfo.ID, out lBandwidthDown);
                bSuccess = true;
            }

            return bSuccess;
        }
        /// <summary>
        /// Upload counterpart of the download test, with the same null handling.
        /// </summary>
        static bool RunUploadSpeedTest(INetworkInfo networkInfo, out long lBandwidthUp)
        {
            bool bSuccess = false;
            lBandwidthUp = 0;

            if (null != _pISpeedTestManager && null != networkInfo)
            {
                _pISpeedTestManager.RunUploadTest(networkInfo.ID, out lBandwidthUp);
                bSuccess = true;
            }

            return bSuccess;
        }
        /// <summary>
        /// IsRunning is read as the manager reports it; false and false without the manager.
        /// </summary>
        static bool IsSpeedTestRunning(out bool bRunning)
        {
            bool bSuccess = false;
            bRunning = false;

            if (null != _pISpeedTestManager)
            {
                bRunning = _pISpeedTestManager.IsRunning;
                bSuccess = true;
            }

            return bSuccess;
        }
        /// <summary>
        /// Reads the current profile name from the configuration file manager; an empty string
        /// without it.
        /// </summary>
        static bool GetCurrentProfile(out string strProfile)
        {
            bool bSuccess = false;
            strProfile = "";

            if (null != _pIConfigurationFileManager)
            {
                strProfile = _pIConfigurationFileManager.CurrentProfile;
                bSuccess = true;
            }

            return bSuccess;
        }
        /// <summary>
        /// Sets the profile name as given; what the service does with an unknown name is up to the
        /// service.
        /// </summary>
        static bool SetCurrentProfile(string strProfile)
        {
            bool bSuccess = false;

            if (null != _pIConfigurationFileManager)
            {
                _pIConfigurationFileManager.CurrentProfile = strProfile;
                bSuccess = true;
            }

            return bSuccess;
        }
        /// <summary>
        /// Success means the download request returned; the files themselves are handled by the
        /// service.
        /// </summary>
        static bool DownloadDataFiles()
        {
            bool bSuccess = false;

            if (null != _pIConfigurationFileManager)
            {
                _pIConfigurationFileManager.DownloadDataFiles();
                bSuccess = true;
            }

            return bSuccess;
        }
        /// <summary>
        /// Relays ServiceConnection's event to this class's subscribers, keeping the original
        /// sender.
        /// </summary>
        static void ServiceConnectionChangedStateCallback(object sender, ServiceConnectionStateEventArgs connectionStateEventArgs)
        {
            if (null != ServiceConnectionChangedState)
            {
                ServiceConnectionChangedState(sender, connectionStateEventArgs);
            }
        }
        /// <summary>
        /// Removes every connection-count triggered rule from the activity manager.
        /// </summary>
        static bool ClearPriorityConnectionCountTriggeredRules()
        {
            bool bSuccess = false;

            if (null != _pIActivityManager)
            {
                _pIActivityManager.ClearPriorityConnectionCountTriggeredRules();

                bSuccess = true;
            }

            return bSuccess;
        }
        /// <summary>
        /// Three parallel arrays give, per rule, a priority and current and previous port counts;
        /// that triple is what the get, set and remove calls below use to address one rule.
        /// </summary>
        static bool GetPriorityConnectionCountTriggeredRuleList(out List<IPriorityConnectionCountTriggeredInfo> listPriorityConnectionCountTriggeredInfo)
        {
            bool bSuccess = false;
            List<IPriorityConnectionCountTriggeredInfo> listPriorityConnectionCountTriggeredInfoInternal = new List<IPriorityConnectionCountTriggeredInfo>();

            if (null != _pIActivityManager)
            {
                int[] iArrayPriority;
                int[] iArrayCurrentPortCount;
                int[] iArrayPreviousPortCount;

                _pIActivityManager.GetPriorityConnectionCountTriggeredRuleList(out iArrayPriority,
                                                                               out iArrayCurrentPortCount,
                                                                               out iArrayPreviousPortCount);
                for (int i = 0; i < iArrayPriority.Length; i++)
                {
                    listPriorityConnectionCountTriggeredInfoInternal.Add(new PriorityConnectionCountTriggeredInfo(iArrayPriority[i],
                                                                                                                  iArrayCurrentPortCount[i],
                                                                                                                  iArrayPreviousPortCount[i]));
                }

                bSuccess = true;
            }

            listPriorityConnectionCountTriggeredInfo = listPriorityConnectionCountTriggeredInfoInternal;
            return bSuccess;
        }
        /// <summary>
        /// The rule is addressed by its priority and two port counts; its actions come back as
        /// names, states cast to ServiceState and wait flags.
        /// </summary>
        static bool GetPriorityConnectionCountTriggeredRule(IPriorityConnectionCountTriggeredInfo priorityConnectionCountTriggeredInfo, out List<IServiceActionInfo> listServiceActionInfo)
        {
            bool bSuccess = false;
            List<IServiceActionInfo> listServiceActionInfoInternal = new List<IServiceActionInfo>();

            if (null != _pIActivityManager)
            {
                string[] strArrayServiceName;
                int[] iArrayServiceState;
                bool[] bArrayWait;

                _pIActivityManager.GetPriorityConnectionCountTriggeredRule(
                    priorityConnectionCountTriggeredInfo.Priority,
                    priorityConnectionCountTriggeredInfo.CurrentPortCount,
                    priorityConnectionCountTriggeredInfo.PreviousPortCount,
                    out strArrayServiceName,
                    out iArrayServiceState,
                    out bArrayWait);

                for (int i = 0; i < strArrayServiceName.Length; i++)
                {
                    listServiceActionInfoInternal.Add(new ServiceActionInfo(strArrayServiceName[i], (ServiceState)iArrayServiceState[i], bArrayWait[i]));
                }

                bSuccess = true;
            }

            listServiceActionInfo = listServiceActionInfoInternal;
            return bSuccess;
        }
        /// <summary>
        /// Flattens the actions into three arrays of equal length and sends them with the rule's
        /// triple. An empty list sends empty arrays; a null list throws inside Count(), which the
        /// wrapper catches.
        /// </summary>
        static bool SetPriorityConnectionCountTriggeredRule(IPriorityConnectionCountTriggeredInfo priorityConnectionCountTriggeredInfo, List<IServiceActionInfo> listServiceActionInfo)
        {
            bool bSuccess = false;

            if (null != _pIActivityManager)
            {
                // Count() on a List reads the list's Count property through LINQ, so calling it in
                // each loop test does not re-enumerate the list.
                string[] strArrayServiceName = new string[listServiceActionInfo.Count()];
                int[] iArrayServiceState = new int[listServiceActionInfo.Count()];
                bool[] bArrayServiceWait = new bool[listServiceActionInfo.Count()];
                for (int i = 0; i < listServiceActionInfo.Count(); i++)
                {
                    strArrayServiceName[i] = listServiceActionInfo[i].Name;
                    iArrayServiceState[i] = (int)listServiceActionInfo[i].ServiceState;
                    bArrayServiceWait[i] = listServiceActionInfo[i].Wait;
                }

                _pIActivityManager.SetPriorityConnectionCountTriggeredRule(priorityConnectionCountTriggeredInfo.Priority,
                                                                           priorityConnectionCountTriggeredInfo.CurrentPortCount,
                                                                           priorityConnectionCountTriggeredInfo.PreviousPortCount,
                                                                           strArrayServiceName,
                                                                           iArrayServiceState,
                                                                           bArrayServiceWait);
                bSuccess = true;
            }

            return bSuccess;
        }
        /// <summary>
        /// Removes the rule addressed by the triple of priority and port counts.
        /// </summary>
        static bool RemovePriorityConnectionCountTriggeredRule(IPriorityConnectionCountTriggeredInfo priorityConnectionCountTriggeredInfo)
        {
            bool bSuccess = false;

            if (null != _pIActivityManager)
            {
                _pIActivityManager.RemovePriorityConnectionCountTriggeredRule(
                    priorityConnectionCountTriggeredInfo.Priority,
                    priorityConnectionCountTriggeredInfo.CurrentPortCount,
                    priorityConnectionCountTriggeredInfo.PreviousPortCount);

                bSuccess = true;
            }

            return bSuccess;
        }
        /// <summary>
        /// Removes every boosted group from the group boost manager.
        /// </summary>
        static bool ClearBoostedGroups()
        {
            bool bSuccess = false;

            if (null != _pIGroupBoostManager)
            {
                _pIGroupBoostManager.ClearBoostedGroups();
                bSuccess = true;
            }

            return bSuccess;
        }
        /// <summary>
        /// The service's priority array is copied into a new list; without the manager the list is
        /// empty and false is returned.
        /// </summary>
        static bool GetBoostedGroupPriorityList(out List<int> listGroupBoostPriroities)
        {
            bool bSuccess = false;
            listGroupBoostPriroities = new List<int>();

            if (null != _pIGroupBoostManager)
            {
                int[] iArrayPriority;

                _pIGroupBoostManager.GetBoostedGroupPriorityList(out iArrayPriority);
                listGroupBoostPriroities = iArrayPriority.ToList();

                bSuccess = true;
            }

            return bSuccess;
        }
        /// <summary>
        /// Creates one action per service name through GroupBoostActionInfoFactory, tagged with
        /// iPriority; start types and states are cast to ServiceStart and ServiceState.
        /// </summary>
        static bool GetBoostedGroupPriorityActionList(int iPriority, out List<IGroupBoostActionInfo> listGroupBoostActionInfo)
        {
            bool bSuccess = false;
            List<IGroupBoostActionInfo> listGroupBoostActionInfoInternal = new List<IGroupBoostActionInfo>();

            string[] strArrayServiceName;
            int[] iArrayServiceStartTypes;
            int[] iArrayServiceState;
            bool[] bArrayWait;
            _pIGroupBoostManager.GetBoostedGroupPriorityActionList(iPriority, out strArrayServiceName, out iArrayServiceStartTypes, out iArrayServiceState, out bArrayWait);
            for (int i = 0; i < strArrayServiceName.Length; i++)
            {
                listGroupBoostActionInfoInternal.Add(GroupBoostActionInfoFactory.CreateGroupBoostActionInfo(iPriority, strArrayServiceName[i], (ServiceStart)iArrayServiceStartTypes[i],(ServiceState)iArrayServiceState[i], bArrayWait[i]));
            }

            bSuccess = true;
            listGroupBoostActionInfo = listGroupBoostActionInfoInternal;

            return bSuccess;
        }
        /// <summary>
        /// Filters to priority-type actions for iPriority into a new list, so one list mixing
        /// several groups can be passed and the caller's list is left untouched. Example: two
        /// actions for priority 5 and one category action, with iPriority 5, send arrays of length
        /// 2. When nothing matches nothing is sent and false is returned; emptying a group goes
        /// through ClearBoostedGroupPriorityActionList.
        /// </summary>
        static bool SetBoostedGroupPriorityActionList(int iPriority, List<IGroupBoostActionInfo> listGroupBoostActionInfo)
        {
            bool bSuccess = false;

            if (null != _pIGroupBoostManager)
            {
                // only the actions of this priority are sent
                listGroupBoostActionInfo = listGroupBoostActionInfo.Where(x => x.Type == GroupBoostActionInfoType.ePriority && x.Priority == iPriority).ToList();
                if(listGroupBoostActionInfo.Count() > 0)
                {
                    string[] strArrayServiceName = new string[listGroupBoostActionInfo.Count()];
                    int[] iArrayServiceStartTypes = new int[listGroupBoostActionInfo.Count()];
                    int[] iArrayServiceState = new int[listGroupBoostActionInfo.Count()];
                    bool[] bArrayWait = new bool[listGroupBoostActionInfo.Count()];

                    for(int i=0; i<listGroupBoostActionInfo.Count();i++)
                    {
                        if(listGroupBoostActionInfo[i].Type == GroupBoostActionInfoType.ePriority && listGroupBoostActionInfo[i].Priority == iPriority)
                        {
                            strArrayServiceName[i] = listGroupBoostActionInfo[i].ServiceName;
                            iArrayServiceStartTypes[i] = (int)listGroupBoostActionInfo[i].ServiceStartType;
                            iArrayServiceState[i] = (int)listGroupBoostActionInfo[i].ServiceState;
                            bArrayWait[i] = listGroupBoostActionInfo[i].Wait;
                        }
                    }

                    _pIGroupBoostManager.SetBoostedGroupPriorityActionList(iPriority, strArrayServiceName, iArrayServiceStartTypes, iArrayServiceState, bArrayWait);

                    bSuccess = true;
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Removes every action of the given priority group.
        /// </summary>
        static bool ClearBoostedGroupPriorityActionList(int iPriority)
        {
            bool bSuccess = false;

            if (null != _pIGroupBoostManager)
            {
                _pIGroupBoostManager.ClearBoostedGroupPriorityActionList(iPriority);
                bSuccess = true;
            }

            return bSuccess;
        }
        /// <summary>
        /// The category names are copied into a new list; empty with false without the manager.
        /// </summary>
        static bool GetBoostedGroupCategoryList(out List<string> listGroupBoostCategories)
        {
            bool bSuccess = false;
            listGroupBoostCategories = new List<string>();

            if (null != _pIGroupBoostManager)
            {
                string[] strArrayCategoryName;

                _pIGroupBoostManager.GetBoostedGroupCategoryList(out strArrayCategoryName);
                listGroupBoostCategories = strArrayCategoryName.ToList();

                bSuccess = true;
            }

            return bSuccess;
        }
        /// <summary>
        /// Category counterpart of the priority action read; each action is created with
        /// strCategory as its category.
        /// </summary>
        static bool GetBoostedGroupCategoryActionList(string strCategory, out List<IGroupBoostActionInfo> listGroupBoostActionInfo)
        {
            bool bSuccess = false;
            List<IGroupBoostActionInfo> listGroupBoostActionInfoInternal = new List<IGroupBoostActionInfo>();

            string[] strArrayServiceName;
            int[] iArrayServiceStartTypes;
            int[] iArrayServiceState;
            bool[] bArrayWait;
            _pIGroupBoostManager.GetBoostedGroupCategoryActionList(strCategory, out strArrayServiceName, out iArrayServiceStartTypes, out iArrayServiceState, out bArrayWait);                                                    
            for (int i = 0; i < strArrayServiceName.Length; i++)
            {
                listGroupBoostActionInfoInternal.Add(GroupBoostActionInfoFactory.CreateGroupBoostActionInfo(strCategory, strArrayServiceName[i], (ServiceStart)iArrayServiceStartTypes[i], (ServiceState)iArrayServiceState[i], bArrayWait[i]));
            }

            bSuccess = true;
            listGroupBoostActionInfo = listGroupBoostActionInfoInternal;

            return bSuccess;
        }
        /// <summary>
        /// Keeps only category-type actions whose Category equals strCategory by ordinal,
        /// case-sensitive comparison; an empty result sends nothing and returns false.
        /// </summary>
        static bool SetBoostedGroupCategoryActionList(string strCategory, List<IGroupBoostActionInfo> listGroupBoostActionInfo)
        {
            bool bSuccess = false;

            if (null != _pIGroupBoostManager)
            {
                // only the actions of this category are sent
                listGroupBoostActionInfo = listGroupBoostActionInfo.Where(x => x.Type == GroupBoostActionInfoType.eCategory && x.Category == strCategory).ToList();
                if (listGroupBoostActionInfo.Count() > 0)
                {
                    string[] strArrayServiceName = new string[listGroupBoostActionInfo.Count()];
                    int[] iArrayServiceStartTypes = new int[listGroupBoostActionInfo.Count()];
                    int[] iArrayServiceState = new int[listGroupBoostActionInfo.Count()];
                    bool[] bArrayWait = new bool[listGroupBoostActionInfo.Count()];

                    for (int i = 0; i < listGroupBoostActionInfo.Count(); i++)
                    {
                        if (listGroupBoostActionInfo[i].Type == GroupBoostActionInfoType.eCategory && listGroupBoostActionInfo[i].Category == strCategory)
                        {
                            strArrayServiceName[i] = listGroupBoostActionInfo[i].ServiceName;
                            iArrayServiceStartTypes[i] = (int)listGroupBoostActionInfo[i].ServiceStartType;
                            iArrayServiceState[i] = (int)listGroupBoostActionInfo[i].ServiceState;
                            bArrayWait[i] = listGroupBoostActionInfo[i].Wait;
                        }
                    }
                
                    _pIGroupBoostManager.SetBoostedGroupCategoryActionList(strCategory, strArrayServiceName, iArrayServiceStartTypes, iArrayServiceState, bArrayWait);

                    bSuccess = true;
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Removes every action of the named category group.
        /// </summary>
        static bool ClearBoostedGroupCategoryActionList(string strCategory)
        {
            bool bSuccess = false;

            if (null != _pIGroupBoostManager)
            {
                _pIGroupBoostManager.ClearBoostedGroupCategoryActionList(strCategory);
                bSuccess = true;
            }

            return bSuccess;
        }
        /// <summary>
        /// The service also returns filtered and unfiltered port counts, which are dropped; CPU and
        /// memory stay -1 without the manager.
        /// </summary>
        static bool GetBoostedGroupActiveStastics(out int iCPUUsage, out long lMemoryUsage)
        {
            bool bSuccess = false;
            iCPUUsage = -1;
            lMemoryUsage = -1;

            if (null != _pIGroupBoostManager)
            {
                int iFilteredPortCount;
                int iUnfilteredPortCount;
                _pIGroupBoostManager.GetBoostedGroupActiveStastics(out iCPUUsage, out lMemoryUsage, out iFilteredPortCount, out iUnfilteredPortCount);
                bSuccess = true;
            }

            return bSuccess;
        }

        /// <summary>
        /// Internal entry point for a cache refresh. The call inside binds to the private
        /// parameterless overload because C# prefers a candidate needing no default argument; the
        /// wrappers below rely on the same rule. On any exception it pings: if the service answers,
        /// false is returned; if not, it reconnects and, when bRetryOnFailure is true, calls itself
        /// once with false, so at most two attempts run.
        /// </summary>
        internal static bool RefreshCachedData(bool bRetryOnFailure = true)
        {
            bool bSuccess = false;

            try
            {
                bSuccess = RefreshCachedData();
            }
            catch (Exception)
            {
                // A successful ping means the connection is alive, so no reconnect or retry
                // follows and the failure is returned as false.
                if (!PingService())
                {
                    // The retry happens only after a successful reconnect; a failed reconnect
                    // returns false at once.
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = RefreshCachedData(false);
                        }
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Driver state read with one retry after reconnecting; on failure the output stays
        /// default(ServiceState).
        /// </summary>
        internal static bool GetDriverState(out ServiceState eDriverState, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;
            eDriverState = default(ServiceState);

            try
            {
                bSuccess = GetDriverState(out eDriverState);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = GetDriverState(out eDriverState, false);
                        }
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// On failure the caller gets the empty list created here, since the private overload
        /// assigns its out list only after all parsing succeeds.
        /// </summary>
        internal static bool GetWin32ServiceList(bool bOnlyActive, out List<IWin32ServiceInfo> listWin32ServiceInfo, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;
            List<IWin32ServiceInfo> listWin32ServiceInfoInternal = new List<IWin32ServiceInfo>();

            try
            {
                bSuccess = GetWin32ServiceList(bOnlyActive, out listWin32ServiceInfoInternal);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = GetWin32ServiceList(bOnlyActive, out listWin32ServiceInfoInternal, false);
                        }
                    }
                }
            }

            listWin32ServiceInfo = listWin32ServiceInfoInternal;
            return bSuccess;
        }
        /// <summary>
        /// Access point scan with one retry; the empty list created here is returned when every
        /// attempt fails.
        /// </summary>
        internal static bool GetAvailableAccessPointList(out List<IAccessPointInfo> listAccessPointInfo, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;
            List<IAccessPointInfo> listAccessPointInfoInternal = new List<IAccessPointInfo>();

            try
            {
                bSuccess = GetAvailableAccessPointList(out listAccessPointInfoInternal);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = GetAvailableAccessPointList(out listAccessPointInfoInternal, false);
                        }
                    }
                }
            }

            listAccessPointInfo = listAccessPointInfoInternal;
            return bSuccess;
        }
        /// <summary>
        /// Connected access point details with one retry; an empty list on failure.
        /// </summary>
        internal static bool GetConnectedAccessPointDetailsList(out List<IAccessPointInfoConnected> listAccessPointInfoConnected, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;
            List<IAccessPointInfoConnected> listAccessPointInfoConnectedInternal = new List<IAccessPointInfoConnected>();

            try
            {
                bSuccess = GetConnectedAccessPointDetailsList(out listAccessPointInfoConnectedInternal);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = GetConnectedAccessPointDetailsList(out listAccessPointInfoConnectedInternal, false);
                        }
                    }
                }
            }

            listAccessPointInfoConnected = listAccessPointInfoConnectedInternal;
            return bSuccess;
        }
        /// <summary>
        /// Wi-Fi interface list with one retry; an empty list on failure.
        /// </summary>
        internal static bool GetAvailableWifiNetworkInterfaceList(out List<IWifiNetworkInterfaceInfo> listWifiNetworkInterfaceInfo, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;
            List<IWifiNetworkInterfaceInfo> listWifiNetworkInterfaceInfoInternal = new List<IWifiNetworkInterfaceInfo>();

            try
            {
                bSuccess = GetAvailableWifiNetworkInterfaceList(out listWifiNetworkInterfaceInfoInternal);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = GetAvailableWifiNetworkInterfaceList(out listWifiNetworkInterfaceInfoInternal, false);
                        }
                    }
                }
            }

            listWifiNetworkInterfaceInfo = listWifiNetworkInterfaceInfoInternal;
            return bSuccess;
        }
        /// <summary>
        /// Category list with one retry; categories whose rule read throws abort the whole list and
        /// leave it empty.
        /// </summary>
        internal static bool GetCategoryList(out List<ICategoryInfo> listCategoryInfo, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;
            List<ICategoryInfo> listCategoryInfoInternal = new List<ICategoryInfo>();

            try
            {
                bSuccess = GetCategoryList(out listCategoryInfoInternal);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = GetCategoryList(out listCategoryInfoInternal, false);
                        }
                    }
                }
            }

            listCategoryInfo = listCategoryInfoInternal;
            return bSuccess;
        }
        /// <summary>
        /// Category update with one retry; a retried call resends the same values, so the update is
        /// applied at most as the last successful call left it.
        /// </summary>
        internal static bool UpdateCategory(ICategoryInfo categoryInfo, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;

            try
            {
                bSuccess = UpdateCategory(categoryInfo);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = UpdateCategory(categoryInfo, false);
                        }
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Clears all categories, retrying once after a reconnect.
        /// </summary>
        internal static bool ClearCategories(bool bRetryOnFailure = true)
        {
            bool bSuccess = false;

            try
            {
                bSuccess = ClearCategories();
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = ClearCategories(false);
                        }
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Unlike the other wrappers, the result is passed through
        /// _processDomainRateTracking.ProcessForRate before it is returned, including the empty
        /// list left after a failure, and the list that call returns is what the caller receives.
        /// </summary>
        internal static bool GetProcessDomainlist(bool bActive, out List<IProcessDomainInfo> listProcessDomainInfo, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;
            List<IProcessDomainInfo> listProcessDomainInfoInternal = new List<IProcessDomainInfo>();

            try
            {
                bSuccess = GetProcessDomainlist(bActive, out listProcessDomainInfoInternal);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = GetProcessDomainlist(bActive, out listProcessDomainInfoInternal, false);
                        }
                    }
                }
            }

            listProcessDomainInfo = _processDomainRateTracking.ProcessForRate(listProcessDomainInfoInternal);
            return bSuccess;
        }
        /// <summary>
        /// Recent domain names with one retry; an empty list on failure.
        /// </summary>
        internal static bool GetRecentDomainList(out List<string> listDomains, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;
            List<string> listDomainsInternal = new List<string>();

            try
            {
                bSuccess = GetRecentDomainList(out listDomainsInternal);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = GetRecentDomainList(out listDomainsInternal, false);
                        }
                    }
                }
            }

            listDomains = listDomainsInternal;
            return bSuccess;
        }
        /// <summary>
        /// Rule update with one retry after a reconnect.
        /// </summary>
        internal static bool UpdateRule(IProcessDomainInfo processDomainInfo, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;

            try
            {
                bSuccess = UpdateRule(processDomainInfo);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = UpdateRule(processDomainInfo, false);
                        }
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Clears all process and domain rules, retrying once after a reconnect.
        /// </summary>
        internal static bool ClearProcessDomainRules(bool bRetryOnFailure = true)
        {
            bool bSuccess = false;

            try
            {
                bSuccess = ClearProcessDomainRules();
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = ClearProcessDomainRules(false);
                        }
                    }
                }
            }
            return bSuccess;
        }
        /// <summary>
        /// Clears the service's configuration data, retrying once after a reconnect.
        /// </summary>
        internal static bool ClearConfigurationData(bool bRetryOnFailure = true)
        {
            bool bSuccess = false;

            try
            {
                bSuccess = ClearConfigurationData();
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = ClearConfigurationData(false);
                        }
                    }
                }
            }

            return bSuccess;
        }

        /// <summary>
        /// Clears routing data for the current routing type, retrying once after a reconnect.
        /// </summary>
        internal static bool ClearMultiInterfaceRoutingTypeData(bool bRetryOnFailure = true)
        {
            bool bSuccess = false;

            try
            {
                bSuccess = ClearMultiInterfaceRoutingTypeData();
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = ClearMultiInterfaceRoutingTypeData(false);
                        }
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Clears the service's network and interface lists, retrying once; the local caches are
        /// not touched.
        /// </summary>
        internal static bool ClearNetworkInfoAndInterfaceLists(bool bRetryOnFailure = true)
        {
            bool bSuccess = false;

            try
            {
                bSuccess = ClearNetworkInfoAndInterfaceLists();
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = ClearNetworkInfoAndInterfaceLists(false);
                        }
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// A COMException carrying the HWlanProfileNotFound HRESULT counts as success with
        /// bHasProfile false and turns the retry off. The ping still runs afterwards, and if the
        /// service does not answer a reconnect is attempted, but no second call is made.
        /// </summary>
        internal static bool DoesAcessPointHaveAProfile(IAccessPointInfo accessPointInfo, out bool bHasProfile, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;
            bHasProfile = false;

            try
            {
                bSuccess = DoesAcessPointHaveAProfile(accessPointInfo, out bHasProfile);
            }
            catch (Exception ex)
            {
                var comException = ex as System.Runtime.InteropServices.COMException;
                if (null != comException)
                {
                    const int HWlanProfileNotFound = unchecked((int)0x8000000A);

                    if (comException.HResult == HWlanProfileNotFound)
                    {
                        bSuccess = true;
                        bRetryOnFailure = false;
                    }
                }

                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = DoesAcessPointHaveAProfile(accessPointInfo, out bHasProfile, false);
                        }
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Connect request with one retry; a retry sends the same SSID, BSSID list and interface
        /// again.
        /// </summary>
        internal static bool ConnectToAccessPoint(IAccessPointInfo accessPointInfo, List<string> listPreferredBSSID, string strInterfaceGUID, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;

            try
            {
                bSuccess = ConnectToAccessPoint(accessPointInfo, listPreferredBSSID, strInterfaceGUID);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = ConnectToAccessPoint(accessPointInfo, listPreferredBSSID, strInterfaceGUID, false);
                        }
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Multi-station count with one retry; 0 when every attempt fails.
        /// </summary>
        internal static bool GetMultiStationCount(out int iCount, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;
            iCount = 0;

            try
            {
                bSuccess = GetMultiStationCount(out iCount);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = GetMultiStationCount(out iCount, false);
                        }
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Sets the multi-station count, retrying once after a reconnect.
        /// </summary>
        internal static bool SetMultiStationCount(int iCount, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;

            try
            {
                bSuccess = SetMultiStationCount(iCount);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = SetMultiStationCount(iCount, false);
                        }
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// RefreshCachedData passes the cached field as the out argument, and a fresh list is
        /// assigned here first, so after a failure that field holds an empty list.
        /// </summary>
        internal static bool GetNetworkInfoList(out List<INetworkInfo> listNetworkInfo, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;
            listNetworkInfo = new List<INetworkInfo>();

            try
            {
                bSuccess = GetNetworkInfoList(out listNetworkInfo);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = GetNetworkInfoList(out listNetworkInfo, false);
                        }
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Used by RefreshCachedData's map-building step; a failed fetch leaves an empty list and
        /// the map is then not rebuilt.
        /// </summary>
        internal static bool GetNetworkInterfaceList(out List<INetworkInterfaceInfo> listNetworkInterfaceInfo, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;
            listNetworkInterfaceInfo = new List<INetworkInterfaceInfo>();

            try
            {
                bSuccess = GetNetworkInterfaceList(out listNetworkInterfaceInfo);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = GetNetworkInterfaceList(out listNetworkInterfaceInfo, false);
                        }
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// On failure the detailed object is null, so callers check the result before using it.
        /// </summary>
        internal static bool GetNetworkInterfaceDetails(string strMACAddress, out INetworkInterfaceInfoDetailed networkInterfaceInfoDetailed, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;
            networkInterfaceInfoDetailed = null;

            try
            {
                bSuccess = GetNetworkInterfaceDetails(strMACAddress, out networkInterfaceInfoDetailed);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = GetNetworkInterfaceDetails(strMACAddress, out networkInterfaceInfoDetailed, false);
                        }
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Sends the network's limits with one retry after a reconnect.
        /// </summary>
        internal static bool SetNetworkInfoLimits(INetworkInfo networkInfo, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;

            try
            {
                bSuccess = SetNetworkInfoLimits(networkInfo);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = SetNetworkInfoLimits(networkInfo, false);
                        }
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Default limits with one retry; both stay -1 when every attempt fails.
        /// </summary>
        internal static bool GetDefaultNetworkInterfaceLimits(out long lBandwidthUp, out long lBandwidthDown, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;
            lBandwidthUp = -1;
            lBandwidthDown = -1;

            try
            {
                bSuccess = GetDefaultNetworkInterfaceLimits(out lBandwidthUp, out lBandwidthDown);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = GetDefaultNetworkInterfaceLimits(out lBandwidthUp, out lBandwidthDown, false);
                        }
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Poll interval with one retry; 0 when every attempt fails.
        /// </summary>
        internal static bool GetPollInterval(out int iPollInterval, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;
            iPollInterval = 0;

            try
            {
                bSuccess = GetPollInterval(out iPollInterval);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = GetPollInterval(out iPollInterval, false);
                        }
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Help path with one retry; an empty string when every attempt fails.
        /// </summary>
        internal static bool GetHelpBasePath(out string strHelpBasePath, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;
            strHelpBasePath = "";

            try
            {
                bSuccess = GetHelpBasePath(out strHelpBasePath);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = GetHelpBasePath(out strHelpBasePath, false);
                        }
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// String form of the attribute read; the inner call binds to the private string overload
        /// by its out type, with one retry.
        /// </summary>
        internal static bool GetConfigurationAttribute(string strAttribute, out string strValue, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;
            strValue = "";

            try
            {
                bSuccess = GetConfigurationAttribute(strAttribute, out strValue);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = GetConfigurationAttribute(strAttribute, out strValue, false);
                        }
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Raw object form of the attribute read; null and false when the attribute is absent or
        /// every attempt fails.
        /// </summary>
        internal static bool GetConfigurationAttribute(string strAttribute, out object oValue, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;
            oValue = null;

            try
            {
                bSuccess = GetConfigurationAttribute(strAttribute, out oValue);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = GetConfigurationAttribute(strAttribute, out oValue, false);
                        }
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Bool form of the attribute read, using the private overload's int-then-bool conversion,
        /// with one retry.
        /// </summary>
        internal static bool GetConfigurationAttribute(string strAttribute, out bool bValue, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;
            bValue = false;

            try
            {
                bSuccess = GetConfigurationAttribute(strAttribute, out bValue);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = GetConfigurationAttribute(strAttribute, out bValue, false);
                        }
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Int form of the attribute read with one retry; 0 when conversion or the service call
        /// fails.
        /// </summary>
        internal static bool GetConfigurationAttribute(string strAttribute, out int iValue, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;
            iValue = 0;

            try
            {
                bSuccess = GetConfigurationAttribute(strAttribute, out iValue);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = GetConfigurationAttribute(strAttribute, out iValue, false);
                        }
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Writes the attribute as an object, retrying once after a reconnect.
        /// </summary>
        internal static bool SetConfigurationAttribute(string strAttribute, object oValue, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;

            try
            {
                bSuccess = SetConfigurationAttribute(strAttribute, oValue);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = SetConfigurationAttribute(strAttribute, oValue, false);
                        }
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Removes the attribute, retrying once after a reconnect.
        /// </summary>
        internal static bool RemoveConfigurationAttribute(string strAttribute, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;

            try
            {
                bSuccess = RemoveConfigurationAttribute(strAttribute);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = RemoveConfigurationAttribute(strAttribute, false);
                        }
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Bandwidth control switch with one retry; false both when disabled and when the read
        /// fails, so the result flag tells the two apart.
        /// </summary>
        internal static bool GetBandwidthControlEnabled(out bool bBandwidthControlEnabled, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;
            bBandwidthControlEnabled = false;

            try
            {
                bSuccess = GetBandwidthControlEnabled(out bBandwidthControlEnabled);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = GetBandwidthControlEnabled(out bBandwidthControlEnabled, false);
                        }
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Sets the bandwidth control switch, retrying once after a reconnect.
        /// </summary>
        internal static bool SetBandwidthControlEnabled(bool bBandwidthControlEnabled, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;

            try
            {
                bSuccess = SetBandwidthControlEnabled(bBandwidthControlEnabled);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = SetBandwidthControlEnabled(bBandwidthControlEnabled, false);
                        }
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Activity rules switch with one retry; check the result flag to tell disabled from
        /// unreadable.
        /// </summary>
        internal static bool GetActivityRulesEnabled(out bool bActivityRulesEnabled, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;
            bActivityRulesEnabled = false;

            try
            {
                bSuccess = GetActivityRulesEnabled(out bActivityRulesEnabled);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = GetActivityRulesEnabled(out bActivityRulesEnabled, false);
                        }
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Sets the activity rules switch, retrying once after a reconnect.
        /// </summary>
        internal static bool SetActivityRulesEnabled(bool bActivityRulesEnabled, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;

            try
            {
                bSuccess = SetActivityRulesEnabled(bActivityRulesEnabled);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = SetActivityRulesEnabled(bActivityRulesEnabled, false);
                        }
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Group boost state with one retry; GROUPBOOSTSTATE_MANUAL_OFF when the read fails.
        /// </summary>
        internal static bool GetGroupBoostEnabledState(out MibeNo.GroupBoostState groupBoostEnabledState, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;
            groupBoostEnabledState = MibeNo.GroupBoostState.GROUPBOOSTSTATE_MANUAL_OFF;

            try
            {
                bSuccess = GetGroupBoostEnabledState(out groupBoostEnabledState);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = GetGroupBoostEnabledState(out groupBoostEnabledState, false);
                        }
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Sets the group boost state, retrying once after a reconnect.
        /// </summary>
        internal static bool SetGroupBoostEnabledState(MibeNo.GroupBoostState groupBoostEnabledState, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;

            try
            {
                bSuccess = SetGroupBoostEnabledState(groupBoostEnabledState);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = SetGroupBoostEnabledState(groupBoostEnabledState, false);
                        }
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// RunDriver flag with one retry; false when the read fails.
        /// </summary>
        internal static bool GetRunDriver(out bool bRun, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;
            bRun = false;

            try
            {
                bSuccess = GetRunDriver(out bRun);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = GetRunDriver(out bRun, false);
                        }
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Sets the RunDriver flag, retrying once after a reconnect.
        /// </summary>
        internal static bool SetRunDriver(bool bRun, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;

            try
            {
                bSuccess = SetRunDriver(bRun);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = SetRunDriver(bRun, false);
                        }
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Dynamic bandwidth mode with one retry; DYNAMICBANDWIDTHSERVICEMODE_OFF when the read
        /// fails.
        /// </summary>
        internal static bool GetDynamicBandwidthServiceMode(out MibeNo.DynamicBandwidthServiceMode eDynamicBandwidthServiceMode, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;
            eDynamicBandwidthServiceMode = DynamicBandwidthServiceMode.DYNAMICBANDWIDTHSERVICEMODE_OFF;

            try
            {
                bSuccess = GetDynamicBandwidthServiceMode(out eDynamicBandwidthServiceMode);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = GetDynamicBandwidthServiceMode(out eDynamicBandwidthServiceMode, false);
                        }
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Sets the dynamic bandwidth mode, retrying once after a reconnect.
        /// </summary>
        internal static bool SetDynamicBandwidthServiceMode(MibeNo.DynamicBandwidthServiceMode eDynamicBandwidthServiceMode, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;

            try
            {
                bSuccess = SetDynamicBandwidthServiceMode(eDynamicBandwidthServiceMode);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = SetDynamicBandwidthServiceMode(eDynamicBandwidthServiceMode, false);
                        }
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// AP suggestion flag with one retry; false when the read fails.
        /// </summary>
        internal static bool GetRunAPSuggestionService(out bool bRun, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;
            bRun = false;

            try
            {
                bSuccess = GetRunAPSuggestionService(out bRun);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = GetRunAPSuggestionService(out bRun, false);
                        }
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Sets the AP suggestion flag, retrying once after a reconnect.
        /// </summary>
        internal static bool SetRunAPSuggestionService(bool bRun, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;

            try
            {
                bSuccess = SetRunAPSuggestionService(bRun);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = SetRunAPSuggestionService(bRun, false);
                        }
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Speed-test-on-connect setting with one retry; RUNSPEEDTESTONNETWORKCONNECTTYPE_NEVER
        /// when the read fails.
        /// </summary>
        internal static bool GetRunSpeedTestOnNetworkConnect(out MibeNo.RunSpeedTestOnNetworkConnectType eRunSpeedTestOnNetworkConnectType, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;
            eRunSpeedTestOnNetworkConnectType = RunSpeedTestOnNetworkConnectType.RUNSPEEDTESTONNETWORKCONNECTTYPE_NEVER;

            try
            {
                bSuccess = GetRunSpeedTestOnNetworkConnect(out eRunSpeedTestOnNetworkConnectType);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = GetRunSpeedTestOnNetworkConnect(out eRunSpeedTestOnNetworkConnectType, false);
                        }
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Sets the speed-test-on-connect setting, retrying once after a reconnect.
        /// </summary>
        internal static bool SetRunSpeedTestOnNetworkConnect(MibeNo.RunSpeedTestOnNetworkConnectType eRunSpeedTestOnNetworkConnectType, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;

            try
            {
                bSuccess = SetRunSpeedTestOnNetworkConnect(eRunSpeedTestOnNetworkConnectType);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = SetRunSpeedTestOnNetworkConnect(eRunSpeedTestOnNetworkConnectType, false);
                        }
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Data collection value with one retry; 0 when the read fails.
        /// </summary>
        internal static bool GetDataCollection(out int iDataCollection, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;
            iDataCollection = 0;

            try
            {
                bSuccess = GetDataCollection(out iDataCollection);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = GetDataCollection(out iDataCollection, false);
                        }
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Sets the data collection value, retrying once after a reconnect.
        /// </summary>
        internal static bool SetDataCollection(int iDataCollection, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;

            try
            {
                bSuccess = SetDataCollection(iDataCollection);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = SetDataCollection(iDataCollection, false);
                        }
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Cancels a speed test, retrying once after a reconnect.
        /// </summary>
        internal static bool CancelSpeedTest(bool bRetryOnFailure = true)
        {
            bool bSuccess = false;

            try
            {
                bSuccess = CancelSpeedTest();
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = CancelSpeedTest(false);
                        }
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Diagnostics call with one retry; a retry repeats the same action with the same
        /// parameters.
        /// </summary>
        internal static bool Diagnostics(int iAction, int iParameter1, int iParameter2, string strParameter3, out string[] strArrayDiagnosticsResults, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;
            strArrayDiagnosticsResults = new string[0];

            try
            {
                bSuccess = Diagnostics(iAction, iParameter1, iParameter2, strParameter3, out strArrayDiagnosticsResults);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = Diagnostics(iAction, iParameter1, iParameter2, strParameter3, out strArrayDiagnosticsResults, false);
                        }
                    }
                }
            }

            return bSuccess;
        }

        /// <summary>
        /// Multi-interface switch with one retry; false when the read fails.
        /// </summary>
        internal static bool GetMultiInterfaceEnabled(out bool bMultiInterfaceEnabled, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;
            bMultiInterfaceEnabled = false;

            try
            {
                bSuccess = GetMultiInterfaceEnabled(out bMultiInterfaceEnabled);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = GetMultiInterfaceEnabled(out bMultiInterfaceEnabled, false);
                        }
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Sets the multi-interface switch, retrying once after a reconnect.
        /// </summary>
        internal static bool SetMultiInterfaceEnabled(bool bMultiInterfaceEnabled, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;

            try
            {
                bSuccess = SetMultiInterfaceEnabled(bMultiInterfaceEnabled);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = SetMultiInterfaceEnabled(bMultiInterfaceEnabled, false);
                        }
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Smart redirection switch with one retry; false when the read fails.
        /// </summary>
        internal static bool GetMultiInterfaceSmartRedirectionEnabled(out bool bMultiInterfaceSmartRedirectionEnabled, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;
            bMultiInterfaceSmartRedirectionEnabled = false;

            try
            {
                bSuccess = GetMultiInterfaceSmartRedirectionEnabled(out bMultiInterfaceSmartRedirectionEnabled);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = GetMultiInterfaceSmartRedirectionEnabled(out bMultiInterfaceSmartRedirectionEnabled, false);
                        }
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Sets the smart redirection switch, retrying once after a reconnect.
        /// </summary>
        internal static bool SetMultiInterfaceSmartRedirectionEnabled(bool bMultiInterfaceSmartRedirectionEnabled, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;

            try
            {
                bSuccess = SetMultiInterfaceSmartRedirectionEnabled(bMultiInterfaceSmartRedirectionEnabled);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = SetMultiInterfaceSmartRedirectionEnabled(bMultiInterfaceSmartRedirectionEnabled, false);
                        }
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Priority mapping mode with one retry; MULTIINTERFACEPRIORITYMAPPINGMODE_MANUAL when the
        /// read fails.
        /// </summary>
        internal static bool GetMultiInterfacePriorityMappingMode(out MibeNo.MultiInterfacePriorityMappingMode emultiInterfacePriorityMappingMode, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;
            emultiInterfacePriorityMappingMode = MultiInterfacePriorityMappingMode.MULTIINTERFACEPRIORITYMAPPINGMODE_MANUAL;

            try
            {
                bSuccess = GetMultiInterfacePriorityMappingMode(out emultiInterfacePriorityMappingMode);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = GetMultiInterfacePriorityMappingMode(out emultiInterfacePriorityMappingMode, false);
                        }
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Sets the priority mapping mode, retrying once after a reconnect.
        /// </summary>
        internal static bool SetMultiInterfacePriorityMappingMode(MibeNo.MultiInterfacePriorityMappingMode emultiInterfacePriorityMappingMode, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;

            try
            {
                bSuccess = SetMultiInterfacePriorityMappingMode(emultiInterfacePriorityMappingMode);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = SetMultiInterfacePriorityMappingMode(emultiInterfacePriorityMappingMode, false);
                        }
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Routing type with one retry; 0 when the read fails, which the routing methods treat as
        /// neither type.
        /// </summary>
        internal static bool GetMultiInterfaceRoutingManagerType(out int iMultiInterfaceRoutingManagerType, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;
            iMultiInterfaceRoutingManagerType = 0;

            try
            {
                bSuccess = GetMultiInterfaceRoutingManagerType(out iMultiInterfaceRoutingManagerType);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = GetMultiInterfaceRoutingManagerType(out iMultiInterfaceRoutingManagerType, false);
                        }
                    }
                }
            }

            return bSuccess;
        }
        internal static bool SetMultiInterfaceRoutingManagerType(int iMultiInterfaceRoutingManagerType, bool bRetryOnFailure = true)
        {
            return false;
        }

        /// <summary>
        /// Sorted priority routing with one retry; an empty list and false when no entries come
        /// back.
        /// </summary>
        internal static bool GetMultiInterfacePriorityRouting(bool bActive, out List<IMultiInterfacePriority> listMultiInterfacePriority, bool bRetryOnFailure = true)
        {
            listMultiInterfacePriority = new List<IMultiInterfacePriority>();
            bool bSuccess = false;

            try
            {
                bSuccess = GetMultiInterfacePriorityRouting(bActive, out listMultiInterfacePriority);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = GetMultiInterfacePriorityRouting(bActive, out listMultiInterfacePriority, false);
                        }
                    }
                }
            }
            return bSuccess;
        }
        /// <summary>
        /// Sends priority routing with one retry; the caller's list is sorted in place by the inner
        /// call, on each attempt.
        /// </summary>
        internal static bool SetMultiInterfacePriorityRouting(List<IMultiInterfacePriority> listMultiInterfacePriority, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;

            try
            {
                bSuccess = SetMultiInterfacePriorityRouting(listMultiInterfacePriority);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = SetMultiInterfacePriorityRouting(listMultiInterfacePriority, false);
                        }
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Interface type order with one retry; an empty list under routing type 1.
        /// </summary>
        internal static bool GetMultiInterfaceTypeOrder(out IList<NetworkInterfaceType_Type> listNetworkInterfaceType_Type, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;
            listNetworkInterfaceType_Type = new List<NetworkInterfaceType_Type>();

            try
            {
                bSuccess = GetMultiInterfaceTypeOrder(out listNetworkInterfaceType_Type);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = GetMultiInterfaceTypeOrder(out listNetworkInterfaceType_Type, false);
                        }
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Sends the interface type order with one retry; nothing is sent under routing type 1.
        /// </summary>
        internal static bool SetMultiInterfaceTypeOrder(List<NetworkInterfaceType_Type> listNetworkInterfaceType_Type, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;

            try
            {
                bSuccess = SetMultiInterfaceTypeOrder(listNetworkInterfaceType_Type);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = SetMultiInterfaceTypeOrder(listNetworkInterfaceType_Type, false);
                        }
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Signal strength minimum with one retry; 0 under routing type 1 or when the read fails.
        /// </summary>
        internal static bool GetMultiInterfaceSignalStrengthMinimum(out int iSignalStrengthMinimum, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;
            iSignalStrengthMinimum = 0;

            try
            {
                bSuccess = GetMultiInterfaceSignalStrengthMinimum(out iSignalStrengthMinimum);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = GetMultiInterfaceSignalStrengthMinimum(out iSignalStrengthMinimum, false);
                        }
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Sets the signal strength minimum with one retry; nothing is sent under routing type 1.
        /// </summary>
        internal static bool SetMultiInterfaceSignalStrengthMinimum(int iSignalStrengthMinimum, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;

            try
            {
                bSuccess = SetMultiInterfaceSignalStrengthMinimum(iSignalStrengthMinimum);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = SetMultiInterfaceSignalStrengthMinimum(iSignalStrengthMinimum, false);
                        }
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Clears all connection-count triggered rules, retrying once after a reconnect.
        /// </summary>
        internal static bool ClearPriorityConnectionCountTriggeredRules(bool bRetryOnFailure = true)
        {
            bool bSuccess = false;

            try
            {
                bSuccess = ClearPriorityConnectionCountTriggeredRules();
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = ClearPriorityConnectionCountTriggeredRules(false);
                        }
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Triggered rule list with one retry; an empty list on failure.
        /// </summary>
        internal static bool GetPriorityConnectionCountTriggeredRuleList(out List<IPriorityConnectionCountTriggeredInfo> listPriorityConnectionCountTriggeredInfo, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;
            List<IPriorityConnectionCountTriggeredInfo> listPriorityConnectionCountTriggeredInfoInternal = new List<IPriorityConnectionCountTriggeredInfo>();

            try
            {
                bSuccess = GetPriorityConnectionCountTriggeredRuleList(out listPriorityConnectionCountTriggeredInfoInternal);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = GetPriorityConnectionCountTriggeredRuleList(out listPriorityConnectionCountTriggeredInfoInternal, false);
                        }
                    }
                }
            }

            listPriorityConnectionCountTriggeredInfo = listPriorityConnectionCountTriggeredInfoInternal;
            return bSuccess;
        }
        /// <summary>
        /// Actions of one triggered rule with one retry; an empty list on failure.
        /// </summary>
        internal static bool GetPriorityConnectionCountTriggeredRule(IPriorityConnectionCountTriggeredInfo priorityConnectionCountTriggeredInfo, out List<IServiceActionInfo> listServiceActionInfo, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;
            List<IServiceActionInfo> listServiceActionInfoInternal = new List<IServiceActionInfo>();

            try
            {
                bSuccess = GetPriorityConnectionCountTriggeredRule(priorityConnectionCountTriggeredInfo, out listServiceActionInfoInternal);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = GetPriorityConnectionCountTriggeredRule(priorityConnectionCountTriggeredInfo, out listServiceActionInfoInternal, false);
                        }
                    }
                }
            }

            listServiceActionInfo = listServiceActionInfoInternal;
            return bSuccess;
        }
        /// <summary>
        /// Writes one triggered rule's actions with one retry; a null action list throws inside and
        /// reaches the catch here.
        /// </summary>
        internal static bool SetPriorityConnectionCountTriggeredRule(IPriorityConnectionCountTriggeredInfo priorityConnectionCountTriggeredInfo, List<IServiceActionInfo> listServiceActionInfo, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;

            try
            {
                bSuccess = SetPriorityConnectionCountTriggeredRule(priorityConnectionCountTriggeredInfo, listServiceActionInfo);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = SetPriorityConnectionCountTriggeredRule(priorityConnectionCountTriggeredInfo, listServiceActionInfo, false);
                        }
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Removes one triggered rule, retrying once after a reconnect.
        /// </summary>
        internal static bool RemovePriorityConnectionCountTriggeredRule(IPriorityConnectionCountTriggeredInfo priorityConnectionCountTriggeredInfo, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;

            try
            {
                bSuccess = RemovePriorityConnectionCountTriggeredRule(priorityConnectionCountTriggeredInfo);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = RemovePriorityConnectionCountTriggeredRule(priorityConnectionCountTriggeredInfo, false);
                        }
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Clears all boosted groups, retrying once after a reconnect.
        /// </summary>
        internal static bool ClearBoostedGroups(bool bRetryOnFailure = true)
        {
            bool bSuccess = false;

            try
            {
                bSuccess = ClearBoostedGroups();
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = ClearBoostedGroups(false);
                        }
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Boosted priority list with one retry; an empty list on failure.
        /// </summary>
        internal static bool GetBoostedGroupPriorityList(out List<int> listGroupBoostPriroities, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;

            List<int> listGroupBoostPriroitiesInternal = new List<int>();

            try
            {
                bSuccess = GetBoostedGroupPriorityList(out listGroupBoostPriroitiesInternal);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = GetBoostedGroupPriorityList(out listGroupBoostPriroitiesInternal, false);
                        }
                    }
                }
            }

            listGroupBoostPriroities = listGroupBoostPriroitiesInternal;
            return bSuccess;
        }
        /// <summary>
        /// Actions of one priority group with one retry; an empty list on failure.
        /// </summary>
        internal static bool GetBoostedGroupPriorityActionList(int iPriority, out List<IGroupBoostActionInfo> listGroupBoostActionInfo, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;
            List<IGroupBoostActionInfo> listGroupBoostActionInfoInternal = new List<IGroupBoostActionInfo>();

            try
            {
                bSuccess = GetBoostedGroupPriorityActionList(iPriority, out listGroupBoostActionInfoInternal);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = GetBoostedGroupPriorityActionList(iPriority, out listGroupBoostActionInfoInternal, false);
                        }
                    }
                }
            }

            listGroupBoostActionInfo = listGroupBoostActionInfoInternal;
            return bSuccess;
        }
        /// <summary>
        /// Writes one priority group's matching actions with one retry; the filtering happens
        /// inside on each attempt.
        /// </summary>
        internal static bool SetBoostedGroupPriorityActionList(int iPriority, List<IGroupBoostActionInfo> listGroupBoostActionInfo, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;

            try
            {
                bSuccess = SetBoostedGroupPriorityActionList(iPriority, listGroupBoostActionInfo);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = SetBoostedGroupPriorityActionList(iPriority, listGroupBoostActionInfo, false);
                        }
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Clears one priority group's actions, retrying once after a reconnect.
        /// </summary>
        internal static bool ClearBoostedGroupPriorityActionList(int iPriority, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;

            try
            {
                bSuccess = ClearBoostedGroupPriorityActionList(iPriority);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = ClearBoostedGroupPriorityActionList(iPriority, false);
                        }
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Boosted category list with one retry; an empty list on failure.
        /// </summary>
        internal static bool GetBoostedGroupCategoryList(out List<string> listGroupBoostCategories, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;
            List<string> listGroupBoostCategoriesInternal = new List<string>();

            try
            {
                bSuccess = GetBoostedGroupCategoryList(out listGroupBoostCategoriesInternal);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = GetBoostedGroupCategoryList(out listGroupBoostCategoriesInternal, false);
                        }
                    }
                }
            }

            listGroupBoostCategories = listGroupBoostCategoriesInternal;
            return bSuccess;
        }
        /// <summary>
        /// Actions of one category group with one retry; an empty list on failure.
        /// </summary>
        internal static bool GetBoostedGroupCategoryActionList(string strCategory, out List<IGroupBoostActionInfo> listGroupBoostActionInfo, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;
            List<IGroupBoostActionInfo> listGroupBoostActionInfoInternal = new List<IGroupBoostActionInfo>();

            try
            {
                bSuccess = GetBoostedGroupCategoryActionList(strCategory, out listGroupBoostActionInfoInternal);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = GetBoostedGroupCategoryActionList(strCategory, out listGroupBoostActionInfoInternal, false);
                        }
                    }
                }
            }

            listGroupBoostActionInfo = listGroupBoostActionInfoInternal;
            return bSuccess;
        }
        /// <summary>
        /// Writes one category group's matching actions with one retry.
        /// </summary>
        internal static bool SetBoostedGroupCategoryActionList(string strCategory, List<IGroupBoostActionInfo> listGroupBoostActionInfo, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;

            try
            {
                bSuccess = SetBoostedGroupCategoryActionList(strCategory, listGroupBoostActionInfo);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = SetBoostedGroupCategoryActionList(strCategory, listGroupBoostActionInfo, false);
                        }
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Clears one category group's actions, retrying once after a reconnect.
        /// </summary>
        internal static bool ClearBoostedGroupCategoryActionList(string strCategory, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;

            try
            {
                bSuccess = ClearBoostedGroupCategoryActionList(strCategory);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = ClearBoostedGroupCategoryActionList(strCategory, false);
                        }
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Group boost CPU and memory figures with one retry; both stay -1 when the read fails.
        /// </summary>
        internal static bool GetBoostedGroupActiveStastics(out int iCPUUsage, out long lMemoryUsage, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;
            iCPUUsage = -1;
            lMemoryUsage = -1;

            try
            {
                bSuccess = GetBoostedGroupActiveStastics(out iCPUUsage, out lMemoryUsage);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = GetBoostedGroupActiveStastics(out iCPUUsage, out lMemoryUsage, false);
                        }
                    }
                }
            }

            return bSuccess;
        }

        /// <summary>
        /// Speed test server lookup with one retry; the strings default to empty.
        /// </summary>
        internal static bool GetSpeedTestServerDetails(int iServerIndex, out string strTargetHostName, out string strHostedBy, out string strServerLocation, out string strDistance, out string strLatency, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;
            strTargetHostName = "";
            strHostedBy = "";
            strServerLocation = "";
            strDistance = "";
            strLatency = "";

            try
            {
                bSuccess = GetSpeedTestServerDetails(iServerIndex, out strTargetHostName, out strHostedBy, out strServerLocation, out strDistance, out strLatency);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = GetSpeedTestServerDetails(iServerIndex, out strTargetHostName, out strHostedBy, out strServerLocation, out strDistance, out strLatency, false);
                        }
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Download test with one retry; a retry starts the whole test again on the same network
        /// ID.
        /// </summary>
        internal static bool RunDownloadSpeedTest(INetworkInfo networkInfo, out long lBandwidthDown, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;
            lBandwidthDown = 0;

            try
            {
                bSuccess = RunDownloadSpeedTest(networkInfo, out lBandwidthDown);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = RunDownloadSpeedTest(networkInfo, out lBandwidthDown, false);
                        }
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Upload test with one retry; a retry starts the whole test again.
        /// </summary>
        internal static bool RunUploadSpeedTest(INetworkInfo networkInfo, out long lBandwidthUp, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;
            lBandwidthUp = 0;

            try
            {
                bSuccess = RunUploadSpeedTest(networkInfo, out lBandwidthUp);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = RunUploadSpeedTest(networkInfo, out lBandwidthUp, false);
                        }
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Speed test running flag with one retry; false when the read fails.
        /// </summary>
        internal static bool IsSpeedTestRunning(out bool bRunning, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;
            bRunning = false;

            try
            {
                bSuccess = IsSpeedTestRunning(out bRunning);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = IsSpeedTestRunning(out bRunning, false);
                        }
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Current profile with one retry; an empty string when the read fails.
        /// </summary>
        internal static bool GetCurrentProfile(out string strProfile, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;
            strProfile = "";

            try
            {
                bSuccess = GetCurrentProfile(out strProfile);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = GetCurrentProfile(out strProfile, false);
                        }
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Sets the current profile, retrying once after a reconnect.
        /// </summary>
        internal static bool SetCurrentProfile(string strProfile, bool bRetryOnFailure = true)
        {
            bool bSuccess = false;

            try
            {
                bSuccess = SetCurrentProfile(strProfile);
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = SetCurrentProfile(strProfile, false);
                        }
                    }
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Requests the data file download, retrying once after a reconnect.
        /// </summary>
        internal static bool DownloadDataFiles(bool bRetryOnFailure = true)
        {
            bool bSuccess = false;

            try
            {
                bSuccess = DownloadDataFiles();
            }
            catch (Exception)
            {
                if (!PingService())
                {
                    if (ServiceConnection.ReConnectToService())
                    {
                        if (bRetryOnFailure)
                        {
                            bSuccess = DownloadDataFiles(false);
                        }
                    }
                }
            }

            return bSuccess;
        }

        /// <summary>
        /// The copy is taken under the lock; adding to or removing from it leaves the cache alone,
        /// but the INetworkInfo objects are the cached ones, so changing their properties changes
        /// what other readers see.
        /// </summary>
        internal static List<INetworkInfo> GetNetworkInfoList()
        {
            lock (_oLockListNetworkInfo)
            {
                return _listNetworkInfo.ToList<INetworkInfo>(); // shallow-copy list
            }
        }
        /// <summary>
        /// Detailed entries copied under their lock; the entries themselves are shared with the
        /// cache.
        /// </summary>
        internal static List<INetworkInterfaceInfoDetailed> GetNetworkInterfaceInfoDetailedList()
        {
            lock (_oLockListNetworkInterfaceInfoDetailed)
            {
                return _listNetworkInterfaceInfoDetailed.ToList<INetworkInterfaceInfoDetailed>(); // shallow-copy list
            }
        }
        /// <summary>
        /// Interface list copied under its lock, in the connected-first order the last refresh
        /// produced.
        /// </summary>
        internal static List<INetworkInterfaceInfo> GetNetworkInterfaceInfoList()
        {
            lock (_oLockListNetworkInterfaceInfo)
            {
                return _listNetworkInterfaceInfo.ToList<INetworkInterfaceInfo>(); // shallow-copy list
            }
        }
        /// <summary>
        /// Networks whose Connected flag was true at the last successful refresh, copied under the
        /// lock.
        /// </summary>
        internal static List<INetworkInfo> GetCurrentlyConnectedNetworkInfoList()
        {
            lock (_oLockListNetworkInfoCurrentlyConnected)
            {
                return _listNetworkInfoCurrentlyConnected.ToList<INetworkInfo>(); // shallow-copy list
            }
        }
        /// <summary>
        /// Interfaces whose ID was not -1 at the last refresh, copied under the lock.
        /// </summary>
        internal static List<INetworkInterfaceInfo> GetCurrentlyConnectedNetworkInterfaceInfoList()
        {
            lock (_oLockListNetworkInterfaceInfoCurrentlyConnected)
            {
                return _listNetworkInterfaceInfoCurrentlyConnected.ToList<INetworkInterfaceInfo>(); // shallow-copy list
            }
        }
        /// <summary>
        /// Detailed entries for interfaces whose ID was not -1, copied under the lock.
        /// </summary>
        internal static List<INetworkInterfaceInfoDetailed> GetCurrentlyConnectedNetworkInterfaceInfoDetailedList()
        {
            lock (_oLockListNetworkInterfaceInfoDetailedCurrentlyConnected)
            {
                return _listNetworkInterfaceInfoDetailedCurrentlyConnected.ToList<INetworkInterfaceInfoDetailed>(); // shallow-copy list
            }
        }

        /// <summary>
        /// -1 and false when the interface ID has no entry in the interface-to-network map.
        /// </summary>
        internal static bool GetNetworkInfoIDFromNetworkInterfaceInfoID(int iNetworkInterfaceInfoID, out int iNetworkInfoID)
        {
            bool bSuccess = false;
            iNetworkInfoID = -1;

            INetworkInfo networkInfo = GetNetworkInfoForNetworkInterfaceInfoID(iNetworkInterfaceInfoID);
            if (networkInfo != null)
            {
                iNetworkInfoID = networkInfo.ID;
                bSuccess = true;
            }

            return bSuccess;
        }
        /// <summary>
        /// Tests run from the most specific wireless kinds to generic wireless and wired, and the
        /// first match wins; a type matching none keeps the unknown-network text. The device part
        /// is set to unknown because only the type is tested.
        /// </summary>
        internal static string GetNetworkInterfaceStringFromType(NetworkInterfaceType_Type networkInterfaceType_Type)
        {
            // Must be a default for any value we don't know about.
            string strNetworkInterfaceType_Type = Properties.Resource.strUnknownNetwork;

            NetworkInterfaceType networkInterfaceType = new NetworkInterfaceType(networkInterfaceType_Type, NetworkInterfaceType_Device.NETWORKINTERFACETYPE_DEVICE_UNKNOWN);
            if (networkInterfaceType.IsType(NetworkInterfaceType_Type.NETWORKINTERFACETYPE_TYPE_WIRELESS_11AD))
            {
                strNetworkInterfaceType_Type = Properties.Resource.strKillerNetworkType11AD;
            }
            else if (networkInterfaceType.IsType(NetworkInterfaceType_Type.NETWORKINTERFACETYPE_TYPE_WIRELESS_11AC))
            {
                strNetworkInterfaceType_Type = Properties.Resource.strKillerNetworkType11AC;
            }
            else if (networkInterfaceType.IsType(NetworkInterfaceType_Type.NETWORKINTERFACETYPE_TYPE_WIRELESS_LTE))
            {
                strNetworkInterfaceType_Type = Properties.Resource.strKillerNetworkTypeLTE;
            }
            else if (networkInterfaceType.IsType(NetworkInterfaceType_Type.NETWORKINTERFACETYPE_TYPE_WIRELESS))
            {
                strNetworkInterfaceType_Type = Properties.Resource.strKillerNetworkTypeWireless;
            }
            else if (networkInterfaceType.IsType(NetworkInterfaceType_Type.NETWORKINTERFACETYPE_TYPE_WIRED))
            {
                strNetworkInterfaceType_Type = Properties.Resource.strKillerNetworkTypeWired;
            }

            return strNetworkInterfaceType_Type;
        }
        /// <summary>
        /// Inverse of GetNetworkInterfaceStringFromType by exact comparison with the same resource
        /// strings; a string equal to none of the five maps to NETWORKINTERFACETYPE_TYPE_UNKNOWN.
        /// </summary>
        internal static NetworkInterfaceType_Type GetNetworkInterfaceTypeFromString(string strNetworkInterfaceType)
        {
            // Must be a default for any value we don't know about.
            NetworkInterfaceType_Type networkInterfaceType_Type = NetworkInterfaceType_Type.NETWORKINTERFACETYPE_TYPE_UNKNOWN;

            if (strNetworkInterfaceType == Properties.Resource.strKillerNetworkType11AD)
            {
                networkInterfaceType_Type = NetworkInterfaceType_Type.NETWORKINTERFACETYPE_TYPE_WIRELESS_11AD;
            }
            else if (strNetworkInterfaceType == Properties.Resource.strKillerNetworkType11AC)
            {
                networkInterfaceType_Type = NetworkInterfaceType_Type.NETWORKINTERFACETYPE_TYPE_WIRELESS_11AC;
            }
            else if (strNetworkInterfaceType == Properties.Resource.strKillerNetworkTypeLTE)
            {
                networkInterfaceType_Type = NetworkInterfaceType_Type.NETWORKINTERFACETYPE_TYPE_WIRELESS_LTE;
            }
            else if (strNetworkInterfaceType == Properties.Resource.strKillerNetworkTypeWireless)
            {
                networkInterfaceType_Type = NetworkInterfaceType_Type.NETWORKINTERFACETYPE_TYPE_WIRELESS;
            }
            else if (strNetworkInterfaceType == Properties.Resource.strKillerNetworkTypeWired)
            {
                networkInterfaceType_Type = NetworkInterfaceType_Type.NETWORKINTERFACETYPE_TYPE_WIRED;
            }

            return networkInterfaceType_Type;
        }
        /// <summary>
        /// Always returns true. A -1 limit on the network is replaced by the cached default for
        /// that direction. Example: BandwidthUp -1 with a default of 50000 and BandwidthDown 20000
        /// give 50000 and 20000. A null network leaves both at -1.
        /// </summary>
        internal static bool GetCurrentUploadDownloadLimits(INetworkInfo networkInfo, out long lUploadLimit, out long lDownloadLimit)
        {
            bool bSuccess = false;
            lUploadLimit = -1;
            lDownloadLimit = -1;
            bSuccess = true;

            if (null != networkInfo)
            {
                if (-1 == networkInfo.BandwidthUp)
                {
                    lUploadLimit = _lDefaultBandwidthUpLimit;
                }
                else
                {
                    lUploadLimit = networkInfo.BandwidthUp;
                }

                if (-1 == networkInfo.BandwidthDown)
                {
                    lDownloadLimit = _lDefaultBandwidthDownLimit;
                }
                else
                {
                    lDownloadLimit = networkInfo.BandwidthDown;
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Expresses the current rates as whole percentages of the effective limits, truncated by
        /// integer division and not capped at 100. Example: a rate of 2599 against 10000 gives 25,
        /// and 15000 against 10000 gives 150. False with zeros when the entry has interface ID -1
        /// or its interface maps to no network.
        /// </summary>
        internal static bool GetCurrentPercentageBandwidthUsage(IProcessDomainInfo processDomainInfo, out int iCurrentPercentageBandwidthUsageUp, out int iCurrentPercentageBandwidthUsageDown)
        {
            bool bSuccess = false;
            iCurrentPercentageBandwidthUsageUp = 0;
            iCurrentPercentageBandwidthUsageDown = 0;

            if (null != processDomainInfo && -1 != processDomainInfo.NetworkInterfaceInfoID)
            {
                INetworkInfo networkInfo = GetNetworkInfoForNetworkInterfaceInfoID(processDomainInfo.NetworkInterfaceInfoID);

                if (null != networkInfo)
                {
                    long lUploadLimit = 0;
                    long lDownloadLimit = 0;

                    bSuccess = GetCurrentUploadDownloadLimits(networkInfo, out lUploadLimit, out lDownloadLimit);
                    if (bSuccess == true)
                    {
                        // a limit of 0, or none (-1), leaves the share at 0
                        if (lUploadLimit > 0)
                        {
                            iCurrentPercentageBandwidthUsageUp = (int)((processDomainInfo.BandwidthUp.Rate * 100) / lUploadLimit);
                        }
                        if (lDownloadLimit > 0)
                        {
                            iCurrentPercentageBandwidthUsageDown = (int)((processDomainInfo.BandwidthDown.Rate * 100) / lDownloadLimit);
                        }
                    }
                }
            }

            return bSuccess;
        }

        /// <summary>
        /// Switches the rate tracker that the GetProcessDomainlist wrapper applies to every list it
        /// returns.
        /// </summary>
        internal static bool EnableRateTracking
        {
            get { return _processDomainRateTracking.EnableRateTracking; }
            set { _processDomainRateTracking.EnableRateTracking = value; }
        }
    }
}
