/*
 * Small data records for the managers: category rules, system services, Wi-Fi adapters,
 * multi-interface priorities, and the trigger and action halves of an activity rule. Each stores
 * its constructor arguments without checks. Some keep every setter writable, others fix their
 * fields after construction, and two offer a Dump that joins their fields with spaces.
 */
using MibeNo;

namespace KillerService
{
    /// <summary>
    /// a category and its rule
    /// </summary>
    public class CategoryInfo : ICategoryInfo
    {
        /// <summary>
        /// All four properties stay writable, so a category's priority, pin or hidden flag can be
        /// changed on the instance after it is built.
        /// </summary>
        public string Name { get; set; }
        public bool Hidden { get; set; }
        public bool Pinned { get; set; }
        public int Priority { get; set; }

        public CategoryInfo(string strName, bool bHidden, bool bPinned, int iPriority)
        {
            Name = strName;
            Hidden = bHidden;
            Pinned = bPinned;
            Priority = iPriority;
        }
    }

    /// <summary>
    /// a service of the system and its state
    /// </summary>
    public class Win32ServiceInfo : IWin32ServiceInfo
    {
        /// <summary>
        /// Implements IWin32ServiceInfo, the element type of the list that
        /// ServiceManager.GetWin32ServiceList returns.
        /// </summary>
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string Description { get; set; }
        public ServiceType ServiceType { get; set; }
        public ServiceState ServiceState { get; set; }

        public Win32ServiceInfo(string strName, string strDisplayName, string strDescription, ServiceType serviceType, ServiceState serviceState)
        {
            Name = strName;
            DisplayName = strDisplayName;
            Description = strDescription;
            ServiceType = serviceType;
            ServiceState = serviceState;
        }
    }

    /// <summary>
    /// a Wi-Fi adapter and its state
    /// </summary>
    public class WifiNetworkInterfaceInfo : IWifiNetworkInterfaceInfo
    {
        public string Description { get; private set; }
        public WifiInterfaceState WifiInterfaceState { get; private set; }

        public WifiNetworkInterfaceInfo(string strDescription, WifiInterfaceState wifiInterfaceState)
        {
            Description = strDescription;
            WifiInterfaceState = wifiInterfaceState;
        }

        public string Dump()
        {
            // The enum prints by member name, or as a number if the value has no named member.
            return Description + " " + WifiInterfaceState;
        }
    }

    /// <summary>
    /// a place in the multi-interface priority routing
    /// </summary>
    public class MultiInterfacePriority : IMultiInterfacePriority
    {
        public int PriorityNumber { get; private set; }
        public NetworkInterfaceType_Type NetworkInterfaceType_Type { get; private set; }
        public string MACAddress { get; private set; }

        public MultiInterfacePriority(int iPriorityNumber, NetworkInterfaceType_Type networkInterfaceType_Type, string strMACAddress)
        {
            PriorityNumber = iPriorityNumber;
            NetworkInterfaceType_Type = networkInterfaceType_Type;
            MACAddress = strMACAddress;
        }

        public string Dump()
        {
            // Prints the number, the interface type name and the MAC address separated by spaces.
            // A null MAC address leaves only a trailing space.
            return PriorityNumber + " " + NetworkInterfaceType_Type + " " + MACAddress;
        }
    }

    /// <summary>
    /// the trigger of an activity rule: the connection counts of a priority
    /// </summary>
    public class PriorityConnectionCountTriggeredInfo : IPriorityConnectionCountTriggeredInfo
    {
        /// <summary>
        /// This is the trigger half of an activity rule. ActivityManager pairs each trigger with
        /// the IServiceActionInfo list that the controller returns for it.
        /// </summary>
        public int Priority { get; set; }
        public int CurrentPortCount { get; set; }
        public int PreviousPortCount { get; set; }

        public PriorityConnectionCountTriggeredInfo(int iPriority, int iCurrentPortCount, int iPreviousPortCount)
        {
            Priority = iPriority;
            CurrentPortCount = iCurrentPortCount;
            PreviousPortCount = iPreviousPortCount;
        }
    }

    /// <summary>
    /// what an activity rule does to a service
    /// </summary>
    public class ServiceActionInfo : IServiceActionInfo
    {
        /// <summary>
        /// Unlike GroupBoostActionInfo, this record has no start type and no priority or category
        /// key. An action belongs to its rule only by being in that rule's list.
        /// </summary>
        public string Name { get; set; }
        public ServiceState ServiceState { get; set; }
        public bool Wait { get; set; }

        public ServiceActionInfo(string strName, ServiceState serviceState, bool bWait)
        {
            Name = strName;
            ServiceState = serviceState;
            Wait = bWait;
        }
    }
}
