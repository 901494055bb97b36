/*
 * Tests the multi-interface manager: its mode switches and its two routing managers. The service
 * picks Type1 unless the registry value MultiInterfaceRoutingManagerType says otherwise. The Type2
 * test writes that value with StandInService.Set and then shuts the service down and initializes
 * it again, so that the new value is read. StandInService.Dispose deletes the value after the
 * test. The routing object is asked for by interface type, and asking for the type that is not in
 * use yields null.
 */
using System.Collections.Generic;
using System.Linq;
using KillerService;
using MibeNo;
using Xunit;

namespace ZenviRio.Tests
{
    public class MultiInterfaceManagerTests : ServiceTestBase
    {
        IMultiInterfaceManager MultiInterfaceManager
        {
            get { return _killerNetworkService.MultiInterfaceManager; }
        }

        [Fact]
        public void SwitchesTheMultiInterfaceModes()
        {
            // each switch is set and then read back; enabling is switched off again at the end of
            // the test.
            Assert.True(MultiInterfaceManager.SetMultiInterfaceEnabled(true));
            Assert.True(MultiInterfaceManager.GetMultiInterfaceEnabled(out bool bEnabled));
            Assert.True(bEnabled);
            Assert.True(MultiInterfaceManager.SetMultiInterfaceSmartRedirectionEnabled(true));
            Assert.True(MultiInterfaceManager.GetMultiInterfaceSmartRedirectionEnabled(out bEnabled));
            Assert.True(bEnabled);
            Assert.True(MultiInterfaceManager.SetMultiInterfacePriorityMappingMode(MultiInterfacePriorityMappingMode.MULTIINTERFACEPRIORITYMAPPINGMODE_AUTO));
            Assert.True(MultiInterfaceManager.GetMultiInterfacePriorityMappingMode(out MultiInterfacePriorityMappingMode eMode));
            Assert.Equal(MultiInterfacePriorityMappingMode.MULTIINTERFACEPRIORITYMAPPINGMODE_AUTO, eMode);
            MultiInterfaceManager.SetMultiInterfaceEnabled(false);
        }

        [Fact]
        public void RoutesByPriorityWithType1()
        {
            // with no routing type value in the registry, the service uses Type1.
            Assert.Equal(MultiInterfaceRoutingManagerType.Type1, MultiInterfaceManager.RoutingType);
            // asking for the other interface type yields null, so a caller has to check
            // RoutingType before using the result.
            Assert.Null(MultiInterfaceManager.MultiInterfaceRoutingObject<IMultiInterfaceRoutingManagerType2>());
            IMultiInterfaceRoutingManagerType1 multiInterfaceRoutingManagerType1 = MultiInterfaceManager.MultiInterfaceRoutingObject<IMultiInterfaceRoutingManagerType1>();
            // cleared first, so the configured list is empty whatever earlier tests left behind.
            Assert.True(multiInterfaceRoutingManagerType1.Clear());

            // while none is configured, the active routing is that of the connected interfaces, and the configured one is empty: a failure
            Assert.True(multiInterfaceRoutingManagerType1.GetMultiInterfacePriorityRouting(true, out List<IMultiInterfacePriority> listMultiInterfacePriority));
            Assert.False(multiInterfaceRoutingManagerType1.GetMultiInterfacePriorityRouting(false, out List<IMultiInterfacePriority> listConfigured));
            // a failed configured read still hands back an empty list, not null.
            Assert.Empty(listConfigured);

            // the MAC of a connected interface, so one of the configured entries matches a live
            // interface.
            string strMACAddress = listMultiInterfacePriority.First().MACAddress;
            // entries are given out of order: priority 2 (wireless) comes before priority 1
            // (wired).
            var listSet = new List<IMultiInterfacePriority>
            {
                new MultiInterfacePriority(2, NetworkInterfaceType_Type.NETWORKINTERFACETYPE_TYPE_WIRELESS, "00:00:5E:00:53:01"),
                new MultiInterfacePriority(1, NetworkInterfaceType_Type.NETWORKINTERFACETYPE_TYPE_WIRED, strMACAddress),
            };
            Assert.True(multiInterfaceRoutingManagerType1.SetMultiInterfacePriorityRouting(listSet));
            Assert.True(multiInterfaceRoutingManagerType1.GetMultiInterfacePriorityRouting(false, out listMultiInterfacePriority));
            // the configured list comes back ordered by priority: strMACAddress (1) comes before
            // the wireless MAC (2), despite the order in which they were set.
            Assert.Equal(new[] { strMACAddress, "00:00:5E:00:53:01" }, listMultiInterfacePriority.Select(x => x.MACAddress));
            Assert.True(multiInterfaceRoutingManagerType1.GetMultiInterfacePriorityRouting(true, out listMultiInterfacePriority));
            // the active read keeps only connected interfaces: the wireless MAC matches none, so
            // only the wired entry remains.
            Assert.Equal(strMACAddress, listMultiInterfacePriority.Single().MACAddress);
            multiInterfaceRoutingManagerType1.Clear();
        }

        [Fact]
        public void RoutesByPriorityTypeOrderAndSignalWithType2()
        {
            // written before the shutdown, because the routing type is read when the service
            // initializes.
            StandInService.Set("MultiInterfaceRoutingManagerType", 2);
            _killerNetworkService.Shutdown();
            Assert.True(_killerNetworkService.Initialize());

            Assert.Equal(MultiInterfaceRoutingManagerType.Type2, MultiInterfaceManager.RoutingType);
            IMultiInterfaceRoutingManagerType2 multiInterfaceRoutingManagerType2 = MultiInterfaceManager.MultiInterfaceRoutingObject<IMultiInterfaceRoutingManagerType2>();
            Assert.True(multiInterfaceRoutingManagerType2.Clear());
            // Type2 keeps a priority list the same way Type1 does; a single wired entry is set and
            // then read back.
            Assert.True(multiInterfaceRoutingManagerType2.SetMultiInterfacePriorityRouting(new List<IMultiInterfacePriority> { new MultiInterfacePriority(1, NetworkInterfaceType_Type.NETWORKINTERFACETYPE_TYPE_WIRED, "00:00:5E:00:53:02") }));
            Assert.True(multiInterfaceRoutingManagerType2.GetMultiInterfacePriorityRouting(false, out List<IMultiInterfacePriority> listMultiInterfacePriority));
            Assert.Equal("00:00:5E:00:53:02", listMultiInterfacePriority.Single().MACAddress);

            // the type order puts wireless ahead of wired; the read returns it with wireless
            // first.
            Assert.True(multiInterfaceRoutingManagerType2.SetTypeOrder(new List<NetworkInterfaceType_Type> { NetworkInterfaceType_Type.NETWORKINTERFACETYPE_TYPE_WIRELESS, NetworkInterfaceType_Type.NETWORKINTERFACETYPE_TYPE_WIRED }));
            Assert.True(multiInterfaceRoutingManagerType2.GetTypeOrder(out IList<NetworkInterfaceType_Type> listType));
            Assert.Equal(NetworkInterfaceType_Type.NETWORKINTERFACETYPE_TYPE_WIRELESS, listType.First());
            // a plain property, set to -65 and read back unchanged.
            multiInterfaceRoutingManagerType2.SignalStrengthMinimum = -65;
            Assert.Equal(-65, multiInterfaceRoutingManagerType2.SignalStrengthMinimum);

            Assert.True(multiInterfaceRoutingManagerType2.Clear());
            // Clear also resets the signal minimum, to -80, so it clears more than the priority
            // list.
            Assert.Equal(-80, multiInterfaceRoutingManagerType2.SignalStrengthMinimum);
        }
    }
}
