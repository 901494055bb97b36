using System;
using System.ComponentModel;
using System.Diagnostics.Tracing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace KillerUtils
{
    /// <summary>
    /// a BackgroundWorker that starts only when it is not already at work; started while a cancelled run still ends,
    /// it runs again once that run has ended
    /// </summary>
    public class KillerBackgroundWorker : BackgroundWorker
    {
        private bool _bRunAgain = false;

        /// <summary>
        /// hides the base method rather than overriding it, so a call through a BackgroundWorker
        /// reference skips this logic
        /// </summary>
        public new void RunWorkerAsync()
        {
            if (!IsBusy)
            {
                base.RunWorkerAsync();
            }
            else
            {
                // while busy, a start is kept only if a cancel is pending; a start during a run
                // that is not cancelling is dropped and clears any pending rerun
                _bRunAgain = CancellationPending;
            }
        }

        public new void CancelAsync()
        {
            // a cancel drops any rerun still pending
            _bRunAgain = false;
            base.CancelAsync();
        }

        protected override void OnRunWorkerCompleted(RunWorkerCompletedEventArgs e)
        {
            // the completed handlers run before the rerun starts
            base.OnRunWorkerCompleted(e);
            if (_bRunAgain)
            {
                _bRunAgain = false;
                base.RunWorkerAsync();
            }
        }
    }

    /// <summary>
    /// reads and writes one registry value, with a default for a key or value that is missing
    /// </summary>
    public static class RegistryUtils
    {
        /// <summary>
        /// a missing key or value, a failed conversion or any other exception gives tDefault
        /// </summary>
        public static T GetRegKeyValue<T>(RegistryKey registryKeyHive, string strSubKey, string strValueName, T tDefault)
        {
            try
            {
                using (RegistryKey registryKey = registryKeyHive.OpenSubKey(strSubKey))
                {
                    object oValue = null == registryKey ? null : registryKey.GetValue(strValueName);
                    if (null == oValue)
                    {
                        return tDefault;
                    }
                    if (typeof(T) == typeof(bool))
                    {
                        // a bool is read through an integer, so DWORD 1 or string "1" gives true,
                        // 0 gives false, and any other nonzero number also gives true
                        return (T)(object)(0 != Convert.ToInt32(oValue));
                    }
                    return (T)Convert.ChangeType(oValue, typeof(T));
                }
            }
            catch (Exception)
            {
                return tDefault;
            }
        }

        /// <summary>
        /// creates the key when it is missing; exceptions are not caught here, unlike in
        /// GetRegKeyValue
        /// </summary>
        public static void SetRegKeyValue(RegistryKey registryKeyHive, string strSubKey, string strValueName, int iValue)
        {
            using (RegistryKey registryKey = registryKeyHive.CreateSubKey(strSubKey))
            {
                registryKey.SetValue(strValueName, iValue, RegistryValueKind.DWord);
            }
        }
    }

    /// <summary>
    /// stops a control from drawing while it is changed
    /// </summary>
    public static class WinFormUtils
    {
        public static void SuspendRedraw(Control control)
        {
            control.SuspendLayout();
            // WM_SETREDRAW with 0 stops painting; it needs the handle, which Handle creates if it
            // does not exist yet; every call must be paired with ResumeRedraw
            Win32API.SendMessage(control.Handle, Win32API.WM_SETREDRAW, IntPtr.Zero, IntPtr.Zero);
        }

        public static void ResumeRedraw(Control control)
        {
            // painting is switched back on first; Invalidate(true) repaints the control and its
            // children, since what changed while off was never drawn
            Win32API.SendMessage(control.Handle, Win32API.WM_SETREDRAW, (IntPtr)1, IntPtr.Zero);
            control.ResumeLayout();
            control.Invalidate(true);
        }
    }

    /// <summary>
    /// the program's user experience events (which feature, what happened, and up to three details), as an ETW event source
    /// </summary>
    [EventSource(Name = "ZenviRio-UserExperienceData")]
    public sealed class ETW_EventSourceUserExperienceData : EventSource
    {
        /// <summary>
        /// one event source per process; a second instance with the same name would conflict
        /// </summary>
        public static ETW_EventSourceUserExperienceData Default { get; } = new ETW_EventSourceUserExperienceData();

        /// <summary>
        /// the ID in the attribute must match the first argument of WriteEvent, and the arguments
        /// must follow the parameters in order
        /// </summary>
        [Event(1)]
        public void TrackUserExperienceData(int iFeature, int iEventType, int iDetail1 = 0, int iDetail2 = 0, int iDetail3 = 0)
        {
            WriteEvent(1, iFeature, iEventType, iDetail1, iDetail2, iDetail3);
        }
    }
}
