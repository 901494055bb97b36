/*
 * Tests the network manager: its cached lists of networks and interfaces, per-network limits with
 * fallback to defaults, forgetting networks, and Wi-Fi access points. The lists are served from a
 * cache that RefreshCachedData rebuilds, so the tests refresh after each change before reading.
 * The Wi-Fi test writes an access-point file and points the service at it with
 * StandInService.Set("AccessPointsFile"). It also switches GlobalManager.RivetOnly, which the
 * finally block restores.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using KillerService;
using MibeNo;
using Xunit;

namespace ZenviRio.Tests
{
    public class NetworkManagerTests : ServiceTestBase
    {
        INetworkManager NetworkManager
        {
            get { return _killerNetworkService.NetworkManager; }
        }

        [Fact]
        public void ListsNetworksAndInterfacesConnectedAndDetailed()
        {
            // refreshed first, so the cache reflects the interfaces connected now.
            NetworkManager.RefreshCachedData();

            List<INetworkInterfaceInfo> listConnected = NetworkManager.GetCurrentlyConnectedNetworkInterfaceInfoList();
            Assert.NotEmpty(listConnected);
            // a connected interface always carries an ID other than -1; the full list may also
            // hold entries whose ID is -1.
            Assert.All(listConnected, x => Assert.NotEqual(-1, x.ID));
            Assert.Contains(NetworkManager.GetNetworkInterfaceInfoList(), x => x.ID == -1 || x.Connected);
            // the detailed list of connected interfaces matches the plain one entry for entry, in
            // the same MAC order.
            Assert.Equal(listConnected.Select(x => x.MACAddress), NetworkManager.GetCurrentlyConnectedNetworkInterfaceInfoDetailedList().Select(x => x.MACAddress));
            Assert.Equal(NetworkManager.GetNetworkInterfaceInfoList().Count, NetworkManager.GetNetworkInterfaceInfoDetailedList().Count);
            // the display type is split at spaces, and its first word must be "Wired" for every
            // connected interface, e.g. "Wired X" gives "Wired".
            Assert.All(listConnected, x => Assert.Equal("Wired", x.DisplayNetworkInterfaceType.Split(' ')[0]));

            // takes a connected interface that belongs to a network, i.e. one whose NetworkInfoID
            // is not -1.
            INetworkInterfaceInfo networkInterfaceInfo = listConnected.First(x => -1 != x.NetworkInfoID);
            Assert.True(NetworkManager.GetNetworkInterfaceDetails(networkInterfaceInfo.MACAddress, out INetworkInterfaceInfoDetailed networkInterfaceInfoDetailed));
            // the network found through the interface ID has the interface's default gateway as
            // its IPV4Address.
            Assert.Equal(networkInterfaceInfoDetailed.DefaultGateway, NetworkManager.GetNetworkInfoForNetworkInterfaceInfoID(networkInterfaceInfo.ID).IPV4Address);
            Assert.True(NetworkManager.GetNetworkInfoIDFromNetworkInterfaceInfoID(networkInterfaceInfo.ID, out int iNetworkInfoID));
            Assert.Equal(networkInterfaceInfo.NetworkInfoID, iNetworkInfoID);
            Assert.Contains(NetworkManager.GetCurrentlyConnectedNetworkInfoList(), x => x.ID == iNetworkInfoID);
            // an interface ID of -1 finds no network, and the call fails.
            Assert.False(NetworkManager.GetNetworkInfoIDFromNetworkInterfaceInfoID(-1, out iNetworkInfoID));

            // read while the lists are refreshed: all of them
            int iNetworkCount = NetworkManager.GetNetworkInfoList().Count;
            // 20 refreshes run on a pool thread while this thread keeps reading; the count must
            // match on every read, so a reader never sees a list that is being rebuilt.
            Task taskRefresh = Task.Run(() => Enumerable.Range(0, 20).ToList().ForEach(x => NetworkManager.RefreshCachedData()));
            while (!taskRefresh.IsCompleted)
            {
                Assert.Equal(iNetworkCount, NetworkManager.GetNetworkInfoList().Count);
            }
            // Wait rethrows any exception the refresh task raised, which IsCompleted alone would
            // hide.
            taskRefresh.Wait();
        }

        [Fact]
        public void SetsANetworksLimitsAndFallsBackToTheDefaultsWhereNoneIsSet()
        {
            // the first connected network has no limits of its own yet, so its current up limit
            // equals the default.
            INetworkInfo networkInfo = NetworkManager.GetCurrentlyConnectedNetworkInfoList().First();
            Assert.True(NetworkManager.GetDefaultNetworkInterfaceLimits(out long lDefaultUp, out long lDefaultDown));
            Assert.True(NetworkManager.GetCurrentUploadDownloadLimits(networkInfo, out long lUp, out long lDown));
            Assert.Equal(lDefaultUp, lUp);

            // 5,000,000 up and 50,000,000 down, stored with SetNetworkInfoLimits and read after a
            // refresh.
            networkInfo.BandwidthUp = 5000000;
            networkInfo.BandwidthDown = 50000000;
            Assert.True(NetworkManager.SetNetworkInfoLimits(networkInfo));
            NetworkManager.RefreshCachedData();
            INetworkInfo networkInfoRead = NetworkManager.GetNetworkInfoList().Single(x => x.ID == networkInfo.ID);
            // after the refresh the list holds a new object, not the one passed in, so changing
            // networkInfo does not change the cache.
            Assert.NotSame(networkInfo, networkInfoRead);
            Assert.Equal(5000000, networkInfoRead.BandwidthUp);
            Assert.True(NetworkManager.GetCurrentUploadDownloadLimits(networkInfoRead, out lUp, out lDown));
            // once a limit is set, the current limits are the network's own and no longer the
            // defaults.
            Assert.Equal(50000000, lDown);
        }

        [Fact]
        public void ForgetsNetworksThatAreNotConnected()
        {
            INetworkInfo networkInfo = NetworkManager.GetCurrentlyConnectedNetworkInfoList().First();
            // a limit of 1000 is stored so the test can see it disappear; the result of the store
            // is not checked.
            networkInfo.BandwidthUp = 1000;
            NetworkManager.SetNetworkInfoLimits(networkInfo);

            // clearing forgets stored networks; the refresh then sees the still-connected network
            // again as a new entry.
            Assert.True(NetworkManager.ClearNetworkInfoAndInterfaceLists());
            NetworkManager.RefreshCachedData();

            // found again by IPV4 address; the up limit of -1 means it has no limit of its own, so
            // the stored 1000 was forgotten.
            INetworkInfo networkInfoSeenAgain = NetworkManager.GetCurrentlyConnectedNetworkInfoList().Single(x => x.IPV4Address == networkInfo.IPV4Address);
            Assert.Equal(-1, networkInfoSeenAgain.BandwidthUp);
        }

        [Fact]
        public void WifiListsConnectsAndFiltersForRivetAdapters()
        {
            string strAccessPointsFile = Path.GetTempFileName();
            // each line holds SSID, BSSID, channel, signal and two more fields; the second line
            // reads back as band 2.4 GHz and score 40.
            File.WriteAllLines(strAccessPointsFile, new[] { "HomeNet,aa-bb-cc-dd-ee-01,36,-48,2,87", "HomeNet,aa-bb-cc-dd-ee-02,6,-70,1,40", "Cafe,aa-bb-cc-dd-ee-03,11,-80,1,12" });
            StandInService.Set("AccessPointsFile", strAccessPointsFile);
            // switched off, so the access-point list is not filtered.
            _killerNetworkService.GlobalManager.RivetOnly = false;
            try
            {
                Assert.True(NetworkManager.GetAvailableAccessPointList(out List<IAccessPointInfo> listAccessPointInfo));
                Assert.Equal(3, listAccessPointInfo.Count);
                // index 1 is the second line of the file, so the list keeps the file's order.
                IAccessPointInfo accessPointInfo = listAccessPointInfo[1];
                Assert.Equal(("HomeNet", 6, -70, APBand.APBAND_2_4GHZ, 40), (accessPointInfo.SSID, accessPointInfo.Channel, accessPointInfo.SignalStrength, accessPointInfo.Band, accessPointInfo.Score));

                Assert.True(NetworkManager.DoesAcessPointHaveAProfile(accessPointInfo, out bool bHasProfile));
                Assert.False(bHasProfile);
                // connecting with its own BSSID and an empty third argument succeeds and creates a
                // profile, which the second check finds.
                Assert.True(NetworkManager.ConnectToAccessPoint(accessPointInfo, new List<string> { accessPointInfo.BSSID }, ""));
                Assert.True(NetworkManager.DoesAcessPointHaveAProfile(accessPointInfo, out bHasProfile));
                Assert.True(bHasProfile);
                Assert.True(NetworkManager.GetConnectedAccessPointDetailsList(out List<IAccessPointInfoConnected> listAccessPointInfoConnected));
                Assert.Equal("aa-bb-cc-dd-ee-02", listAccessPointInfoConnected.Single().BSSID);
                // connecting to "Cafe" with a BSSID that is not in the file fails.
                Assert.False(NetworkManager.ConnectToAccessPoint(listAccessPointInfo[2], new List<string> { "aa-bb-cc-dd-ee-09" }, ""));

                Assert.True(NetworkManager.SetMultiStationCount(2));
                Assert.True(NetworkManager.GetMultiStationCount(out int iCount));
                Assert.Equal(2, iCount);

                // switched on, the filter empties both the access-point list and the Wi-Fi
                // interface list, while both calls still succeed.
                _killerNetworkService.GlobalManager.RivetOnly = true;
                Assert.True(NetworkManager.GetAvailableAccessPointList(out listAccessPointInfo));
                Assert.Empty(listAccessPointInfo);
                Assert.True(NetworkManager.GetAvailableWifiNetworkInterfaceList(out List<IWifiNetworkInterfaceInfo> listWifiNetworkInterfaceInfo));
                Assert.Empty(listWifiNetworkInterfaceInfo);
            }
            finally
            {
                // restored even when an assertion fails; the registry value itself is removed by
                // StandInService.Dispose.
                _killerNetworkService.GlobalManager.RivetOnly = false;
                File.Delete(strAccessPointsFile);
            }
        }
    }
}
