/*
 * Main window of the tray application. On load it connects to the network service, then swaps
 * between a "service not running" panel and the normal UI as the connection changes. While
 * connected and not minimized, a background worker polls driver, bandwidth and interface state,
 * and activity-log events drive the tray tooltip, the taskbar overlay and toast notifications.
 * Closing the window only hides it in the tray. A real close needs _bClosing (set by
 * CloseApplication or the disconnect watchdog), a Windows shutdown or a Task Manager close. The
 * application mode read from the service selects the skin and the group-boost labels.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraTab;
using KillerAddIn;
using ZenviRio.Properties;
using KillerService;
using KillerTypes;
using KillerUserControls;
using KillerUtils;
using KillerUX;
using DevExpress.LookAndFeel.Helpers;
using System.Linq;
using DevExpress.XtraBars;
using System.Threading.Tasks;

namespace ZenviRio
{
    public partial class MainForm : XtraForm, IMainForm, IInternalAddinNavigation, IKillerAddInHost
    {
        #region Constants

        /// <summary>
        /// RegisterWindowMessage returns the same id in every process that registers this string,
        /// so a message sent with that id reaches WndProc and brings the window forward.
        /// </summary>
        internal const string _strZenviRio_EnsureWindowVisible = "ZenviRio_EnsureWindowVisible";

        /// <summary>
        /// 180000 ms is three minutes. It is both the watchdog's wait slice and the disconnect time
        /// after which the application exits.
        /// </summary>
        private const int MILLISECONDS_NOTCONNECTED_TO_DIE = 180000;
        /// <summary>
        /// Registry value holding comma-separated "ID|Type" pairs; when present and not empty, it
        /// replaces the default notification list.
        /// </summary>
        private const string REGKEY_VALUE_EVENTSTYPESFORNOTIFICATION = "App_EventsTypesForNotification";

        /// <summary>
        /// Width and height are written to the current user's registry key only on a real close.
        /// </summary>
        private const string REGKEY_VALUE_WIDTH = "Width";
        private const string REGKEY_VALUE_HEIGHT = "Height";
        /// <summary>
        /// Activity-log polling runs every 60 seconds while minimized and every second while
        /// restored; SizeChanged and MainForm_Load switch between the two.
        /// </summary>
        private const int ACTIVITYLOG_MINIMIZED_SLEEP_INTERVAL = 60; // seconds
        private const int ACTIVITYLOG_RESTORED_SLEEP_INTERVAL = 1; // seconds

        #endregion

        #region Public/Private Static Fields
 
        /// <summary>
        /// Zero until the constructor registers the message; WndProc compares incoming message ids
        /// against it.
        /// </summary>
        internal static uint _iMSG_ZenviRio_EnsureWindowVisible = 0;

        private static IKillerNetworkService _IKillerNetworkService = null;
        /// <summary>
        /// Time of the latest disconnect, which the watchdog thread measures elapsed time against;
        /// every ServiceDisconnected call resets it.
        /// </summary>
        private static DateTime _dateTimeDisconnected = DateTime.Now;
        /// <summary>
        /// Null means no watchdog thread is running; the thread clears this field itself as it
        /// ends, so the next disconnect can start a new one.
        /// </summary>
        private static Thread _BGDisconnectThread = null;
        /// <summary>
        /// Both flags are overwritten in the constructor from the hardware configuration value;
        /// _bShowNotifications gates tray and toast notifications.
        /// </summary>
        private static bool _bShowGroupBoost = true;
        private static bool _bShowNotifications = true;
        /// <summary>
        /// Static, so it is shared by every MainForm instance; InitializeTileBarNavButtons fills
        /// it.
        /// </summary>
        private static Dictionary<PageNumbers, ITilebarSubMenu> _dictPageNumberToITilebarSubMenu = new Dictionary<PageNumbers, ITilebarSubMenu>();


        #endregion

        #region Private Fields
 
        /// <summary>
        /// Also read by the watchdog thread, which stops as soon as this becomes true.
        /// </summary>
        private bool _bServiceCurrentlyConnected = false;
        private KillerUtils.KillerBackgroundWorker _backgroundWorker = new KillerUtils.KillerBackgroundWorker();
        /// <summary>
        /// The poll interval is fetched once per run; until then _iPollInterval is 0, and
        /// ServiceConnected always fills it before the worker starts.
        /// </summary>
        private bool _bPollIntervalRetrieved = false;
        private int _iPollInterval = 0;

        /// <summary>
        /// Recomputed on each poll by UpdateListNetworkInfoConnected; true when any connected
        /// network lacks an upload or download limit.
        /// </summary>
        private bool _bBandwidthNotSetForSomeGateway = false;

        /// <summary>
        /// Guards the list below, which the polling thread rebuilds and
        /// NotifyUserNeedsBandwidthValues copies.
        /// </summary>
        private readonly object _oLockListNetworkInfosWithNoBandwidthValueSet = new object();
        private List<INetworkInfo> _listNetworkInfosWithNoBandwidthValueSet = new List<INetworkInfo>();
        /// <summary>
        /// Records each network name already counted in this run, so a name's display counter is
        /// raised at most once per run.
        /// </summary>
        private Dictionary<string, bool> _dictionaryNetworkNamesCheckedNoBandwidthThisRun = new Dictionary<string, bool>();

        private bool _bBandwidthControlEnabled = false;
        /// <summary>
        /// Set by the progress handler while any warning condition holds;
        /// NavbarTop_WarningLabelBox_Click opens settings only while it is true.
        /// </summary>
        private bool _bErrorsExist = false;

        private bool _bStartMinimized = false;

        /// <summary>
        /// Stays stopped until a poll reads the real state; the tray menu enables its start and
        /// stop items from it.
        /// </summary>
        private MibeNo.ServiceState _eDriverState = MibeNo.ServiceState.SERVICESTATE_STOPPED;

        /// <summary>
        /// The window state seen on the previous SizeChanged, so that only transitions into or out
        /// of minimized trigger work.
        /// </summary>
        private FormWindowState _lastFormWindowState = FormWindowState.Normal;

        private const int _SecondsToDisplayBalloonText = 10;

        private int _iNumberKillerWifiInterfaces = 0;

        /// <summary>
        /// Always used as a tab index, so it must be a PageNumbers value that has a tab.
        /// </summary>
        private PageNumbers _pageNumberSelected = PageNumbers._pageNumberOverview;

        private static int _iOriginalMinimumWidth = 0;

        /// <summary>
        /// Resource manager for the "ZenviRio" resources of this assembly.
        /// </summary>
        private ResourceManager LocRM = new System.Resources.ResourceManager("ZenviRio", typeof(MainForm).Assembly);

        /// <summary>
        /// Raised only inside ProcessButtonClick; XtraTabControl1_SelectedPageChanging cancels any
        /// page change made while it is false.
        /// </summary>
        private bool _bNavigationPageChange = false;

        /// <summary>
        /// Manual-reset event set in OnFormClosing; it wakes the watchdog thread early so the
        /// thread can end.
        /// </summary>
        private EventWaitHandle _eventClosing = new EventWaitHandle(false, EventResetMode.ManualReset);
        private bool _bClosing = false;
        /// <summary>
        /// When true, ProcessCmdKey swallows the Tab, arrow, Home and End keys so focus navigation
        /// stops.
        /// </summary>
        private bool _bSupressNavigation = false;
        /// <summary>
        /// Taskbar COM interface used to set and clear the overlay icon.
        /// </summary>
        private KillerUtils.Shell32API.ITaskbarList3 _pITaskbarList3 = null;

        /// <summary>
        /// Default (EventID, EventType) pairs whose activity-log events may raise a toast. A
        /// non-empty registry value replaces the whole list in the constructor, and matching
        /// compares both numbers of a pair.
        /// </summary>
        private List<KeyValuePair<long, long>> _listEventsTypesForNotification = new List<KeyValuePair<long, long>>() { { new KeyValuePair<long, long>(205, 11) },
                                                                                                                            { new KeyValuePair<long, long>(205, 31) },
                                                                                                                            { new KeyValuePair<long, long>(201, 411) },
                                                                                                                            { new KeyValuePair<long, long>(204, 16) } };
        /// <summary>
        /// Guards the list of events already shown as toasts, so each event raises at most one
        /// toast while it stays in the activity list.
        /// </summary>
        private readonly object _oLockListActivityLogEventsAlreadyDisplayedNotifications = new object();
        private List<IActivityLogEvent> _listActivityLogEventsAlreadyDisplayedNotifications = new List<IActivityLogEvent>();

        private ToastNotificationHelper _toastNotificationHelper;

        /// <summary>
        /// Last mode applied to the labels; because it starts empty, the first call that sees a
        /// non-empty mode relabels.
        /// </summary>
        private string _strApplicationMode = "";

        /// <summary>
        /// Cleared on a service version mismatch; MainForm_Load then skips the UI setup, and
        /// FirstShownNotMinimized keeps the form hidden.
        /// </summary>
        private bool _bVisible = true;

        /// <summary>
        /// Defaults to true when the registry value is absent; it is pushed to the service in
        /// MainForm_Load.
        /// </summary>
        private bool _bRivetOnly = true;

        /// <summary>
        /// Set once FirstShownNotMinimized has run; SizeChanged and ResetUXServiceRunning check it
        /// so the first-show work happens at most once.
        /// </summary>
        private bool _bFirstShownNotMinimized = false;

        #endregion

        #region Public Constructors

        /// <summary>
        /// Order matters. The designer controls must exist before the menu tree binds them, and the
        /// menu tree before tile colors are applied. The window message is registered before any
        /// instance can receive it, and the minimized start is applied before size and position are
        /// adjusted.
        /// </summary>
        public MainForm(bool bStartMinimized)
        {
            InitializeComponent();

            // Binds the designer's tile items into the navigation tree, so it needs
            // InitializeComponent to have run.
            InitializeTileBarNavButtons();

            TileBarGroup[] atbg = { tileBarGroup_ApplicationMode, tileBarGroup_Top, tileBarGroup_SubDSXtend, tileBarGroup_SubIntelligenceEngine, tileBarGroup_SubIntelligenceEngine, tileBarGroup_SubDSXtend, tileBarGroup_SubPriorizationEngine, tileBarGroup_SubPriorizationEngine };
            KillerUX.DevExpresssUtils.InitializeTileBarItemColors(LookAndFeel, atbg);
            KillerUserControls.DevExpressControlUtils.EnrolControlsInAutoForegroundColorUpdate(this);

            // Stores the id in the static field that WndProc checks.
            _iMSG_ZenviRio_EnsureWindowVisible = Win32API.RegisterWindowMessage(_strZenviRio_EnsureWindowVisible);

            // Cancellation must be supported for StopBackgroundThread to end the polling loop, and
            // progress reports drive the UI update in _backgroundWorker_ProgressChanged.
            _backgroundWorker.WorkerSupportsCancellation = true;
            _backgroundWorker.WorkerReportsProgress = true;

            _backgroundWorker.DoWork += BackgroundWorker_DoWork;
            _backgroundWorker.ProgressChanged += _backgroundWorker_ProgressChanged;

            _bStartMinimized = bStartMinimized;

            // A minimized start hides the form and removes it from the taskbar until
            // EnsureWindowVisible shows it again.
            if (_bStartMinimized)
            {
                WindowState = FormWindowState.Minimized;
                Hide();
                ShowInTaskbar = false;
            }

            AdjustWindowSizeAndLocation();
            
            // check license first.
            int iHWConfig = RegistryUtils.GetRegKeyValue(Microsoft.Win32.Registry.LocalMachine, @"SOFTWARE\CalviVel", "Killer_HWConfig", 0);
            // Both flags come from the same bit mask of the hardware configuration value; any set
            // bit under the mask enables both, and a missing value (default 0) disables both.
            _bShowGroupBoost = ((iHWConfig & 0x3E000E0) != 0);
            _bShowNotifications = ((iHWConfig & 0x3E000E0) != 0);

            _bRivetOnly = RegistryUtils.GetRegKeyValue(Microsoft.Win32.Registry.LocalMachine, @"SYSTEM\CurrentControlSet\Services\Killer Network Service\AppCFG", "App_RivetOnly", true);

            // An empty value keeps the default notification list.
            string strEventsTypesForNotification = RegistryUtils.GetRegKeyValue(Microsoft.Win32.Registry.LocalMachine, @"SYSTEM\CurrentControlSet\Services\Killer Network Service\AppCFG", REGKEY_VALUE_EVENTSTYPESFORNOTIFICATION, "");
            if (strEventsTypesForNotification != "")
            {
                string[] astrEventTypeIds = strEventsTypesForNotification.Split(',');
                // Each comma-separated part is parsed by MyKVPConverter; for example "1|2,3|4"
                // becomes [(1,2), (3,4)].
                KeyValuePair<long, long>[] aTypeAndID = Array.ConvertAll<string, KeyValuePair<long, long>>(astrEventTypeIds, MyKVPConverter);

                _listEventsTypesForNotification = aTypeAndID.ToList();
            }
            
            // Creates the shell taskbar COM object that UpdateAppIconAndShowNotifications uses for
            // overlay icons.
            _pITaskbarList3 = (KillerUtils.Shell32API.ITaskbarList3)new KillerUtils.Shell32API.TaskbarList();

            // Is this packaged
            int iPathnameLength = 0;
            // GetCurrentPackageFullName is called twice: first with an empty buffer to learn the
            // required length, then with a buffer of that size. Any result other than
            // APPMODEL_ERROR_NO_PACKAGE counts as packaged.
            StringBuilder sb = new StringBuilder(0);
            int iError = KillerUtils.Win32API.GetCurrentPackageFullName(ref iPathnameLength, sb);
            sb = new StringBuilder(iPathnameLength);
            iError = KillerUtils.Win32API.GetCurrentPackageFullName(ref iPathnameLength, sb);
            bool bIsPackaged = (iError != KillerUtils.Win32API.APPMODEL_ERROR_NO_PACKAGE);
            // The Creator tile text comes from the category display name for "Creator".
            tileBarItem_AppModeCreator.Text = KillerUX.CategoriesPageLogic.GetCategoryDisplayNameByName("Creator");

            // Windows 11 reports major version 10 with build 22000 or later; only there is the
            // rounded-corner preference applied through DWM. Reading Handle here creates the
            // window handle early, and the attribute size is that of an int because the corner
            // preference is passed as an int-sized enum.
            if (Environment.OSVersion.Version.Major == 10 && Environment.OSVersion.Version.Build >= 22000)
            {
                // Windows 11, set the corner preference
                KillerUtils.Win32API.DWMWINDOWATTRIBUTE DWMWA_WINDOW_CORNER_PREFERENCE = KillerUtils.Win32API.DWMWINDOWATTRIBUTE.DWMWA_WINDOW_CORNER_PREFERENCE;
                KillerUtils.Win32API.DWM_WINDOW_CORNER_PREFERENCE rounded = KillerUtils.Win32API.DWM_WINDOW_CORNER_PREFERENCE.DWMWCP_ROUND;
                var res = KillerUtils.Win32API.DwmSetWindowAttribute(Handle, DWMWA_WINDOW_CORNER_PREFERENCE, ref rounded, (uint)Marshal.SizeOf(typeof(int)));
            }
        }
        /// <summary>
        /// Fits the form inside the primary screen's working area. If the form is too tall, both
        /// its height and its minimum height shrink to the working area's height; then the position
        /// is clamped so the form stays on screen and never goes negative. Example: with a
        /// 1920-wide working area, x = 1800 and width 400, x becomes 1920 - 400 = 1520.
        /// </summary>
        private void AdjustWindowSizeAndLocation()
        {
            if (Screen.PrimaryScreen.WorkingArea.Height < Height)
            {
                // Cannot fit in screen
                MinimumSize = new Size(MinimumSize.Width, Screen.PrimaryScreen.WorkingArea.Height);
                Height = Screen.PrimaryScreen.WorkingArea.Height;
            }
            // readjust position
            int x = Math.Max(Location.X, 0);
            int y = Math.Max(Location.Y, 0);

            if (x + Size.Width > Screen.PrimaryScreen.WorkingArea.Width)
            {
                x = Math.Max(Screen.PrimaryScreen.WorkingArea.Width - Size.Width, 0);
            }
            if (y + Size.Height > Screen.PrimaryScreen.WorkingArea.Height)
            {
                y = Math.Max(Screen.PrimaryScreen.WorkingArea.Height - Size.Height, 0);
            }
            Location = new Point(x, y);
        }

        /// <summary>
        /// Parses one "ID|Type" part into a pair. Any part count other than two yields (0, 0), and
        /// each part must be a decimal integer, since long.Parse throws on anything else.
        /// </summary>
        private static KeyValuePair<long, long> MyKVPConverter(string strKVP)
        {
            long iEventID = 0;
            long iEventType = 0;

            string[] kvp = strKVP.Split('|');
            long[] values = Array.ConvertAll(kvp, long.Parse);

            if (values.Length == 2)
            {
                iEventID = values[0];
                iEventType = values[1];
            }

            return new KeyValuePair<long, long>(iEventID, iEventType);
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Runs once when the form loads. It sets up pages, connects to the service and shows the
        /// connected or disconnected UI, and handles version mismatches by closing. When the form
        /// stays usable it then starts notifications, traffic statistics, activity polling and the
        /// add-in pages, and opens the overview.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            // Tab visibility handlers and the extra tabs are set up here rather than in the
            // constructor.
            InitializePages();
            UpdateMaximizeRestoreButtonImage();

            try
            {
                _IKillerNetworkService = AddInNavPages.GetIKillerNetworkService();
                if (_IKillerNetworkService != null)
                {
                    // The RivetOnly setting and the mode utilities are set before the service is
                    // initialized.
                    _IKillerNetworkService.GlobalManager.RivetOnly = _bRivetOnly;

                    ApplicationModeUtils.Initialize(this, _IKillerNetworkService);

                    // Connection-change events are marshalled to the UI thread in
                    // Service_ServiceConnectionChangedState; the synchronous check below sets the
                    // initial UI state.
                    _IKillerNetworkService.ServiceConnectionChangedState += Service_ServiceConnectionChangedState;
                    _IKillerNetworkService.NetworkManager.NetworkInterfaceConnected += NetworkManager_NetworkInterfaceConnected;

                    bool bResult = _IKillerNetworkService.Initialize();

                    if (_IKillerNetworkService.ServiceConnected())
                    {
                        ServiceConnected();
                    }
                    else
                    {
                        ServiceDisconnected();

                        // A version mismatch disables the form and ends the application on either
                        // path.
                        if (_IKillerNetworkService.ServiceVersionMismatch())
                        {
                            int iMajor, iMinor;
                            _IKillerNetworkService.GetVersion(out iMajor, out iMinor);

                            // A service major version above 8 takes the newer-service path; 8 or
                            // below means the service is older than this application.
                            int iMajorExpected = 8;

                            if (iMajor > iMajorExpected)
                            {
                                _bVisible = false;
                                Enabled = false;

                                // service is newer, hold off on download since we don't know if that version will work.

                                Task tDownload = StoreUpdate.AttemptToDownloadUpdatesAsync(this);

                                // Runs on its own thread so the UI thread stays free while it
                                // waits up to 300 seconds. If a download is still in progress or
                                // no update was counted, it shows the outdated-application
                                // message. In every case it then closes through CloseApplication,
                                // which marshals to the UI thread.
                                var RunInBackground = new System.Threading.Thread(() =>
                                {
                                    StoreUpdate.WaitForDownloadToComplete(300); // Wait for up to 5 minutes (300 seconds).
                                    if (StoreUpdate.DownloadInProgress || StoreUpdate.UpdateCount == 0) // Either Download was not started or download did not complete in time 
                                    {
                                        KillerUX.DialogUtils.ShowMessageBox(null,Resources.strServiceVersionMismatch_ApplicationOld);
                                    }
                                    CloseApplication();
                                });

                                RunInBackground.Start();
                            }
                            else
                            {   // application is newer
                                _bVisible = false;
                                Enabled = false;
                                // The service is older: the user is told, and the application
                                // closes at once.
                                KillerUX.DialogUtils.ShowMessageBox(null, Resources.strServiceVersionMismatch_ServiceOld);
                                CloseApplication();
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // the service could not be set up: as when it does not answer
                ServiceDisconnected();
            }

            // Skipped after a version mismatch, so a closing application never starts
            // notifications, statistics or add-in pages.
            if (_bVisible)
            {
                _toastNotificationHelper = new ToastNotificationHelper(this);
                ToastNotificationHelper.ToastClicked += ToastClicked;
                ToastNotificationHelper.ToastDismissed += ToastDismissed;

                TrafficStatistics.Default.Initialize(_IKillerNetworkService, 3600);

                ActivityLog.Default.NewActivity += _activityLog_NewActivity;

                // Mirrors what SizeChanged does on a minimize: statistics stop and the activity
                // log polls slowly until the window is restored.
                if (WindowState == FormWindowState.Minimized)
                {
                    TrafficStatistics.Default.Stop();
                    ActivityLog.Default.SetPollingIntervalSeconds(ACTIVITYLOG_MINIMIZED_SLEEP_INTERVAL);
                }
                else
                {
                    TrafficStatistics.Default.Start();
                    ActivityLog.Default.SetPollingIntervalSeconds(ACTIVITYLOG_RESTORED_SLEEP_INTERVAL);
                }

                // The activity log starts after NewActivity is subscribed, so no event raised
                // after start is missed.
                ActivityLog.Default.Start();

                // The add-in pages load before the overview is selected; without them there would
                // be nothing to show.
                AddInNavPages.InitializePages(this, this);
                ShowPageInternal(PageNumbers._pageNumberOverview);
                UpdatePageWidth();

                // Hides the form again for a minimized start.
                if (_bStartMinimized)
                {
                    this.Hide();
                }
            }

            // track ALB tool UI loaded
            ETW_EventSourceUserExperienceData.Default.TrackUserExperienceData((int)KillerAddIn.UserExperienceReportFeatures.ReportFeature_KillerUIInterfaceVisibility, (int)KillerAddIn.UserExperienceReportFeatureEventTypes.ReportFeatureEventType_LoadStablished);
        }

        /// <summary>
        /// Each newly connected network interface triggers a background router update check.
        /// </summary>
        private void NetworkManager_NetworkInterfaceConnected(object sender, NetworkInterfaceConnectedEventArgs e)
        {
            KillerRouterHelper.BackgroundCheckForKillerRouterUpdateIt(_IKillerNetworkService);
        }

        /// <summary>
        /// Only toasts that needed a user action report their checkbox state when dismissed.
        /// </summary>
        private void ToastDismissed(object sender, INotificationActionInfo notificationActionInfo)
        {
            if ((notificationActionInfo.NotificationInfoType & ToastNotificationHelper.enumNotificationInfoType.Type_NeedsUserAction) != 0)
            {
                NotificationsControlLogic.INotificationActionInfo_CheckChanged(_IKillerNetworkService, notificationActionInfo, 13, this);
            }
        }

        /// <summary>
        /// Besides reporting the checkbox state, each true entry in ButtonClicked triggers a
        /// button-clicked action.
        /// </summary>
        private void ToastClicked(object sender, INotificationActionInfo notificationActionInfo)
        {
            if ((notificationActionInfo.NotificationInfoType & ToastNotificationHelper.enumNotificationInfoType.Type_NeedsUserAction) != 0)
            {
                NotificationsControlLogic.INotificationActionInfo_CheckChanged(_IKillerNetworkService, notificationActionInfo, 13, this);
            }

            if (notificationActionInfo.ButtonClicked.Length > 0)
            {
                for (int i = 0; i < notificationActionInfo.ButtonClicked.Length; i++)
                {
                    if (notificationActionInfo.ButtonClicked[i] == true)
                    {
                        NotificationsControlLogic.INotificationActionInfo_ButtonClicked(_IKillerNetworkService, notificationActionInfo, KillerUserControls.NotificationAction_Severity.NotificationAction_Severity_Unknown, 13, this);
                    }
                }
            }
        }

        /// <summary>
        /// With at least one event needing user action and notifications enabled, it raises toasts
        /// for new events, puts the count into the tray tooltip (the text depends on the
        /// application mode) and sets the taskbar overlay icon. Otherwise it restores the plain
        /// icons and tooltip, and passing IntPtr.Zero to SetOverlayIcon removes the overlay.
        /// </summary>
        private void UpdateAppIconAndShowNotifications()
        {
            List<IActivityLogEvent> lEvents = ActivityLog.Default.GetActivities();
            List<IActivityLogEvent> lEvents2 = NotificationsControlLogic.GetActiveNotificationEventsNeedsUserAction(lEvents, true);

            if (lEvents2.Count > 0 && _bShowNotifications)
            {
                ShowNotificationForNewActivityEvent(lEvents2);

                notifyIcon1.Icon = ZenviRio.Properties.Resources.ZenviRioIcon;
                if (KillerUX.ApplicationModeUtils.GetApplicationMode() == "Gaming")
                {
                    notifyIcon1.Text = String.Format(ZenviRio.Properties.Resources.strBalloonTipTitle_Actions_Killer, lEvents2.Count);
                }
                else
                {
                    notifyIcon1.Text = String.Format(ZenviRio.Properties.Resources.strBalloonTipTitle_Actions_Creator, lEvents2.Count);
                }
                if (_pITaskbarList3 != null)
                {
                    using (Icon iconOverlay = ZenviRio.Properties.Resources.ZenviRio_NotificationO)
                    {
                        _pITaskbarList3.SetOverlayIcon(Handle, iconOverlay.Handle, "");
                    }
                }
            }
            else
            {
                Icon = ZenviRio.Properties.Resources.ZenviRioIcon;

                notifyIcon1.Icon = ZenviRio.Properties.Resources.ZenviRioIcon;
                notifyIcon1.Text = ZenviRio.Properties.Resources.strBalloonTipTitle_Killer;
                if (_pITaskbarList3 != null)
                {
                    _pITaskbarList3.SetOverlayIcon(Handle, IntPtr.Zero, "");
                }
            }
        }

        /// <summary>
        /// The activity log may raise NewActivity on another thread; Invoke runs the update on the
        /// UI thread and waits for it.
        /// </summary>
        private void _activityLog_NewActivity(object sender, int e)
        {
            if (InvokeRequired == true)
            {
                Invoke(new MethodInvoker(() => { UpdateAppIconAndShowNotifications(); }));
            }
            else
            {
                UpdateAppIconAndShowNotifications();
            }
        }

        /// <summary>
        /// Each new event whose (EventID, EventType) pair is in the notification list raises one
        /// toast. An action toast gets the event's action buttons plus a trailing settings button,
        /// and a checkbox when the event defines one. Events already shown are skipped through
        /// _listActivityLogEventsAlreadyDisplayedNotifications.
        /// </summary>
        private void ShowNotificationForNewActivityEvent(List<IActivityLogEvent> listActivityLogEvents)
        {
            // Whether balloon tips are allowed is passed to every toast call; the events are still
            // handed to the helper when it is false.
            bool bEnableShowBalloonTips = _bShowNotifications && KillerUX.Page_Settings.GetShowToastNotifications(_IKillerNetworkService);

            if (_toastNotificationHelper != null)
            {
                foreach (IActivityLogEvent ev in listActivityLogEvents)
                {
                    lock (_oLockListActivityLogEventsAlreadyDisplayedNotifications)
                    {
                        // KeyValuePair equality compares both key and value, so an event matches
                        // only when both its ID and its type appear together in one pair.
                        if ((ev != null) && _listEventsTypesForNotification.Contains(new  KeyValuePair<long, long>(ev.EventID, ev.EventType)))
                        {
                            if (_listActivityLogEventsAlreadyDisplayedNotifications.Contains(ev) == false)
                            {
                                _listActivityLogEventsAlreadyDisplayedNotifications.Add(ev);

                                string strNotificationText = NotificationsControlLogic.GetRecommendationText(ev.ToString());
                                string[] astrActionString = NotificationsControlLogic.GetRecommendationActionText(ev.ToString());
                                string strActionStringCheckboxText = NotificationsControlLogic.GetRecommendationActionCheckOptionText(ev.ToString());
                                string strEventParameters = ev.EventParameters;
                                int[] aiActionID = NotificationsControlLogic.GetRecommendationActionActionID(ev.ToString());

                                // Events without recommendation text raise no toast, and the
                                // shown-events list is not pruned for them.
                                if (strNotificationText != "")
                                {
                                    if (astrActionString.Length > 0)
                                    {
                                        // Both arrays grow by one so that the settings text and
                                        // the settings action ID sit last in each.
                                        Array.Resize(ref astrActionString, astrActionString.Length + 1);
                                        astrActionString[astrActionString.Length - 1] = NotificationsControlLogic.GetRecommendationTextActionSettings();

                                        Array.Resize(ref aiActionID, aiActionID.Length + 1);
                                        aiActionID[aiActionID.Length - 1] = NotificationsControlLogic.GetRecommendationActionActionIDSettings();

                                        if (strActionStringCheckboxText != "")
                                        {
                                            // The checkbox starts checked only for access-point
                                            // selector events that already have an
                                            // automatic-connect entry; other events start
                                            // unchecked.
                                            bool bExistsEntryInConfig = false;
                                            KillerUX.IKillerAPSelectorAccessPointEventActivityLogEvent kevent = ev as KillerUX.IKillerAPSelectorAccessPointEventActivityLogEvent;
                                            if (kevent != null)
                                            {
                                                bExistsEntryInConfig = AutomaticConfigurationItem.ExistsAutomaticConnectConfigItem(_IKillerNetworkService, (int)ev.EventID, (int)ev.EventType, kevent.Name, kevent.InterfaceGUID);
                                            }

                                            INotificationActionInfo nai1 = _toastNotificationHelper.ShowNotificationWithButtonAndCheckbox(bEnableShowBalloonTips, strNotificationText, astrActionString, aiActionID, ev, astrActionString.Length, strActionStringCheckboxText, bExistsEntryInConfig, ToastNotifcationFormButtonEnabledLogic.InverseOfCheckbox, null);
                                            if ((bExistsEntryInConfig == true) && (nai1 != null))
                                            {
                                                // need to update the config if a checkbox is true
                                                KillerUX.IActivityLogEvent ALogEvent = nai1.Data as KillerUX.IActivityLogEvent;
                                                if (ALogEvent != null)
                                                {
                                                    // ALogEvent is an APSelector event
                                                    if (aiActionID.Length > 0)
                                                    {
                                                        // Only the first action ID of the event is invoked
                                                        // here.
                                                        NotificationsControlLogic.INotificationActionInfo_InvokeAction(_IKillerNetworkService, aiActionID[0], -1, ALogEvent, this);
                                                    }
                                                }
                                            }
                                       }
                                        else
                                        {
                                            _toastNotificationHelper.ShowNotificationWithButton(bEnableShowBalloonTips, strNotificationText, astrActionString, aiActionID, ev, astrActionString.Length,null);
                                        }
                                    }
                                    else
                                    {
                                        _toastNotificationHelper.ShowNotification(bEnableShowBalloonTips, strNotificationText, null);
                                    }

                                    // Drops remembered events that are no longer in the current
                                    // list. An event that leaves the activity list and later
                                    // returns can therefore be shown again.
                                    _listActivityLogEventsAlreadyDisplayedNotifications.RemoveAll((item) => { return !listActivityLogEvents.Contains(item); });
                                }
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// One-time setup for the first time the window is seen normal with the service running. It
        /// applies _bVisible, selects the dashboard node and hides pages whose add-ins did not
        /// load. Shown, SizeChanged and ResetUXServiceRunning can each trigger it; the last two
        /// check _bFirstShownNotMinimized first.
        /// </summary>
        private void FirstShownNotMinimized()
        {
            _bFirstShownNotMinimized = true;

            Visible = _bVisible;

            TilebarSubMenu.Default["_TopLevel"]["_Dashboard"].Select();

            HideAllPagesNotLoaded();
        }

        /// <summary>
        /// When the window starts minimized or the service panel is up, the first-show work is left
        /// to SizeChanged on restore or to ResetUXServiceRunning on connection.
        /// </summary>
        void MainForm_Shown(object sender, EventArgs e)
        {
            if ((WindowState != FormWindowState.Minimized) && (panelControlServiceNotRunning.Visible == false))
            {
                FirstShownNotMinimized();
            }
        }

        #region Test Code
        void T_Tick(object sender, EventArgs e)
        {
            string strActive = "";

            Control ctl = ActiveControl;
            ContainerControl cctl = ctl as ContainerControl;

            while (cctl != null)
            {
                if (ctl != null)
                {
                    strActive += ctl + "[" + ctl.Text + "]";
                    strActive += "--->";
                }

                ctl = cctl.ActiveControl;
                cctl = ctl as ContainerControl;
            }
            if ((ctl != null) && (ctl != cctl)) //Already in text
            {
                strActive += ctl + "[" + ctl.Text + "]";
            }

            Console.WriteLine("Active Contol is " + strActive);

            this.Text = "Active Contol is " + strActive;
        }

        #endregion

        #endregion

        #region Protected/Public/Internal Methods

        /// <summary>
        /// The registered show-window message is handled here and not passed to the base; every
        /// other message goes to the base.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == _iMSG_ZenviRio_EnsureWindowVisible)
            {
                EnsureWindowVisible();
            }
            else
            {
                base.WndProc(ref m);
            }
        }

        private void StartBackgroundThread()
        {
            _backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Only requests cancellation; the loop sees the request after its current poll and sleep.
        /// </summary>
        private void StopBackgroundThread()
        {
            _backgroundWorker.CancelAsync();
        }

        /// <summary>
        /// The count stays unchanged when the interface list cannot be read.
        /// </summary>
        private void UpdateNumberKillerWifiInterfaces()
        {
            IKillerNetworkService pIKillerNetworkService = AddInNavPages.GetIKillerNetworkService();

            if (pIKillerNetworkService != null)
            {
                List<IWifiNetworkInterfaceInfo> listNetworkInfo;
                bool bResult = pIKillerNetworkService.NetworkManager.GetAvailableWifiNetworkInterfaceList(out listNetworkInfo);
                if (bResult == true)
                {
                    _iNumberKillerWifiInterfaces = listNetworkInfo.Count();
                }
            }
        }

        /// <summary>
        /// Each value keeps its previous poll result when the service call fails, since the fields
        /// are written only on success.
        /// </summary>
        private void UpdateDataForState()
        {
            IKillerNetworkService pIKillerNetworkService = AddInNavPages.GetIKillerNetworkService();
            MibeNo.ServiceState eCurrentState = MibeNo.ServiceState.SERVICESTATE_STOPPED;

            if (pIKillerNetworkService != null)
            {
                bool bResult = pIKillerNetworkService.ServiceManager.GetDriverState(out eCurrentState);
                if (bResult == true)
                {
                    _eDriverState = eCurrentState;
                }

                bool bBandwidthControlEnabled;
                bResult = pIKillerNetworkService.ConfigurationManager.GetBandwidthControlEnabled(out bBandwidthControlEnabled);
                if (bResult == true)
                {
                    _bBandwidthControlEnabled = bBandwidthControlEnabled;
                }

                // Get Network Info For Connected Networks
                UpdateListNetworkInfoConnected(pIKillerNetworkService, false);
            }
        }

        /// <summary>
        /// The cached data is refreshed only when forcing is requested. A BandwidthUp or
        /// BandwidthDown of -1 marks a missing limit. Example: two connected networks, one with
        /// BandwidthUp = -1, give a true flag and a one-entry list. A null result leaves both the
        /// flag and the list as they were.
        /// </summary>
        private void UpdateListNetworkInfoConnected(IKillerNetworkService pIKillerNetworkService, bool bForceResetCache)
        {
            if (bForceResetCache)
            {
                pIKillerNetworkService.NetworkManager.RefreshCachedData();
            }

            var listNetworkInfo = pIKillerNetworkService.NetworkManager.GetCurrentlyConnectedNetworkInfoList();
            if (listNetworkInfo != null)
            {
                _bBandwidthNotSetForSomeGateway = false;

                int iConnectCount = listNetworkInfo.Count;
                // Count not currently necessary since list is not currently used.

                lock (_oLockListNetworkInfosWithNoBandwidthValueSet)
                {
                    _listNetworkInfosWithNoBandwidthValueSet.Clear();

                    foreach (INetworkInfo nf in listNetworkInfo)
                    {
                        if (nf.BandwidthUp == -1 || nf.BandwidthDown == -1)
                        {
                            _bBandwidthNotSetForSomeGateway = true;
                            _listNetworkInfosWithNoBandwidthValueSet.Add(nf);
                        }
                    }
                }
            }
        }

        private void UpdateKeyboardNavigationStatus()
        {
            List<INetworkInfo> listNetworkInfo = new List<INetworkInfo>();
            listNetworkInfo = _IKillerNetworkService.NetworkManager.GetCurrentlyConnectedNetworkInfoList();
        }

        /// <summary>
        /// Copies the list under the lock, so the service calls below run without holding it. For
        /// each network name not yet seen in this run, the persisted display count goes up by one
        /// while it is below the maximum. Example: with a maximum of 3 and a stored count of 2, the
        /// count becomes 3; at 3 it stays. The name is marked as checked either way.
        /// </summary>
        private void NotifyUserNeedsBandwidthValues()
        {
            List<INetworkInfo> listNetworkInfo = null;
            lock (_oLockListNetworkInfosWithNoBandwidthValueSet)
            {
                listNetworkInfo = new List<INetworkInfo>(_listNetworkInfosWithNoBandwidthValueSet);
            }

            IKillerNetworkService pIKillerNetworkService = AddInNavPages.GetIKillerNetworkService();

            if (listNetworkInfo.Count > 0 && (pIKillerNetworkService != null))
            {
                int iMaxNumberTimesToDisplayUserNeedsBandwidthValues = pIKillerNetworkService.SettingsManager.GetKillerSettings(true).MaxNumberTimesToDisplayUserNeedsBandwidthValues;

                foreach (INetworkInfo nf in listNetworkInfo)
                {
                    bool bValue;
                    if (nf != null && _dictionaryNetworkNamesCheckedNoBandwidthThisRun.TryGetValue(nf.Name, out bValue) != true)
                    {
                        int iNumberTimesDisplayedUserNeedsBandwidthValues = pIKillerNetworkService.SettingsManager.GetKillerSettings(true).GetNumberTimesDisplayedUserNeedsBandwidthValues(nf.Name);
                        if (iNumberTimesDisplayedUserNeedsBandwidthValues < iMaxNumberTimesToDisplayUserNeedsBandwidthValues)
                        {
                            // increment new value
                            pIKillerNetworkService.SettingsManager.GetKillerSettings(true).SetNumberTimesDisplayedUserNeedsBandwidthValues(nf.Name, iNumberTimesDisplayedUserNeedsBandwidthValues + 1);
                        }
                        _dictionaryNetworkNamesCheckedNoBandwidthThisRun[nf.Name] = true;
                    }
                }
            }
        }


        /// <summary>
        /// Runs for each progress report from the polling loop. It updates the bandwidth display
        /// counters and then checks three warning conditions: a missing bandwidth limit, bandwidth
        /// control disabled, and the driver not running. While any holds, _bErrorsExist is set and
        /// the mode labels are refreshed; once none holds, the flag is cleared.
        /// </summary>
        void _backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            NotifyUserNeedsBandwidthValues();

            string strErrors = "";
            if ((_bBandwidthNotSetForSomeGateway == true) ||
                (_bBandwidthControlEnabled == false) ||
                (_eDriverState != MibeNo.ServiceState.SERVICESTATE_RUNNING))
            {
                if (_bBandwidthNotSetForSomeGateway == true)
                {
                    strErrors += Resources.strNavBarTopLogo_WarningText_SetSpeedLimits;
                    if (_bErrorsExist == true) { strErrors += "\n"; }
                    _bErrorsExist = true;
                }
                if (_bBandwidthControlEnabled == false)
                {
                    strErrors += Resources.strNavBarTopLogo_WarningText_EnableAdvancedStreamDetect;
                    if (_bErrorsExist == true) { strErrors += "\n"; }
                    _bErrorsExist = true;
                }
                if (_eDriverState != MibeNo.ServiceState.SERVICESTATE_RUNNING)
                {
                    strErrors += Resources.strNavBarTopLogo_WarningText_StartDriver;
                    if (_bErrorsExist == true) { strErrors += "\n"; }
                    _bErrorsExist = true;
                }

 
                UpdateUXApplicationMode();
            }
            else
            {
                // don't clear the value until we are to the point of changing the status
                _bErrorsExist = false;
            }

        }

        /// <summary>
        /// Relabels the group-boost tile and tray item only when the mode differs from the last one
        /// applied; any mode other than "Gaming" gets the Creator text.
        /// </summary>
        private void UpdateUXApplicationMode()
        {
                string strApplicationMode = KillerUX.ApplicationModeUtils.GetApplicationMode();
                if (_strApplicationMode != strApplicationMode)
                {
                    _strApplicationMode = strApplicationMode;

                    if (KillerUX.ApplicationModeUtils.GetApplicationMode() == "Gaming")
                    {
                        tileBarItem_GroupBoost.Text = Resources.strGAMEFAST;
                        groupBoostToolStripMenuItem.Text = Resources.strGAMEFAST;
                    }
                    else
                    {
                        tileBarItem_GroupBoost.Text = Resources.strCREATEFAST;
                        groupBoostToolStripMenuItem.Text = Resources.strCREATEFAST;
                    }
                }
        }

        /// <summary>
        /// Polls until cancellation is requested. Each pass refreshes the interface count and the
        /// state data and then reports progress. Exceptions are caught so a failed poll does not
        /// end the loop. The sleep uses _iPollInterval, which ServiceConnected fills before it
        /// starts the worker.
        /// </summary>
        private void BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            KillerBackgroundWorker worker = sender as KillerBackgroundWorker;

            if (worker != null)
            {
                while (!worker.CancellationPending)
                {
                    try
                    {
                        UpdateNumberKillerWifiInterfaces();

                        // update data for state:
                        UpdateDataForState();

                        UpdateKeyboardNavigationStatus();

                        worker.ReportProgress(0);
                    }
                    catch (System.Exception)
                    {
                    }

                    Thread.Sleep(_iPollInterval);
                }
            }
            // Marks the worker run as cancelled when the loop ends.
            e.Cancel = true;
        }

        /// <summary>
        /// The button shows the restore image only while the form is maximized.
        /// </summary>
        private void UpdateMaximizeRestoreButtonImage()
        {
            if (this.WindowState == FormWindowState.Maximized)
            {
                tileBarItem_MaximizeRestore.BackgroundImage = Resources.Restore;
            }
            else
            {
                tileBarItem_MaximizeRestore.BackgroundImage = Resources.Maximize;
            }
        }

        /// <summary>
        /// Raised only by base.OnFormClosing, which OnFormClosing calls only on a real close; a
        /// close that hides to the tray never reaches this handler. It hides the current page,
        /// stops polling, the activity log and the statistics, and shuts the service connection
        /// down.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            FormClosing_VisiblePageShowFalse();

            // stop the polling of the service:
            this.StopBackgroundThread();

            ActivityLog.Default.NewActivity -= _activityLog_NewActivity;
            ActivityLog.Default.Stop();

            TrafficStatistics.Default.Stop();
            TrafficStatistics.DefaultDispose();

            if (_IKillerNetworkService != null)
            {
                _IKillerNetworkService.Shutdown();
            }

            // track ALB tool UI removed
            ETW_EventSourceUserExperienceData.Default.TrackUserExperienceData((int)KillerAddIn.UserExperienceReportFeatures.ReportFeature_KillerUIInterfaceVisibility, (int)KillerAddIn.UserExperienceReportFeatureEventTypes.ReportFeatureEventType_MethodCalledToRemoveInterface);
        }

        #region Service Panel

        /// <summary>
        /// Toggles every direct child of the form: the service panel gets bShow, and all others,
        /// including the bar dock controls, get the opposite.
        /// </summary>
        private void ShowPanelControlServiceNotRunning(bool bShow)
        {
            foreach (Control ctl in Controls)
            {
                if (ctl == panelControlServiceNotRunning)
                {
                    ctl.Visible = bShow;
                }
                else
                {
                    ctl.Visible = !bShow;
                }
            }
        }

        /// <summary>
        /// The panel is undocked and placed at 0,0 with the form's full size, in front of
        /// everything; MainForm_SizeChanged keeps it sized to the form.
        /// </summary>
        private void ResetUXServiceNotRunning()
        {
            // We do not bother to stop the polling, since it will fail gracefully.
            // Show the UX blank screen with the message
            ShowPanelControlServiceNotRunning(true);

            panelControlServiceNotRunning.Parent = this;                                                  
            panelControlServiceNotRunning.BringToFront();
            panelControlServiceNotRunning.Dock = DockStyle.None;
            panelControlServiceNotRunning.Location = new Point(0,0); 
            panelControlServiceNotRunning.Width = Width;
            panelControlServiceNotRunning.Height = Height; 
        }

        /// <summary>
        /// If the not-running panel was showing and the first-show work has not run yet, it runs
        /// now, because Shown skipped it while the panel was up.
        /// </summary>
        private void ResetUXServiceRunning()
        {
            // We do not bother to stop the polling, since it will fail gracefully.
            bool bCurrentlyDisplayingNotRunning = panelControlServiceNotRunning.Visible;
            ShowPanelControlServiceNotRunning(false);
            panelControlServiceNotRunning.SendToBack();

            if (_bFirstShownNotMinimized == false)
            {
                if (bCurrentlyDisplayingNotRunning == true)
                {
                    FirstShownNotMinimized();
                }
            }
        }

        delegate void InvokeDelegate();

        /// <summary>
        /// The service may raise this on another thread; BeginInvoke posts the change to the UI
        /// thread without waiting. Null arguments are ignored.
        /// </summary>
        private void Service_ServiceConnectionChangedState(object sender, ServiceConnectionStateEventArgs serviceConnectionStateEventArgs)
        {
            if (serviceConnectionStateEventArgs != null)
            {
                if (serviceConnectionStateEventArgs.Connected)
                {
                    BeginInvoke((InvokeDelegate)this.ServiceConnected);
                }
                else
                {
                    BeginInvoke((InvokeDelegate)this.ServiceDisconnected);
                }
            }
        }

        /// <summary>
        /// The poll interval is fetched once per run. If the service call fails, the default is
        /// used and the flag stays false, so the next connection tries again.
        /// </summary>
        private void InitializeDataOnServiceConnection()
        {
            IKillerNetworkService pIKillerNetworkService = AddInNavPages.GetIKillerNetworkService();
            if (pIKillerNetworkService != null)
            {
                if (_bPollIntervalRetrieved == false)
                {
                    _bPollIntervalRetrieved = pIKillerNetworkService.ConfigurationManager.GetPollInterval(out _iPollInterval);
                    if (_bPollIntervalRetrieved == false)
                    {
                        // We failed to retrieve the poll interval, so we try another time.
                        _iPollInterval = KillerUX.Constants.DefaultPollInterval;
                    }
                }
            }
        }

        /// <summary>
        /// Watchdog thread that runs while disconnected. Each wait lasts up to three minutes and
        /// returns early when _eventClosing is set. After a timed-out wait it exits the application
        /// if more than three minutes have passed since _dateTimeDisconnected. Example:
        /// disconnected at 0 s, reconnected and disconnected again at 100 s; at 180 s the elapsed
        /// time is 80 s, so it waits another round. A reconnect ends the loop at the next check.
        /// </summary>
        private void BGDisconnectThread_Method()
        {
            while (_bServiceCurrentlyConnected == false && _bClosing == false)
            {
                // wait the expected Milliseconds amount of time
                if (_eventClosing.WaitOne(MILLISECONDS_NOTCONNECTED_TO_DIE) == true)
                {
                    // _eventClosing is set, time to exit
                    _bClosing = true;
                    break;
                }
                else
                {
                    if (_bServiceCurrentlyConnected == true)
                    {
                        // Not disconnected anymore, just wait again
                        continue;
                    }

                    // _eventClosing is not set, have we been disconnected long enough?
                    if ((DateTime.Now - _dateTimeDisconnected).TotalMilliseconds > MILLISECONDS_NOTCONNECTED_TO_DIE)
                    {
                        _bClosing = true;
                        // _bClosing is set first so that OnFormClosing lets this close through
                        // instead of hiding to the tray.
                        System.Windows.Forms.Application.Exit();
                        break;
                    }
                }
            }

            // Clearing the static field lets the next ServiceDisconnected start a new watchdog.
            _BGDisconnectThread = null;
        }

        /// <summary>
        /// Sets the service profile to the local mode; if that fails while in Gaming mode, it
        /// retries with the "Killer" profile name.
        /// </summary>
        private void EnforceAppServiceModeMatchBG(object oData)
        {
            bool bResult = _IKillerNetworkService.ConfigurationFileManager.SetCurrentProfile(KillerUX.ApplicationModeUtils.GetApplicationMode());
            if (bResult == false)
            {
                // Try setting to base gaming if previous application mode is not defined or no longer valid
                if (KillerUX.ApplicationModeUtils.GetApplicationMode() == "Gaming")
                {
                    bResult = _IKillerNetworkService.ConfigurationFileManager.SetCurrentProfile("Killer");
                }
            }
        }

        /// <summary>
        /// The service's profile wins. When it differs from the local mode or from the last mode
        /// applied to the labels, the skin, the mode utilities and the labels are switched to it.
        /// SetApplicationMode turns an empty or "Gaming" value into Gaming and anything else into
        /// Creator, but the raw string is then stored as the mode.
        /// </summary>
        private void EnforceAppServiceModeMatch()
        {
            string strServiceAppMode;
            bool bResult = _IKillerNetworkService.ConfigurationFileManager.GetCurrentProfile(out strServiceAppMode);
            if (bResult == true)
            {
                if ((strServiceAppMode != KillerUX.ApplicationModeUtils.GetApplicationMode()) || (_strApplicationMode != strServiceAppMode))
                {
                    SetApplicationMode(strServiceAppMode);

                    KillerUX.ApplicationModeUtils.SetApplicationMode(strServiceAppMode);

                    UpdateUXApplicationMode();
                }
            }
        }

        /// <summary>
        /// Order matters. The mode is matched first so the skin is right; the connected flag ends
        /// the watchdog loop; the poll interval is set before the worker starts sleeping on it.
        /// </summary>
        private void ServiceConnected()
        {
            EnforceAppServiceModeMatch();

            _bServiceCurrentlyConnected = true;
            InitializeDataOnServiceConnection();
            ResetUXServiceRunning();
            StartBackgroundThread();

            KillerRouterHelper.BackgroundCheckForKillerRouterUpdateIt(_IKillerNetworkService);
        }

        /// <summary>
        /// Stops polling, shows the not-running panel and resets the disconnect time. A watchdog
        /// thread is started only if none is running.
        /// </summary>
        private void ServiceDisconnected()
        {
            StopBackgroundThread();
            ResetUXServiceNotRunning();

            _bServiceCurrentlyConnected = false;

            _dateTimeDisconnected = DateTime.Now;

            if (_BGDisconnectThread == null)
            {
                _BGDisconnectThread = new System.Threading.Thread(BGDisconnectThread_Method);
                _BGDisconnectThread.Start();
            }
        }

        /// <summary>
        /// The service panel is resized on every size change. Entering minimized stops polling,
        /// statistics and page updates and slows activity polling. Leaving minimized restarts
        /// polling only if the service is connected, restores the rest, brings the window forward
        /// and runs any pending first-show work. _lastFormWindowState is stored last, so later
        /// events in the same state do nothing.
        /// </summary>
        private void MainForm_SizeChanged(object sender, EventArgs e)
        {
            panelControlServiceNotRunning.Location = new Point(0, 0);
            panelControlServiceNotRunning.Width = Width;
            panelControlServiceNotRunning.Height = Height; 

            if (WindowState == FormWindowState.Minimized)
            {
                if (_lastFormWindowState != FormWindowState.Minimized)
                {
                    StopBackgroundThread();
                    AddInNavPages.ShowPage(_pageNumberSelected, false);
                    TrafficStatistics.Default.Stop();
                    ActivityLog.Default.SetPollingIntervalSeconds(ACTIVITYLOG_MINIMIZED_SLEEP_INTERVAL);
                }
            }
            else
            {
                if (_lastFormWindowState == FormWindowState.Minimized)
                {
                    if (_IKillerNetworkService != null && _IKillerNetworkService.ServiceConnected() == true)
                    {
                        StartBackgroundThread();
                    }
                    TrafficStatistics.Default.Start();
                    ActivityLog.Default.SetPollingIntervalSeconds(ACTIVITYLOG_RESTORED_SLEEP_INTERVAL);
                    AddInNavPages.ShowPage(_pageNumberSelected, true);
                    EnsureWindowVisible();
                    if (_bFirstShownNotMinimized == false)
                    {
                        if (panelControlServiceNotRunning.Visible == false)
                        {
                            FirstShownNotMinimized();
                        }
                    }
                }
            }
            _lastFormWindowState = WindowState;
        }

        #endregion
 
        /// <summary>
        /// Opens help for the selected page; also used for F1 through MainForm_HelpRequested.
        /// </summary>
        private void pictureBox_Help_Click(object sender, EventArgs e)
        {
            AddInNavPages.ShowHelp(_pageNumberSelected);

            ETW_EventSourceUserExperienceData.Default.TrackUserExperienceData(2, 3, 22);
        }

        /// <summary>
        /// Only a left click opens the overview; the right button is left to the tray icon's
        /// context menu.
        /// </summary>
        private void notifyIcon1_Click(object sender, EventArgs e)
        {
            MouseEventArgs me = e as MouseEventArgs;

            if (me != null)
            {
                if (me.Button == MouseButtons.Left)
                {
                    dashboardToolStripMenuItem_Click(null, null);
                }
            }
        }

        private void notifyIcon1_BalloonTipClick(object sender, EventArgs e)
        {
            dashboardToolStripMenuItem_Click(null, null);
        }

        /// <summary>
        /// Restores taskbar presence, visibility and normal state as needed. Toggling TopMost on
        /// and off raises the window above others without leaving it always on top.
        /// </summary>
        public void EnsureWindowVisible()
        {
            if (ShowInTaskbar == false)
            {
                ShowInTaskbar = true;
            }
            if (Visible == false)
            {
                Show();
            }
            if (WindowState == FormWindowState.Minimized)
            {
                WindowState = FormWindowState.Normal;
            }

            TopMost = true;
            TopMost = false;
            Focus();

            UpdateMaximizeRestoreButtonImage();
        }

        /// <summary>
        /// Calls OnFormClosing directly with a user-close reason. Unless _bClosing is already set,
        /// this takes the hide-to-tray branch.
        /// </summary>
        private void tileBarItem_Close_ItemClick(object sender, TileItemEventArgs e)
        {
            OnFormClosing(new FormClosingEventArgs(CloseReason.UserClosing, false));
        }

        /// <summary>
        /// Toggles only between normal and maximized; a minimized form is left as it is.
        /// </summary>
        private void tileBarItem_MaximizeRestore_ItemClick(object sender, TileItemEventArgs e)
        {
            if (this.WindowState == FormWindowState.Maximized)
            {
                this.WindowState = FormWindowState.Normal;
            }
            else if (this.WindowState == FormWindowState.Normal)
            {
                this.WindowState = FormWindowState.Maximized;
            }
            UpdateMaximizeRestoreButtonImage();
        }

        private void tileBarItem_Minimize_ItemClick(object sender, TileItemEventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
        }

        #region Closing The Application


        /// <summary>
        /// A real close happens only when _bClosing is set or Windows or Task Manager is closing
        /// the app. It saves the size, wakes the watchdog, removes the tray icon and notifies the
        /// add-ins before base.OnFormClosing raises FormClosing. Every other close is cancelled,
        /// and the form is minimized and hidden in the tray.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (_bClosing || e.CloseReason == CloseReason.WindowsShutDown || e.CloseReason == CloseReason.TaskManagerClosing)
            {
                RegistryUtils.SetRegKeyValue(Microsoft.Win32.Registry.CurrentUser, @"Software\Killer Networking\Killer", REGKEY_VALUE_WIDTH, Width);
                RegistryUtils.SetRegKeyValue(Microsoft.Win32.Registry.CurrentUser, @"Software\Killer Networking\Killer", REGKEY_VALUE_HEIGHT, Height);

                _eventClosing.Set();

                notifyIcon1.Dispose();

                AddInNavPages.Closing();

                base.OnFormClosing(e);
            }
            else
            {
                e.Cancel = true;
                WindowState = FormWindowState.Minimized;
                Hide();
            }
        }

        /// <summary>
        /// Safe to call from any thread: Invoke runs the close on the UI thread and waits.
        /// _bClosing is set before Close so that OnFormClosing takes the real-close branch.
        /// </summary>
        public void CloseApplication()
        {
            if (this.InvokeRequired == true)
            {
                this.Invoke(new MethodInvoker(() => { _bClosing = true; Close(); }));
            }
            else
            {
                _bClosing = true;
                Close();
            }
        }

        #endregion

        /// <summary>
        /// Walks the whole control tree depth first and calls ResumeLayout(false) on every
        /// Panel_Skinned it finds; SetApplicationMode uses it after a skin change.
        /// </summary>
        private void RefreshSkinnedPanelColors(Control control)
        {
            if (control != null)
            {
                foreach (Control c in control.Controls)
                {
                    if (c is Panel_Skinned)
                    {
                        (c as Panel_Skinned).ResumeLayout(false);
                    }
                    if (c.Controls.Count > 0)
                    {
                        RefreshSkinnedPanelColors(c);
                    }
                }
            }
        }


        /// <summary>
        /// An empty mode is treated as Gaming, and any value other than "Gaming" or empty selects
        /// Creator. Each branch registers its skin assembly before setting that skin and selects
        /// the matching mode tile. Tile colors are then reapplied for the new skin, and toggling
        /// Visible forces a full repaint; setting it to true also shows the form if it was hidden.
        /// </summary>
        public void SetApplicationMode(string strApplicationMode)
        {
            if (strApplicationMode == "Gaming" || strApplicationMode == "")
            {
                ApplicationModeUtils.SetApplicationMode("Gaming");
                tileBar_ApplicationMode.SelectedItem = tileBarItem_AppModeGaming;
                Assembly skinAssembly = typeof(DevExpress.UserSkins.RN_Skin).Assembly;
                SkinManager.Default.RegisterAssembly(skinAssembly);
                UserLookAndFeel.Default.SetSkinStyle("RN_Skin");
                this.Text = ZenviRio.Properties.Resources.strMainFormTitle_Killer;
            }
            else // Defaults to the Creator skin
            {
                ApplicationModeUtils.SetApplicationMode("Creator");
                tileBar_ApplicationMode.SelectedItem = tileBarItem_AppModeCreator;
                Assembly skinAssembly = typeof(DevExpress.UserSkins.RNC_Skin).Assembly;
                SkinManager.Default.RegisterAssembly(skinAssembly);
                UserLookAndFeel.Default.SetSkinStyle("RNC_Skin");
                this.Text = ZenviRio.Properties.Resources.strMainFormTitle_Killer;
            }

            TileBarGroup[] atbg = { tileBarGroup_ApplicationMode, tileBarGroup_Top, tileBarGroup_SubDSXtend, tileBarGroup_SubIntelligenceEngine, tileBarGroup_SubIntelligenceEngine, tileBarGroup_SubDSXtend, tileBarGroup_SubPriorizationEngine, tileBarGroup_SubPriorizationEngine };
            KillerUX.DevExpresssUtils.InitializeTileBarItemColors(LookAndFeel, atbg);

            RefreshSkinnedPanelColors(this);
            Visible = false;
            Visible = true;
        }

        /// <summary>
        /// While _bSupressNavigation is set, returning true for Tab (with any Shift or Ctrl
        /// combination), Left, Right, Home and End marks those keys as handled, so they never move
        /// focus. All other keys go to the base.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            bool bResult = false;
            if (_bSupressNavigation)
            {
                switch (keyData)
                {
                    case Keys.Tab:
                    case Keys.Tab | Keys.Control:
                    case Keys.Tab | Keys.Shift:
                    case Keys.Tab | Keys.Shift | Keys.Control:
                    case Keys.Left:
                    case Keys.Right:
                    case Keys.Home:
                    case Keys.End:
                        bResult = true;
                        break;
                    default:
                        bResult = base.ProcessCmdKey(ref msg, keyData);
                        break;
                }
            }
            else
            {
                bResult = base.ProcessCmdKey(ref msg, keyData);
            }
            return bResult;
        }

        #region Form Dragging

        /// <summary>
        /// Releasing mouse capture and sending WM_NCLBUTTONDOWN with HT_CAPTION makes Windows treat
        /// the press as a title-bar drag, which moves the borderless form. The header panel and the
        /// logo both use this handler.
        /// </summary>
        private void panelControl_Header_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Win32API.ReleaseCapture();
                Win32API.SendMessage(this.Handle, Win32API.WM_NCLBUTTONDOWN, (IntPtr)Win32API.HT_CAPTION, IntPtr.Zero);
            }
        }
        #endregion

        /// <summary>
        /// The start and stop items follow the driver state from the last poll, so they can lag
        /// behind the real state by up to one poll interval.
        /// </summary>
        private void contextMenuStripTrayIcon_Opening(object sender, CancelEventArgs e)
        {
            if (_eDriverState == MibeNo.ServiceState.SERVICESTATE_RUNNING)
            {
                startDriverToolStripMenuItem.Enabled = false;
                stopDriverToolStripMenuItem.Enabled = true;
            }
            else
            {
                startDriverToolStripMenuItem.Enabled = true;
                stopDriverToolStripMenuItem.Enabled = false;
            }
        }

        /// <summary>
        /// Opens the settings page only while a warning condition is recorded.
        /// </summary>
        private void NavbarTop_WarningLabelBox_Click(object sender, EventArgs e)
        {
            if (_bErrorsExist)
            {
                settingsToolStripMenuItem_Click(null, null);
            }
         }

        private void MainForm_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            pictureBox_Help_Click(null, null);
        }

        /// <summary>
        /// The mode is switched only when it differs, so clicking the tile of the mode already in
        /// use only records telemetry.
        /// </summary>
        private void tileBarItem_AppModeCreator_ItemClick(object sender, TileItemEventArgs e)
        {
            if (KillerUX.ApplicationModeUtils.GetApplicationMode() != "Creator")
            {
                KillerUX.ApplicationModeUtils.SwitchApplicationMode();
            }

            ETW_EventSourceUserExperienceData.Default.TrackUserExperienceData(2, 6, 83, 0, 1);
        }

        private void tileBarItem_AppModeGame_ItemClick(object sender, TileItemEventArgs e)
        {
            if (KillerUX.ApplicationModeUtils.GetApplicationMode() != "Gaming")
            {
                KillerUX.ApplicationModeUtils.SwitchApplicationMode();
            }

            ETW_EventSourceUserExperienceData.Default.TrackUserExperienceData(2, 6, 83, 0, 0);
        }

        /// <summary>
        /// Maps a page to its tray menu item; page numbers without an item change nothing.
        /// </summary>
        private void SetToolStripMevnuVisibilityByPage(PageNumbers pageNumber, bool bVisible)
        {
            ToolStripMenuItem tsMenu = null;

            switch (pageNumber)
            {
                case PageNumbers._pageNumberOverview:
                    tsMenu = overviewToolStripMenuItem;
                    break;
                case PageNumbers._pageNumberApplications:
                    tsMenu = applicationsToolStripMenuItem;
                    break;
                case PageNumbers._pageNumberNotifications:
                    tsMenu = notificationsToolStripMenuItem;
                    break;
                case PageNumbers._pageNumberWifi:
                    tsMenu = wiFiAnalyzerToolStripMenuItem;
                    break;
                case PageNumbers._pageNumberGroupBoost:
                    tsMenu = groupBoostToolStripMenuItem;
                    break;
                case PageNumbers._pageNumberDSPro:
                    tsMenu = doubleshotProToolStripMenuItem;
                    break;
                case PageNumbers._pageNumberSettings:
                    tsMenu = settingsToolStripMenuItem;
                    break;
                case PageNumbers._pageNumberWiredXtend:
                    tsMenu = wiredXtendToolStripMenuItem;
                    break;
                case PageNumbers._pageNumberWirelessXtend:
                    tsMenu = wirelessXTendToolStripMenuItem;
                    break;
                case PageNumbers._pageNumberSmartAP:
                    tsMenu = smartAPToolStripMenuItem;
                    break;
                case PageNumbers._pageNumberStatistics:
                    tsMenu = statisticsToolStripMenuItem;
                    break;
            }       
            if (tsMenu != null)
            {
                tsMenu.Visible = bVisible;
            }
        }

        /// <summary>
        /// Because ShowPage runs first, _pageNumberSelected already holds the settings page when
        /// the telemetry call reads it.
        /// </summary>
        private void simpleButton_Settings_Click(object sender, EventArgs e)
        {
            ShowPage(PageNumbers._pageNumberSettings);

            ETW_EventSourceUserExperienceData.Default.TrackUserExperienceData(2, (int)KillerAddIn.UserExperienceReportFeatureEventTypes.ReportFeatureEventType_MiscUserInteraction, (int)KillerAddIn.UserExperienceReportMiscInteractionType.ReportMiscInteractionType_PageChange, (int)_pageNumberSelected, (int)PageNumbers._pageNumberSettings);
        }

        #region Menu Functions

        /// <summary>
        /// Each tray menu handler first makes the window visible and then switches the page; the
        /// telemetry call reads _pageNumberSelected after the switch.
        /// </summary>
        private void dashboardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            EnsureWindowVisible();
            ShowPage(PageNumbers._pageNumberOverview);

            ETW_EventSourceUserExperienceData.Default.TrackUserExperienceData((int)KillerAddIn.UserExperienceReportFeatures.ReportFeature_KillerUITrayIcon, (int)KillerAddIn.UserExperienceReportFeatureEventTypes.ReportFeatureEventType_MiscUserInteraction, (int)KillerAddIn.UserExperienceReportMiscInteractionType.ReportMiscInteractionType_PageChange, (int)_pageNumberSelected, (int)PageNumbers._pageNumberOverview);
        }

        private void applicationsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            EnsureWindowVisible();
            ShowPage(PageNumbers._pageNumberApplications);

            ETW_EventSourceUserExperienceData.Default.TrackUserExperienceData((int)KillerAddIn.UserExperienceReportFeatures.ReportFeature_KillerUITrayIcon, (int)KillerAddIn.UserExperienceReportFeatureEventTypes.ReportFeatureEventType_MiscUserInteraction, (int)KillerAddIn.UserExperienceReportMiscInteractionType.ReportMiscInteractionType_PageChange, (int)_pageNumberSelected, (int)PageNumbers._pageNumberApplications);
        }

        private void wiFiAnalyzerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            EnsureWindowVisible();
            ShowPage(PageNumbers._pageNumberWifi);

            ETW_EventSourceUserExperienceData.Default.TrackUserExperienceData((int)KillerAddIn.UserExperienceReportFeatures.ReportFeature_KillerUITrayIcon, (int)KillerAddIn.UserExperienceReportFeatureEventTypes.ReportFeatureEventType_MiscUserInteraction, (int)KillerAddIn.UserExperienceReportMiscInteractionType.ReportMiscInteractionType_PageChange, (int)_pageNumberSelected, (int)PageNumbers._pageNumberWifi);
        }

        private void settingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            EnsureWindowVisible();
            ShowPage(PageNumbers._pageNumberSettings);

            ETW_EventSourceUserExperienceData.Default.TrackUserExperienceData((int)KillerAddIn.UserExperienceReportFeatures.ReportFeature_KillerUITrayIcon, (int)KillerAddIn.UserExperienceReportFeatureEventTypes.ReportFeatureEventType_MiscUserInteraction, (int)KillerAddIn.UserExperienceReportMiscInteractionType.ReportMiscInteractionType_PageChange, (int)_pageNumberSelected, (int)PageNumbers._pageNumberSettings);
        }

        private void groupBoostToolStripMenuItem_Click(object sender, EventArgs e)
        {
            EnsureWindowVisible();
            ShowPage(PageNumbers._pageNumberGroupBoost);

            ETW_EventSourceUserExperienceData.Default.TrackUserExperienceData((int)KillerAddIn.UserExperienceReportFeatures.ReportFeature_KillerUITrayIcon, (int)KillerAddIn.UserExperienceReportFeatureEventTypes.ReportFeatureEventType_MiscUserInteraction, (int)KillerAddIn.UserExperienceReportMiscInteractionType.ReportMiscInteractionType_PageChange, (int)_pageNumberSelected, (int)PageNumbers._pageNumberGroupBoost);
        }

        private void notificationsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            EnsureWindowVisible();
            ShowPage(PageNumbers._pageNumberNotifications);

            ETW_EventSourceUserExperienceData.Default.TrackUserExperienceData((int)KillerAddIn.UserExperienceReportFeatures.ReportFeature_KillerUITrayIcon, (int)KillerAddIn.UserExperienceReportFeatureEventTypes.ReportFeatureEventType_MiscUserInteraction, (int)KillerAddIn.UserExperienceReportMiscInteractionType.ReportMiscInteractionType_PageChange, (int)_pageNumberSelected, (int)PageNumbers._pageNumberNotifications);
        }

        /// <summary>
        /// Only asks the service to run the driver; the new state shows up in _eDriverState on the
        /// next poll.
        /// </summary>
        private void startDriverToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (_IKillerNetworkService != null)
            {
                _IKillerNetworkService.ConfigurationManager.SetRunDriver(true);
            }

            ETW_EventSourceUserExperienceData.Default.TrackUserExperienceData((int)KillerAddIn.UserExperienceReportFeatures.ReportFeature_KillerUITrayIcon, (int)KillerAddIn.UserExperienceReportFeatureEventTypes.ReportFeatureEventType_MiscUserInteraction, (int)KillerAddIn.UserExperienceReportMiscInteractionType.ReportMiscInteractionType_StartDriver);
        }

        private void stopDriverToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (_IKillerNetworkService != null)
            {
                _IKillerNetworkService.ConfigurationManager.SetRunDriver(false);
            }

            ETW_EventSourceUserExperienceData.Default.TrackUserExperienceData((int)KillerAddIn.UserExperienceReportFeatures.ReportFeature_KillerUITrayIcon, (int)KillerAddIn.UserExperienceReportFeatureEventTypes.ReportFeatureEventType_MiscUserInteraction, (int)KillerAddIn.UserExperienceReportMiscInteractionType.ReportMiscInteractionType_StopDriver);
        }

        /// <summary>
        /// Closes through CloseApplication so the close is not turned into hiding in the tray; the
        /// telemetry call follows the close.
        /// </summary>
        private void quitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CloseApplication();

            ETW_EventSourceUserExperienceData.Default.TrackUserExperienceData((int)KillerAddIn.UserExperienceReportFeatures.ReportFeature_KillerUITrayIcon, (int)KillerAddIn.UserExperienceReportFeatureEventTypes.ReportFeatureEventType_MiscUserInteraction, (int)KillerAddIn.UserExperienceReportMiscInteractionType.ReportMiscInteractionType_Quit);
        }

        private void doubleshotProToolStripMenuItem_Click(object sender, EventArgs e)
        {
            EnsureWindowVisible();
            ShowPage(PageNumbers._pageNumberDSPro);

            ETW_EventSourceUserExperienceData.Default.TrackUserExperienceData((int)KillerAddIn.UserExperienceReportFeatures.ReportFeature_KillerUITrayIcon, (int)KillerAddIn.UserExperienceReportFeatureEventTypes.ReportFeatureEventType_MiscUserInteraction, (int)KillerAddIn.UserExperienceReportMiscInteractionType.ReportMiscInteractionType_PageChange, (int)_pageNumberSelected, (int)PageNumbers._pageNumberDSPro);
        }

        private void wirelessXTendToolStripMenuItem_Click(object sender, EventArgs e)
        {
            EnsureWindowVisible();
            ShowPage(PageNumbers._pageNumberWirelessXtend);

            ETW_EventSourceUserExperienceData.Default.TrackUserExperienceData((int)KillerAddIn.UserExperienceReportFeatures.ReportFeature_KillerUITrayIcon, (int)KillerAddIn.UserExperienceReportFeatureEventTypes.ReportFeatureEventType_MiscUserInteraction, (int)KillerAddIn.UserExperienceReportMiscInteractionType.ReportMiscInteractionType_PageChange, (int)_pageNumberSelected, (int)PageNumbers._pageNumberWirelessXtend);
        }

        private void wiredXtendToolStripMenuItem_Click(object sender, EventArgs e)
        {
            EnsureWindowVisible();
            ShowPage(PageNumbers._pageNumberWiredXtend);

            ETW_EventSourceUserExperienceData.Default.TrackUserExperienceData((int)KillerAddIn.UserExperienceReportFeatures.ReportFeature_KillerUITrayIcon, (int)KillerAddIn.UserExperienceReportFeatureEventTypes.ReportFeatureEventType_MiscUserInteraction, (int)KillerAddIn.UserExperienceReportMiscInteractionType.ReportMiscInteractionType_PageChange, (int)_pageNumberSelected, (int)PageNumbers._pageNumberWiredXtend);
        }

        private void statisticsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            EnsureWindowVisible();
            ShowPage(PageNumbers._pageNumberStatistics);

            ETW_EventSourceUserExperienceData.Default.TrackUserExperienceData((int)KillerAddIn.UserExperienceReportFeatures.ReportFeature_KillerUITrayIcon, (int)KillerAddIn.UserExperienceReportFeatureEventTypes.ReportFeatureEventType_MiscUserInteraction, (int)KillerAddIn.UserExperienceReportMiscInteractionType.ReportMiscInteractionType_PageChange, (int)_pageNumberSelected, (int)PageNumbers._pageNumberStatistics);
        }
        private void smartAPToolStripMenuItem_Click(object sender, EventArgs e)
        {
            EnsureWindowVisible();
            ShowPage(PageNumbers._pageNumberSmartAP);

            ETW_EventSourceUserExperienceData.Default.TrackUserExperienceData((int)KillerAddIn.UserExperienceReportFeatures.ReportFeature_KillerUITrayIcon, (int)KillerAddIn.UserExperienceReportFeatureEventTypes.ReportFeatureEventType_MiscUserInteraction, (int)KillerAddIn.UserExperienceReportMiscInteractionType.ReportMiscInteractionType_PageChange, (int)_pageNumberSelected, (int)PageNumbers._pageNumberSmartAP);
        }

        #endregion
        /// <summary>
        /// Sends a non-client left-button-down to the form with hit-test value 12, without
        /// releasing mouse capture as the header handler does.
        /// </summary>
        private void simpleButton_Settings_MouseDown(object sender, MouseEventArgs e)
        {
            KillerUtils.Win32API.SendMessage(this.Handle, KillerUtils.Win32API.WM_NCLBUTTONDOWN, (IntPtr)12, IntPtr.Zero);
        }

        #endregion
    }
}
