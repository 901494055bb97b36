/*
 * Holds the current profile as a BSTR property, with the getter and setter sharing DispId 1, plus
 * a call that downloads the data files.
 */
namespace MibeNo
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("31CB9381-C4CD-45E3-A02D-9C093D46D9B5"), TypeIdentifier]
    public interface IConfigurationFileManager
    {
        [DispId(1)]
        string CurrentProfile { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
        void DownloadDataFiles();
    }
}
