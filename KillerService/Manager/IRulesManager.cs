/*
 * Reads and updates process and domain rules, lists recent domains, toggles rate tracking, and
 * reports a rule's share of bandwidth as up and down percentages.
 */
using System.Collections.Generic;

namespace KillerService
{
    public interface IRulesManager
    {
        bool EnableRateTracking { get; set; }

        bool ClearProcessDomainRules();
        bool GetProcessDomainlist(bool bActive, out List<IProcessDomainInfo> listProcessDomainInfo);
        bool GetRecentDomainList(out List<string> listDomains);
        bool UpdateRule(IProcessDomainInfo processDomainInfo);
        bool GetCurrentPercentageBandwidthUsage(IProcessDomainInfo processDomainInfo, out int iCurrentPercentageBandwidthUsageUp, out int iCurrentPercentageBandwidthUsageDown);
    }
}
