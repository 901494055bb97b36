/*
 * The entry point into the service over COM. It initializes the connection with a client type and
 * reserved values, reads the version and pings the service. It also hands out the factory that
 * supplies the other managers.
 */
namespace MibeNo
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("5AFFDC17-3EB5-4918-BE9A-54F4F4664698"), TypeIdentifier]
    public interface IBandwidthControlManager
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        void Initialize([In] int lClientType, [In] int lReserved1, [In] int lReserved2, [In, MarshalAs(UnmanagedType.BStr)] string bstrReserved1, [In, MarshalAs(UnmanagedType.BStr)] string bstrReserved2);
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
        void GetVersion(out int plVersionMajor, out int plVersionMinor);
        /// <summary>
        /// The factory comes back as an IDispatch typed only as object, so it has to be cast to
        /// IFactoryManager before its members can be called.
        /// </summary>
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object GetFactoryManager();
        [DispId(4), MethodImpl(MethodImplOptions.InternalCall)]
        bool Ping();
    }
}
