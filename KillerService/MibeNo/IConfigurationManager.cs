/*
 * Exposes the service's configuration over COM. It covers default network bandwidth as 64-bit up
 * and down values, a poll interval and help path that can only be read, and named attributes
 * stored as variants. It also holds settings for bandwidth control mode, running the driver,
 * dynamic bandwidth, access point suggestions, speed tests on connect and data collection.
 */
namespace MibeNo
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("D059DE77-5E93-4D68-BA9A-55A6580ACCF5"), TypeIdentifier]
    public interface IConfigurationManager
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        void ClearConfigurationData();
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
        void GetNetworkBandwidthDefaults(out long pi64BandwidthUp, out long pi64BandwidthDown);
        /// <summary>
        /// PollInterval and HelpBasePath declare only getters, so they cannot be changed through
        /// this interface.
        /// </summary>
        [DispId(3)]
        int PollInterval { [MethodImpl(MethodImplOptions.InternalCall), DispId(3)] get; }
        [DispId(4)]
        string HelpBasePath { [MethodImpl(MethodImplOptions.InternalCall), DispId(4)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// UnmanagedType.Struct marshals the result as a VARIANT. The attribute therefore arrives
        /// as a boxed object whose actual type the caller has to check before casting.
        /// </summary>
        [DispId(5), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetConfigurationAttribute([In, MarshalAs(UnmanagedType.BStr)] string bstrAttribute);
        /// <summary>
        /// The value is also passed as a VARIANT, so any boxed value that COM interop can turn into
        /// a VARIANT can be stored under the attribute name.
        /// </summary>
        [DispId(6), MethodImpl(MethodImplOptions.InternalCall)]
        void SetConfigurationAttribute([In, MarshalAs(UnmanagedType.BStr)] string bstrAttribute, [In, MarshalAs(UnmanagedType.Struct)] object vValue);
        [DispId(7), MethodImpl(MethodImplOptions.InternalCall)]
        void RemoveConfigurationAttribute([In, MarshalAs(UnmanagedType.BStr)] string bstrAttribute);
        [DispId(8)]
        int BandwidthControlMode { [MethodImpl(MethodImplOptions.InternalCall), DispId(8)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(8)] [param: In] set; }
        [DispId(9)]
        bool RunDriver { [MethodImpl(MethodImplOptions.InternalCall), DispId(9)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(9)] [param: In] set; }
        [DispId(10)]
        int DynamicBandwidthServiceMode { [MethodImpl(MethodImplOptions.InternalCall), DispId(10)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(10)] [param: In] set; }
        [DispId(11)]
        bool RunAPSuggestionService { [MethodImpl(MethodImplOptions.InternalCall), DispId(11)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(11)] [param: In] set; }
        /// <summary>
        /// RunSpeedTestOnNetworkConnect and DataCollection are typed int, not bool like RunDriver,
        /// so any int can be written to them.
        /// </summary>
        [DispId(12)]
        int RunSpeedTestOnNetworkConnect { [MethodImpl(MethodImplOptions.InternalCall), DispId(12)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(12)] [param: In] set; }
        [DispId(13)]
        int DataCollection { [MethodImpl(MethodImplOptions.InternalCall), DispId(13)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(13)] [param: In] set; }
    }
}
