/*
 * Reports the driver state as an int that can only be read. It also lists Win32 services as five
 * SAFEARRAYs (name, display name, description, type and state) and runs diagnostic actions that
 * return their results as strings.
 */
namespace MibeNo
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("D421266F-BD4B-459D-9F4E-42EF485E0914"), TypeIdentifier]
    public interface IServiceManager
    {
        [DispId(1)]
        int DriverState { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] get; }
        /// <summary>
        /// Names, display names and descriptions come back as VT_BSTR arrays, while service type
        /// and state come back as VT_I4 int arrays.
        /// </summary>
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
        void GetWin32ServiceList([In] bool bOnlyActive, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_BSTR)] out string[] ppArrayName, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_BSTR)] out string[] ppArrayDisplayName, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_BSTR)] out string[] ppArrayDescription, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I4)] out int[] ppArrayServiceType, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I4)] out int[] ppArrayServiceState);
        /// <summary>
        /// Diagnostics takes an action code, two int parameters and one BSTR parameter, and returns
        /// its output as a SAFEARRAY of strings.
        /// </summary>
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
        void Diagnostics([In] int lAction, [In] int lParameter1, [In] int lParameter2, [In, MarshalAs(UnmanagedType.BStr)] string bstrParameter3, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_BSTR)] out string[] ppArrayResults);
    }
}
