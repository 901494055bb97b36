/*
 * Turns activity rules on and off, and stores rules that pair a priority connection-count trigger
 * with a list of service actions.
 */
using System;
using System.Collections.Generic;

namespace KillerService
{
    public interface IActivityManager
    {
        /// <summary>
        /// The setting comes back through the out parameter, which leaves the bool return free to
        /// act as a status.
        /// </summary>
        bool GetActivityRulesEnabled(out bool bActivityRulesEnabled);
        bool SetActivityRulesEnabled(bool bActivityRulesEnabled);

        // Pairs of Connection/Process triggers and their associated list of actions.
        bool ClearPriorityConnectionCountTriggeredRules();
        bool GetPriorityConnectionCountTriggeredRules(out List<Tuple<IPriorityConnectionCountTriggeredInfo, List<IServiceActionInfo>>> listTuplePriorityConnectionCountTriggeredInfoToServiceActionInfoList);
        bool SetPriorityConnectionCountTriggeredRule(IPriorityConnectionCountTriggeredInfo priorityConnectionCountTriggeredInfo, List<IServiceActionInfo> listServiceActionInfo);
        /// <summary>
        /// Takes only the trigger, so a rule is identified by its trigger and not by its action
        /// list.
        /// </summary>
        bool RemovePriorityConnectionCountTriggeredRule(IPriorityConnectionCountTriggeredInfo priorityConnectionCountTriggeredInfo);
    }
}
