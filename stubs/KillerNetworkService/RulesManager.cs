// Stand-in for the Killer Network Service's rules and categories (see BandwidthControlManager.cs):
// the applications are this machine's processes; the rules and categories are those its clients set.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace MibeNo
{
    /// <summary>
    /// a rule for an application, a domain or a category
    /// </summary>
    class Rule
    {
        internal string NameRoot = "";
        internal string Category = "";
        internal bool Hidden;
        internal bool Pinned;
        internal int Priority = RulesManager.iDefaultPriority;
        internal int BandwidthLimitUp = -1;
        internal int BandwidthLimitDown = -1;
    }

    /// <summary>
    /// an application or domain as the lists report it
    /// </summary>
    class ProcessDomainEntry
    {
        internal string Name;
        internal string Description = "";
        internal string ImagePath = "";
        internal bool Active;
        internal long BandwidthUsageUp;
        internal long BandwidthUsageDown;
    }

    /// <summary>
    /// the service's application and domain rules
    /// </summary>
    class RulesManager : ServiceObject, IRulesManager
    {
        internal const int iDefaultPriority = 3;

        internal static readonly object _oLock = new object();
        static readonly Dictionary<string, Rule> _dictionaryProcessRule = new Dictionary<string, Rule>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<string, Rule> _dictionaryDomainRule = new Dictionary<string, Rule>(StringComparer.OrdinalIgnoreCase);
        static readonly List<string> _listRecentDomain = new List<string>();

        /// <summary>
        /// the running processes of this machine, one entry a name, with the bytes they wrote and read
        /// </summary>
        static List<ProcessDomainEntry> GetProcesses()
        {
            var dictionaryProcessDomainEntry = new Dictionary<string, ProcessDomainEntry>();
            foreach (Process process in Process.GetProcesses())
            {
                try
                {
                    ProcessDomainEntry processDomainEntry;
                    if (!dictionaryProcessDomainEntry.TryGetValue(process.ProcessName, out processDomainEntry))
                    {
                        processDomainEntry = new ProcessDomainEntry { Name = process.ProcessName, Description = process.ProcessName, Active = true };
                        dictionaryProcessDomainEntry[process.ProcessName] = processDomainEntry;
                    }
                    foreach (string strLine in File.ReadAllLines("/proc/" + process.Id + "/io"))
                    {
                        if (strLine.StartsWith("wchar:"))
                        {
                            processDomainEntry.BandwidthUsageUp += long.Parse(strLine.Substring(6));
                        }
                        else if (strLine.StartsWith("rchar:"))
                        {
                            processDomainEntry.BandwidthUsageDown += long.Parse(strLine.Substring(6));
                        }
                    }
                    processDomainEntry.ImagePath = process.MainModule.FileName;
                }
                catch (Exception)
                {
                    // the process has ended, or its counters or image cannot be read
                }
            }
            return dictionaryProcessDomainEntry.Values.ToList();
        }

        static Rule FindRule(Dictionary<string, Rule> dictionaryRule, string strName)
        {
            Rule rule;
            if (dictionaryRule.TryGetValue(strName, out rule))
            {
                return rule;
            }
            return dictionaryRule.Values.FirstOrDefault(x => Regex.IsMatch(strName, x.NameRoot, RegexOptions.IgnoreCase)) ?? new Rule();
        }

        static void GetList(Dictionary<string, Rule> dictionaryRule, List<ProcessDomainEntry> listProcessDomainEntry, bool bActive, out string[] ppArrayName, out string[] ppArrayDescription, out string[] ppArrayImagePath, out bool[] ppArrayActive, out int[] ppArrayNetworkInterfaceInfoID, out int[] ppArrayRuleState, out long[] ppArrayBandwidthUsageUp, out long[] ppArrayBandwidthUsageDown, out long[] ppArrayBandwidthDroppedUp, out long[] ppArrayBandwidthDroppedDown, out int[] ppArrayAverageLatencyUp, out int[] ppArrayAverageLatencyDown)
        {
            lock (_oLock)
            {
                if (!bActive)
                {
                    listProcessDomainEntry.AddRange(dictionaryRule.Keys.Where(x => !listProcessDomainEntry.Exists(y => string.Equals(x, y.Name, StringComparison.OrdinalIgnoreCase))).Select(x => new ProcessDomainEntry { Name = x }));
                }

                int iNetworkInterfaceInfoID = NetworkManager.GetRoutingInterfaceID();

                ppArrayName = listProcessDomainEntry.Select(x => x.Name).ToArray();
                ppArrayDescription = listProcessDomainEntry.Select(x => x.Description).ToArray();
                ppArrayImagePath = listProcessDomainEntry.Select(x => x.ImagePath).ToArray();
                ppArrayActive = listProcessDomainEntry.Select(x => x.Active).ToArray();
                ppArrayNetworkInterfaceInfoID = listProcessDomainEntry.Select(x => x.Active ? iNetworkInterfaceInfoID : -1).ToArray();
                ppArrayRuleState = listProcessDomainEntry.Select(x => (int)GetRuleState(dictionaryRule, x.Name)).ToArray();
                ppArrayBandwidthUsageUp = listProcessDomainEntry.Select(x => x.BandwidthUsageUp).ToArray();
                ppArrayBandwidthUsageDown = listProcessDomainEntry.Select(x => x.BandwidthUsageDown).ToArray();
                ppArrayBandwidthDroppedUp = new long[listProcessDomainEntry.Count];
                ppArrayBandwidthDroppedDown = new long[listProcessDomainEntry.Count];
                ppArrayAverageLatencyUp = new int[listProcessDomainEntry.Count];
                ppArrayAverageLatencyDown = new int[listProcessDomainEntry.Count];
            }
        }

        static RuleState GetRuleState(Dictionary<string, Rule> dictionaryRule, string strName)
        {
            Rule rule = FindRule(dictionaryRule, strName);
            if (!dictionaryRule.ContainsValue(rule))
            {
                return RuleState.RULESTATE_DOESNOTEXISTS;
            }
            return rule.Hidden ? RuleState.RULESTATE_HIDDEN : RuleState.RULESTATE_EXISTS;
        }

        static void GetRule(Dictionary<string, Rule> dictionaryRule, string bstrName, out string pbstrCategory, out bool pbHidden, out bool pbPinned, out int plPriority, out int plBandwidthLimitUp, out int plBandwidthLimitDown)
        {
            lock (_oLock)
            {
                Rule rule = FindRule(dictionaryRule, bstrName);
                pbstrCategory = rule.Category;
                pbHidden = rule.Hidden;
                pbPinned = rule.Pinned;
                plPriority = rule.Priority;
                plBandwidthLimitUp = rule.BandwidthLimitUp;
                plBandwidthLimitDown = rule.BandwidthLimitDown;
            }
        }

        static void SetRule(Dictionary<string, Rule> dictionaryRule, string bstrName, string bstrNameRoot, string bstrCategory, bool bHidden, bool bPinned, int lPriority, int lBandwidthLimitUp, int lBandwidthLimitDown)
        {
            lock (_oLock)
            {
                dictionaryRule[bstrName] = new Rule { NameRoot = bstrNameRoot, Category = bstrCategory ?? "", Hidden = bHidden, Pinned = bPinned, Priority = lPriority, BandwidthLimitUp = lBandwidthLimitUp, BandwidthLimitDown = lBandwidthLimitDown };
                if (!string.IsNullOrEmpty(bstrCategory) && !CategoriesManager._dictionaryCategoryRule.ContainsKey(bstrCategory))
                {
                    CategoriesManager._dictionaryCategoryRule[bstrCategory] = new Rule();
                }
            }
        }

        public void GetProcessList(bool bActive, out string[] ppArrayName, out string[] ppArrayDescription, out string[] ppArrayImagePath, out bool[] ppArrayActive, out int[] ppArrayNetworkInterfaceInfoID, out int[] ppArrayRuleState, out long[] ppArrayBandwidthUsageUp, out long[] ppArrayBandwidthUsageDown, out long[] ppArrayBandwidthDroppedUp, out long[] ppArrayBandwidthDroppedDown, out int[] ppArrayAverageLatencyUp, out int[] ppArrayAverageLatencyDown)
        {
            Check();
            GetList(_dictionaryProcessRule, GetProcesses(), bActive, out ppArrayName, out ppArrayDescription, out ppArrayImagePath, out ppArrayActive, out ppArrayNetworkInterfaceInfoID, out ppArrayRuleState, out ppArrayBandwidthUsageUp, out ppArrayBandwidthUsageDown, out ppArrayBandwidthDroppedUp, out ppArrayBandwidthDroppedDown, out ppArrayAverageLatencyUp, out ppArrayAverageLatencyDown);
        }

        /// <summary>
        /// the domains with rules; no domain lookups of this machine are seen, so none is active
        /// </summary>
        public void GetDomainList(bool bActive, out string[] ppArrayName, out string[] ppArrayDescription, out string[] ppArrayImagePath, out bool[] ppArrayActive, out int[] ppArrayNetworkInterfaceInfoID, out int[] ppArrayRuleState, out long[] ppArrayBandwidthUsageUp, out long[] ppArrayBandwidthUsageDown, out long[] ppArrayBandwidthDroppedUp, out long[] ppArrayBandwidthDroppedDown, out int[] ppArrayAverageLatencyUp, out int[] ppArrayAverageLatencyDown)
        {
            Check();
            GetList(_dictionaryDomainRule, new List<ProcessDomainEntry>(), bActive, out ppArrayName, out ppArrayDescription, out ppArrayImagePath, out ppArrayActive, out ppArrayNetworkInterfaceInfoID, out ppArrayRuleState, out ppArrayBandwidthUsageUp, out ppArrayBandwidthUsageDown, out ppArrayBandwidthDroppedUp, out ppArrayBandwidthDroppedDown, out ppArrayAverageLatencyUp, out ppArrayAverageLatencyDown);
        }

        public void GetProcessRule(string bstrName, out string pbstrCategory, out bool pbHidden, out bool pbPinned, out int plPriority, out int plBandwidthLimitUp, out int plBandwidthLimitDown)
        {
            Check();
            GetRule(_dictionaryProcessRule, bstrName, out pbstrCategory, out pbHidden, out pbPinned, out plPriority, out plBandwidthLimitUp, out plBandwidthLimitDown);
        }

        public void GetDomainRule(string bstrName, out string pbstrCategory, out bool pbHidden, out bool pbPinned, out int plPriority, out int plBandwidthLimitUp, out int plBandwidthLimitDown)
        {
            Check();
            GetRule(_dictionaryDomainRule, bstrName, out pbstrCategory, out pbHidden, out pbPinned, out plPriority, out plBandwidthLimitUp, out plBandwidthLimitDown);
        }

        public void GetRecentDomainList(out string[] ppArrayDomainName)
        {
            Check();
            lock (_oLock)
            {
                ppArrayDomainName = _listRecentDomain.ToArray();
            }
        }

        public void SetProcessRule(string bstrName, string bstrNameRoot, string bstrCategory, bool bHidden, bool bPinned, int lPriority, int lBandwidthLimitUp, int lBandwidthLimitDown)
        {
            Check();
            SetRule(_dictionaryProcessRule, bstrName, bstrNameRoot, bstrCategory, bHidden, bPinned, lPriority, lBandwidthLimitUp, lBandwidthLimitDown);
        }

        public void SetDomainRule(string bstrName, string bstrNameRoot, string bstrCategory, bool bHidden, bool bPinned, int lPriority, int lBandwidthLimitUp, int lBandwidthLimitDown)
        {
            Check();
            SetRule(_dictionaryDomainRule, bstrName, bstrNameRoot, bstrCategory, bHidden, bPinned, lPriority, lBandwidthLimitUp, lBandwidthLimitDown);
            lock (_oLock)
            {
                _listRecentDomain.Remove(bstrName);
                _listRecentDomain.Insert(0, bstrName);
            }
        }

        public void ClearProcessDomainRules()
        {
            Check();
            lock (_oLock)
            {
                _dictionaryProcessRule.Clear();
                _dictionaryDomainRule.Clear();
                _listRecentDomain.Clear();
            }
        }
    }

    /// <summary>
    /// the service's categories: those its clients set, and those their rules name
    /// </summary>
    class CategoriesManager : ServiceObject, ICategoriesManager
    {
        internal static readonly Dictionary<string, Rule> _dictionaryCategoryRule = new Dictionary<string, Rule>();

        public void GetCategoryList(out string[] ppArrayCategoryName)
        {
            Check();
            lock (RulesManager._oLock)
            {
                ppArrayCategoryName = _dictionaryCategoryRule.Keys.ToArray();
            }
        }

        public void GetCategoryRule(string bstrName, out bool pbHidden, out bool pbPinned, out int plPriority, out int plBandwidthLimitUp, out int plBandwidthLimitDown)
        {
            Check();
            lock (RulesManager._oLock)
            {
                Rule rule;
                if (!_dictionaryCategoryRule.TryGetValue(bstrName, out rule))
                {
                    rule = new Rule();
                }
                pbHidden = rule.Hidden;
                pbPinned = rule.Pinned;
                plPriority = rule.Priority;
                plBandwidthLimitUp = rule.BandwidthLimitUp;
                plBandwidthLimitDown = rule.BandwidthLimitDown;
            }
        }

        public void SetCategoryRule(string bstrName, bool bHidden, bool bPinned, int lPriority, int lBandwidthLimitUp, int lBandwidthLimitDown)
        {
            Check();
            lock (RulesManager._oLock)
            {
                _dictionaryCategoryRule[bstrName] = new Rule { Hidden = bHidden, Pinned = bPinned, Priority = lPriority, BandwidthLimitUp = lBandwidthLimitUp, BandwidthLimitDown = lBandwidthLimitDown };
            }
        }

        public void ClearCategories()
        {
            Check();
            lock (RulesManager._oLock)
            {
                _dictionaryCategoryRule.Clear();
            }
        }
    }
}
