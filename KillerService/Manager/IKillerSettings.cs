/*
 * Interface settings: sort and display preferences, per-network counts of bandwidth notices shown,
 * counters for multi-interface notifications and a few read-only options.
 */
namespace KillerService
{
    public interface IKillerSettings
    {
        bool DomainNoRulePinned { get; set; }
        bool ShowAllApplicationsDomains { get; set; }
        bool SortAscending { get; set; }
        int SortColumnNumber { get; set; }

        int DisplayItemLifeTimeCleanupDelay { get; set; }
        int MaxNumberTimesToDisplayUserNeedsBandwidthValues { get; }
        /// <summary>
        /// These counts are keyed by a network string, unlike the two notification counters below,
        /// which are single values.
        /// </summary>
        int GetNumberTimesDisplayedUserNeedsBandwidthValues(string strNetwork);
        void SetNumberTimesDisplayedUserNeedsBandwidthValues(string strNetwork, int iTimes);

        int NumberTimesDisplayedMultiInterfaceNotificationOnEnable { get; set; }
        int NumberTimesDisplayedMultiInterfaceNotificationOnPriorityChange { get; set; }

        bool ProcessesPrefixedWithOther { get; }
        bool AutomaticPriorityMapping { get; set; }
        string BrowserProcessesList { get; }
    }
}
