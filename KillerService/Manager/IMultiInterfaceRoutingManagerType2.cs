/*
 * Offers the same priority routing calls as IMultiInterfaceRoutingManagerType1, plus a settable
 * order of interface types and a minimum signal strength.
 */
using MibeNo;
using System.Collections.Generic;

namespace KillerService
{
    public interface IMultiInterfaceRoutingManagerType2
    {
        bool Clear();
        bool GetMultiInterfacePriorityRouting(bool bActive, out List<IMultiInterfacePriority> listMultiInterfacePriority);
        bool SetMultiInterfacePriorityRouting(List<IMultiInterfacePriority> listMultiInterfacePriority);

        /// <summary>
        /// The getter yields an IList while the setter takes a List, so the returned order need not
        /// be a List.
        /// </summary>
        bool GetTypeOrder(out IList<NetworkInterfaceType_Type> listNetworkInterfaceType_Type);
        bool SetTypeOrder(List<NetworkInterfaceType_Type> listNetworkInterfaceType_Type);
        int SignalStrengthMinimum { get; set; }
    }
}
