/*
 * One routing entry that links a priority number to an interface type and a MAC address.
 */
using MibeNo;

namespace KillerService
{
    public interface IMultiInterfacePriority
    {
        int PriorityNumber { get; }
        NetworkInterfaceType_Type NetworkInterfaceType_Type { get; }
        string MACAddress { get; }
        string Dump();
    }
}
