/*
 * Three thin classes expose the service's settings through IConfigurationManager,
 * IConfigurationFileManager and IServiceManager. Each method forwards its arguments unchanged to
 * the static BWCServiceController method of the same name and returns that method's success flag.
 * None of the classes has fields, caches values or checks input, so any validation, storage and
 * required order of calls is left to the controller. Getters hand their value back through an out
 * parameter and setters take it by value, and the bool result tells the caller whether the
 * controller succeeded.
 */
using System.Collections.Generic;
using MibeNo;

namespace KillerService
{
    /// <summary>
    /// the service's configuration attributes and switches, handed on to BWCServiceController
    /// </summary>
    class ConfigurationManager : IConfigurationManager
    {
        public bool ClearConfigurationData()
        {
            return BWCServiceController.ClearConfigurationData();
        }

        /// <summary>
        /// The four GetConfigurationAttribute overloads differ only in the out type. The compiler
        /// picks one from the declared type of the caller's variable, so reading the same attribute
        /// into an int or into a string calls different controller overloads.
        /// </summary>
        public bool GetConfigurationAttribute(string strAttribute, out object oValue)
        {
            return BWCServiceController.GetConfigurationAttribute(strAttribute, out oValue);
        }

        public bool GetConfigurationAttribute(string strAttribute, out string strValue)
        {
            return BWCServiceController.GetConfigurationAttribute(strAttribute, out strValue);
        }

        public bool GetConfigurationAttribute(string strAttribute, out bool bValue)
        {
            return BWCServiceController.GetConfigurationAttribute(strAttribute, out bValue);
        }

        public bool GetConfigurationAttribute(string strAttribute, out int iValue)
        {
            return BWCServiceController.GetConfigurationAttribute(strAttribute, out iValue);
        }

        /// <summary>
        /// A single setter takes the value as object, boxing ints and bools, whereas reading it
        /// back goes through four typed overloads.
        /// </summary>
        public bool SetConfigurationAttribute(string strAttribute, object oValue)
        {
            return BWCServiceController.SetConfigurationAttribute(strAttribute, oValue);
        }

        public bool RemoveConfigurationAttribute(string strAttribute)
        {
            return BWCServiceController.RemoveConfigurationAttribute(strAttribute);
        }

        public bool GetPollInterval(out int iPollInterval)
        {
            return BWCServiceController.GetPollInterval(out iPollInterval);
        }

        public bool GetBandwidthControlEnabled(out bool bBandwidthControlEnabled)
        {
            return BWCServiceController.GetBandwidthControlEnabled(out bBandwidthControlEnabled);
        }

        public bool SetBandwidthControlEnabled(bool bBandwidthControlEnabled)
        {
            return BWCServiceController.SetBandwidthControlEnabled(bBandwidthControlEnabled);
        }

        public bool GetHelpBasePath(out string strHelpBasePath)
        {
            return BWCServiceController.GetHelpBasePath(out strHelpBasePath);
        }

        public bool GetRunDriver(out bool bRun)
        {
            return BWCServiceController.GetRunDriver(out bRun);
        }

        public bool SetRunDriver(bool bRun)
        {
            return BWCServiceController.SetRunDriver(bRun);
        }

        /// <summary>
        /// Enum parameters are passed on without a range check here, so any int cast to
        /// DynamicBandwidthServiceMode or RunSpeedTestOnNetworkConnectType reaches the controller
        /// as it is.
        /// </summary>
        public bool GetDynamicBandwidthServiceMode(out DynamicBandwidthServiceMode eDynamicBandwidthServiceMode)
        {
            return BWCServiceController.GetDynamicBandwidthServiceMode(out eDynamicBandwidthServiceMode);
        }

        public bool SetDynamicBandwidthServiceMode(DynamicBandwidthServiceMode eDynamicBandwidthServiceMode)
        {
            return BWCServiceController.SetDynamicBandwidthServiceMode(eDynamicBandwidthServiceMode);
        }

        public bool GetRunAPSuggestionService(out bool bRun)
        {
            return BWCServiceController.GetRunAPSuggestionService(out bRun);
        }

        public bool SetRunAPSuggestionService(bool bRun)
        {
            return BWCServiceController.SetRunAPSuggestionService(bRun);
        }

        public bool GetRunSpeedTestOnNetworkConnect(out RunSpeedTestOnNetworkConnectType eRunSpeedTestOnNetworkConnectType)
        {
            return BWCServiceController.GetRunSpeedTestOnNetworkConnect(out eRunSpeedTestOnNetworkConnectType);
        }

        public bool SetRunSpeedTestOnNetworkConnect(RunSpeedTestOnNetworkConnectType eRunSpeedTestOnNetworkConnectType)
        {
            return BWCServiceController.SetRunSpeedTestOnNetworkConnect(eRunSpeedTestOnNetworkConnectType);
        }

        /// <summary>
        /// Data collection is read and written as a plain int, with no range check in this class.
        /// </summary>
        public bool GetDataCollection(out int iDataCollection)
        {
            return BWCServiceController.GetDataCollection(out iDataCollection);
        }

        public bool SetDataCollection(int iDataCollection)
        {
            return BWCServiceController.SetDataCollection(iDataCollection);
        }
    }

    /// <summary>
    /// the service's profiles, handed on to BWCServiceController
    /// </summary>
    class ConfigurationFileManager : IConfigurationFileManager
    {
        /// <summary>
        /// Profiles are named by string, and the name is passed on as given, with no check for
        /// null.
        /// </summary>
        public bool GetCurrentProfile(out string strProfile)
        {
            return BWCServiceController.GetCurrentProfile(out strProfile);
        }

        public bool SetCurrentProfile(string strProfile)
        {
            return BWCServiceController.SetCurrentProfile(strProfile);
        }

        public bool DownloadDataFiles()
        {
            return BWCServiceController.DownloadDataFiles();
        }
    }

    /// <summary>
    /// the driver's state and the system's services, handed on to BWCServiceController
    /// </summary>
    class ServiceManager : IServiceManager
    {
        public bool GetDriverState(out ServiceState eDriverState)
        {
            return BWCServiceController.GetDriverState(out eDriverState);
        }

        /// <summary>
        /// bOnlyActive is passed on unchanged. The list comes back typed as IWin32ServiceInfo, the
        /// interface that Win32ServiceInfo implements.
        /// </summary>
        public bool GetWin32ServiceList(bool bOnlyActive, out List<IWin32ServiceInfo> listWin32ServiceInfo)
        {
            return BWCServiceController.GetWin32ServiceList(bOnlyActive, out listWin32ServiceInfo);
        }
    }
}
