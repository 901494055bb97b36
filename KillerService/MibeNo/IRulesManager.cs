/*
 * Reads and writes rules for processes and domains over COM. Each list call fills twelve separate
 * SAFEARRAYs, one per field: name, description, image path, active flag, interface info ID, rule
 * state, bandwidth usage up and down, bandwidth dropped up and down, and average latency up and
 * down. Each rule call gets or sets one entry by name. The entry holds a category string, hidden
 * and pinned flags, a priority, and up and down bandwidth limits.
 */
namespace MibeNo
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("E5ABF19A-A56D-4096-9A53-490BA69890BF"), TypeIdentifier]
    public interface IRulesManager
    {
        /// <summary>
        /// The element types differ by field. Names, descriptions and paths are VT_BSTR, the active
        /// flag is VT_BOOL, IDs, states and latencies are 32-bit VT_I4, and usage and dropped
        /// figures are 64-bit VT_I8, so these two groups must be read into different array types.
        /// </summary>
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        void GetProcessList([In] bool bActive, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_BSTR)] out string[] ppArrayName, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_BSTR)] out string[] ppArrayDescription, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_BSTR)] out string[] ppArrayImagePath, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_BOOL)] out bool[] ppArrayActive, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I4)] out int[] ppArrayNetworkInterfaceInfoID, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I4)] out int[] ppArrayRuleState, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I8)] out long[] ppArrayBandwidthUsageUp, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I8)] out long[] ppArrayBandwidthUsageDown, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I8)] out long[] ppArrayBandwidthDroppedUp, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I8)] out long[] ppArrayBandwidthDroppedDown, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I4)] out int[] ppArrayAverageLatencyUp, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I4)] out int[] ppArrayAverageLatencyDown);
        /// <summary>
        /// GetProcessRule and GetDomainRule return the same flags, priority and limits as
        /// ICategoriesManager.GetCategoryRule, plus the category name as a BSTR.
        /// </summary>
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
        void GetProcessRule([In, MarshalAs(UnmanagedType.BStr)] string bstrName, [MarshalAs(UnmanagedType.BStr)] out string pbstrCategory, out bool pbHidden, out bool pbPinned, out int plPriority, out int plBandwidthLimitUp, out int plBandwidthLimitDown);
        /// <summary>
        /// GetDomainList has the same bActive input and the same twelve outputs, in the same order
        /// and with the same types, as GetProcessList, so code that unpacks one list can unpack the
        /// other.
        /// </summary>
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
        void GetDomainList([In] bool bActive, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_BSTR)] out string[] ppArrayName, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_BSTR)] out string[] ppArrayDescription, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_BSTR)] out string[] ppArrayImagePath, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_BOOL)] out bool[] ppArrayActive, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I4)] out int[] ppArrayNetworkInterfaceInfoID, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I4)] out int[] ppArrayRuleState, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I8)] out long[] ppArrayBandwidthUsageUp, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I8)] out long[] ppArrayBandwidthUsageDown, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I8)] out long[] ppArrayBandwidthDroppedUp, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I8)] out long[] ppArrayBandwidthDroppedDown, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I4)] out int[] ppArrayAverageLatencyUp, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I4)] out int[] ppArrayAverageLatencyDown);
        [DispId(4), MethodImpl(MethodImplOptions.InternalCall)]
        void GetDomainRule([In, MarshalAs(UnmanagedType.BStr)] string bstrName, [MarshalAs(UnmanagedType.BStr)] out string pbstrCategory, out bool pbHidden, out bool pbPinned, out int plPriority, out int plBandwidthLimitUp, out int plBandwidthLimitDown);
        /// <summary>
        /// GetRecentDomainList returns domain names only, with none of the per-domain figures the
        /// full domain list carries.
        /// </summary>
        [DispId(5), MethodImpl(MethodImplOptions.InternalCall)]
        void GetRecentDomainList([MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_BSTR)] out string[] ppArrayDomainName);
        /// <summary>
        /// SetProcessRule and SetDomainRule take a name root as well as the name. The get calls do
        /// not return this root, so writing back a rule that was read needs the root supplied from
        /// elsewhere.
        /// </summary>
        [DispId(6), MethodImpl(MethodImplOptions.InternalCall)]
        void SetProcessRule([In, MarshalAs(UnmanagedType.BStr)] string bstrName, [In, MarshalAs(UnmanagedType.BStr)] string bstrNameRoot, [In, MarshalAs(UnmanagedType.BStr)] string bstrCategory, [In] bool bHidden, [In] bool bPinned, [In] int lPriority, [In] int lBandwidthLimitUp, [In] int lBandwidthLimitDown);
        [DispId(7), MethodImpl(MethodImplOptions.InternalCall)]
        void SetDomainRule([In, MarshalAs(UnmanagedType.BStr)] string bstrName, [In, MarshalAs(UnmanagedType.BStr)] string bstrNameRoot, [In, MarshalAs(UnmanagedType.BStr)] string bstrCategory, [In] bool bHidden, [In] bool bPinned, [In] int lPriority, [In] int lBandwidthLimitUp, [In] int lBandwidthLimitDown);
        [DispId(8), MethodImpl(MethodImplOptions.InternalCall)]
        void ClearProcessDomainRules();
    }
}
