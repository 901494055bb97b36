/*
 * Pairs an interface type with a device value, with predicates that test each against a given
 * value, plus a Dump string.
 */
using MibeNo;

namespace KillerService
{
    public interface INetworkInterfaceType
    {
        NetworkInterfaceType_Type InterfaceType { get; }
        NetworkInterfaceType_Device InterfaceDevice { get; }
        bool IsType(NetworkInterfaceType_Type networkInterfaceType_Type);
        bool IsDevice(NetworkInterfaceType_Device networkInterfaceType_Device);
        string Dump();
    }
}
