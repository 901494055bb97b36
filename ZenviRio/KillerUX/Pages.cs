/*
 * builds the pages of the main window, each a KillerPage given the network service, a name and a
 * title, with its controls laid out in the constructor. Each page reads the service again in
 * RefreshPage and fills its lists, while buttons and check boxes write changes back through the
 * service's managers, after which the editing pages call ShowPage(true). The dashboard also reads
 * TrafficStatistics.Default on a one-second UI timer while shown, the group boost title follows
 * ApplicationModeUtils, and the recommendations page combines ActivityLog.Default with
 * NotificationsControlLogic and refreshes itself on new activity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using KillerAddIn;
using KillerService;
using MibeNo;

namespace KillerUX
{
    /// <summary>
    /// the connected networks with their interfaces and limits, and the traffic of the applications; a network's limits can be set
    /// </summary>
    public class Page_Dashboard : KillerPage
    {
        /// <summary>
        /// limits are kept in bits per second and shown in Mbit/s; 100 in the up box stores
        /// 100,000,000 and reads back as 100.
        /// </summary>
        const long BITS_PER_MBIT = 1000000;

        internal readonly ListView listViewNetworks = NewListView("listViewNetworks", "Network", "Address", "Limit up (Mbit/s)", "Limit down (Mbit/s)");
        internal readonly ListView listViewInterfaces = NewListView("listViewInterfaces", "Interface", "Type", "IPv4 address", "Gateway", "Link speed (Mbit/s)");
        /// <summary>
        /// up to 100000 Mbit/s, which times BITS_PER_MBIT is 10^11 and still fits a long.
        /// </summary>
        internal readonly NumericUpDown numericUpDownUp = new NumericUpDown { Name = "numericUpDownUp", Maximum = 100000, Value = 100 };
        internal readonly NumericUpDown numericUpDownDown = new NumericUpDown { Name = "numericUpDownDown", Maximum = 100000, Value = 100 };
        internal readonly Label labelTraffic = new Label { Name = "labelTraffic", Dock = DockStyle.Top, Height = 24 };
        /// <summary>
        /// a Windows Forms timer, so ticks run on the UI thread and may set the label directly.
        /// </summary>
        readonly Timer _timerTraffic = new Timer { Interval = 1000 };

        public Page_Dashboard(IKillerNetworkService killerNetworkService)
            : base(killerNetworkService, "Dashboard", "Dashboard")
        {
            var splitContainer = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
            splitContainer.Panel1.Controls.Add(listViewNetworks);
            splitContainer.Panel2.Controls.Add(listViewInterfaces);
            Controls.Add(splitContainer);
            Controls.Add(labelTraffic);
            Controls.Add(NewBar(new Label { Text = "Up", AutoSize = true }, numericUpDownUp, new Label { Text = "Down", AutoSize = true }, numericUpDownDown, NewButton("buttonSetLimits", "Set limits (Mbit/s)", (sender, e) => SetLimits())));
            _timerTraffic.Tick += (sender, e) => RefreshTraffic();
        }

        public override void ShowPage(bool bShow)
        {
            base.ShowPage(bShow);
            // the traffic line updates once a second only while the page is shown.
            _timerTraffic.Enabled = bShow;
        }

        protected override void RefreshPage()
        {
            // -1 stands for no limit; other values are divided with truncation, so 1,500,000 shows
            // as 1.
            Func<long, string> getLimit = x => -1 == x ? "none" : (x / BITS_PER_MBIT).ToString();
            Fill(listViewNetworks, _killerNetworkService.NetworkManager.GetCurrentlyConnectedNetworkInfoList(), x => new[] { x.DisplayName, x.IPV4Address, getLimit(x.BandwidthUp), getLimit(x.BandwidthDown) });
            Fill(listViewInterfaces, _killerNetworkService.NetworkManager.GetCurrentlyConnectedNetworkInterfaceInfoDetailedList(), x => new[] { x.Name, x.DisplayNetworkInterfaceType, x.IPV4Address, x.DefaultGateway, x.LinkSpeedDown.ToString() });
            RefreshTraffic();
        }

        void RefreshTraffic()
        {
            List<TrafficSample> listTrafficSample = TrafficStatistics.Default.GetSamples();
            // the last sample is the newest, since TrafficStatistics appends in time order.
            TrafficSample trafficSample = listTrafficSample.LastOrDefault();
            // with no samples the averages are never computed, which matters because Average
            // throws on an empty list. Rates are bytes per second divided by 1024 with truncation,
            // so samples of 2048 and 4096 average to 3 KB/s; the count stands for seconds because
            // one sample is taken each second.
            labelTraffic.Text = null == trafficSample ? "Traffic: no samples yet" : string.Format("Traffic: up {0} KB/s, down {1} KB/s (last {2} s: up {3} KB/s, down {4} KB/s on average)",
                trafficSample.RateUp / 1024, trafficSample.RateDown / 1024, listTrafficSample.Count, (long)listTrafficSample.Average(x => x.RateUp) / 1024, (long)listTrafficSample.Average(x => x.RateDown) / 1024);
        }

        internal void SetLimits()
        {
            // with nothing selected the limits stay unchanged.
            INetworkInfo networkInfo = GetSelected<INetworkInfo>(listViewNetworks);
            if (null != networkInfo)
            {
                networkInfo.BandwidthUp = (long)numericUpDownUp.Value * BITS_PER_MBIT;
                networkInfo.BandwidthDown = (long)numericUpDownDown.Value * BITS_PER_MBIT;
                // the limits are written first and the cached data refreshed after, before the
                // page is shown again.
                _killerNetworkService.NetworkManager.SetNetworkInfoLimits(networkInfo);
                _killerNetworkService.NetworkManager.RefreshCachedData();
                ShowPage(true);
            }
        }

        internal override void Closing()
        {
            // stops only this page's timer; the shared TrafficStatistics sampling keeps running.
            _timerTraffic.Stop();
        }
    }

    /// <summary>
    /// the applications and domains with their category, priority and rates; an application's priority can be changed
    /// </summary>
    public class Page_Applications : KillerPage
    {
        internal readonly ListView listViewApplications = NewListView("listViewApplications", "Name", "Type", "Category", "Priority", "Up (B/s)", "Down (B/s)");
        /// <summary>
        /// priorities run from 1 to 6.
        /// </summary>
        internal readonly NumericUpDown numericUpDownPriority = new NumericUpDown { Name = "numericUpDownPriority", Minimum = 1, Maximum = 6, Value = 1 };

        public Page_Applications(IKillerNetworkService killerNetworkService)
            : base(killerNetworkService, "Applications", "Applications")
        {
            Controls.Add(listViewApplications);
            Controls.Add(NewBar(new Label { Text = "Priority", AutoSize = true }, numericUpDownPriority, NewButton("buttonSetPriority", "Set priority", (sender, e) => SetPriority())));
        }

        protected override void RefreshPage()
        {
            List<IProcessDomainInfo> listProcessDomainInfo;
            _killerNetworkService.RulesManager.GetProcessDomainlist(false, out listProcessDomainInfo);
            // rows are sorted by name, anything not a process is labelled Domain, and the rates
            // are in bytes per second as the column titles say.
            Fill(listViewApplications, listProcessDomainInfo.OrderBy(x => x.Name), x => new[] { x.Name, x.Type == ProcessDomainType.eProcess ? "Application" : "Domain", x.Category, x.Priority.ToString(), x.BandwidthUp.Rate.ToString(), x.BandwidthDown.Rate.ToString() });
        }

        internal void SetPriority()
        {
            IProcessDomainInfo processDomainInfo = GetSelected<IProcessDomainInfo>(listViewApplications);
            if (null != processDomainInfo)
            {
                // the selected item is changed in place and then written to the service by
                // UpdateRule, before the page is shown again.
                processDomainInfo.Priority = (int)numericUpDownPriority.Value;
                _killerNetworkService.RulesManager.UpdateRule(processDomainInfo);
                ShowPage(true);
            }
        }
    }

    /// <summary>
    /// the Wi-Fi analyzer: the access points in range and the one connected to
    /// </summary>
    public class Page_Wifi : KillerPage
    {
        internal readonly ListView listViewAccessPoints = NewListView("listViewAccessPoints", "SSID", "BSSID", "Channel", "Band", "Signal", "Score");
        internal readonly Label labelConnected = new Label { Name = "labelConnected", Dock = DockStyle.Top, Height = 24 };

        public Page_Wifi(IKillerNetworkService killerNetworkService)
            : base(killerNetworkService, "Wifi", "Wi-Fi Analyzer")
        {
            Controls.Add(listViewAccessPoints);
            Controls.Add(labelConnected);
        }

        protected override void RefreshPage()
        {
            List<IAccessPointInfo> listAccessPointInfo;
            List<IAccessPointInfoConnected> listAccessPointInfoConnected;
            _killerNetworkService.NetworkManager.GetAvailableAccessPointList(out listAccessPointInfo);
            _killerNetworkService.NetworkManager.GetConnectedAccessPointDetailsList(out listAccessPointInfoConnected);
            Fill(listViewAccessPoints, listAccessPointInfo, x => new[] { x.SSID, x.BSSID, x.Channel.ToString(), x.Band.ToString(), x.SignalStrength.ToString(), x.Score.ToString() });
            // several connections are joined with commas, and none gives Connected: none through
            // DefaultIfEmpty.
            labelConnected.Text = "Connected: " + string.Join(", ", listAccessPointInfoConnected.Select(x => x.SSID + " " + x.BSSID).DefaultIfEmpty("none"));
        }
    }

    /// <summary>
    /// group boost (GameFast in gaming mode, CreateFast in creator mode): on or off, and the boosted priorities and categories
    /// </summary>
    public class Page_GroupBoost : KillerPage
    {
        internal readonly CheckBox checkBoxGroupBoost;
        internal readonly ListView listViewGroups = NewListView("listViewGroups", "Group", "Service", "Start", "State", "Wait");

        public Page_GroupBoost(IKillerNetworkService killerNetworkService)
            : base(killerNetworkService, "GroupBoost", "GameFast")
        {
            // the check box only ever sets the two manual states.
            checkBoxGroupBoost = NewCheckBox("checkBoxGroupBoost", "GameFast on", x => _killerNetworkService.GroupBoostManager.SetGroupBoostEnabledState(x ? GroupBoostState.GROUPBOOSTSTATE_MANUAL_ON : GroupBoostState.GROUPBOOSTSTATE_MANUAL_OFF));
            Controls.Add(listViewGroups);
            Controls.Add(NewBar(checkBoxGroupBoost));
        }

        protected override void RefreshPage()
        {
            // title and check box text follow the application mode on each refresh, so a mode
            // switch shows on the next refresh.
            Title = ApplicationModeUtils.GetApplicationMode() == "Creator" ? "CreateFast" : "GameFast";
            checkBoxGroupBoost.Text = Title + " on";
            GroupBoostState groupBoostState;
            _killerNetworkService.GroupBoostManager.GetGroupBoostEnabledState(out groupBoostState);
            // every state other than manual off shows as checked.
            checkBoxGroupBoost.Checked = groupBoostState != GroupBoostState.GROUPBOOSTSTATE_MANUAL_OFF;

            Dictionary<int, List<IGroupBoostActionInfo>> dictionaryPriority;
            Dictionary<string, List<IGroupBoostActionInfo>> dictionaryCategory;
            _killerNetworkService.GroupBoostManager.GetBoostedGroupPriorityList(out dictionaryPriority);
            _killerNetworkService.GroupBoostManager.GetBoostedGroupCategoryList(out dictionaryCategory);
            // priority groups come first, then category groups, each flattened into its actions.
            IEnumerable<IGroupBoostActionInfo> groupBoostActionInfos = dictionaryPriority.Values.Concat(dictionaryCategory.Values).SelectMany(x => x);
            // a priority action is labelled by its number, any other by its category.
            Fill(listViewGroups, groupBoostActionInfos, x => new[] { x.Type == GroupBoostActionInfoType.ePriority ? "Priority " + x.Priority : x.Category, x.ServiceName, x.ServiceStartType.ToString(), x.ServiceState.ToString(), x.Wait.ToString() });
        }
    }

    /// <summary>
    /// the program's settings: toast notifications (kept in the service's configuration), bandwidth control, the driver
    /// </summary>
    public class Page_Settings : KillerPage
    {
        /// <summary>
        /// the attribute name shared by the check box in the constructor and
        /// GetShowToastNotifications.
        /// </summary>
        const string CONFIGURATION_SHOW_TOAST_NOTIFICATIONS = "ShowToastNotifications";

        internal readonly CheckBox checkBoxToastNotifications;
        internal readonly CheckBox checkBoxBandwidthControl;
        internal readonly CheckBox checkBoxDriver;

        public Page_Settings(IKillerNetworkService killerNetworkService)
            : base(killerNetworkService, "Settings", "Settings")
        {
            // stored as 1 or 0 rather than removed, so an unchecked box is remembered as off.
            checkBoxToastNotifications = NewCheckBox("checkBoxToastNotifications", "Show toast notifications", x => _killerNetworkService.ConfigurationManager.SetConfigurationAttribute(CONFIGURATION_SHOW_TOAST_NOTIFICATIONS, x ? 1 : 0));
            checkBoxBandwidthControl = NewCheckBox("checkBoxBandwidthControl", "Bandwidth control", x => _killerNetworkService.ConfigurationManager.SetBandwidthControlEnabled(x));
            checkBoxDriver = NewCheckBox("checkBoxDriver", "Run the driver", x => _killerNetworkService.ConfigurationManager.SetRunDriver(x));
            var flowLayoutPanel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            flowLayoutPanel.Controls.AddRange(new Control[] { checkBoxToastNotifications, checkBoxBandwidthControl, checkBoxDriver });
            Controls.Add(flowLayoutPanel);
        }

        /// <summary>
        /// toast notifications are shown unless the service's configuration says not to
        /// </summary>
        public static bool GetShowToastNotifications(IKillerNetworkService killerNetworkService)
        {
            bool bShow;
            // true when the attribute can't be read, as before any choice was saved, or when it
            // reads true; only a stored false turns toasts off.
            return !killerNetworkService.ConfigurationManager.GetConfigurationAttribute(CONFIGURATION_SHOW_TOAST_NOTIFICATIONS, out bShow) || bShow;
        }

        protected override void RefreshPage()
        {
            bool bEnabled;
            checkBoxToastNotifications.Checked = GetShowToastNotifications(_killerNetworkService);
            // bEnabled is reused for both reads; each call overwrites it before it is copied.
            _killerNetworkService.ConfigurationManager.GetBandwidthControlEnabled(out bEnabled);
            checkBoxBandwidthControl.Checked = bEnabled;
            _killerNetworkService.ConfigurationManager.GetRunDriver(out bEnabled);
            checkBoxDriver.Checked = bEnabled;
        }
    }

    /// <summary>
    /// DoubleShot Pro: multi-interface mode on or off, and the priority routing of the interfaces
    /// </summary>
    public class Page_MultiInterface : KillerPage
    {
        internal readonly CheckBox checkBoxMultiInterface;
        internal readonly ListView listViewRouting = NewListView("listViewRouting", "Priority", "Type", "MAC address");

        public Page_MultiInterface(IKillerNetworkService killerNetworkService)
            : base(killerNetworkService, "MultiInterface", "DoubleShot Pro")
        {
            checkBoxMultiInterface = NewCheckBox("checkBoxMultiInterface", "DoubleShot Pro on", x => _killerNetworkService.MultiInterfaceManager.SetMultiInterfaceEnabled(x));
            Controls.Add(listViewRouting);
            Controls.Add(NewBar(checkBoxMultiInterface));
        }

        protected override void RefreshPage()
        {
            bool bEnabled;
            _killerNetworkService.MultiInterfaceManager.GetMultiInterfaceEnabled(out bEnabled);
            checkBoxMultiInterface.Checked = bEnabled;

            // starts empty so the routing list comes out empty when the service offers neither
            // routing manager.
            List<IMultiInterfacePriority> listMultiInterfacePriority = new List<IMultiInterfacePriority>();
            var multiInterfaceRoutingManagerType1 = _killerNetworkService.MultiInterfaceManager.MultiInterfaceRoutingObject<IMultiInterfaceRoutingManagerType1>();
            var multiInterfaceRoutingManagerType2 = _killerNetworkService.MultiInterfaceManager.MultiInterfaceRoutingObject<IMultiInterfaceRoutingManagerType2>();
            // the first routing manager type wins when both exist.
            if (null != multiInterfaceRoutingManagerType1)
            {
                multiInterfaceRoutingManagerType1.GetMultiInterfacePriorityRouting(true, out listMultiInterfacePriority);
            }
            else if (null != multiInterfaceRoutingManagerType2)
            {
                multiInterfaceRoutingManagerType2.GetMultiInterfacePriorityRouting(true, out listMultiInterfacePriority);
            }
            Fill(listViewRouting, listMultiInterfacePriority, x => new[] { x.PriorityNumber.ToString(), x.NetworkInterfaceType_Type.ToString(), x.MACAddress });
        }
    }

    /// <summary>
    /// the recommendations: the events of the activity log that need the user, with the actions to take
    /// </summary>
    public class Page_Notifications : KillerPage
    {
        internal readonly ListView listViewEvents = NewListView("listViewEvents", "Time", "Recommendation");
        internal readonly FlowLayoutPanel flowLayoutPanelActions;

        public Page_Notifications(IKillerNetworkService killerNetworkService)
            : base(killerNetworkService, "Notifications", "Recommendations")
        {
            // ShowActions rebuilds this bar whenever the selection or the list changes.
            flowLayoutPanelActions = NewBar();
            flowLayoutPanelActions.Name = "flowLayoutPanelActions";
            listViewEvents.Columns[1].Width = 600;
            listViewEvents.SelectedIndexChanged += (sender, e) => ShowActions();
            Controls.Add(listViewEvents);
            Controls.Add(flowLayoutPanelActions);
            // BeginInvoke queues the refresh on the page's UI thread whatever thread raises the
            // event; it needs a window handle, hence IsHandleCreated, and a hidden page skips the
            // work.
            ActivityLog.Default.NewActivity += (sender, e) =>
            {
                if (Visible && IsHandleCreated)
                {
                    BeginInvoke(new MethodInvoker(() => ShowPage(true)));
                }
            };
        }

        protected override void RefreshPage()
        {
            // false keeps every matching event, not just the latest of each kind.
            List<IActivityLogEvent> listActivityLogEvent = NotificationsControlLogic.GetActiveNotificationEventsNeedsUserAction(ActivityLog.Default.GetActivities(), false);
            // reversed so the last logged event is on top; the cast throws for any
            // IActivityLogEvent that isn't an ActivityLogEvent, and "g" gives the short date and
            // time of the current culture.
            Fill(listViewEvents, Enumerable.Reverse(listActivityLogEvent), x => new[] { ((ActivityLogEvent)x).TimeGenerated.ToString("g"), NotificationsControlLogic.GetRecommendationText(x.ToString()) + " " + x.EventParameters });
            ShowActions();
        }

        /// <summary>
        /// a button for each action of the selected event, and one for the settings
        /// </summary>
        void ShowActions()
        {
            // ToList copies the controls first because disposing a control removes it from the
            // collection being walked, and Clear alone would not dispose the old buttons.
            flowLayoutPanelActions.Controls.Cast<Control>().ToList().ForEach(x => x.Dispose());
            flowLayoutPanelActions.Controls.Clear();
            IActivityLogEvent activityLogEvent = GetSelected<IActivityLogEvent>(listViewEvents);
            if (null == activityLogEvent)
            {
                return;
            }
            // the settings action is appended to both arrays so texts and ids keep the same
            // indexes; an event listing Connect with id 1 gets two buttons, Connect and the
            // settings text, with ids 1 and 2.
            string[] strArrayAction = NotificationsControlLogic.GetRecommendationActionText(activityLogEvent.ToString()).Concat(new[] { NotificationsControlLogic.GetRecommendationTextActionSettings() }).ToArray();
            int[] iArrayActionID = NotificationsControlLogic.GetRecommendationActionActionID(activityLogEvent.ToString()).Concat(new[] { NotificationsControlLogic.GetRecommendationActionActionIDSettings() }).ToArray();
            for (int i = 0; i < strArrayAction.Length; i++)
            {
                // a copy per iteration, since the lambda would otherwise capture the single loop
                // variable and see its final value.
                int iAction = i;
                flowLayoutPanelActions.Controls.Add(NewButton("buttonAction" + i, strArrayAction[i], (sender, e) => NotificationsControlLogic.INotificationActionInfo_InvokeAction(_killerNetworkService, iArrayActionID[iAction], iAction, activityLogEvent, _killerAddInHost)));
            }
        }
    }
}
