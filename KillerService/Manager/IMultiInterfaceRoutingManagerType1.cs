/*
 * Basic priority routing: clear, or read or write a list of IMultiInterfacePriority entries, with
 * the read filtered by a bActive flag.
 */
using System.Collections.Generic;


namespace KillerService
{
    public interface IMultiInterfaceRoutingManagerType1
    {
        bool Clear();
        bool GetMultiInterfacePriorityRouting(bool bActive, out List<IMultiInterfacePriority> listMultiInterfacePriority);
        bool SetMultiInterfacePriorityRouting(List<IMultiInterfacePriority> listMultiInterfacePriority);
    }
}
