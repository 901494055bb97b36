/*
 * Lists category names as a BSTR SAFEARRAY and reads or writes one category's rule by name. A rule
 * has hidden and pinned flags, an int priority, and up and down bandwidth limits.
 */
namespace MibeNo
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("CAF81346-634E-48AC-8A6E-85756A9B8424"), TypeIdentifier]
    public interface ICategoriesManager
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        void GetCategoryList([MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_BSTR)] out string[] ppArrayCategoryName);
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
        void GetCategoryRule([In, MarshalAs(UnmanagedType.BStr)] string bstrName, out bool pbHidden, out bool pbPinned, out int plPriority, out int plBandwidthLimitUp, out int plBandwidthLimitDown);
        /// <summary>
        /// SetCategoryRule takes the same fields, in the same order, that GetCategoryRule returns,
        /// so a rule that was read can be written back with only the changed field altered.
        /// </summary>
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
        void SetCategoryRule([In, MarshalAs(UnmanagedType.BStr)] string bstrName, [In] bool bHidden, [In] bool bPinned, [In] int lPriority, [In] int lBandwidthLimitUp, [In] int lBandwidthLimitDown);
        [DispId(4), MethodImpl(MethodImplOptions.InternalCall)]
        void ClearCategories();
    }
}
