/*
 * Key-value store of configuration attributes, plus typed getters and setters for specific service
 * switches. Each method returns a bool, and each getter hands its value back through an out
 * parameter.
 */
using MibeNo;

namespace KillerService
{
    public interface IConfigurationManager
    {
        bool ClearConfigurationData();

        /// <summary>
        /// These overloads differ only by out type, so the caller picks object, string, bool or int
        /// by the variable it passes. There is only one setter, taking object, for all four.
        /// </summary>
        bool GetConfigurationAttribute(string strAttribute, out object oValue);
        bool GetConfigurationAttribute(string strAttribute, out string strValue);
        bool GetConfigurationAttribute(string strAttribute, out bool bValue);
        bool GetConfigurationAttribute(string strAttribute, out int iValue);

        bool SetConfigurationAttribute(string strAttribute, object oValue);

        bool RemoveConfigurationAttribute(string strAttribute);

        /// <summary>
        /// This contract has a getter here but no matching setter, as with GetHelpBasePath.
        /// </summary>
        bool GetPollInterval(out int iPollInterval);
        bool GetBandwidthControlEnabled(out bool bBandwidthControlEnabled);
        bool SetBandwidthControlEnabled(bool bBandwidthControlEnabled);

        bool GetHelpBasePath(out string strHelpBasePath);

        bool GetRunDriver(out bool bRun);
        bool SetRunDriver(bool bRun);
        bool GetDynamicBandwidthServiceMode(out DynamicBandwidthServiceMode eDynamicBandwidthServiceMode);
        bool SetDynamicBandwidthServiceMode(DynamicBandwidthServiceMode eDynamicBandwidthServiceMode);

        bool GetRunAPSuggestionService(out bool bRun);
        bool SetRunAPSuggestionService(bool bRun);

        bool GetRunSpeedTestOnNetworkConnect(out RunSpeedTestOnNetworkConnectType eRunSpeedTestOnNetworkConnectType);
        bool SetRunSpeedTestOnNetworkConnect(RunSpeedTestOnNetworkConnectType eRunSpeedTestOnNetworkConnectType);

        bool GetDataCollection(out int iDataCollection);
        bool SetDataCollection(int iDataCollection);
    }
}
