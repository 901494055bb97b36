// Stand-in for the Killer Network Service, the Windows service that BWCServiceController reaches through COM.
// Compiled into KillerService.dll: BWCServiceController creates the coclass with `new`.
// It keeps in memory what its clients set; networks and interfaces come from this machine's own interfaces.
// Whether it runs, the API version it reports, its multi-interface routing type and the file of the access points in range
// are read, at each call, from HKLM\SYSTEM\CurrentControlSet\Services\Killer Network Service (DWORD values Running,
// VersionMajor, VersionMinor, MultiInterfaceRoutingManagerType; string AccessPointsFile), so that they can be changed while a client runs.
using System;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Win32;

namespace MibeNo
{
    /// <summary>
    /// the settings of the stand-in service, and the check every call makes against them
    /// </summary>
    static class KillerNetworkServiceSettings
    {
        internal const string strRegistryKey = @"SYSTEM\CurrentControlSet\Services\Killer Network Service";

        /// the API major version the clients in this repository are built for (MainForm expects 8)
        internal const int iClientVersionMajor = 8;

        const int RPC_S_SERVER_UNAVAILABLE = unchecked((int)0x800706BA);
        const int RPC_E_DISCONNECTED = unchecked((int)0x80010108);

        /// bumped whenever the service is seen stopped: objects handed out before are gone then
        static int _iGeneration = 0;

        internal static int Generation
        {
            get { return _iGeneration; }
        }

        internal static bool Running
        {
            get { return 0 != GetValue("Running", 1); }
        }

        internal static int VersionMajor
        {
            get { return GetValue("VersionMajor", iClientVersionMajor); }
        }

        internal static int VersionMinor
        {
            get { return GetValue("VersionMinor", 0); }
        }

        internal static int MultiInterfaceRoutingManagerType
        {
            get { return GetValue("MultiInterfaceRoutingManagerType", 1); }
        }

        /// the file of the access points in range (see NetworkManager.GetAccessPoints)
        internal static string AccessPointsFile
        {
            get { return Convert.ToString(GetValue("AccessPointsFile", "")); }
        }

        static int GetValue(string strName, int iDefault)
        {
            return Convert.ToInt32(GetValue(strName, (object)iDefault));
        }

        static object GetValue(string strName, object oDefault)
        {
            using (RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(strRegistryKey))
            {
                return null == registryKey ? oDefault : registryKey.GetValue(strName, oDefault);
            }
        }

        /// <summary>
        /// fails the way a call to a stopped or restarted COM server fails
        /// </summary>
        internal static void Check(int iGeneration)
        {
            if (!Running)
            {
                Interlocked.Increment(ref _iGeneration);
                throw new COMException("The RPC server is unavailable.", RPC_S_SERVER_UNAVAILABLE);
            }
            if (iGeneration != _iGeneration)
            {
                throw new COMException("The object invoked has disconnected from its clients.", RPC_E_DISCONNECTED);
            }
        }
    }

    /// <summary>
    /// every object the service hands out belongs to the run of the service it was made in
    /// </summary>
    class ServiceObject
    {
        readonly int _iGeneration = KillerNetworkServiceSettings.Generation;

        protected void Check()
        {
            KillerNetworkServiceSettings.Check(_iGeneration);
        }
    }

    /// <summary>
    /// the service's coclass: version check, ping and the factory of its managers
    /// </summary>
    class BandwidthControlManager : ServiceObject, IBandwidthControlManager
    {
        const int CO_E_SERVER_EXEC_FAILURE = unchecked((int)0x80080005);
        const int RPC_E_VERSION_MISMATCH = unchecked((int)0x80010110);

        public BandwidthControlManager()
        {
            if (!KillerNetworkServiceSettings.Running)
            {
                throw new COMException("Server execution failed.", CO_E_SERVER_EXEC_FAILURE);
            }
        }

        public void Initialize(int lClientType, int lReserved1, int lReserved2, string bstrReserved1, string bstrReserved2)
        {
            Check();
            if (KillerNetworkServiceSettings.VersionMajor != KillerNetworkServiceSettings.iClientVersionMajor)
            {
                throw new COMException("The server's API version does not match the client's.", RPC_E_VERSION_MISMATCH);
            }
        }

        public void GetVersion(out int plVersionMajor, out int plVersionMinor)
        {
            Check();
            plVersionMajor = KillerNetworkServiceSettings.VersionMajor;
            plVersionMinor = KillerNetworkServiceSettings.VersionMinor;
        }

        public object GetFactoryManager()
        {
            Check();
            return new FactoryManager();
        }

        public bool Ping()
        {
            Check();
            return true;
        }
    }

    /// <summary>
    /// hands out the service's managers
    /// </summary>
    class FactoryManager : ServiceObject, IFactoryManager
    {
        object Create(object oManager)
        {
            Check();
            return oManager;
        }

        public object GetRulesManager() { return Create(new RulesManager()); }
        public object GetCategoriesManager() { return Create(new CategoriesManager()); }
        public object GetNetworkManager() { return Create(new NetworkManager()); }
        public object GetConfigurationManager() { return Create(new ConfigurationManager()); }
        public object GetSpeedTestManager() { return Create(new SpeedTestManager()); }
        public object GetServiceManager() { return Create(new ServiceManager()); }
        public object GetConfigurationFileManager() { return Create(new ConfigurationFileManager()); }
        public object GetMultiInterfaceManager() { return Create(new MultiInterfaceManager()); }
        public object GetActivityManager() { return Create(new ActivityManager()); }
        public object GetGroupBoostManager() { return Create(new GroupBoostManager()); }
    }
}
