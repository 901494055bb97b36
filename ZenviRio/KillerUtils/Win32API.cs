/*
 * Declares the Windows constants, enums and P/Invoke signatures the program calls, plus COM
 * interop for the taskbar. Win32API covers window messages, registering a message, releasing mouse
 * capture, the package name of the running process and DWM window corners. Shell32API exposes
 * ITaskbarList3 together with the TaskbarList coclass, which is created with new and cast to that
 * interface.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace KillerUtils
{
    /// <summary>
    /// the Windows functions the program calls
    /// </summary>
    public static class Win32API
    {
        /// <summary>
        /// Error code that GetCurrentPackageFullName returns when the process has no package
        /// identity.
        /// </summary>
        public const int APPMODEL_ERROR_NO_PACKAGE = 15700;
        /// <summary>
        /// Sending WM_NCLBUTTONDOWN with HT_CAPTION after ReleaseCapture makes Windows treat a
        /// press on the client area as one on the title bar, so a borderless window can be dragged.
        /// </summary>
        public const int WM_NCLBUTTONDOWN = 0xA1;
        public const int HT_CAPTION = 0x2;
        /// <summary>
        /// WM_SETREDRAW with wParam 0 stops a window from repainting and 1 restarts it;
        /// WinFormUtils sends both.
        /// </summary>
        public const int WM_SETREDRAW = 0x000B;

        /// <summary>
        /// Attribute 33 sets a window's corner preference, and value 2 asks for rounded corners.
        /// </summary>
        public enum DWMWINDOWATTRIBUTE
        {
            DWMWA_WINDOW_CORNER_PREFERENCE = 33
        }

        public enum DWM_WINDOW_CORNER_PREFERENCE
        {
            DWMWCP_ROUND = 2
        }

        /// <summary>
        /// The W entry points are named explicitly so that the Unicode versions are bound.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode, EntryPoint = "RegisterWindowMessageW")]
        public static extern uint RegisterWindowMessage(string lpString);

        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();

        [DllImport("user32.dll", EntryPoint = "SendMessageW")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Call first with a length of 0 and a null builder to get the needed length back through
        /// the ref parameter. Then call again with a builder of that capacity.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        public static extern int GetCurrentPackageFullName(ref int packageFullNameLength, StringBuilder packageFullName);

        /// <summary>
        /// cbAttribute is the size of the value passed, 4 bytes for this int-backed enum. The
        /// return value is an HRESULT, 0 on success.
        /// </summary>
        [DllImport("dwmapi.dll")]
        public static extern int DwmSetWindowAttribute(IntPtr hwnd, DWMWINDOWATTRIBUTE attribute, ref DWM_WINDOW_CORNER_PREFERENCE pvAttribute, uint cbAttribute);
    }

    /// <summary>
    /// the taskbar's COM interface, for the overlay icon of the program's button
    /// </summary>
    public static class Shell32API
    {
        /// <summary>
        /// Methods must stay in the vtable order of ITaskbarList, ITaskbarList2 and ITaskbarList3,
        /// because IUnknown interop calls by slot. Removing or reordering one would call the wrong
        /// function. HrInit comes before any other call.
        /// </summary>
        [ComImport, Guid("ea1afb91-9e28-4b86-90e9-9e9f8a5eefaf"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        public interface ITaskbarList3
        {
            // ITaskbarList
            void HrInit();
            void AddTab(IntPtr hwnd);
            void DeleteTab(IntPtr hwnd);
            void ActivateTab(IntPtr hwnd);
            void SetActiveAlt(IntPtr hwnd);
            // ITaskbarList2
            void MarkFullscreenWindow(IntPtr hwnd, [MarshalAs(UnmanagedType.Bool)] bool fFullscreen);
            // ITaskbarList3
            void SetProgressValue(IntPtr hwnd, ulong ullCompleted, ulong ullTotal);
            void SetProgressState(IntPtr hwnd, int tbpFlags);
            void RegisterTab(IntPtr hwndTab, IntPtr hwndMDI);
            void UnregisterTab(IntPtr hwndTab);
            void SetTabOrder(IntPtr hwndTab, IntPtr hwndInsertBefore);
            void SetTabActive(IntPtr hwndTab, IntPtr hwndMDI, uint dwReserved);
            void ThumbBarAddButtons(IntPtr hwnd, uint cButtons, IntPtr pButton);
            void ThumbBarUpdateButtons(IntPtr hwnd, uint cButtons, IntPtr pButton);
            void ThumbBarSetImageList(IntPtr hwnd, IntPtr himl);
            void SetOverlayIcon(IntPtr hwnd, IntPtr hIcon, [MarshalAs(UnmanagedType.LPWStr)] string pszDescription);
        }

        /// <summary>
        /// An empty ComImport class with the TaskbarList CLSID: new TaskbarList() creates the shell
        /// object, which is then cast to ITaskbarList3.
        /// </summary>
        [ComImport, Guid("56FDF344-FD6D-11d0-958A-006097C9A090"), ClassInterface(ClassInterfaceType.None)]
        public class TaskbarList
        {
        }
    }
}
