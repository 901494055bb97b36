/*
 * Manages the group-boost enabled state and two sets of action lists, one keyed by integer
 * priority and one by category name. It also reads CPU and memory statistics through out
 * parameters.
 */
using MibeNo;
using System.Collections.Generic;

namespace KillerService
{
    public interface IGroupBoostManager
    {
        bool GetGroupBoostEnabledState(out GroupBoostState groupBoostEnabledState);
        bool SetGroupBoostEnabledState(GroupBoostState groupBoostEnabledState);

        bool ClearBoostedGroups();

        /// <summary>
        /// Overloaded by out type: the dictionary form returns priorities together with their
        /// action lists, while the List&lt;int&gt; form returns only the priority keys.
        /// </summary>
        bool GetBoostedGroupPriorityList(out Dictionary<int, List<IGroupBoostActionInfo>> dictionaryPriorityToGroupBoostActionInfo);
        bool GetBoostedGroupPriorityList(out List<int> listPriorities);
        bool GetBoostedGroupPriorityActionList(int iPriority, out List<IGroupBoostActionInfo> listGroupBoostActionInfo);
        /// <summary>
        /// Stores the action list for one priority, and ClearBoostedGroupPriorityActionList takes
        /// the same key. The category methods below mirror this pattern using a category name.
        /// </summary>
        bool SetBoostedGroupPriorityActionList(int iPriority, List<IGroupBoostActionInfo> listGroupBoostActionInfo);
        bool ClearBoostedGroupPriorityActionList(int iPriority);

        bool GetBoostedGroupCategoryList(out List<string> listCategories);
        bool GetBoostedGroupCategoryList(out Dictionary<string, List<IGroupBoostActionInfo>> dictionaryCategoryToGroupBoostActionInfo);
        bool GetBoostedGroupCategoryActionList(string strCategory, out List<IGroupBoostActionInfo> listGroupBoostActionInfo);
        bool SetBoostedGroupCategoryActionList(string strCategory, List<IGroupBoostActionInfo> listGroupBoostActionInfo);
        bool ClearBoostedGroupCategoryActionList(string strCategory);

        bool GetBoostedGroupActiveStastics(out int iCPUUsage, out long lMemoryUsage);
    }
}
