/*
 * Exposes the service's activity rules through IActivityManager by passing each call straight to
 * the static BWCServiceController and returning its success flag. A rule pairs a priority
 * connection-count trigger with a list of service actions. The class holds no state of its own, so
 * every read goes back to the controller and nothing is cached between calls.
 */
using System;
using System.Collections.Generic;

namespace KillerService
{
    /// <summary>
    /// activity rules, handed on to BWCServiceController
    /// </summary>
    class ActivityManager : IActivityManager
    {
        public bool GetActivityRulesEnabled(out bool bActivityRulesEnabled)
        {
            return BWCServiceController.GetActivityRulesEnabled(out bActivityRulesEnabled);
        }

        public bool SetActivityRulesEnabled(bool bActivityRulesEnabled)
        {
            return BWCServiceController.SetActivityRulesEnabled(bActivityRulesEnabled);
        }

        public bool ClearPriorityConnectionCountTriggeredRules()
        {
            return BWCServiceController.ClearPriorityConnectionCountTriggeredRules();
        }

        /// <summary>
        /// each rule's trigger with its service actions
        /// </summary>
        public bool GetPriorityConnectionCountTriggeredRules(out List<Tuple<IPriorityConnectionCountTriggeredInfo, List<IServiceActionInfo>>> listTuplePriorityConnectionCountTriggeredInfoToServiceActionInfoList)
        {
            // The result list is created before any call, so the out parameter is assigned even
            // when a later fetch reports failure.
            listTuplePriorityConnectionCountTriggeredInfoToServiceActionInfoList = new List<Tuple<IPriorityConnectionCountTriggeredInfo, List<IServiceActionInfo>>>();

            List<IPriorityConnectionCountTriggeredInfo> listPriorityConnectionCountTriggeredInfo;
            // Success is AND-ed across the list fetch and every per-rule fetch. With three rules
            // where only the second fetch fails, the method returns false but still returns three
            // pairs. The second pair holds whatever the failed call left in its out list, because
            // the loop neither stops nor skips on failure.
            bool bSuccess = BWCServiceController.GetPriorityConnectionCountTriggeredRuleList(out listPriorityConnectionCountTriggeredInfo);
            foreach (IPriorityConnectionCountTriggeredInfo priorityConnectionCountTriggeredInfo in listPriorityConnectionCountTriggeredInfo)
            {
                List<IServiceActionInfo> listServiceActionInfo;
                bSuccess &= BWCServiceController.GetPriorityConnectionCountTriggeredRule(priorityConnectionCountTriggeredInfo, out listServiceActionInfo);
                listTuplePriorityConnectionCountTriggeredInfoToServiceActionInfoList.Add(Tuple.Create(priorityConnectionCountTriggeredInfo, listServiceActionInfo));
            }

            return bSuccess;
        }

        public bool SetPriorityConnectionCountTriggeredRule(IPriorityConnectionCountTriggeredInfo priorityConnectionCountTriggeredInfo, List<IServiceActionInfo> listServiceActionInfo)
        {
            return BWCServiceController.SetPriorityConnectionCountTriggeredRule(priorityConnectionCountTriggeredInfo, listServiceActionInfo);
        }

        public bool RemovePriorityConnectionCountTriggeredRule(IPriorityConnectionCountTriggeredInfo priorityConnectionCountTriggeredInfo)
        {
            return BWCServiceController.RemovePriorityConnectionCountTriggeredRule(priorityConnectionCountTriggeredInfo);
        }
    }
}
