/*
 * Tests two managers reached through _killerNetworkService: the activity manager's
 * connection-count rules and the group boost manager's priority and category action lists. Each
 * test turns its feature on and clears any earlier entries. It then sets entries, reads them back
 * and checks their fields, removes them and turns the feature off again, so no entries or enabled
 * state carry into other tests.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using KillerService;
using MibeNo;
using Xunit;

namespace ZenviRio.Tests
{
    public class ActivityAndGroupBoostTests : ServiceTestBase
    {
        [Fact]
        public void KeepsActivityRules()
        {
            IActivityManager activityManager = _killerNetworkService.ActivityManager;
            Assert.True(activityManager.SetActivityRulesEnabled(true));
            Assert.True(activityManager.GetActivityRulesEnabled(out bool bEnabled));
            Assert.True(bEnabled);
            // Clearing first means the later Single() and Assert.Empty checks depend only on the
            // rule this test adds.
            Assert.True(activityManager.ClearPriorityConnectionCountTriggeredRules());

            // Of the three constructor arguments, only the second is checked below: it reads back
            // as CurrentPortCount 10.
            var priorityConnectionCountTriggeredInfo = new PriorityConnectionCountTriggeredInfo(1, 10, 0);
            Assert.True(activityManager.SetPriorityConnectionCountTriggeredRule(priorityConnectionCountTriggeredInfo, new List<IServiceActionInfo> { new ServiceActionInfo("wuauserv", ServiceState.SERVICESTATE_STOPPED, true) }));
            Assert.True(activityManager.GetPriorityConnectionCountTriggeredRules(out List<Tuple<IPriorityConnectionCountTriggeredInfo, List<IServiceActionInfo>>> listRule));
            Tuple<IPriorityConnectionCountTriggeredInfo, List<IServiceActionInfo>> tupleRule = listRule.Single();
            Assert.Equal(10, tupleRule.Item1.CurrentPortCount);
            // The tuple compares the action's name, target state and wait flag in one assertion,
            // each as it was passed to the setter.
            Assert.Equal(("wuauserv", ServiceState.SERVICESTATE_STOPPED, true), (tupleRule.Item2.Single().Name, tupleRule.Item2.Single().ServiceState, tupleRule.Item2.Single().Wait));

            // Removing with the same info object that was added must leave the rule list empty,
            // not just shorter.
            Assert.True(activityManager.RemovePriorityConnectionCountTriggeredRule(priorityConnectionCountTriggeredInfo));
            Assert.True(activityManager.GetPriorityConnectionCountTriggeredRules(out listRule));
            Assert.Empty(listRule);
            // Turns rules back off for later tests; the return value is not checked.
            activityManager.SetActivityRulesEnabled(false);
        }

        [Fact]
        public void KeepsBoostedGroupsByPriorityAndCategory()
        {
            IGroupBoostManager groupBoostManager = _killerNetworkService.GroupBoostManager;
            Assert.True(groupBoostManager.SetGroupBoostEnabledState(GroupBoostState.GROUPBOOSTSTATE_MANUAL_ON));
            Assert.True(groupBoostManager.GetGroupBoostEnabledState(out GroupBoostState groupBoostState));
            Assert.Equal(GroupBoostState.GROUPBOOSTSTATE_MANUAL_ON, groupBoostState);
            Assert.True(groupBoostManager.ClearBoostedGroups());

            // a list takes only its own priority's or category's actions
            Assert.True(groupBoostManager.SetBoostedGroupPriorityActionList(1, new List<IGroupBoostActionInfo> { GroupBoostActionInfoFactory.CreateGroupBoostActionInfo(1, Process.GetCurrentProcess().ProcessName, ServiceStart.SERVICESTART_DEMAND, ServiceState.SERVICESTATE_RUNNING, false), GroupBoostActionInfoFactory.CreateGroupBoostActionInfo(2, "spooler", ServiceStart.SERVICESTART_DEMAND, ServiceState.SERVICESTATE_RUNNING, false) }));
            // The Single() check on the Gaming list further down shows that only the Gaming entry,
            // which disables and stops spooler, was kept.
            Assert.True(groupBoostManager.SetBoostedGroupCategoryActionList("Gaming", new List<IGroupBoostActionInfo> { GroupBoostActionInfoFactory.CreateGroupBoostActionInfo("Gaming", "spooler", ServiceStart.SERVICESTART_DISABLED, ServiceState.SERVICESTATE_STOPPED, true), GroupBoostActionInfoFactory.CreateGroupBoostActionInfo("Voice", "wuauserv", ServiceStart.SERVICESTART_DISABLED, ServiceState.SERVICESTATE_STOPPED, true) }));
            // A list with no actions is refused, and no Empty key appears among the categories
            // read back.
            Assert.False(groupBoostManager.SetBoostedGroupCategoryActionList("Empty", new List<IGroupBoostActionInfo>()));

            Assert.True(groupBoostManager.GetBoostedGroupPriorityList(out Dictionary<int, List<IGroupBoostActionInfo>> dictionaryPriority));
            // Priority 1 keeps only the action naming this test's own process, and its type reads
            // back as ePriority.
            IGroupBoostActionInfo groupBoostActionInfo = dictionaryPriority[1].Single();
            Assert.Equal((GroupBoostActionInfoType.ePriority, Process.GetCurrentProcess().ProcessName, ServiceStart.SERVICESTART_DEMAND), (groupBoostActionInfo.Type, groupBoostActionInfo.ServiceName, groupBoostActionInfo.ServiceStartType));
            Assert.True(groupBoostManager.GetBoostedGroupCategoryList(out Dictionary<string, List<IGroupBoostActionInfo>> dictionaryCategory));
            // Keys is compared as a sequence, so Gaming must be the only category stored.
            Assert.Equal(new[] { "Gaming" }, dictionaryCategory.Keys);
            Assert.Equal(ServiceState.SERVICESTATE_STOPPED, dictionaryCategory["Gaming"].Single().ServiceState);

            // the memory of the running processes of the boosted services: this test's process is one
            Assert.True(groupBoostManager.GetBoostedGroupActiveStastics(out int iCPUUsage, out long lMemoryUsage));
            // The CPU figure is read but not checked; memory must be positive while this process
            // runs.
            Assert.True(lMemoryUsage > 0);

            Assert.True(groupBoostManager.ClearBoostedGroupPriorityActionList(1));
            Assert.True(groupBoostManager.ClearBoostedGroupCategoryActionList("Gaming"));
            // This overload returns only the priority numbers, so an empty list shows that
            // clearing priority 1 removed its key and did not leave an empty entry.
            Assert.True(groupBoostManager.GetBoostedGroupPriorityList(out List<int> listPriorities));
            Assert.Empty(listPriorities);
            // Switches boosting to manual off for later tests; the return value is not checked.
            groupBoostManager.SetGroupBoostEnabledState(GroupBoostState.GROUPBOOSTSTATE_MANUAL_OFF);
        }
    }
}
