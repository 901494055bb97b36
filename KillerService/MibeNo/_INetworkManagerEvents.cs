/*
 * Dispatch-only COM event interface whose two methods share their names with the events on
 * INetworkManager. Each method identifies the interface by a MAC address passed as a BSTR.
 */
using System.Runtime.InteropServices;

namespace MibeNo
{
    [ComImport]
    [Guid("559F99D3-58E9-4CAE-A7EE-8DE6B04F4129")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeIdentifier]
    public interface _INetworkManagerEvents
    {
        [PreserveSig]
        [DispId(1)]
        void NetworkInterfaceConnected([In, MarshalAs(UnmanagedType.BStr)] string bstrMACAddress, [In] int lNetworkInterfaceType, [In] bool bConnected);
        [PreserveSig]
        [DispId(2)]
        void NetworkInfoChanged([In, MarshalAs(UnmanagedType.BStr)] string bstrMACAddress);
    }
}
