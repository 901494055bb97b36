/*
 * Gives the rules, rate-tracking and category interfaces thin instance wrappers over the static
 * BWCServiceController. Every member passes its arguments and out parameters straight through and
 * returns the controller's result unchanged. Each call's behaviour, locking and failure result are
 * therefore those of BWCServiceController. Neither class holds state of its own, so any number of
 * instances share the one controller state.
 */
using System.Collections.Generic;

namespace KillerService
{
    /// <summary>
    /// application and domain rules, handed on to BWCServiceController
    /// </summary>
    class RulesManager : IRulesManager
    {
        /// <summary>
        /// reads and writes go to the controller's single static flag, so a change made through one
        /// instance is seen through every other
        /// </summary>
        public bool EnableRateTracking
        {
            get { return BWCServiceController.EnableRateTracking; }
            set { BWCServiceController.EnableRateTracking = value; }
        }

        public bool ClearProcessDomainRules()
        {
            return BWCServiceController.ClearProcessDomainRules();
        }

        /// <summary>
        /// bActive is passed on untouched; the list comes back through the out parameter exactly as
        /// the controller fills it
        /// </summary>
        public bool GetProcessDomainlist(bool bActive, out List<IProcessDomainInfo> listProcessDomainInfo)
        {
            return BWCServiceController.GetProcessDomainlist(bActive, out listProcessDomainInfo);
        }

        public bool GetRecentDomainList(out List<string> listDomains)
        {
            return BWCServiceController.GetRecentDomainList(out listDomains);
        }

        public bool UpdateRule(IProcessDomainInfo processDomainInfo)
        {
            return BWCServiceController.UpdateRule(processDomainInfo);
        }

        /// <summary>
        /// both percentages come back through out parameters, which the controller call assigns;
        /// the bool is the controller's own result
        /// </summary>
        public bool GetCurrentPercentageBandwidthUsage(IProcessDomainInfo processDomainInfo, out int iCurrentPercentageBandwidthUsageUp, out int iCurrentPercentageBandwidthUsageDown)
        {
            return BWCServiceController.GetCurrentPercentageBandwidthUsage(processDomainInfo, out iCurrentPercentageBandwidthUsageUp, out iCurrentPercentageBandwidthUsageDown);
        }
    }

    /// <summary>
    /// categories, handed on to BWCServiceController
    /// </summary>
    class CategoriesManager : ICategoriesManager
    {
        public bool GetCategoryList(out List<ICategoryInfo> listCategoryInfo)
        {
            return BWCServiceController.GetCategoryList(out listCategoryInfo);
        }

        public bool UpdateCategory(ICategoryInfo categoryInfo)
        {
            return BWCServiceController.UpdateCategory(categoryInfo);
        }

        public bool ClearCategories()
        {
            return BWCServiceController.ClearCategories();
        }
    }
}
