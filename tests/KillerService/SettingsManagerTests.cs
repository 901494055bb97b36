/*
 * Tests that the settings manager keeps UI settings in a current-user registry key and caches the
 * settings object. Setting a property writes to the registry at once, as the direct reads show.
 * The cached object keeps what it read until ClearCachedSettings, and then a fresh read sees
 * values written to the registry from outside. The key is deleted at the end.
 */
using KillerService;
using Microsoft.Win32;
using Xunit;

namespace ZenviRio.Tests
{
    public class SettingsManagerTests : ServiceTestBase
    {
        const string strRegistryKey = @"Software\Killer Networking\Killer";

        [Fact]
        public void KeepsTheUISettingsInTheRegistry()
        {
            ISettingsManager settingsManager = _killerNetworkService.SettingsManager;
            IKillerSettings killerSettings = settingsManager.GetKillerSettings(true);
            killerSettings.SortColumnNumber = 4;
            killerSettings.AutomaticPriorityMapping = true;
            killerSettings.SetNumberTimesDisplayedUserNeedsBandwidthValues("Home", killerSettings.GetNumberTimesDisplayedUserNeedsBandwidthValues("Home") + 1);
            // the same cached object is returned by each call until the cache is cleared.
            Assert.Same(killerSettings, settingsManager.GetKillerSettings(true));

            using (RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(strRegistryKey, true))
            {
                Assert.Equal(4, registryKey.GetValue("SortColumnNumber"));
                // the bool is stored as the DWORD 1.
                Assert.Equal(1, registryKey.GetValue("AutomaticPriorityMapping"));
                // written behind the manager's back, to show when the change becomes visible.
                registryKey.SetValue("SortColumnNumber", 7);
            }

            // the cached settings keep what they read; settings read anew see the registry
            Assert.Equal(4, settingsManager.GetKillerSettings(true).SortColumnNumber);
            // after clearing, the next read builds a new object from the registry and sees 7.
            settingsManager.ClearCachedSettings();
            killerSettings = settingsManager.GetKillerSettings(true);
            Assert.Equal(7, killerSettings.SortColumnNumber);
            Assert.True(killerSettings.AutomaticPriorityMapping);
            // the counter was raised by one before the clear, so at least 1 survives the round
            // trip.
            Assert.True(killerSettings.GetNumberTimesDisplayedUserNeedsBandwidthValues("Home") >= 1);
            // never set in this test, so 3 is the value read back when none was written.
            Assert.Equal(3, killerSettings.MaxNumberTimesToDisplayUserNeedsBandwidthValues);

            // false lets the delete go ahead without an exception when the key is missing.
            Registry.CurrentUser.DeleteSubKeyTree(strRegistryKey, false);
        }
    }
}
