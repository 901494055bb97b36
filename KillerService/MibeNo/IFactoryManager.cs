/*
 * Hands out each of the service's ten managers over COM, one method per manager. Each result is an
 * IDispatch typed only as object, so the caller casts it to the interface it needs, such as
 * IRulesManager or ICategoriesManager. The factory itself comes from
 * IBandwidthControlManager.GetFactoryManager.
 */
namespace MibeNo
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("CFABE3B6-3883-44D4-AA7B-C26448D367C7"), TypeIdentifier]
    public interface IFactoryManager
    {
        /// <summary>
        /// The DispIds run from 1 to 10 in declaration order, and late-bound calls go by these
        /// numbers. Reordering or inserting methods must keep each method's DispId.
        /// </summary>
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object GetRulesManager();
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object GetCategoriesManager();
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object GetNetworkManager();
        [DispId(4), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object GetConfigurationManager();
        [DispId(5), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object GetSpeedTestManager();
        [DispId(6), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object GetServiceManager();
        [DispId(7), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object GetConfigurationFileManager();
        [DispId(8), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object GetMultiInterfaceManager();
        [DispId(9), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object GetActivityManager();
        [DispId(10), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object GetGroupBoostManager();
    }
}
