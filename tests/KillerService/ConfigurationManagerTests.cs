/*
 * Tests the configuration manager of a freshly initialized service: attributes stored under a name
 * and read back as other types, service switches read back after being set, the service list
 * filtered by state, and profile switching. Every test reaches the manager through the
 * ConfigurationManager property, which reads it from the service that ServiceTestBase creates and
 * initializes. xUnit builds a new class instance per test, so each test gets its own service, and
 * Dispose shuts it down. The tests that turn the driver off or change the profile set them back
 * before they end.
 */
using System.Collections.Generic;
using System.Linq;
using KillerService;
using MibeNo;
using Xunit;

namespace ZenviRio.Tests
{
    public class ConfigurationManagerTests : ServiceTestBase
    {
        /// <summary>
        /// read from the service on every access, so the property follows whatever manager the
        /// service holds at that moment.
        /// </summary>
        IConfigurationManager ConfigurationManager
        {
            get { return _killerNetworkService.ConfigurationManager; }
        }

        [Fact]
        public void KeepsConfigurationAttributesAndReadsThemAsTheirTypes()
        {
            // the int 1 is stored once and read back under the type asked for: as bool it is true,
            // and as string it is "1".
            Assert.True(ConfigurationManager.SetConfigurationAttribute("ShowToasts", 1));
            Assert.True(ConfigurationManager.GetConfigurationAttribute("ShowToasts", out bool bValue));
            Assert.True(bValue);
            Assert.True(ConfigurationManager.GetConfigurationAttribute("ShowToasts", out string strValue));
            Assert.Equal("1", strValue);

            // a flag stored as text is no flag
            Assert.True(ConfigurationManager.SetConfigurationAttribute("Text", "true"));
            // the stored text "true" is not converted, so both the bool and the int reads fail and
            // return false.
            Assert.False(ConfigurationManager.GetConfigurationAttribute("Text", out bValue));
            Assert.False(ConfigurationManager.GetConfigurationAttribute("Text", out int iValue));

            Assert.True(ConfigurationManager.RemoveConfigurationAttribute("ShowToasts"));
            // after removal even a read as object fails, so the attribute is gone rather than
            // reset to a default.
            Assert.False(ConfigurationManager.GetConfigurationAttribute("ShowToasts", out object oValue));
            Assert.True(ConfigurationManager.ClearConfigurationData());
            // clearing drops the remaining "Text" attribute too, so a read that succeeded before
            // the clear now fails.
            Assert.False(ConfigurationManager.GetConfigurationAttribute("Text", out oValue));
        }

        [Fact]
        public void SwitchesTheServiceSettings()
        {
            // each setter is followed by its getter, and the test checks both that the call
            // succeeds and that the value reads back as set.
            Assert.True(ConfigurationManager.SetBandwidthControlEnabled(false));
            Assert.True(ConfigurationManager.GetBandwidthControlEnabled(out bool bEnabled));
            Assert.False(bEnabled);
            Assert.True(ConfigurationManager.SetRunDriver(false));
            Assert.True(ConfigurationManager.GetRunDriver(out bool bRun));
            Assert.False(bRun);
            Assert.True(ConfigurationManager.SetDynamicBandwidthServiceMode(DynamicBandwidthServiceMode.DYNAMICBANDWIDTHSERVICEMODE_ON));
            Assert.True(ConfigurationManager.GetDynamicBandwidthServiceMode(out DynamicBandwidthServiceMode eDynamicBandwidthServiceMode));
            Assert.Equal(DynamicBandwidthServiceMode.DYNAMICBANDWIDTHSERVICEMODE_ON, eDynamicBandwidthServiceMode);
            Assert.True(ConfigurationManager.SetRunAPSuggestionService(true));
            Assert.True(ConfigurationManager.GetRunAPSuggestionService(out bRun));
            Assert.True(bRun);
            Assert.True(ConfigurationManager.SetRunSpeedTestOnNetworkConnect(RunSpeedTestOnNetworkConnectType.RUNSPEEDTESTONNETWORKCONNECTTYPE_DOWNLOAD_UPLOAD));
            Assert.True(ConfigurationManager.GetRunSpeedTestOnNetworkConnect(out RunSpeedTestOnNetworkConnectType eRunSpeedTestOnNetworkConnectType));
            Assert.Equal(RunSpeedTestOnNetworkConnectType.RUNSPEEDTESTONNETWORKCONNECTTYPE_DOWNLOAD_UPLOAD, eRunSpeedTestOnNetworkConnectType);
            Assert.True(ConfigurationManager.SetDataCollection(2));
            Assert.True(ConfigurationManager.GetDataCollection(out int iDataCollection));
            Assert.Equal(2, iDataCollection);
            // the poll interval is never set here, so 1000 is the value a freshly initialized
            // service reports.
            Assert.True(ConfigurationManager.GetPollInterval(out int iPollInterval));
            Assert.Equal(1000, iPollInterval);
            Assert.True(ConfigurationManager.GetHelpBasePath(out string strHelpBasePath));
            Assert.NotNull(strHelpBasePath);

            // the driver's state follows the switch
            Assert.True(_killerNetworkService.ServiceManager.GetDriverState(out ServiceState eDriverState));
            // the driver is stopped because RunDriver was set to false above.
            Assert.Equal(ServiceState.SERVICESTATE_STOPPED, eDriverState);
            // clearing the configuration data brings the driver back to running, so a cleared
            // configuration runs the driver.
            Assert.True(ConfigurationManager.ClearConfigurationData());
            Assert.True(_killerNetworkService.ServiceManager.GetDriverState(out eDriverState));
            Assert.Equal(ServiceState.SERVICESTATE_RUNNING, eDriverState);
        }

        [Fact]
        public void ListsTheServicesActiveOrAll()
        {
            // with the driver switched off, one of the two listed services is not running: the
            // full list has 2 entries and the active list has exactly 1, which is running.
            ConfigurationManager.SetRunDriver(false);
            Assert.True(_killerNetworkService.ServiceManager.GetWin32ServiceList(false, out List<IWin32ServiceInfo> listWin32ServiceInfo));
            Assert.Equal(2, listWin32ServiceInfo.Count);
            Assert.True(_killerNetworkService.ServiceManager.GetWin32ServiceList(true, out listWin32ServiceInfo));
            Assert.Equal(ServiceState.SERVICESTATE_RUNNING, listWin32ServiceInfo.Single().ServiceState);
            // switched back on, with the result unchecked, so later work in this instance finds
            // the driver running.
            ConfigurationManager.SetRunDriver(true);
        }

        [Fact]
        public void SwitchesProfilesOnlyToKnownOnes()
        {
            IConfigurationFileManager configurationFileManager = _killerNetworkService.ConfigurationFileManager;
            Assert.True(configurationFileManager.SetCurrentProfile("Creator"));
            // an unknown profile name is refused, and the current profile stays "Creator", as the
            // next read shows.
            Assert.False(configurationFileManager.SetCurrentProfile("Unknown"));
            Assert.True(configurationFileManager.GetCurrentProfile(out string strProfile));
            Assert.Equal("Creator", strProfile);
            // only the success of the download is checked, not what it fetched.
            Assert.True(configurationFileManager.DownloadDataFiles());
            // set back to "Gaming", with the result unchecked.
            configurationFileManager.SetCurrentProfile("Gaming");
        }
    }
}
