/*
 * Holds one group boost service action keyed either by a priority number or by a category name. A
 * factory builds either form and fills the unused key with a placeholder.
 */
using MibeNo;

namespace KillerService
{
    /// <summary>
    /// a service action of a boosted group, for a priority or for a category
    /// </summary>
    public class GroupBoostActionInfo : IGroupBoostActionInfo
    {
        /// <summary>
        /// Type and ServiceName can be set only by the constructor. Priority, Category and the
        /// other properties stay writable, and changing them does not update Type.
        /// </summary>
        public GroupBoostActionInfoType Type { get; private set; }
        public int Priority { get; set; }
        public string Category { get; set; }
        public string ServiceName { get; private set; }
        public ServiceStart ServiceStartType { get; set; }
        public ServiceState ServiceState { get; set; }
        public bool Wait { get; set; }

        public GroupBoostActionInfo(GroupBoostActionInfoType type, int iPriority, string strCategory, string strServiceName, ServiceStart serviceStart, ServiceState serviceState, bool bWait)
        {
            Type = type;
            Priority = iPriority;
            Category = strCategory;
            ServiceName = strServiceName;
            ServiceStartType = serviceStart;
            ServiceState = serviceState;
            Wait = bWait;
        }
    }

    public static class GroupBoostActionInfoFactory
    {
        public static IGroupBoostActionInfo CreateGroupBoostActionInfo(int iPriority, string strServiceName, ServiceStart serviceStart, ServiceState serviceState, bool bWait)
        {
            // The priority form sets Type to ePriority and leaves Category empty. The category
            // form below sets Type to eCategory and Priority to -1.
            return new GroupBoostActionInfo(GroupBoostActionInfoType.ePriority, iPriority, "", strServiceName, serviceStart, serviceState, bWait);
        }

        public static IGroupBoostActionInfo CreateGroupBoostActionInfo(string strCategory, string strServiceName, ServiceStart serviceStart, ServiceState serviceState, bool bWait)
        {
            return new GroupBoostActionInfo(GroupBoostActionInfoType.eCategory, -1, strCategory, strServiceName, serviceStart, serviceState, bWait);
        }
    }
}
