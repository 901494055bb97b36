/*
 * Declares a COM interface that managed code uses to call an external component, with the runtime
 * marshaling each call by dispatch ID. The ComImport, Guid and TypeIdentifier attributes make it
 * an embedded interop type that is matched to the COM type by its GUID, so the GUID must stay as
 * written. Priority and category action lists are exchanged as groups of parallel SafeArrays. In
 * each group, the same index in the name, start type, state and wait arrays belongs to one entry.
 */
namespace MibeNo
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("6DA98B60-FCF1-4482-BDBA-0B2B2332CB4D"), TypeIdentifier]
    public interface IGroupBoostManager
    {
        /// <summary>
        /// The property and both of its accessors carry the same DispId. The value crosses as a
        /// 32-bit integer whose meaning is set by the component.
        /// </summary>
        [DispId(1)]
        int GroupBoostEnabledState { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] [param: In] set; }
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
        void ClearBoostedGroups();
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
        void GetBoostedGroupActiveStastics(out int plCPUUsage, out long pi64MemoryUsage, out int plReserved1, out int plReserved2);
        [DispId(4), MethodImpl(MethodImplOptions.InternalCall)]
        void GetBoostedGroupPriorityList([MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I4)] out int[] ppArraylPriority);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(5)]
        void GetBoostedGroupPriorityActionList([In] int lPriority, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_BSTR)] out string[] ppArrayServiceName, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I4)] out int[] ppArrayServiceStartType, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I4)] out int[] ppArrayServiceState, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_BOOL)] out bool[] ppArrayWait);
        [DispId(6), MethodImpl(MethodImplOptions.InternalCall)]
        void SetBoostedGroupPriorityActionList([In] int lPriority, [In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_BSTR)] string[] pArrayServiceName, [In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I4)] int[] pArrayServiceStartType, [In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I4)] int[] pArrayServiceState, [In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_BOOL)] bool[] pArrayWait);
        [DispId(7), MethodImpl(MethodImplOptions.InternalCall)]
        void ClearBoostedGroupPriorityActionList([In] int lPriority);
        [DispId(8), MethodImpl(MethodImplOptions.InternalCall)]
        void GetBoostedGroupCategoryList([MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_BSTR)] out string[] ppArrayCategory);
        [DispId(9), MethodImpl(MethodImplOptions.InternalCall)]
        void GetBoostedGroupCategoryActionList([In, MarshalAs(UnmanagedType.BStr)] string bstrCategory, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_BSTR)] out string[] ppArrayServiceName, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I4)] out int[] ppArrayServiceStartType, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I4)] out int[] ppArrayServiceState, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_BOOL)] out bool[] ppArrayWait);
        [DispId(10), MethodImpl(MethodImplOptions.InternalCall)]
        void SetBoostedGroupCategoryActionList([In, MarshalAs(UnmanagedType.BStr)] string bstrCategory, [In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_BSTR)] string[] pArrayServiceName, [In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I4)] int[] pArrayServiceStartType, [In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I4)] int[] pArrayServiceState, [In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_BOOL)] bool[] pArrayWait);
        [DispId(11), MethodImpl(MethodImplOptions.InternalCall)]
        void ClearBoostedGroupCategoryActionList([In, MarshalAs(UnmanagedType.BStr)] string bstrCategory);
    }
}
