/*
 * Exposes group boost through IGroupBoostManager: its enabled state, the boosted priorities and
 * categories, the service actions tied to each, and active usage figures. Most methods forward to
 * BWCServiceController and return its success flag. The two dictionary overloads instead fetch the
 * list of keys and then the action list for each key, which builds a complete map in one call.
 * Priorities and categories are kept apart, so their action lists are read, set and cleared
 * through separate methods.
 */
using System.Collections.Generic;
using MibeNo;

namespace KillerService
{
    /// <summary>
    /// group boost: its state, the boosted priorities and categories with their service actions, handed on to BWCServiceController
    /// </summary>
    class GroupBoostManager : IGroupBoostManager
    {
        public bool GetGroupBoostEnabledState(out GroupBoostState groupBoostEnabledState)
        {
            return BWCServiceController.GetGroupBoostEnabledState(out groupBoostEnabledState);
        }

        public bool SetGroupBoostEnabledState(GroupBoostState groupBoostEnabledState)
        {
            return BWCServiceController.SetGroupBoostEnabledState(groupBoostEnabledState);
        }

        public bool ClearBoostedGroups()
        {
            return BWCServiceController.ClearBoostedGroups();
        }

        /// <summary>
        /// each boosted priority with its service actions
        /// </summary>
        public bool GetBoostedGroupPriorityList(out Dictionary<int, List<IGroupBoostActionInfo>> dictionaryPriorityToGroupBoostActionInfo)
        {
            // The dictionary is created before any call, so the out parameter is assigned even
            // when a fetch reports failure.
            dictionaryPriorityToGroupBoostActionInfo = new Dictionary<int, List<IGroupBoostActionInfo>>();

            List<int> listPriorities;
            // Success is AND-ed across all calls, so one failed action-list fetch makes the result
            // false while the loop still fills the other entries.
            bool bSuccess = BWCServiceController.GetBoostedGroupPriorityList(out listPriorities);
            foreach (int iPriority in listPriorities)
            {
                List<IGroupBoostActionInfo> listGroupBoostActionInfo;
                bSuccess &= BWCServiceController.GetBoostedGroupPriorityActionList(iPriority, out listGroupBoostActionInfo);
                // Unlike Add, the indexer overwrites. For a key list of [2, 5, 2], the map ends
                // with two keys, and the second fetch for 2 replaces the first.
                dictionaryPriorityToGroupBoostActionInfo[iPriority] = listGroupBoostActionInfo;
            }

            return bSuccess;
        }

        /// <summary>
        /// This overload differs from the dictionary one only in the out type, so the caller's
        /// variable type selects a bare key list or a full map.
        /// </summary>
        public bool GetBoostedGroupPriorityList(out List<int> listPriorities)
        {
            return BWCServiceController.GetBoostedGroupPriorityList(out listPriorities);
        }

        public bool GetBoostedGroupPriorityActionList(int iPriority, out List<IGroupBoostActionInfo> listGroupBoostActionInfo)
        {
            return BWCServiceController.GetBoostedGroupPriorityActionList(iPriority, out listGroupBoostActionInfo);
        }

        public bool SetBoostedGroupPriorityActionList(int iPriority, List<IGroupBoostActionInfo> listGroupBoostActionInfo)
        {
            return BWCServiceController.SetBoostedGroupPriorityActionList(iPriority, listGroupBoostActionInfo);
        }

        public bool ClearBoostedGroupPriorityActionList(int iPriority)
        {
            return BWCServiceController.ClearBoostedGroupPriorityActionList(iPriority);
        }

        public bool GetBoostedGroupCategoryList(out List<string> listCategories)
        {
            return BWCServiceController.GetBoostedGroupCategoryList(out listCategories);
        }

        /// <summary>
        /// each boosted category with its service actions
        /// </summary>
        public bool GetBoostedGroupCategoryList(out Dictionary<string, List<IGroupBoostActionInfo>> dictionaryCategoryToGroupBoostActionInfo)
        {
            dictionaryCategoryToGroupBoostActionInfo = new Dictionary<string, List<IGroupBoostActionInfo>>();

            List<string> listCategories;
            bool bSuccess = BWCServiceController.GetBoostedGroupCategoryList(out listCategories);
            foreach (string strCategory in listCategories)
            {
                List<IGroupBoostActionInfo> listGroupBoostActionInfo;
                bSuccess &= BWCServiceController.GetBoostedGroupCategoryActionList(strCategory, out listGroupBoostActionInfo);
                // The same indexer rule applies to categories: a repeated category name keeps only
                // its last fetched action list.
                dictionaryCategoryToGroupBoostActionInfo[strCategory] = listGroupBoostActionInfo;
            }

            return bSuccess;
        }

        public bool GetBoostedGroupCategoryActionList(string strCategory, out List<IGroupBoostActionInfo> listGroupBoostActionInfo)
        {
            return BWCServiceController.GetBoostedGroupCategoryActionList(strCategory, out listGroupBoostActionInfo);
        }

        public bool SetBoostedGroupCategoryActionList(string strCategory, List<IGroupBoostActionInfo> listGroupBoostActionInfo)
        {
            return BWCServiceController.SetBoostedGroupCategoryActionList(strCategory, listGroupBoostActionInfo);
        }

        public bool ClearBoostedGroupCategoryActionList(string strCategory)
        {
            return BWCServiceController.ClearBoostedGroupCategoryActionList(strCategory);
        }

        /// <summary>
        /// Returns the CPU figure as an int and the memory figure as a long, both straight from the
        /// controller.
        /// </summary>
        public bool GetBoostedGroupActiveStastics(out int iCPUUsage, out long lMemoryUsage)
        {
            return BWCServiceController.GetBoostedGroupActiveStastics(out iCPUUsage, out lMemoryUsage);
        }
    }
}
