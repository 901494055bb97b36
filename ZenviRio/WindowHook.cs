/*
 * Imports the Windows COM interface IInitializeWithWindow, which gives a WinRT object an owner
 * window handle.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Forms;
using ZenviRio;
using static ZenviRio.NativeMethods;

namespace ZenviRio
{
    /// <summary>
    /// The GUID and method order must match the native interface.
    /// </summary>
    [ComImport]
    [Guid("3E68D4BD-7135-4D10-8018-9FB6D9F33FA1")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IInitializeWithWindow
    {
        void Initialize(IntPtr hwnd);
    }
}
