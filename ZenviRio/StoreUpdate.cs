/*
 * Checks the Windows Store for updates to this app's packages and installs them, silently when the
 * Store context allows it and otherwise through the Store's own dialogs, which need a window to
 * own them. AttemptToDownloadUpdatesAsync sets the in-progress flag and update count that other
 * code reads through the properties. WaitForDownloadToComplete polls that flag to block until the
 * attempt ends or time runs out.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;
using ZenviRio;
using Windows.Services.Store;

namespace ZenviRio
{
    public class StoreUpdate
    {
        #region Data

        private static StoreContext _context = null;
        private static Form _formOwner = null;

        /// <summary>
        /// volatile so a thread polling in WaitForDownloadToComplete sees the value written by the
        /// async update code.
        /// </summary>
        private static volatile bool _bDownloadInProgress = false;
        private static volatile int _iUpdateCount = 0;

        #endregion Data

        #region Properties

        public static bool DownloadInProgress
        {
            get { return _bDownloadInProgress; }
        }

        public static int UpdateCount
        {
            get { return _iUpdateCount; }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Creates the default context once and reuses it on every later call.
        /// </summary>
        private static void InitializeStoreContext()
        {
            if (_context == null)
            {
                // The context for controlling packages
                _context = StoreContext.GetDefault();
            }
        }

        /// <summary>
        /// A desktop app must bind the StoreContext to a window handle through
        /// IInitializeWithWindow before the Store can show its dialogs. A null or hidden form is
        /// replaced by one borderless 1 by 1 form, created on first need and kept in _formOwner for
        /// later calls.
        /// </summary>
        private static void InitWithWindow(Form form)
        {
            InitializeStoreContext();

            if (_context != null)
            {
                if (form == null || !form.Visible)
                {
                    // one small window owns the store's dialogs, made once
                    form = _formOwner = _formOwner ?? new Form();
                    form.FormBorderStyle = FormBorderStyle.None;
                    form.Size = new System.Drawing.Size(1, 1);
                    form.Visible = true;
                    form.Size = new System.Drawing.Size(1, 1);
                }

                if (form != null)
                {
                    IInitializeWithWindow windowInitializeWithWindow = (IInitializeWithWindow)(object)_context;
                    if (windowInitializeWithWindow != null)
                    {
                        windowInitializeWithWindow.Initialize(form.Handle);
                    }
                }
            }
        }

        public static async Task AttemptToDownloadUpdatesAsync(Form form)
        {
            InitializeStoreContext();

            if (_context != null)
            {
                // Read once before the check, so this one mode decides how all updates found in
                // this call are installed.
                bool bSilent = _context.CanSilentlyDownloadStorePackageUpdates;
                _bDownloadInProgress = true;

                try
                {
                    IReadOnlyList<StorePackageUpdate> listUpdate = await _context.GetAppAndOptionalStorePackageUpdatesAsync();
                    // Keeps the count from the latest check, even after those updates are
                    // installed.
                    _iUpdateCount = listUpdate.Count;

                    if (_iUpdateCount > 0)
                    {
                        if (bSilent)
                        {
                            // Are we downloading packages silently
                            await _context.TrySilentDownloadAndInstallStorePackageUpdatesAsync(listUpdate);
                        }
                        else
                        {
                            // Ensure the context is set to the main window instance
                            StoreUpdate.InitWithWindow(form);

                            await _context.RequestDownloadAndInstallStorePackageUpdatesAsync(listUpdate);
                        }
                    }
                }
                catch (Exception exInner)
                {
                }

                // Cleared after the catch, so a failed check or install still ends the wait in
                // WaitForDownloadToComplete.
                _bDownloadInProgress = false;
            }
        }

        /// <summary>
        /// Blocks the calling thread and returns at once if no download is running. E.g. with the
        /// default 300 and a download ending after 2.5 s, it returns after the third one-second
        /// sleep.
        /// </summary>
        public static void WaitForDownloadToComplete(int iSecondsToWait = 300)
        {
            DateTime dtStart = DateTime.Now;
            TimeSpan tsElapsed = DateTime.Now - dtStart;

            // Poll once a second until the download finishes or the time is up
            while (_bDownloadInProgress && tsElapsed.TotalSeconds < iSecondsToWait)
            {
                System.Threading.Thread.Sleep(1000);
                tsElapsed = DateTime.Now - dtStart;
            }
        }

        #endregion Methods
    }
}
