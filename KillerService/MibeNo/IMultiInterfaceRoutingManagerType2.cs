/*
 * Declares a COM interface for a routing manager like the type 1 interface, except every call
 * takes a BSTR type string. That string keys the routing arrays, an interface type order and a
 * minimum signal strength. Its DispIds start at 2. The declaration order and the IDs must stay as
 * written, since calls bind to the component's interface layout.
 */
namespace MibeNo
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, TypeIdentifier, Guid("4478CEFF-1578-4B07-9E78-F337B87A3769")]
    public interface IMultiInterfaceRoutingManagerType2
    {
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
        void Clear([In, MarshalAs(UnmanagedType.BStr)] string bstrType);
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
        void GetPriorityRouting([In] bool bActive, [MarshalAs(UnmanagedType.BStr), In] string bstrType, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I4)] out int[] ppArraylPriority, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I4)] out int[] ppArrayNetworkInterfaceType, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_BSTR)] out string[] ppArrayNetworkInterfaceMACAddress);
        [DispId(4), MethodImpl(MethodImplOptions.InternalCall)]
        void SetPriorityRouting([In, MarshalAs(UnmanagedType.BStr)] string bstrType, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I4), In] int[] pArraylPriority, [In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I4)] int[] pArrayNetworkInterfaceType, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_BSTR), In] string[] pArrayNetworkInterfaceMACAddress);
        [DispId(5), MethodImpl(MethodImplOptions.InternalCall)]
        void GetTypeOrder([MarshalAs(UnmanagedType.BStr), In] string bstrType, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I4)] out int[] ppArrayNetworkInterfaceType);
        [DispId(6), MethodImpl(MethodImplOptions.InternalCall)]
        void SetTypeOrder([MarshalAs(UnmanagedType.BStr), In] string bstrType, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I4), In] int[] pArrayNetworkInterfaceType);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(7)]
        int GetSignalStrengthMinimum([MarshalAs(UnmanagedType.BStr), In] string bstrType);
        [DispId(8), MethodImpl(MethodImplOptions.InternalCall)]
        void SetSignalStrengthMinimum([MarshalAs(UnmanagedType.BStr), In] string bstrType, [In] int newVal);
    }
}
