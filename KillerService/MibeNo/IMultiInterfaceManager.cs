/*
 * Declares a COM dispatch interface for reading and writing integer-coded interface modes and for
 * requesting a routing manager object. The caller passes an integer routing manager type to
 * GetMultiInterfaceRoutingManager and receives an untyped object.
 */
namespace MibeNo
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("F553DDF8-D93D-4426-B8D2-19144E520955"), TypeIdentifier]
    public interface IMultiInterfaceManager
    {
        [DispId(1)]
        int MultiInterfaceMode { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] [param: In] set; }
        /// <summary>
        /// Only a getter is declared, so this value can be read but not set through the interface.
        /// </summary>
        [DispId(2)]
        int MultiInterfaceRoutingManagerType { [MethodImpl(MethodImplOptions.InternalCall), DispId(2)] get; }
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object GetMultiInterfaceRoutingManager([In] int lMultiInterfaceRoutingManagerType);
        [DispId(4)]
        int MultiInterfaceSmartRedirectionMode { [MethodImpl(MethodImplOptions.InternalCall), DispId(4)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(4)] [param: In] set; }
        [DispId(5)]
        int MultiInterfacePriorityMappingMode { [MethodImpl(MethodImplOptions.InternalCall), DispId(5)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(5)] [param: In] set; }
    }
}
