/*
 * Tests the static BWCServiceController against a StandInService: connecting, version checks,
 * reading this machine's interfaces and networks, reconnecting after the service stops and starts,
 * and interface-connect events. Each test starts from a controller that has been shut down, with a
 * handler that records every ServiceConnectionChangedState value in order. Dispose detaches the
 * handler, shuts the controller down again and disposes the service, because the controller's
 * state is static and shared between tests. The service is steered through StandInService.Set with
 * named values such as Running and VersionMajor, and results that arrive later are polled for with
 * StandInService.WaitFor.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using KillerService;
using Xunit;

namespace ZenviRio.Tests
{
    public class BWCServiceControllerTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new class object for each test and calls Dispose after it, so each test
        /// gets its own instance.
        /// </summary>
        readonly StandInService _standInService = new StandInService();
        /// <summary>
        /// A concurrent queue, because the event may be raised off the test thread; tests compare
        /// its contents as an ordered array.
        /// </summary>
        readonly ConcurrentQueue<bool> _queueConnected = new ConcurrentQueue<bool>();

        public BWCServiceControllerTests()
        {
            // Shutting down before subscribing drops any connection left by an earlier test, so
            // the queue sees only this test's changes.
            BWCServiceController.Shutdown();
            BWCServiceController.ServiceConnectionChangedState += OnServiceConnectionChangedState;
        }

        public void Dispose()
        {
            // Detaching first keeps this object's handler off the static event once its test has
            // ended.
            BWCServiceController.ServiceConnectionChangedState -= OnServiceConnectionChangedState;
            BWCServiceController.Shutdown();
            _standInService.Dispose();
        }

        void OnServiceConnectionChangedState(object sender, ServiceConnectionStateEventArgs e)
        {
            _queueConnected.Enqueue(e.Connected);
        }

        [Fact]
        public void ConnectsAndReadsThisMachinesInterfacesAsNetworksAndInterfaces()
        {
            // Major version 8 connects here, while in the mismatch test major version 9 makes
            // Initialize fail.
            Assert.True(BWCServiceController.Initialize());
            Assert.True(BWCServiceController.ServiceConnected());
            BWCServiceController.GetVersion(out int iMajor, out int iMinor);
            Assert.Equal(8, iMajor);

            List<INetworkInterfaceInfo> listNetworkInterfaceInfo = BWCServiceController.GetNetworkInterfaceInfoList();
            List<INetworkInfo> listNetworkInfo = BWCServiceController.GetNetworkInfoList();
            // Skips loopback and interfaces that are down; every remaining interface must appear
            // exactly once in the controller's list.
            foreach (NetworkInterface networkInterface in NetworkInterface.GetAllNetworkInterfaces().Where(x => x.Name != "lo" && x.OperationalStatus == OperationalStatus.Up))
            {
                // Builds the controller's MAC format: each byte becomes two uppercase hex digits,
                // joined by colons, so bytes 0x0a and 0x1b give "0A:1B".
                string strMACAddress = string.Join(":", networkInterface.GetPhysicalAddress().GetAddressBytes().Select(b => b.ToString("X2")));
                INetworkInterfaceInfo networkInterfaceInfo = listNetworkInterfaceInfo.Single(x => x.MACAddress == strMACAddress);
                Assert.Equal(networkInterface.Name, networkInterfaceInfo.Name);
                // The ID must be set, not -1, because it is the key used below to look up this
                // interface's network.
                Assert.NotEqual(-1, networkInterfaceInfo.ID);

                INetworkInterfaceInfoDetailed networkInterfaceInfoDetailed = BWCServiceController.GetCurrentlyConnectedNetworkInterfaceInfoDetailedList().Single(x => x.MACAddress == strMACAddress);
                // Takes the first IPv4 unicast address, or an empty string when there is none; the
                // detailed record must report the same value.
                string strIPV4Address = networkInterface.GetIPProperties().UnicastAddresses.Select(x => x.Address).FirstOrDefault(x => x.AddressFamily == AddressFamily.InterNetwork)?.ToString() ?? "";
                Assert.Equal(strIPV4Address, networkInterfaceInfoDetailed.IPV4Address);

                // the interface leads to the network of its gateway, whose address is the network's
                string strGateway = networkInterface.GetIPProperties().GatewayAddresses.Select(x => x.Address).FirstOrDefault(x => x.AddressFamily == AddressFamily.InterNetwork)?.ToString();
                // Interfaces without an IPv4 gateway are not checked against a network.
                if (null != strGateway)
                {
                    INetworkInfo networkInfo = BWCServiceController.GetNetworkInfoForNetworkInterfaceInfoID(networkInterfaceInfo.ID);
                    Assert.Equal(strGateway, networkInfo.IPV4Address);
                    Assert.True(networkInfo.Connected);
                    Assert.Contains(networkInfo, listNetworkInfo);
                    Assert.Equal("Unknown Network", networkInfo.DisplayName);
                }
            }
        }

        [Fact]
        public void VersionMismatchLeavesTheServiceUnconnectedAndReportsItsVersion()
        {
            // The version is set before Initialize so the service reports 9.2 from the first
            // connection.
            StandInService.Set("VersionMajor", 9);
            StandInService.Set("VersionMinor", 2);

            Assert.False(BWCServiceController.Initialize());
            Assert.False(BWCServiceController.ServiceConnected());
            Assert.True(BWCServiceController.ServiceVersionMismatch());
            // GetVersion still returns the service's 9.2 although the connection was refused.
            BWCServiceController.GetVersion(out int iMajor, out int iMinor);
            Assert.Equal(9, iMajor);
            Assert.Equal(2, iMinor);
            // While unconnected, list calls return an empty list.
            Assert.Empty(BWCServiceController.GetNetworkInterfaceInfoList());
        }

        [Fact]
        public void ReportsTheServiceStoppingAndComingBack()
        {
            Assert.True(BWCServiceController.Initialize());
            // A successful Initialize raises exactly one event, carrying true.
            Assert.Equal(new[] { true }, _queueConnected.ToArray());

            StandInService.Set("Running", 0);
            // Stopping the service must raise a second event, which is polled for rather than
            // expected at once.
            Assert.True(StandInService.WaitFor(() => _queueConnected.Count == 2));
            Assert.False(BWCServiceController.ServiceConnected());
            // While disconnected, calls return false.
            Assert.False(BWCServiceController.GetPollInterval(out int iPollInterval));

            StandInService.Set("Running", 1);
            Assert.True(StandInService.WaitFor(() => _queueConnected.Count == 3));
            // The full sequence shows one event per change: connected, lost, connected again.
            Assert.Equal(new[] { true, false, true }, _queueConnected.ToArray());
            Assert.True(BWCServiceController.GetPollInterval(out iPollInterval));
            Assert.Equal(1000, iPollInterval);
        }

        [Fact]
        public void StartsNotConnectedWhileTheServiceIsNotRunning()
        {
            // With the service stopped before Initialize, no event is raised at all, not even
            // false.
            StandInService.Set("Running", 0);

            Assert.False(BWCServiceController.Initialize());
            Assert.False(BWCServiceController.ServiceConnected());
            Assert.Empty(_queueConnected);
        }

        [Fact]
        public void ACallToARestartedServicePingsReconnectsAndRetriesOnce()
        {
            Assert.True(BWCServiceController.ConnectToService());

            // the service stops and starts again between two calls: the client's objects are gone
            RestartService();
            // With the last argument false the call fails, yet ServiceConnected is true
            // afterwards, so the failed call reconnected; after the second restart the default
            // argument also retries and returns the value.
            Assert.False(BWCServiceController.GetPollInterval(out int iPollInterval, false));
            Assert.True(BWCServiceController.ServiceConnected());

            RestartService();
            Assert.True(BWCServiceController.GetPollInterval(out iPollInterval));
            Assert.Equal(1000, iPollInterval);
        }

        /// <summary>
        /// Stops the service, pings while it is down, then starts it again, with no controller call
        /// in between that could reconnect.
        /// </summary>
        static void RestartService()
        {
            StandInService.Set("Running", 0);
            Assert.False(BWCServiceController.PingService());
            StandInService.Set("Running", 1);
        }

        [Fact]
        public void ACallThatFailsWhileTheServiceAnswersIsNotRetried()
        {
            Assert.True(BWCServiceController.Initialize());

            // The unknown MAC address makes the call fail with a null result, but the queue still
            // holds only the first true, so the failure raised no disconnect and no reconnect.
            Assert.False(BWCServiceController.GetNetworkInterfaceDetails("00:00:5E:00:53:00", out INetworkInterfaceInfoDetailed networkInterfaceInfoDetailed));
            Assert.Null(networkInterfaceInfoDetailed);
            Assert.Equal(new[] { true }, _queueConnected.ToArray());
        }

        [Fact]
        public void ReportsAnInterfaceThatConnects()
        {
            Assert.True(BWCServiceController.Initialize());
            var queueMACAddress = new ConcurrentQueue<string>();
            EventHandler<NetworkInterfaceConnectedEventArgs> onNetworkInterfaceConnected = (sender, e) =>
            {
                // Only connect events are recorded; disconnects are ignored.
                if (e.Connected)
                {
                    queueMACAddress.Enqueue(e.MACAddress);
                }
            };
            BWCServiceController.NetworkInterfaceConnected += onNetworkInterfaceConnected;
            try
            {
                // Creates a veth pair with the ip tool so a new interface comes up during the
                // test; Run reports whether the command succeeded.
                Assert.True(StandInService.Run("ip", "link add zrtest0 type veth peer name zrtest1"));
                Assert.True(StandInService.Run("ip", "link set zrtest0 up"));
                Assert.True(StandInService.Run("ip", "link set zrtest1 up"));

                // PhysicalAddress.ToString gives hex digits without separators, so the colons are
                // removed from the event's address before comparing.
                string strMACAddress = NetworkInterface.GetAllNetworkInterfaces().Single(x => x.Name == "zrtest0").GetPhysicalAddress().ToString();
                Assert.True(StandInService.WaitFor(() => queueMACAddress.Any(x => x.Replace(":", "") == strMACAddress)));
                // The interface must also appear in the connected list, which may update later
                // than the event, so it is polled for as well.
                Assert.True(StandInService.WaitFor(() => BWCServiceController.GetCurrentlyConnectedNetworkInterfaceInfoList().Any(x => x.Name == "zrtest0")));
            }
            finally
            {
                BWCServiceController.NetworkInterfaceConnected -= onNetworkInterfaceConnected;
                // Deleting one end of a veth pair removes both ends. This runs in finally even
                // when an assertion failed, and its result is ignored.
                StandInService.Run("ip", "link del zrtest0");
            }
        }
    }
}
