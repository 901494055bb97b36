/*
 * Drives the main window held by MainFormFixture through numbered steps, from start on the
 * dashboard to quitting. ByNameOrderer runs the steps in name order, so each step begins in the
 * state the previous one left. Every step acts on the window through the fixture's Invoke, which
 * runs on the window's thread. Effects are checked on the form's controls or in the service from
 * AddInNavPages.GetIKillerNetworkService. StandInService.Set changes what the service reports, and
 * StandInService.WaitFor polls for effects that come later. Step99 disposes the window, so it must
 * stay last in name order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraBars.Navigation;
using KillerAddIn;
using KillerService;
using KillerTypes;
using KillerUX;
using Microsoft.Win32;
using Xunit;

namespace ZenviRio.Tests
{
    [Collection("MainForm"), TestCaseOrderer("ZenviRio.Tests.ByNameOrderer", "ZenviRio.Tests")]
    public class MainFormTests
    {
        readonly MainFormFixture _mainFormFixture;
        /// <summary>
        /// The service object the window itself uses, so settings made through the UI can be read
        /// back here.
        /// </summary>
        readonly IKillerNetworkService _killerNetworkService = AddInNavPages.GetIKillerNetworkService();

        public MainFormTests(MainFormFixture mainFormFixture)
        {
            _mainFormFixture = mainFormFixture;
        }

        [Fact]
        public void Step01_StartsConnectedToTheServiceOnTheDashboard()
        {
            Assert.True(_killerNetworkService.ServiceConnected());
            Assert.False(_mainFormFixture.Invoke(() => _mainFormFixture.Field<Control>("panelControlServiceNotRunning").Visible));
            Assert.Equal((int)PageNumbers.Dashboard, _mainFormFixture.SelectedPage);
            Page_Dashboard page_Dashboard = _mainFormFixture.Page<Page_Dashboard>();
            // At start the dashboard is selected and lists at least one interface.
            Assert.True(_mainFormFixture.Invoke(() => page_Dashboard.listViewInterfaces.Items.Count) > 0);
        }

        [Fact]
        public void Step02_TilesNavigateToTheLoadedPagesAndThoseNoAddInFillsAreHidden()
        {
            // Each tile is paired with the page it must select. The last pair returns to the
            // dashboard, so the step ends where it began.
            foreach (var tupleTile in new[] { Tuple.Create("tileBarItem_PriorizationEngine", PageNumbers.Applications), Tuple.Create("tileBarItem_GroupBoost", PageNumbers.GroupBoost), Tuple.Create("tileBarItem_IntelligenceEngine", PageNumbers.Notifications), Tuple.Create("tileBarItem_WifiAnalyzer", PageNumbers.Wifi), Tuple.Create("tileBarItem_DSXTend", PageNumbers.MultiInterface), Tuple.Create("tileBarItem_Dashboard", PageNumbers.Dashboard) })
            {
                _mainFormFixture.Click(tupleTile.Item1);
                Assert.Equal((int)tupleTile.Item2, _mainFormFixture.SelectedPage);
            }
            Assert.Equal("DoubleShot", _mainFormFixture.Invoke(() => _mainFormFixture.Field<TileBarItem>("tileBarItem_DSXTend").Text));
            foreach (string strTile in new[] { "tileBarItem_SmartAP", "tileBarItem_WiredXTend", "tileBarItem_WirelessXtend" })
            {
                Assert.False(_mainFormFixture.Invoke(() => _mainFormFixture.Field<TileBarItem>(strTile).Visible));
            }
        }

        [Fact]
        public void Step03_TheTrayMenuShowsPagesAndStopsAndStartsTheDriver()
        {
            _mainFormFixture.Invoke(() => _mainFormFixture.Field<ToolStripMenuItem>("settingsToolStripMenuItem").PerformClick());
            Assert.Equal((int)PageNumbers.Settings, _mainFormFixture.SelectedPage);
            _mainFormFixture.Invoke(() => _mainFormFixture.Field<ToolStripMenuItem>("wiFiAnalyzerToolStripMenuItem").PerformClick());
            Assert.Equal((int)PageNumbers.Wifi, _mainFormFixture.SelectedPage);

            bool bRun;
            // Stop and start are checked through the RunDriver setting. After the stop,
            // GetRunDriver's own result must also be true.
            _mainFormFixture.Invoke(() => _mainFormFixture.Field<ToolStripMenuItem>("stopDriverToolStripMenuItem").PerformClick());
            Assert.True(_killerNetworkService.ConfigurationManager.GetRunDriver(out bRun));
            Assert.False(bRun);
            _mainFormFixture.Invoke(() => _mainFormFixture.Field<ToolStripMenuItem>("startDriverToolStripMenuItem").PerformClick());
            _killerNetworkService.ConfigurationManager.GetRunDriver(out bRun);
            Assert.True(bRun);
        }

        [Fact]
        public void Step04_TheModeTilesSwitchBetweenGamingAndCreator()
        {
            string strProfile;
            // The Creator tile changes three things at once: the profile in the configuration
            // file, the skin and the application mode.
            _mainFormFixture.Click("tileBarItem_AppModeCreator");
            _killerNetworkService.ConfigurationFileManager.GetCurrentProfile(out strProfile);
            Assert.Equal(("Creator", "RNC_Skin", "Creator"), (strProfile, UserLookAndFeel.Default.SkinName, ApplicationModeUtils.GetApplicationMode()));
            // Switching back to Gaming leaves the window in the mode it started in. Only the
            // profile and the skin are checked here.
            _mainFormFixture.Click("tileBarItem_AppModeGaming");
            _killerNetworkService.ConfigurationFileManager.GetCurrentProfile(out strProfile);
            Assert.Equal(("Gaming", "RN_Skin"), (strProfile, UserLookAndFeel.Default.SkinName));
        }

        [Fact]
        public void Step04a_TheDashboardSetsTheLimitsOfTheSelectedNetwork()
        {
            _mainFormFixture.Click("tileBarItem_Dashboard");
            Page_Dashboard page_Dashboard = _mainFormFixture.Page<Page_Dashboard>();
            _mainFormFixture.Invoke(() =>
            {
                // The selection and the value are set before SetLimits is called, all on the
                // window's thread.
                page_Dashboard.listViewNetworks.Items[0].Selected = true;
                page_Dashboard.numericUpDownUp.Value = 25;
                page_Dashboard.SetLimits();
            });
            // The 25 entered in the control reaches the service as 25000000 in BandwidthUp, while
            // the list's third column shows 25.
            Assert.Equal(25000000, _killerNetworkService.NetworkManager.GetCurrentlyConnectedNetworkInfoList().First().BandwidthUp);
            Assert.Equal("25", _mainFormFixture.Invoke(() => page_Dashboard.listViewNetworks.Items[0].SubItems[2].Text));
        }

        [Fact]
        public void Step04b_TheApplicationsPageChangesAnApplicationsPriority()
        {
            _mainFormFixture.Click("tileBarItem_Apps");
            Page_Applications page_Applications = _mainFormFixture.Page<Page_Applications>();
            // The test's own process name is looked up among the listed applications.
            string strName = Process.GetCurrentProcess().ProcessName;
            _mainFormFixture.Invoke(() =>
            {
                page_Applications.listViewApplications.Items.Cast<ListViewItem>().First(x => x.Text == strName).Selected = true;
                page_Applications.numericUpDownPriority.Value = 2;
                page_Applications.SetPriority();
            });
            List<IProcessDomainInfo> listProcessDomainInfo;
            // The priority of 2 must show up in the service's process/domain list under the same
            // name.
            _killerNetworkService.RulesManager.GetProcessDomainlist(true, out listProcessDomainInfo);
            Assert.Equal(2, listProcessDomainInfo.First(x => x.Name == strName).Priority);
        }

        [Fact]
        public void Step04c_TheSettingsPageSwitchesToastsBandwidthControlAndTheDriver()
        {
            _mainFormFixture.Invoke(() => _mainFormFixture.Field<Button>("simpleButton_Settings").PerformClick());
            Assert.Equal((int)PageNumbers.Settings, _mainFormFixture.SelectedPage);
            Page_Settings page_Settings = _mainFormFixture.Page<Page_Settings>();
            // Toasts and bandwidth control are turned off and checked in the service, then turned
            // back on. Only the toast setting is checked after that.
            Assert.True(Page_Settings.GetShowToastNotifications(_killerNetworkService));
            _mainFormFixture.Invoke(() =>
            {
                page_Settings.checkBoxToastNotifications.Checked = false;
                page_Settings.checkBoxBandwidthControl.Checked = false;
            });
            bool bEnabled;
            _killerNetworkService.ConfigurationManager.GetBandwidthControlEnabled(out bEnabled);
            Assert.Equal((false, false), (Page_Settings.GetShowToastNotifications(_killerNetworkService), bEnabled));
            _mainFormFixture.Invoke(() =>
            {
                page_Settings.checkBoxToastNotifications.Checked = true;
                page_Settings.checkBoxBandwidthControl.Checked = true;
            });
            Assert.True(Page_Settings.GetShowToastNotifications(_killerNetworkService));
        }

        [Fact]
        public void Step04d_TheGroupBoostAndDoubleShotPagesSwitchTheirModes()
        {
            _mainFormFixture.Click("tileBarItem_GroupBoost");
            Page_GroupBoost page_GroupBoost = _mainFormFixture.Page<Page_GroupBoost>();
            // The checkbox is toggled from whatever state it had. The service state must then
            // match it, where checked means GROUPBOOSTSTATE_MANUAL_ON.
            _mainFormFixture.Invoke(() => page_GroupBoost.checkBoxGroupBoost.Checked = !page_GroupBoost.checkBoxGroupBoost.Checked);
            MibeNo.GroupBoostState groupBoostState;
            _killerNetworkService.GroupBoostManager.GetGroupBoostEnabledState(out groupBoostState);
            Assert.Equal(_mainFormFixture.Invoke(() => page_GroupBoost.checkBoxGroupBoost.Checked), groupBoostState == MibeNo.GroupBoostState.GROUPBOOSTSTATE_MANUAL_ON);

            _mainFormFixture.Click("tileBarItem_DSPro");
            // The DSPro tile leads to the multi-interface page, whose routing list must not be
            // empty.
            Page_MultiInterface page_MultiInterface = _mainFormFixture.Page<Page_MultiInterface>();
            Assert.True(_mainFormFixture.Invoke(() => page_MultiInterface.listViewRouting.Items.Count) > 0);
            _mainFormFixture.Invoke(() => page_MultiInterface.checkBoxMultiInterface.Checked = true);
            bool bEnabled;
            _killerNetworkService.MultiInterfaceManager.GetMultiInterfaceEnabled(out bEnabled);
            Assert.True(bEnabled);
            // Multi-interface is turned off again after the check.
            _mainFormFixture.Invoke(() => page_MultiInterface.checkBoxMultiInterface.Checked = false);
        }

        [Fact]
        public void Step04e_TheWifiAnalyzerListsTheAccessPointsInRange()
        {
            string strAccessPointsFile = Path.GetTempFileName();
            // Each line of the file is one access point given as comma-separated fields.
            // StandInService.Set points the service at the file.
            File.WriteAllLines(strAccessPointsFile, new[] { "HomeNet,aa-bb-cc-dd-ee-01,36,-48,2,87" });
            StandInService.Set("AccessPointsFile", strAccessPointsFile);
            _killerNetworkService.GlobalManager.RivetOnly = false;
            _mainFormFixture.Click("tileBarItem_WifiAnalyzer");
            Page_Wifi page_Wifi = _mainFormFixture.Page<Page_Wifi>();
            // The BSSID is in the second column of the first row.
            Assert.Equal("aa-bb-cc-dd-ee-01", _mainFormFixture.Invoke(() => page_Wifi.listViewAccessPoints.Items[0].SubItems[1].Text));
            File.Delete(strAccessPointsFile);
        }

        [Fact]
        public void Step05_HelpIsTheShownPagesAnchorInTheHelpFile()
        {
            // no browser can open it here: the help file's path and its anchor are what can be seen
            _mainFormFixture.Invoke(() => _mainFormFixture.Field<ToolStripMenuItem>("applicationsToolStripMenuItem").PerformClick());
            _mainFormFixture.Invoke(() => _mainFormFixture.Field<Button>("simpleButton_Help").PerformClick());
            // The nav page of the selected page supplies the help page name and may rewrite the
            // path built for it.
            KillerAddIn.IKillerWindowedAddIn killerWindowedAddIn = AddInNavPages.GetNavPageFromPageNumber((PageNumbers)_mainFormFixture.SelectedPage);
            // as under LANG=en_US.UTF-8: the program's texts are English
            CultureInfo cultureInfo = Thread.CurrentThread.CurrentUICulture;
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
            // Builds and preprocesses the path as the help button would, under en-US.
            string strHelpFilePath = killerWindowedAddIn.PreprocessHelpFilePath(KillerHelp.GetHelpFilePath(_killerNetworkService, killerWindowedAddIn.HelpPage));
            // The culture is restored before the assertions, so a failed assertion cannot leave
            // the thread in en-US.
            Thread.CurrentThread.CurrentUICulture = cultureInfo;
            Assert.EndsWith("KillerHelp_en.html#Applications", strHelpFilePath);
            Assert.Contains("id=\"Applications\"", File.ReadAllText(strHelpFilePath.Substring("file:///".Length).Split('#')[0]));
        }

        [Fact]
        public void Step06_CloseGoesToTheTrayAndTheTrayBringsTheWindowBack()
        {
            _mainFormFixture.Click("tileBarItem_Close");
            // The close tile hides the window rather than closing it.
            Assert.False(_mainFormFixture.Invoke(() => _mainFormFixture.MainForm.Visible));
            _mainFormFixture.Invoke(() => _mainFormFixture.Field<ToolStripMenuItem>("overviewToolStripMenuItem").PerformClick());
            // Visibility and a normal window state are polled, both read on the window's thread.
            Assert.True(StandInService.WaitFor(() => _mainFormFixture.Invoke(() => _mainFormFixture.MainForm.Visible && _mainFormFixture.MainForm.WindowState == FormWindowState.Normal)));
            Assert.Equal((int)PageNumbers.Dashboard, _mainFormFixture.SelectedPage);
        }

        [Fact]
        public void Step07_AServiceThatStopsShowsThePanelUntilItIsBack()
        {
            // With Running at 0 the service appears stopped, and the window must show its panel
            // until Running is 1 again.
            StandInService.Set("Running", 0);
            Assert.True(StandInService.WaitFor(() => _mainFormFixture.Invoke(() => _mainFormFixture.Field<Control>("panelControlServiceNotRunning").Visible)));
            StandInService.Set("Running", 1);
            Assert.True(StandInService.WaitFor(() => !_mainFormFixture.Invoke(() => _mainFormFixture.Field<Control>("panelControlServiceNotRunning").Visible)));
            Assert.True(_killerNetworkService.ServiceConnected());

            // back before the polling has stopped: it goes on
            var eventHandler = (EventHandler<ServiceConnectionStateEventArgs>)Delegate.CreateDelegate(typeof(EventHandler<ServiceConnectionStateEventArgs>), _mainFormFixture.MainForm, "Service_ServiceConnectionChangedState");
            // Both calls run in one Invoke, so none of the window's other messages run between
            // them.
            _mainFormFixture.Invoke(() =>
            {
                eventHandler(null, new ServiceConnectionStateEventArgs(false));
                eventHandler(null, new ServiceConnectionStateEventArgs(true));
            });
            BackgroundWorker backgroundWorker = _mainFormFixture.Field<BackgroundWorker>("_backgroundWorker");
            // After the reconnect the worker must still be busy and must not have been asked to
            // cancel.
            Assert.True(StandInService.WaitFor(() => _mainFormFixture.Invoke(() => backgroundWorker.IsBusy && !backgroundWorker.CancellationPending)));
        }

        [Fact]
        public void Step08_AnEventOfTheServiceBecomesARecommendationWhoseActionRuns()
        {
            // The driver is stopped first, so the recommendation's action has a change to make.
            _killerNetworkService.ConfigurationManager.SetRunDriver(false);
            // Creating an event source needs administrator rights, so it is done only when the
            // source is missing.
            if (!EventLog.SourceExists(ActivityLog.strEventSource))
            {
                EventLog.CreateEventSource(ActivityLog.strEventSource, ActivityLog.strEventLogName);
            }
            // A warning with event id 204 and category 16, which the notifications page must turn
            // into the driver-stopped text.
            EventLog.WriteEntry(ActivityLog.strEventSource, "", EventLogEntryType.Warning, 204, 16);

            _mainFormFixture.Invoke(() => _mainFormFixture.Field<ToolStripMenuItem>("notificationsToolStripMenuItem").PerformClick());
            Page_Notifications page_Notifications = _mainFormFixture.Page<Page_Notifications>();
            // The event reaches the page later, so the list is polled until it has an entry.
            Assert.True(StandInService.WaitFor(() => _mainFormFixture.Invoke(() => page_Notifications.listViewEvents.Items.Count > 0)));
            _mainFormFixture.Invoke(() =>
            {
                // buttonAction0 is the first action for the selected event. Clicking it must turn
                // the driver back on.
                ListViewItem listViewItem = page_Notifications.listViewEvents.Items[0];
                Assert.StartsWith("The Killer bandwidth driver has stopped.", listViewItem.SubItems[1].Text);
                listViewItem.Selected = true;
                ((Button)page_Notifications.flowLayoutPanelActions.Controls["buttonAction0"]).PerformClick();
            });
            bool bRun;
            _killerNetworkService.ConfigurationManager.GetRunDriver(out bRun);
            Assert.True(bRun);

            // without the licence no toast is shown
            Assert.DoesNotContain(_mainFormFixture.Invoke(() => Application.OpenForms.Cast<Form>().ToList()), x => x is ToastNotificationForm);
        }

        [Fact]
        public void Step09_TheHostGivesTheMenuTreeAndShowsAndHidesItsEntries()
        {
            // The main form is the host that add-ins see.
            IKillerAddInHost killerAddInHost = _mainFormFixture.MainForm;
            IKillerMenuItem killerMenuItem = null;
            Assert.True(_mainFormFixture.Invoke(() => killerAddInHost.GetMenuTree(out killerMenuItem)));
            // The top-level menu names in order, including _Statistics from the add-in assembly
            // the fixture writes.
            Assert.Equal(new[] { "_Dashboard", "_PrioritizationEngine", "_IntelligenceEngine", "_DSXTend", "_Statistics" }, killerMenuItem.Children.Select(x => x.MenuName));

            // A menu path runs from _TopLevel down to the entry.
            var listMenuPath = new List<string> { "_TopLevel", "_IntelligenceEngine", "_WifiAnalyzer" };
            bool bActive;
            _mainFormFixture.Invoke(() => killerAddInHost.SetVisible(listMenuPath, false));
            Assert.False(_mainFormFixture.Invoke(() => killerAddInHost.GetVisible(listMenuPath, out bActive)));
            // The third argument also makes the entry active, which selects the Wi-Fi page.
            _mainFormFixture.Invoke(() => killerAddInHost.SetVisible(listMenuPath, true, true));
            Assert.True(_mainFormFixture.Invoke(() => killerAddInHost.GetVisible(listMenuPath, out bActive)));
            Assert.Equal((int)PageNumbers.Wifi, _mainFormFixture.SelectedPage);
        }

        [Fact]
        public void Step10_TheTestAddInIsLoadedOntoItsPageAndUsesItsHost()
        {
            IKillerAddInHost killerAddInHost = _mainFormFixture.MainForm;
            // The test add-in registers under the name TestAddIn.Test.
            Assert.Contains("TestAddIn.Test", _mainFormFixture.Invoke(() => killerAddInHost.GetAddInNames));
            _mainFormFixture.Invoke(() => killerAddInHost.ShowPage(PageNumbers.AddInTest));
            Assert.Equal((int)PageNumbers.AddInTest, _mainFormFixture.SelectedPage);
            _mainFormFixture.Invoke(() =>
            {
                // The add-in's control lists menu entries it got from the host and has a button
                // that asks the host to show the dashboard.
                Control controlAddIn = _mainFormFixture.MainForm.GetPage(PageNumbers.AddInTest).Controls[0];
                Assert.Contains(((ListBox)controlAddIn.Controls["listBoxTest"]).Items.Cast<string>(), x => x.StartsWith("Menu: Dashboard"));
                ((Button)controlAddIn.Controls["buttonDashboard"]).PerformClick();
            });
            Assert.Equal((int)PageNumbers.Dashboard, _mainFormFixture.SelectedPage);

            // made visible and active by another add-in, its page is shown
            _mainFormFixture.Invoke(() => killerAddInHost.SetVisible(AddInNavPages.GetNavPageFromPageNumber(PageNumbers.AddInTest), true, true));
            Assert.Equal((int)PageNumbers.AddInTest, _mainFormFixture.SelectedPage);
        }

        [Fact]
        public void Step11_AnAddInOnTheStatisticsPageIsShownByItsTile()
        {
            // The Statistics tile shows the add-in from the fixture's ZenviRio_Statistics
            // assembly.
            _mainFormFixture.Click("tileBarItem_Statistics");
            Assert.Equal((int)PageNumbers.Statistics, _mainFormFixture.SelectedPage);
            // The control on the active page must be the same object that the nav pages return for
            // Statistics.
            Assert.Same(AddInNavPages.GetNavPageFromPageNumber(PageNumbers.Statistics), _mainFormFixture.Invoke(() => _mainFormFixture.MainForm.GetCurrentlyActivePage().Controls[0]));
        }

        [Fact]
        public void Step99_QuitSavesTheWindowSizeAndCloses()
        {
            // The width is taken before quitting, to compare with the value stored in the
            // registry.
            int iWidth = _mainFormFixture.Invoke(() => _mainFormFixture.MainForm.Width);
            _mainFormFixture.Invoke(() => _mainFormFixture.Field<ToolStripMenuItem>("quitToolStripMenuItem").PerformClick());
            // Disposal is polled, and MainForm is read directly, because Invoke cannot run on a
            // disposed form.
            Assert.True(StandInService.WaitFor(() => _mainFormFixture.MainForm.IsDisposed));
            // The size is saved under the current user's key, and Width must equal the width the
            // window had.
            using (RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(@"Software\Killer Networking\Killer"))
            {
                Assert.Equal(iWidth, registryKey.GetValue("Width"));
            }
        }
    }
}
