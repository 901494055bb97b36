/*
 * COM interface that runs upload and download speed tests for a network given its info ID. It also
 * fetches server details by index, reports whether a test is running, and cancels one.
 */
using System.Runtime.InteropServices;

namespace MibeNo
{
    /// <summary>
    /// TypeIdentifier marks this as an embedded interop type, matched by its Guid rather than by
    /// its assembly.
    /// </summary>
    [ComImport]
    [Guid("2E482EC6-3F1C-45BF-B222-EB723A54B0CC")]
    [TypeIdentifier]
    public interface ISpeedTestManager
    {
        [DispId(1)]
        void GetServerDetails([In] int lServerIndex, [MarshalAs(UnmanagedType.BStr)] out string pbstrTargetHostName, [MarshalAs(UnmanagedType.BStr)] out string pbstrHostedBy, [MarshalAs(UnmanagedType.BStr)] out string pbstrServerLocation, [MarshalAs(UnmanagedType.BStr)] out string pbstrDistance, [MarshalAs(UnmanagedType.BStr)] out string pbstrLatency);
        [DispId(2)]
        void RunUploadTest([In] int lNetworkInfoID, out long pi64BandwidthUp);
        [DispId(3)]
        void RunDownloadTest([In] int lNetworkInfoID, out long pi64BandwidthDown);
        [DispId(4)]
        bool IsRunning { get; }
        [DispId(5)]
        void Cancel();
    }
}
