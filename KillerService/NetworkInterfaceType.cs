using MibeNo;

namespace KillerService
{
    /// <summary>
    /// the type flags and the device of a network interface; the service sends both in one int,
    /// the type in the low 16 bits and the device in the high 16 bits
    /// </summary>
    public class NetworkInterfaceType : INetworkInterfaceType
    {
        public NetworkInterfaceType_Type InterfaceType { get; private set; }
        public NetworkInterfaceType_Device InterfaceDevice { get; private set; }

        public NetworkInterfaceType(NetworkInterfaceType_Type networkInterfaceType_Type, NetworkInterfaceType_Device networkInterfaceType_Device)
        {
            InterfaceType = networkInterfaceType_Type;
            InterfaceDevice = networkInterfaceType_Device;
        }

        /// <summary>
        /// Splits the packed int into the low 16 bits for the type and the high 16 bits for the
        /// device. Example: 0x00020005 gives type 5 and device 2. A negative int shifts
        /// arithmetically, so its device comes out negative.
        /// </summary>
        public NetworkInterfaceType(int iNetworkInterfaceType)
            : this((NetworkInterfaceType_Type)(iNetworkInterfaceType & 0xFFFF), (NetworkInterfaceType_Device)(iNetworkInterfaceType >> 16))
        {
        }

        public bool IsType(NetworkInterfaceType_Type networkInterfaceType_Type)
        {
            // True only if every flag in the argument is set; an argument of 0 always matches.
            return (InterfaceType & networkInterfaceType_Type) == networkInterfaceType_Type;
        }

        public bool IsDevice(NetworkInterfaceType_Device networkInterfaceType_Device)
        {
            // The device is compared for equality, not as flags.
            return InterfaceDevice == networkInterfaceType_Device;
        }

        public string Dump()
        {
            // Used for text output, as type and device names joined by a slash.
            return InterfaceType + "/" + InterfaceDevice;
        }
    }
}
