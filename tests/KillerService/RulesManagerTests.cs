/*
 * Tests the rules manager, with the categories manager alongside it. It covers rules for this test
 * process and for a domain, rate tracking with its share of a network's limits, and stored
 * categories. The running test process serves as the process under test, found by its name in the
 * active list. Dispose turns rate tracking off before the base class shuts the service down, so
 * tracking ends even when an assertion fails before the test switches it off itself.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using KillerService;
using MibeNo;
using Xunit;

namespace ZenviRio.Tests
{
    public class RulesManagerTests : ServiceTestBase
    {
        public override void Dispose()
        {
            // before base.Dispose, which shuts the service down.
            _killerNetworkService.RulesManager.EnableRateTracking = false;
            base.Dispose();
        }

        [Fact]
        public void ListsThisMachinesApplicationsAndUpdatesTheirRules()
        {
            IRulesManager rulesManager = _killerNetworkService.RulesManager;
            string strProcessName = Process.GetCurrentProcess().ProcessName;
            // cleared first, so the process starts without a rule, as the state check below
            // requires.
            rulesManager.ClearProcessDomainRules();

            // true asks for the active list, which holds this running process.
            Assert.True(rulesManager.GetProcessDomainlist(true, out List<IProcessDomainInfo> listProcessDomainInfo));
            IProcessDomainInfo processDomainInfo = listProcessDomainInfo.Single(x => x.Name == strProcessName);
            Assert.True(processDomainInfo.Active);
            Assert.Equal(RuleState.RULESTATE_DOESNOTEXISTS, processDomainInfo.RuleState);

            processDomainInfo.Priority = 1;
            processDomainInfo.Category = "Gaming";
            // updating a process without a rule creates one; the read below finds its state set to
            // RULESTATE_EXISTS.
            Assert.True(rulesManager.UpdateRule(processDomainInfo));
            // a domain entry named "example.org" in category "Streaming"; it reads back pinned.
            var domainInfo = new ProcessDomainInfo("example.org", "Streaming", "", "", ProcessDomainType.eDomain, false, -1, false, true, RuleState.RULESTATE_UNKNOWN, 2, -1, -1, 0, 0, 0, 0, 0, 0);
            Assert.True(rulesManager.UpdateRule(domainInfo));

            // false lists the stored entries, including the domain, which is not a running
            // process.
            Assert.True(rulesManager.GetProcessDomainlist(false, out listProcessDomainInfo));
            processDomainInfo = listProcessDomainInfo.Single(x => x.Name == strProcessName);
            Assert.Equal((1, "Gaming", RuleState.RULESTATE_EXISTS), (processDomainInfo.Priority, processDomainInfo.Category, processDomainInfo.RuleState));
            IProcessDomainInfo domainInfoRead = listProcessDomainInfo.Single(x => x.Type == ProcessDomainType.eDomain);
            Assert.Equal(("example.org", "Streaming", true), (domainInfoRead.Name, domainInfoRead.Category, domainInfoRead.Pinned));
            Assert.True(rulesManager.GetRecentDomainList(out List<string> listDomains));
            // the updated domain also shows up in the recent-domain list, as its only entry.
            Assert.Equal(new[] { "example.org" }, listDomains);

            Assert.True(rulesManager.ClearProcessDomainRules());
            Assert.True(rulesManager.GetProcessDomainlist(false, out listProcessDomainInfo));
            // clearing removes the domain rule entirely; the process stays listed because it is
            // still running.
            Assert.DoesNotContain(listProcessDomainInfo, x => x.Type == ProcessDomainType.eDomain);
            // the process falls back to priority 3 once its rule is gone.
            Assert.Equal(RulesManagerDefaultPriority, listProcessDomainInfo.Single(x => x.Name == strProcessName).Priority);
        }

        /// <summary>
        /// the priority the service reports for a process that has no rule of its own.
        /// </summary>
        const int RulesManagerDefaultPriority = 3;

        [Fact]
        public void TracksRatesAndTheirShareOfTheNetworksLimits()
        {
            IRulesManager rulesManager = _killerNetworkService.RulesManager;
            INetworkInfo networkInfo = _killerNetworkService.NetworkManager.GetCurrentlyConnectedNetworkInfoList().First();
            networkInfo.BandwidthUp = 1000;
            networkInfo.BandwidthDown = 1000;
            // limits of 1000 up and down, refreshed so that the percentage calls below use them.
            _killerNetworkService.NetworkManager.SetNetworkInfoLimits(networkInfo);
            _killerNetworkService.NetworkManager.RefreshCachedData();
            string strProcessName = Process.GetCurrentProcess().ProcessName;

            // after enabling, a first list call and a 200 ms pause come before the traffic to be
            // measured.
            rulesManager.EnableRateTracking = true;
            rulesManager.GetProcessDomainlist(true, out List<IProcessDomainInfo> listProcessDomainInfo);
            Thread.Sleep(200);
            string strFile = System.IO.Path.GetTempFileName();
            // 10,000,000 bytes written by this process must show up as an up rate above 1,000,000
            // in the second read.
            System.IO.File.WriteAllBytes(strFile, new byte[10000000]);
            System.IO.File.Delete(strFile);
            rulesManager.GetProcessDomainlist(true, out listProcessDomainInfo);

            IProcessDomainInfo processDomainInfo = listProcessDomainInfo.Single(x => x.Name == strProcessName);
            Assert.True(processDomainInfo.BandwidthUp.Rate > 1000000);
            Assert.True(rulesManager.GetCurrentPercentageBandwidthUsage(processDomainInfo, out int iUp, out int iDown));
            // the share is rate × 100 / limit, truncated to int and not capped at 100; e.g. a rate
            // of 1,500,000 against 1000 gives 150,000.
            Assert.Equal((int)(processDomainInfo.BandwidthUp.Rate * 100 / 1000), iUp);

            // a network without limits of its own: the share is of the service's defaults, a bandwidth of this machine's
            networkInfo.BandwidthUp = -1;
            _killerNetworkService.NetworkManager.SetNetworkInfoLimits(networkInfo);
            _killerNetworkService.NetworkManager.RefreshCachedData();
            Assert.True(_killerNetworkService.NetworkManager.GetDefaultNetworkInterfaceLimits(out long lDefaultUp, out long lDefaultDown));
            Assert.True(lDefaultUp > 0);
            Assert.True(rulesManager.GetCurrentPercentageBandwidthUsage(processDomainInfo, out iUp, out iDown));
            // with no up limit of its own, the same formula divides by the default up limit
            // instead.
            Assert.Equal((int)(processDomainInfo.BandwidthUp.Rate * 100 / lDefaultUp), iUp);

            // a limit of 0 leaves the share at 0
            networkInfo.BandwidthDown = 0;
            _killerNetworkService.NetworkManager.SetNetworkInfoLimits(networkInfo);
            _killerNetworkService.NetworkManager.RefreshCachedData();
            Assert.True(rulesManager.GetCurrentPercentageBandwidthUsage(processDomainInfo, out iUp, out iDown));
            // a down limit of 0 gives a share of 0 rather than a division by zero, and the call
            // still succeeds.
            Assert.Equal(0, iDown);

            rulesManager.EnableRateTracking = false;
            rulesManager.GetProcessDomainlist(true, out listProcessDomainInfo);
            // with tracking off, a fresh list reports an up rate of 0.
            Assert.Equal(0, listProcessDomainInfo.Single(x => x.Name == strProcessName).BandwidthUp.Rate);
        }

        [Fact]
        public void KeepsCategories()
        {
            ICategoriesManager categoriesManager = _killerNetworkService.CategoriesManager;
            // the category is stored with the values false, true and 1; it reads back as pinned
            // with priority 1.
            Assert.True(categoriesManager.UpdateCategory(new CategoryInfo("Voice", false, true, 1)));
            Assert.True(categoriesManager.GetCategoryList(out List<ICategoryInfo> listCategoryInfo));
            ICategoryInfo categoryInfo = listCategoryInfo.Single(x => x.Name == "Voice");
            Assert.Equal((true, 1), (categoryInfo.Pinned, categoryInfo.Priority));

            Assert.True(categoriesManager.ClearCategories());
            Assert.True(categoriesManager.GetCategoryList(out listCategoryInfo));
            // clearing leaves no categories at all, with no defaults put back.
            Assert.Empty(listCategoryInfo);
        }
    }
}
