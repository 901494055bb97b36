// Stand-in for the Killer Network Service's activity rules and group boost (see BandwidthControlManager.cs):
// it keeps the rules and lists its clients set.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace MibeNo
{
    /// <summary>
    /// service actions: a service name, a start type, a state to bring it to, and whether to wait for it
    /// </summary>
    class ServiceActionList
    {
        internal string[] ServiceName = new string[0];
        internal int[] ServiceStartType = new int[0];
        internal int[] ServiceState = new int[0];
        internal bool[] Wait = new bool[0];
    }

    /// <summary>
    /// activity rules: what to do with services when the connection count of a priority changes
    /// </summary>
    class ActivityManager : ServiceObject, IActivityManager
    {
        static readonly Dictionary<Tuple<int, int, int>, ServiceActionList> _dictionaryRule = new Dictionary<Tuple<int, int, int>, ServiceActionList>();
        static int _iActivityRulesMode;

        public int ActivityRulesMode
        {
            get { Check(); return _iActivityRulesMode; }
            set { Check(); _iActivityRulesMode = value; }
        }

        public void ClearPriorityConnectionCountTriggeredRules()
        {
            Check();
            lock (_dictionaryRule)
            {
                _dictionaryRule.Clear();
            }
        }

        public void GetPriorityConnectionCountTriggeredRuleList(out int[] ppArrayPriority, out int[] ppArrayCurrentPortCount, out int[] ppArrayPreviousPortCount)
        {
            Check();
            lock (_dictionaryRule)
            {
                ppArrayPriority = _dictionaryRule.Keys.Select(x => x.Item1).ToArray();
                ppArrayCurrentPortCount = _dictionaryRule.Keys.Select(x => x.Item2).ToArray();
                ppArrayPreviousPortCount = _dictionaryRule.Keys.Select(x => x.Item3).ToArray();
            }
        }

        public void GetPriorityConnectionCountTriggeredRule(int lPriority, int lCurrentPortCount, int lPreviousPortCount, out string[] ppArrayServiceName, out int[] ppArrayServiceState, out bool[] ppArrayWait)
        {
            Check();
            lock (_dictionaryRule)
            {
                ServiceActionList serviceActionList;
                if (!_dictionaryRule.TryGetValue(Tuple.Create(lPriority, lCurrentPortCount, lPreviousPortCount), out serviceActionList))
                {
                    throw new ArgumentException("no activity rule has that trigger");
                }
                ppArrayServiceName = serviceActionList.ServiceName;
                ppArrayServiceState = serviceActionList.ServiceState;
                ppArrayWait = serviceActionList.Wait;
            }
        }

        public void SetPriorityConnectionCountTriggeredRule(int lPriority, int lCurrentPortCount, int lPreviousPortCount, string[] pArrayServiceName, int[] pArrayServiceState, bool[] pArrayWait)
        {
            Check();
            lock (_dictionaryRule)
            {
                _dictionaryRule[Tuple.Create(lPriority, lCurrentPortCount, lPreviousPortCount)] = new ServiceActionList { ServiceName = pArrayServiceName, ServiceState = pArrayServiceState, Wait = pArrayWait };
            }
        }

        public void RemovePriorityConnectionCountTriggeredRule(int lPriority, int lCurrentPortCount, int lPreviousPortCount)
        {
            Check();
            lock (_dictionaryRule)
            {
                _dictionaryRule.Remove(Tuple.Create(lPriority, lCurrentPortCount, lPreviousPortCount));
            }
        }
    }

    /// <summary>
    /// group boost: its state, and the service actions of each boosted priority and category
    /// </summary>
    class GroupBoostManager : ServiceObject, IGroupBoostManager
    {
        static readonly object _oLock = new object();
        static readonly Dictionary<int, ServiceActionList> _dictionaryPriority = new Dictionary<int, ServiceActionList>();
        static readonly Dictionary<string, ServiceActionList> _dictionaryCategory = new Dictionary<string, ServiceActionList>();
        static int _iGroupBoostEnabledState = (int)GroupBoostState.GROUPBOOSTSTATE_MANUAL_OFF;

        public int GroupBoostEnabledState
        {
            get { Check(); return _iGroupBoostEnabledState; }
            set { Check(); _iGroupBoostEnabledState = value; }
        }

        public void ClearBoostedGroups()
        {
            Check();
            lock (_oLock)
            {
                _dictionaryPriority.Clear();
                _dictionaryCategory.Clear();
            }
        }

        /// <summary>
        /// the memory that the running processes of the boosted groups' services take; no CPU share is measured
        /// </summary>
        public void GetBoostedGroupActiveStastics(out int plCPUUsage, out long pi64MemoryUsage, out int plReserved1, out int plReserved2)
        {
            Check();
            HashSet<string> hashSetServiceName;
            lock (_oLock)
            {
                hashSetServiceName = new HashSet<string>(_dictionaryPriority.Values.Concat(_dictionaryCategory.Values).SelectMany(x => x.ServiceName).Where(x => null != x), StringComparer.OrdinalIgnoreCase);
            }
            plCPUUsage = 0;
            pi64MemoryUsage = 0;
            foreach (Process process in Process.GetProcesses())
            {
                try
                {
                    pi64MemoryUsage += hashSetServiceName.Contains(process.ProcessName) ? process.WorkingSet64 : 0;
                }
                catch (Exception)
                {
                    // the process has ended
                }
            }
            plReserved1 = 0;
            plReserved2 = 0;
        }

        public void GetBoostedGroupPriorityList(out int[] ppArraylPriority)
        {
            Check();
            lock (_oLock)
            {
                ppArraylPriority = _dictionaryPriority.Keys.ToArray();
            }
        }

        static void Get<T>(Dictionary<T, ServiceActionList> dictionary, T key, out string[] ppArrayServiceName, out int[] ppArrayServiceStartType, out int[] ppArrayServiceState, out bool[] ppArrayWait)
        {
            lock (_oLock)
            {
                ServiceActionList serviceActionList;
                if (!dictionary.TryGetValue(key, out serviceActionList))
                {
                    serviceActionList = new ServiceActionList();
                }
                ppArrayServiceName = serviceActionList.ServiceName;
                ppArrayServiceStartType = serviceActionList.ServiceStartType;
                ppArrayServiceState = serviceActionList.ServiceState;
                ppArrayWait = serviceActionList.Wait;
            }
        }

        static void Set<T>(Dictionary<T, ServiceActionList> dictionary, T key, string[] pArrayServiceName, int[] pArrayServiceStartType, int[] pArrayServiceState, bool[] pArrayWait)
        {
            lock (_oLock)
            {
                dictionary[key] = new ServiceActionList { ServiceName = pArrayServiceName, ServiceStartType = pArrayServiceStartType, ServiceState = pArrayServiceState, Wait = pArrayWait };
            }
        }

        public void GetBoostedGroupPriorityActionList(int lPriority, out string[] ppArrayServiceName, out int[] ppArrayServiceStartType, out int[] ppArrayServiceState, out bool[] ppArrayWait)
        {
            Check();
            Get(_dictionaryPriority, lPriority, out ppArrayServiceName, out ppArrayServiceStartType, out ppArrayServiceState, out ppArrayWait);
        }

        public void SetBoostedGroupPriorityActionList(int lPriority, string[] pArrayServiceName, int[] pArrayServiceStartType, int[] pArrayServiceState, bool[] pArrayWait)
        {
            Check();
            Set(_dictionaryPriority, lPriority, pArrayServiceName, pArrayServiceStartType, pArrayServiceState, pArrayWait);
        }

        public void ClearBoostedGroupPriorityActionList(int lPriority)
        {
            Check();
            lock (_oLock)
            {
                _dictionaryPriority.Remove(lPriority);
            }
        }

        public void GetBoostedGroupCategoryList(out string[] ppArrayCategory)
        {
            Check();
            lock (_oLock)
            {
                ppArrayCategory = _dictionaryCategory.Keys.ToArray();
            }
        }

        public void GetBoostedGroupCategoryActionList(string bstrCategory, out string[] ppArrayServiceName, out int[] ppArrayServiceStartType, out int[] ppArrayServiceState, out bool[] ppArrayWait)
        {
            Check();
            Get(_dictionaryCategory, bstrCategory, out ppArrayServiceName, out ppArrayServiceStartType, out ppArrayServiceState, out ppArrayWait);
        }

        public void SetBoostedGroupCategoryActionList(string bstrCategory, string[] pArrayServiceName, int[] pArrayServiceStartType, int[] pArrayServiceState, bool[] pArrayWait)
        {
            Check();
            Set(_dictionaryCategory, bstrCategory, pArrayServiceName, pArrayServiceStartType, pArrayServiceState, pArrayWait);
        }

        public void ClearBoostedGroupCategoryActionList(string bstrCategory)
        {
            Check();
            lock (_oLock)
            {
                _dictionaryCategory.Remove(bstrCategory);
            }
        }
    }
}
