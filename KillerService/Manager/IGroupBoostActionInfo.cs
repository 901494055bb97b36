/*
 * One group-boost action, keyed by category or by priority, carrying a service name, start type,
 * state and a Wait flag.
 */
using MibeNo;

namespace KillerService
{
    public enum GroupBoostActionInfoType
    {
        eCategory = 0,
        ePriority = 1,
    }

    public interface IGroupBoostActionInfo
    {
        GroupBoostActionInfoType Type { get; }

        int Priority { get; set; }
        string Category { get; set; }

        string ServiceName { get; }
        ServiceStart ServiceStartType { get; set; }
        ServiceState ServiceState { get; set; }

        bool Wait { get; set; }
    };
}
