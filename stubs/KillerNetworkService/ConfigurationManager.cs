// Stand-in for the Killer Network Service's configuration, profiles, services and speed test (see BandwidthControlManager.cs).
using System;
using System.Collections.Generic;
using System.Linq;

namespace MibeNo
{
    /// <summary>
    /// the service's configuration: its switches and a store of named attributes
    /// </summary>
    class ConfigurationManager : ServiceObject, IConfigurationManager
    {
        internal const int iPollIntervalMilliseconds = 1000;

        static readonly Dictionary<string, object> _dictionaryAttribute = new Dictionary<string, object>();
        static int _iBandwidthControlMode;
        internal static bool _bRunDriver;
        static int _iDynamicBandwidthServiceMode;
        static bool _bRunAPSuggestionService;
        static int _iRunSpeedTestOnNetworkConnect;
        static int _iDataCollection;

        static ConfigurationManager()
        {
            SetDefaults();
        }

        static void SetDefaults()
        {
            _dictionaryAttribute.Clear();
            _iBandwidthControlMode = 1;
            _bRunDriver = true;
            _iDynamicBandwidthServiceMode = (int)MibeNo.DynamicBandwidthServiceMode.DYNAMICBANDWIDTHSERVICEMODE_OFF;
            _bRunAPSuggestionService = false;
            _iRunSpeedTestOnNetworkConnect = (int)RunSpeedTestOnNetworkConnectType.RUNSPEEDTESTONNETWORKCONNECTTYPE_NEVER;
            _iDataCollection = 0;
        }

        public void ClearConfigurationData()
        {
            Check();
            lock (_dictionaryAttribute)
            {
                SetDefaults();
            }
        }

        /// <summary>
        /// no default limits are set: -1 means unlimited
        /// </summary>
        public void GetNetworkBandwidthDefaults(out long pi64BandwidthUp, out long pi64BandwidthDown)
        {
            Check();
            LocalInterface localInterface = NetworkManager.GetRoutingInterface();
            pi64BandwidthUp = pi64BandwidthDown = null == localInterface ? -1 : localInterface.LinkSpeedMbps * 1000000L;
        }

        public int PollInterval
        {
            get { Check(); return iPollIntervalMilliseconds; }
        }

        public string HelpBasePath
        {
            get { Check(); return AppDomain.CurrentDomain.BaseDirectory; }
        }

        public object GetConfigurationAttribute(string bstrAttribute)
        {
            Check();
            lock (_dictionaryAttribute)
            {
                object oValue;
                return _dictionaryAttribute.TryGetValue(bstrAttribute, out oValue) ? oValue : null;
            }
        }

        public void SetConfigurationAttribute(string bstrAttribute, object vValue)
        {
            Check();
            lock (_dictionaryAttribute)
            {
                _dictionaryAttribute[bstrAttribute] = vValue;
            }
        }

        public void RemoveConfigurationAttribute(string bstrAttribute)
        {
            Check();
            lock (_dictionaryAttribute)
            {
                _dictionaryAttribute.Remove(bstrAttribute);
            }
        }

        public int BandwidthControlMode
        {
            get { Check(); return _iBandwidthControlMode; }
            set { Check(); _iBandwidthControlMode = value; }
        }

        public bool RunDriver
        {
            get { Check(); return _bRunDriver; }
            set { Check(); _bRunDriver = value; }
        }

        public int DynamicBandwidthServiceMode
        {
            get { Check(); return _iDynamicBandwidthServiceMode; }
            set { Check(); _iDynamicBandwidthServiceMode = value; }
        }

        public bool RunAPSuggestionService
        {
            get { Check(); return _bRunAPSuggestionService; }
            set { Check(); _bRunAPSuggestionService = value; }
        }

        public int RunSpeedTestOnNetworkConnect
        {
            get { Check(); return _iRunSpeedTestOnNetworkConnect; }
            set { Check(); _iRunSpeedTestOnNetworkConnect = value; }
        }

        public int DataCollection
        {
            get { Check(); return _iDataCollection; }
            set { Check(); _iDataCollection = value; }
        }
    }

    /// <summary>
    /// the service's profiles: its application modes
    /// </summary>
    class ConfigurationFileManager : ServiceObject, IConfigurationFileManager
    {
        static readonly string[] _strArrayProfile = { "Killer", "Gaming", "Creator" };
        static string _strCurrentProfile = "Gaming";

        public string CurrentProfile
        {
            get
            {
                Check();
                return _strCurrentProfile;
            }
            set
            {
                Check();
                if (!_strArrayProfile.Contains(value))
                {
                    throw new ArgumentException("no profile is named " + value);
                }
                _strCurrentProfile = value;
            }
        }

        /// <summary>
        /// the data files come with the service here: nothing is downloaded
        /// </summary>
        public void DownloadDataFiles()
        {
            Check();
        }
    }

    /// <summary>
    /// the state of the bandwidth driver and of the service itself
    /// </summary>
    class ServiceManager : ServiceObject, IServiceManager
    {
        const string strServiceName = "KillerNetworkService";
        const string strDriverName = "KfeCo";

        public int DriverState
        {
            get
            {
                Check();
                return (int)(ConfigurationManager._bRunDriver ? ServiceState.SERVICESTATE_RUNNING : ServiceState.SERVICESTATE_STOPPED);
            }
        }

        public void GetWin32ServiceList(bool bOnlyActive, out string[] ppArrayName, out string[] ppArrayDisplayName, out string[] ppArrayDescription, out int[] ppArrayServiceType, out int[] ppArrayServiceState)
        {
            Check();
            var listService = new List<Tuple<string, string, ServiceType, int>>
            {
                Tuple.Create(strServiceName, "Killer Network Service", ServiceType.SERVICETYPE_SERVICE_WIN32_OWN_PROCESS, (int)ServiceState.SERVICESTATE_RUNNING),
                Tuple.Create(strDriverName, "Killer Bandwidth Control Filter Driver", ServiceType.SERVICETYPE_KERNEL_DRIVER, DriverState),
            };
            listService.RemoveAll(x => bOnlyActive && x.Item4 != (int)ServiceState.SERVICESTATE_RUNNING);
            ppArrayName = listService.Select(x => x.Item1).ToArray();
            ppArrayDisplayName = listService.Select(x => x.Item2).ToArray();
            ppArrayDescription = listService.Select(x => x.Item2).ToArray();
            ppArrayServiceType = listService.Select(x => (int)x.Item3).ToArray();
            ppArrayServiceState = listService.Select(x => x.Item4).ToArray();
        }

        /// <summary>
        /// every action reports the service's view of this machine's interfaces
        /// </summary>
        public void Diagnostics(int lAction, int lParameter1, int lParameter2, string bstrParameter3, out string[] ppArrayResults)
        {
            Check();
            ppArrayResults = LocalInterface.GetAll().Select(x => string.Format("{0} {1} up={2} ipv4={3} gateway={4}", x.Name, x.MACAddress, x.Up, x.IPV4Address, x.Gateway)).ToArray();
        }
    }

    /// <summary>
    /// no speed-test server can be reached from here: every test fails
    /// </summary>
    class SpeedTestManager : ServiceObject, ISpeedTestManager
    {
        public void GetServerDetails(int lServerIndex, out string pbstrTargetHostName, out string pbstrHostedBy, out string pbstrServerLocation, out string pbstrDistance, out string pbstrLatency)
        {
            Check();
            throw new ArgumentOutOfRangeException("lServerIndex", "no speed-test server is known");
        }

        public void RunUploadTest(int lNetworkInfoID, out long pi64BandwidthUp)
        {
            Check();
            throw new InvalidOperationException("no speed-test server can be reached");
        }

        public void RunDownloadTest(int lNetworkInfoID, out long pi64BandwidthDown)
        {
            Check();
            throw new InvalidOperationException("no speed-test server can be reached");
        }

        public bool IsRunning
        {
            get { Check(); return false; }
        }

        public void Cancel()
        {
            Check();
        }
    }
}
