/*
 * Declares the COM dispatch interface for the service's activity rules. It has an int rules mode
 * and a set of rules triggered by connection counts. Each rule is addressed by three ints: a
 * priority, a current port count and a previous port count. A rule holds arrays of service names,
 * service states and wait flags.
 */
namespace MibeNo
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ComImport with TypeIdentifier makes the runtime treat this interface as equivalent to any
    /// other definition that carries the same GUID, so the GUID and the DispIds must stay as they
    /// are.
    /// </summary>
    [ComImport, Guid("E4DB138F-881A-4EDA-B5FC-03F79F3EB839"), TypeIdentifier]
    public interface IActivityManager
    {
        [DispId(1)]
        int ActivityRulesMode { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] [param: In] set; }
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
        void ClearPriorityConnectionCountTriggeredRules();
        /// <summary>
        /// The list call returns the three ints that address each rule as three separate SAFEARRAYs
        /// of VT_I4. These are the same three values that Get, Set and Remove take as their key.
        /// </summary>
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
        void GetPriorityConnectionCountTriggeredRuleList([MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I4)] out int[] ppArrayPriority, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I4)] out int[] ppArrayCurrentPortCount, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I4)] out int[] ppArrayPreviousPortCount);
        [DispId(4), MethodImpl(MethodImplOptions.InternalCall)]
        void GetPriorityConnectionCountTriggeredRule([In] int lPriority, [In] int lCurrentPortCount, [In] int lPreviousPortCount, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_BSTR)] out string[] ppArrayServiceName, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I4)] out int[] ppArrayServiceState, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_BOOL)] out bool[] ppArrayWait);
        /// <summary>
        /// Set takes the same three arrays, with the same element types, that Get fills, so a rule
        /// that was read can be written back unchanged.
        /// </summary>
        [DispId(5), MethodImpl(MethodImplOptions.InternalCall)]
        void SetPriorityConnectionCountTriggeredRule([In] int lPriority, [In] int lCurrentPortCount, [In] int lPreviousPortCount, [In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_BSTR)] string[] pArrayServiceName, [In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I4)] int[] pArrayServiceState, [In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_BOOL)] bool[] pArrayWait);
        [DispId(6), MethodImpl(MethodImplOptions.InternalCall)]
        void RemovePriorityConnectionCountTriggeredRule([In] int lPriority, [In] int lCurrentPortCount, [In] int lPreviousPortCount);
    }
}
