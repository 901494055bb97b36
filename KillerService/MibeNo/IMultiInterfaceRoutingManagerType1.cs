/*
 * Declares a COM interface for a routing manager whose routing table is exchanged as three
 * parallel arrays: priorities, interface type codes and MAC address strings. SetPriorityRouting
 * sends the arrays and GetPriorityRouting returns them. Clear takes no arguments.
 */
namespace MibeNo
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("18B64549-3762-4A12-94A2-1245BB812EC6"), TypeIdentifier]
    public interface IMultiInterfaceRoutingManagerType1
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        void Clear();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
        void GetPriorityRouting([In] bool bActive, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I4)] out int[] ppArraylPriority, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I4)] out int[] ppArrayNetworkInterfaceType, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_BSTR)] out string[] ppArrayNetworkInterfaceMACAddress);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
        void SetPriorityRouting([In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I4)] int[] pArraylPriority, [In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I4)] int[] pArrayNetworkInterfaceType, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_BSTR), In] string[] pArrayNetworkInterfaceMACAddress);
    }
}
