/*
 * Builds the tile-bar menu tree that drives page navigation, and implements the page and add-in
 * visibility calls that the host interfaces expose. InitializeTileBarNavButtons gives each leaf
 * menu node a PageNumbers value as its data. It also records every page's node in
 * _dictPageNumberToITilebarSubMenu, which the select, show and visibility methods use to go from a
 * page back to its node. A menu click arrives in SubMenu_EventClicked and ends in
 * ProcessButtonClick, the one method that raises _bNavigationPageChange, and
 * XtraTabControl1_SelectedPageChanging requires that flag before any tab switch. Programmatic
 * requests first try to select the page's menu node, and switch the tab directly only when the
 * page has no node.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using KillerAddIn;
using ZenviRio.Properties;
using KillerTypes;
using KillerUtils;
using KillerUX;

namespace ZenviRio
{
    public partial class MainForm
    {
        #region Navigation

        /// <summary>
        /// Must run after InitializeComponent, because it binds the designer's tile bars and items
        /// into TilebarSubMenu nodes; the constructor calls it right after. In each Initialize call
        /// the arguments are the bar holding the item, the parent item (null at top level), the
        /// item itself, the bar that shows its children, and finally the page number that later
        /// comes back as the node's OData. Group nodes pass null as their page, so a click on them
        /// is resolved to a child's page in SubMenu_EventClicked.
        /// </summary>
        private void InitializeTileBarNavButtons()
        {
            // Dashboard is a top-level leaf. It has no children, so its child bar is the empty
            // tileBar_SubNull, and it carries the overview page number directly.
            TilebarSubMenu.DefaultMenuCreator["_TopLevel"]["_Dashboard"].Initialize(tileBar_Top, null, tileBarItem_Dashboard, tileBar_SubNull, null, PageNumbers._pageNumberOverview);

            // A group node: it shows tileBar_SubPriorizationEngine as its child bar and carries no
            // page of its own.
            TilebarSubMenu.DefaultMenuCreator["_TopLevel"]["_PrioritizationEngine"].Initialize(tileBar_Top, null, tileBarItem_PriorizationEngine, tileBar_SubPriorizationEngine, null, null);
            // Children name the sub bar that holds them and the group's top-level item as their
            // parent, and each carries its own page number.
            TilebarSubMenu.DefaultMenuCreator["_TopLevel"]["_PrioritizationEngine"]["_Apps"].Initialize(tileBar_SubPriorizationEngine, tileBarItem_PriorizationEngine, tileBarItem_Apps, null, null, PageNumbers._pageNumberApplications);
            TilebarSubMenu.DefaultMenuCreator["_TopLevel"]["_PrioritizationEngine"]["_GroupBoost"].Initialize(tileBar_SubPriorizationEngine, tileBarItem_PriorizationEngine, tileBarItem_GroupBoost, null, null, PageNumbers._pageNumberGroupBoost);

            TilebarSubMenu.DefaultMenuCreator["_TopLevel"]["_IntelligenceEngine"].Initialize(tileBar_Top, null, tileBarItem_IntelligenceEngine, tileBar_SubIntelligenceEngine, null, null);
            // The "_Overview" node under the intelligence engine is bound to the Recommendations
            // item and maps to the notifications page.
            TilebarSubMenu.DefaultMenuCreator["_TopLevel"]["_IntelligenceEngine"]["_Overview"].Initialize(tileBar_SubIntelligenceEngine, tileBarItem_IntelligenceEngine, tileBarItem_Recommendations, null, null, PageNumbers._pageNumberNotifications);
            TilebarSubMenu.DefaultMenuCreator["_TopLevel"]["_IntelligenceEngine"]["_SmartAP"].Initialize(tileBar_SubIntelligenceEngine, tileBarItem_IntelligenceEngine, tileBarItem_SmartAP, null, null, PageNumbers._pageNumberSmartAP);
            TilebarSubMenu.DefaultMenuCreator["_TopLevel"]["_IntelligenceEngine"]["_WifiAnalyzer"].Initialize(tileBar_SubIntelligenceEngine, tileBarItem_IntelligenceEngine, tileBarItem_WifiAnalyzer, null, null, PageNumbers._pageNumberWifi);

            // The DSXTend group is created through the indexer that also takes
            // MenuNameAndDisplayString pairs. Its Initialize overload takes an extra leading name,
            // which is null here. Its children pass "_DSPro" or "_XTend" as that name, so the
            // wireless and wired nodes share "_XTend" while DSPro has a name of its own.
            TilebarSubMenu.DefaultMenuCreator["_TopLevel"]["_DSXTend", new MenuNameAndDisplayString[] { new MenuNameAndDisplayString("_DSPro", Resources.strMenu_DS), new MenuNameAndDisplayString("_XTend", Resources.strMenu_XTend) }].Initialize(null, tileBar_Top, null, tileBarItem_DSXTend, tileBar_SubDSXtend, null, null);
            TilebarSubMenu.DefaultMenuCreator["_TopLevel"]["_DSXTend"]["_DSPro", new MenuNameAndDisplayString[] { new MenuNameAndDisplayString("_DSPro", Resources.strMenu_DS_Pro) }].Initialize("_DSPro", tileBar_SubDSXtend, tileBarItem_DSXTend, tileBarItem_DSPro, null, null, PageNumbers._pageNumberDSPro);
            TilebarSubMenu.DefaultMenuCreator["_TopLevel"]["_DSXTend"]["_WirelessXtend", new MenuNameAndDisplayString[] { new MenuNameAndDisplayString("_XTend", Resources.strMenu_Wireless_Xtend) }].Initialize("_XTend", tileBar_SubDSXtend, tileBarItem_DSXTend, tileBarItem_WirelessXtend, null, null, PageNumbers._pageNumberWirelessXtend);
            TilebarSubMenu.DefaultMenuCreator["_TopLevel"]["_DSXTend"]["_WiredXtend", new MenuNameAndDisplayString[] { new MenuNameAndDisplayString("_XTend", Resources.strMenu_Wired_Xtend) }].Initialize("_XTend", tileBar_SubDSXtend, tileBarItem_DSXTend, tileBarItem_WiredXTend, null, null, PageNumbers._pageNumberWiredXtend);

            // Statistics is a second top-level leaf, built like Dashboard with tileBar_SubNull as
            // its empty child bar.
            TilebarSubMenu.DefaultMenuCreator["_TopLevel"]["_Statistics"].Initialize(tileBar_Top, null, tileBarItem_Statistics, tileBar_SubNull, null, PageNumbers._pageNumberStatistics);

            // A single separator control is shared by all submenu nodes.
            TilebarSubMenu.TilebarSubMenuSeparator = separatorControl1;
            // Every menu click in the tree goes to this one handler, which turns the clicked node
            // into a page switch.
            TilebarSubMenu.Default.EventClicked += SubMenu_EventClicked;

            // The keys are the same page numbers given to Initialize above, so a lookup by page
            // finds the node that navigates to that page. SelectMenu, both SetVisible overloads
            // that look up by page, and GetVisible all depend on this mapping.
            _dictPageNumberToITilebarSubMenu[PageNumbers._pageNumberOverview] = TilebarSubMenu.Default["_TopLevel"]["_Dashboard"];
            _dictPageNumberToITilebarSubMenu[PageNumbers._pageNumberApplications] = TilebarSubMenu.Default["_TopLevel"]["_PrioritizationEngine"]["_Apps"];
            _dictPageNumberToITilebarSubMenu[PageNumbers._pageNumberNotifications] = TilebarSubMenu.Default["_TopLevel"]["_IntelligenceEngine"]["_Overview"];
            _dictPageNumberToITilebarSubMenu[PageNumbers._pageNumberWifi] = TilebarSubMenu.Default["_TopLevel"]["_IntelligenceEngine"]["_WifiAnalyzer"];
            _dictPageNumberToITilebarSubMenu[PageNumbers._pageNumberGroupBoost] = TilebarSubMenu.Default["_TopLevel"]["_PrioritizationEngine"]["_GroupBoost"];
            _dictPageNumberToITilebarSubMenu[PageNumbers._pageNumberDSPro] = TilebarSubMenu.Default["_TopLevel"]["_DSXTend"]["_DSPro"];
            // Settings has no menu node, so a null entry is stored. As a result, SelectMenu clears
            // all selection and ShowPageInternal switches the tab directly, while
            // SetVisible(PageNumbers, ...) leaves the settings page alone.
            _dictPageNumberToITilebarSubMenu[PageNumbers._pageNumberSettings] = null;
            _dictPageNumberToITilebarSubMenu[PageNumbers._pageNumberWiredXtend] = TilebarSubMenu.Default["_TopLevel"]["_DSXTend"]["_WiredXtend"];
            _dictPageNumberToITilebarSubMenu[PageNumbers._pageNumberWirelessXtend] = TilebarSubMenu.Default["_TopLevel"]["_DSXTend"]["_WirelessXtend"];
            _dictPageNumberToITilebarSubMenu[PageNumbers._pageNumberSmartAP] = TilebarSubMenu.Default["_TopLevel"]["_IntelligenceEngine"]["_SmartAP"];
            _dictPageNumberToITilebarSubMenu[PageNumbers._pageNumberStatistics] = TilebarSubMenu.Default["_TopLevel"]["_Statistics"];
        }

        /// <summary>
        /// Resolves the page for a clicked menu node. A leaf node carries its page in OData; a
        /// group node has null OData, so the page is taken from its currently selected child.
        /// Example: clicking the intelligence engine item while SmartAP is its selected child
        /// yields the SmartAP page. Any exception, such as OData not holding a PageNumbers, is
        /// caught and leaves the current page unchanged.
        /// </summary>
        private void SubMenu_EventClicked(object sender, EventArgs e)
        {
            TilebarSubMenu subMenu = sender as TilebarSubMenu;
            if (subMenu != null)
            {
                try
                {
                    // -1 marks "no page found"; ShowPageInternal accepts only numbers from 0 up,
                    // so no real page is negative.
                    PageNumbers pageNumber = (PageNumbers)(-1);
                    if (subMenu.OData != null)
                    {
                        pageNumber = (PageNumbers)subMenu.OData;
                    }
                    else
                    {
                        TilebarSubMenu selectedSubMenu = subMenu.SelectedTilebarSubMenu;
                        if (selectedSubMenu != null && selectedSubMenu.OData != null)
                        {
                            pageNumber = (PageNumbers)selectedSubMenu.OData;
                        }
                    }

                    // When neither the node nor its selected child carries a page, the click
                    // changes nothing.
                    if ((int)pageNumber != -1)
                    {
                        _pageNumberSelected = pageNumber;
                        ProcessButtonClick(_pageNumberSelected);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Called from MainForm_Load. The designer adds eleven tab pages in a fixed order, and each
        /// tab's index equals its PageNumbers value. That is why handlers are attached by index
        /// here, and why (int)pageNumber is used as a tab index elsewhere. Pages with their own
        /// handler report a fixed page number; the others share XtraTabPage_VisibleChanged, which
        /// works out the index from the sender.
        /// </summary>
        private void InitializePages()
        {
            // Keeps the designer's minimum width in the static field before anything else can
            // change it.
            _iOriginalMinimumWidth = MinimumSize.Width;

            xtraTabControl1.TabPages[0].VisibleChanged += Overview_VisibleChanged;
            xtraTabControl1.TabPages[1].VisibleChanged += Apps_VisibleChanged;
            xtraTabControl1.TabPages[2].VisibleChanged += Notifications_VisibleChanged;
            xtraTabControl1.TabPages[3].VisibleChanged += Wifi_VisibleChanged;
            xtraTabControl1.TabPages[4].VisibleChanged += GroupBoost_VisibleChanged;
            xtraTabControl1.TabPages[5].VisibleChanged += XtraTabPage_VisibleChanged;
            xtraTabControl1.TabPages[6].VisibleChanged += Settings_VisibleChanged;
            xtraTabControl1.TabPages[7].VisibleChanged += XtraTabPage_VisibleChanged;
            xtraTabControl1.TabPages[8].VisibleChanged += XtraTabPage_VisibleChanged;
            xtraTabControl1.TabPages[9].VisibleChanged += XtraTabPage_VisibleChanged;
            xtraTabControl1.TabPages[10].VisibleChanged += XtraTabPage_VisibleChanged;
            // Adds blank tabs so that every PageNumbers value up to LAST_PAGE has a tab at its own
            // index. Example: with the eleven designer tabs and LAST_PAGE equal to 13, 13 + 1 - 11
            // = 3 tabs are added at indices 11 to 13. A count of zero or less adds none.
            CreateExtraTabPages((int)PageNumbers.LAST_PAGE + 1 - xtraTabControl1.TabPages.Count);

            // Add-in pages report width changes through this static event, which is routed to
            // UpdatePageWidth.
            AddInNavPages.NavPage_PreferredWidthChanged += NavBarPages_NavBarPage_PreferredWidthChanged;
            // From here on, any tab switch not made by ProcessButtonClick is cancelled.
            xtraTabControl1.SelectedPageChanging += XtraTabControl1_SelectedPageChanging;
        }

        /// <summary>
        /// ProcessButtonClick raises _bNavigationPageChange only around its own SelectedTabPage
        /// assignment. A switch started any other way arrives here with the flag false and is
        /// cancelled.
        /// </summary>
        private void XtraTabControl1_SelectedPageChanging(object sender, TabPageChangingEventArgs e)
        {
            // only navigation may change the page
            e.Cancel = !_bNavigationPageChange;
        }

        private void NavBarPages_NavBarPage_PreferredWidthChanged(object sender, EventArgs e)
        {
            UpdatePageWidth();
        }

        /// <summary>
        /// Walks page numbers from _pageNumberOverview up to 11, the same upper bound
        /// ShowPageInternal accepts, and hides each page for which AddInNavPages has no loaded
        /// add-in. SetVisible(PageNumbers, ...) hides that page's menu node and tray menu item and,
        /// if the page is selected, moves to the overview. Pages without a menu node, such as
        /// settings, are skipped by that overload. Called once from FirstShownNotMinimized.
        /// </summary>
        private void HideAllPagesNotLoaded()
        {
            for (PageNumbers pageNumber = PageNumbers._pageNumberOverview; (int)pageNumber <= 11; pageNumber++)
            {
                if (AddInNavPages.GetNavPageFromPageNumber(pageNumber) == null)
                {
                    SetVisible(pageNumber, false, false);
                }
            }
        }

        /// <summary>
        /// Performs the actual tab switch for a page. _pageNumberSelected is updated even when the
        /// number has no tab; in that case the selected tab stays as it was. Redraw is suspended
        /// around the switch, and a full Refresh follows ResumeRedraw so the new page paints in one
        /// pass.
        /// </summary>
        private void ProcessButtonClick(PageNumbers pageNumber)
        {
            _pageNumberSelected = pageNumber;

            WinFormUtils.SuspendRedraw(xtraTabControl1);
            UpdatePageWidth();

            // The flag is raised only for the assignment below, so
            // XtraTabControl1_SelectedPageChanging lets this one switch through. It has to be
            // cleared again, or every later switch would be allowed too.
            _bNavigationPageChange = true;
            if ((int)pageNumber < xtraTabControl1.TabPages.Count)
            {
                xtraTabControl1.SelectedTabPage = xtraTabControl1.TabPages[(int)pageNumber];
            }
            _bNavigationPageChange = false;

            WinFormUtils.ResumeRedraw(xtraTabControl1);
            xtraTabControl1.Refresh();
        }

        internal void UpdatePageWidth()
        {
        }

        /// <summary>
        /// Selects a page's menu node and reports whether one existed. For pages with no node or a
        /// null entry, such as settings, every node is unselected so no menu item stays
        /// highlighted. A false result tells the caller to switch the tab itself.
        /// </summary>
        private bool SelectMenu(PageNumbers pageNumber)
        {
            bool bResult = false;
            ITilebarSubMenu subMenu;
            if (_dictPageNumberToITilebarSubMenu.TryGetValue(pageNumber, out subMenu) && subMenu != null)
            {
                subMenu.Select();
                bResult = true;
            }
            else
            {
                TilebarSubMenu.UnselectAll();
            }
            return bResult;
        }

        #endregion

        #region Tile Bar Item Clicks

        /// <summary>
        /// Each tile item handler in this region only records a page-change telemetry event,
        /// passing whatever _pageNumberSelected holds at that moment and the item's target page.
        /// The page switch itself comes from the menu tree through SubMenu_EventClicked.
        /// </summary>
        private void tileBarItem_Dashboard_ItemClick(object sender, TileItemEventArgs e)
        {
            ETW_EventSourceUserExperienceData.Default.TrackUserExperienceData(2, (int)KillerAddIn.UserExperienceReportFeatureEventTypes.ReportFeatureEventType_MiscUserInteraction, (int)KillerAddIn.UserExperienceReportMiscInteractionType.ReportMiscInteractionType_PageChange, (int)_pageNumberSelected, (int)PageNumbers._pageNumberOverview);
        }

        private void tileBarItem_Apps_ItemClick(object sender, TileItemEventArgs e)
        {
            ETW_EventSourceUserExperienceData.Default.TrackUserExperienceData(2, (int)KillerAddIn.UserExperienceReportFeatureEventTypes.ReportFeatureEventType_MiscUserInteraction, (int)KillerAddIn.UserExperienceReportMiscInteractionType.ReportMiscInteractionType_PageChange, (int)_pageNumberSelected, (int)PageNumbers._pageNumberApplications);
        }

        private void tileBarItem_Wifi_ItemClick(object sender, TileItemEventArgs e)
        {
            ETW_EventSourceUserExperienceData.Default.TrackUserExperienceData(2, (int)KillerAddIn.UserExperienceReportFeatureEventTypes.ReportFeatureEventType_MiscUserInteraction, (int)KillerAddIn.UserExperienceReportMiscInteractionType.ReportMiscInteractionType_PageChange, (int)_pageNumberSelected, (int)PageNumbers._pageNumberWifi);
        }

        private void tileBarItem_GroupBoost_ItemClick(object sender, TileItemEventArgs e)
        {
            ETW_EventSourceUserExperienceData.Default.TrackUserExperienceData(2, (int)KillerAddIn.UserExperienceReportFeatureEventTypes.ReportFeatureEventType_MiscUserInteraction, (int)KillerAddIn.UserExperienceReportMiscInteractionType.ReportMiscInteractionType_PageChange, (int)_pageNumberSelected, (int)PageNumbers._pageNumberGroupBoost);
        }

        private void tileBarItem_Settings_ItemClick(object sender, TileItemEventArgs e)
        {
            ETW_EventSourceUserExperienceData.Default.TrackUserExperienceData(2, (int)KillerAddIn.UserExperienceReportFeatureEventTypes.ReportFeatureEventType_MiscUserInteraction, (int)KillerAddIn.UserExperienceReportMiscInteractionType.ReportMiscInteractionType_PageChange, (int)_pageNumberSelected, (int)PageNumbers._pageNumberSettings);
        }

        /// <summary>
        /// Wired in the designer to the DSPro item, so it reports the DSPro page.
        /// </summary>
        private void tileBarItem_MultiInterface_ItemClick(object sender, TileItemEventArgs e)
        {
            ETW_EventSourceUserExperienceData.Default.TrackUserExperienceData(2, (int)KillerAddIn.UserExperienceReportFeatureEventTypes.ReportFeatureEventType_MiscUserInteraction, (int)KillerAddIn.UserExperienceReportMiscInteractionType.ReportMiscInteractionType_PageChange, (int)_pageNumberSelected, (int)PageNumbers._pageNumberDSPro);
        }

        /// <summary>
        /// Wired to the Recommendations item, which is the menu node of the notifications page.
        /// </summary>
        private void tileBarItem_Notifications_ItemClick(object sender, TileItemEventArgs e)
        {
            ETW_EventSourceUserExperienceData.Default.TrackUserExperienceData(2, (int)KillerAddIn.UserExperienceReportFeatureEventTypes.ReportFeatureEventType_MiscUserInteraction, (int)KillerAddIn.UserExperienceReportMiscInteractionType.ReportMiscInteractionType_PageChange, (int)_pageNumberSelected, (int)PageNumbers._pageNumberNotifications);
        }

        private void tileBarItem_xTendWired_ItemClick(object sender, TileItemEventArgs e)
        {
            ETW_EventSourceUserExperienceData.Default.TrackUserExperienceData(2, (int)KillerAddIn.UserExperienceReportFeatureEventTypes.ReportFeatureEventType_MiscUserInteraction, (int)KillerAddIn.UserExperienceReportMiscInteractionType.ReportMiscInteractionType_PageChange, (int)_pageNumberSelected, (int)PageNumbers._pageNumberWiredXtend);
        }

        private void tileBarItem_SmartAP_ItemClick(object sender, TileItemEventArgs e)
        {
            ETW_EventSourceUserExperienceData.Default.TrackUserExperienceData(2, (int)KillerAddIn.UserExperienceReportFeatureEventTypes.ReportFeatureEventType_MiscUserInteraction, (int)KillerAddIn.UserExperienceReportMiscInteractionType.ReportMiscInteractionType_PageChange, (int)_pageNumberSelected, (int)PageNumbers._pageNumberSmartAP);
        }

        private void tileBarItem_xTendWireless_ItemClick(object sender, TileItemEventArgs e)
        {
            ETW_EventSourceUserExperienceData.Default.TrackUserExperienceData(2, (int)KillerAddIn.UserExperienceReportFeatureEventTypes.ReportFeatureEventType_MiscUserInteraction, (int)KillerAddIn.UserExperienceReportMiscInteractionType.ReportMiscInteractionType_PageChange, (int)_pageNumberSelected, (int)PageNumbers._pageNumberWirelessXtend);
        }

        private void tileBarItem_Statistics_ItemClick(object sender, TileItemEventArgs e)
        {
            ETW_EventSourceUserExperienceData.Default.TrackUserExperienceData(2, (int)KillerAddIn.UserExperienceReportFeatureEventTypes.ReportFeatureEventType_MiscUserInteraction, (int)KillerAddIn.UserExperienceReportMiscInteractionType.ReportMiscInteractionType_PageChange, (int)_pageNumberSelected, (int)PageNumbers._pageNumberStatistics);
        }

        #endregion

        #region Page Visibility

        /// <summary>
        /// A page counts as shown only while its tab is visible and the window is not minimized, so
        /// a page on a minimized window is reported as hidden.
        /// </summary>
        private void Page_VisibleChanged(PageNumbers pageNumber)
        {
            AddInNavPages.ShowPage(pageNumber, xtraTabControl1.TabPages[(int)pageNumber].Visible && WindowState != FormWindowState.Minimized);
        }

        /// <summary>
        /// Tells the selected page's add-in that it is hidden; MainForm_FormClosing calls this
        /// first during shutdown.
        /// </summary>
        private void FormClosing_VisiblePageShowFalse()
        {
            AddInNavPages.ShowPage(_pageNumberSelected, false);
        }

        private void Overview_VisibleChanged(object sender, EventArgs e)
        {
            Page_VisibleChanged(PageNumbers._pageNumberOverview);
        }

        private void Apps_VisibleChanged(object sender, EventArgs e)
        {
            Page_VisibleChanged(PageNumbers._pageNumberApplications);
        }

        private void Wifi_VisibleChanged(object sender, EventArgs e)
        {
            Page_VisibleChanged(PageNumbers._pageNumberWifi);
        }

        private void GroupBoost_VisibleChanged(object sender, EventArgs e)
        {
            Page_VisibleChanged(PageNumbers._pageNumberGroupBoost);
        }

        private void Notifications_VisibleChanged(object sender, EventArgs e)
        {
            Page_VisibleChanged(PageNumbers._pageNumberNotifications);
        }

        private void Settings_VisibleChanged(object sender, EventArgs e)
        {
            Page_VisibleChanged(PageNumbers._pageNumberSettings);
        }

        /// <summary>
        /// Handles the tabs that have no dedicated handler, including any added by
        /// CreateExtraTabPages. The sender is found by reference among the tabs, and its index is
        /// cast to PageNumbers under the index-equals-page rule. Unlike Page_VisibleChanged, it
        /// passes the visible flag on without checking whether the window is minimized.
        /// </summary>
        private void XtraTabPage_VisibleChanged(object sender, EventArgs e)
        {
            int iPageIndex = -1;
            XtraTabPage tabPage = sender as XtraTabPage;
            if (tabPage != null)
            {
                for (int i = 0; i < xtraTabControl1.TabPages.Count; i++)
                {
                    if (xtraTabControl1.TabPages[i] == tabPage)
                    {
                        iPageIndex = i;
                        break;
                    }
                }

                if (iPageIndex >= 0 && iPageIndex < xtraTabControl1.TabPages.Count)
                {
                    AddInNavPages.ShowPage((PageNumbers)iPageIndex, xtraTabControl1.TabPages[iPageIndex].Visible);
                }
            }
        }

        #endregion

        #region IMainForm / IKillerAddInHost

        /// <summary>
        /// Returns the tab page that hosts a page number, or null when that number has no tab.
        /// </summary>
        public XtraPanel GetPage(PageNumbers PageIndex)
        {
            XtraPanel page = null;
            if ((int)PageIndex >= 0 && (int)PageIndex < xtraTabControl1.TabPages.Count)
            {
                page = xtraTabControl1.TabPages[(int)PageIndex];
            }
            return page;
        }

        public void ShowPage(PageNumbers PageIndex)
        {
            ShowPageInternal(PageIndex);
        }

        /// <summary>
        /// Acts only on numbers 0 to 11 and silently ignores others, including extra tabs above 11.
        /// The menu node is selected first; ProcessButtonClick is called directly only when
        /// SelectMenu finds no node.
        /// </summary>
        private void ShowPageInternal(PageNumbers pageNumber)
        {
            if ((int)pageNumber > -1 && (int)pageNumber < 12)
            {
                bool bMenuSelected = SelectMenu(pageNumber);
                if (!bMenuSelected)
                {
                    ProcessButtonClick(pageNumber);
                }
            }
        }

        /// <summary>
        /// Indexes the tabs by _pageNumberSelected, so this relies on the selected page number
        /// always having a tab.
        /// </summary>
        public XtraPanel GetCurrentlyActivePage()
        {
            return xtraTabControl1.TabPages[(int)_pageNumberSelected];
        }

        /// <summary>
        /// Each new tab gets the generic visibility handler, since it has no page-specific one. A
        /// count of zero or less adds nothing.
        /// </summary>
        public void CreateExtraTabPages(int iNumberPages)
        {
            for (int i = 0; i < iNumberPages; i++)
            {
                XtraTabPage tabPage = new XtraTabPage();
                tabPage.VisibleChanged += XtraTabPage_VisibleChanged;
                xtraTabControl1.TabPages.Add(tabPage);
            }
        }

        public void ShowHelp()
        {
            AddInNavPages.ShowHelp(_pageNumberSelected);
        }

        /// <summary>
        /// An add-in is active when it is a windowed add-in whose parent control is the selected
        /// tab page. Any other add-in is never active.
        /// </summary>
        public bool IsCurrentlyActive(IKillerAddIn IkillerAddIn)
        {
            bool bResult = false;
            IKillerWindowedAddIn windowedAddIn = IkillerAddIn as IKillerWindowedAddIn;
            if (windowedAddIn != null && windowedAddIn.Parent == GetCurrentlyActivePage())
            {
                bResult = true;
            }
            return bResult;
        }

        public Control MainWindow
        {
            get
            {
                return this;
            }
        }

        public bool SetVisilbe(IKillerAddInFactory IkillerAddInFactory, bool bVisible)
        {
            return false;
        }

        /// <summary>
        /// Shows or hides an add-in's page through its menu node and tray menu item, after
        /// AddInNavPages maps the add-in to its page. bActive is widened to include the add-in
        /// already being active. So a visible, active add-in is shown again, while hiding the
        /// active add-in moves the window to the overview. Non-windowed add-ins change nothing.
        /// </summary>
        public bool SetVisible(IKillerAddIn IkillerAddIn, bool bVisible, bool bActive)
        {
            bool bResult = false;
            bActive = bActive || IsCurrentlyActive(IkillerAddIn);

            IKillerWindowedAddIn windowedAddIn = IkillerAddIn as IKillerWindowedAddIn;
            if (windowedAddIn != null)
            {
                PageNumbers pageNumber = AddInNavPages.GetPageNumberFromNavPage(windowedAddIn);
                ITilebarSubMenu subMenu = null;
                if (_dictPageNumberToITilebarSubMenu.TryGetValue(pageNumber, out subMenu) && subMenu != null)
                {
                    subMenu.Hidden = !bVisible;
                }

                SetToolStripMevnuVisibilityByPage(pageNumber, bVisible);

                if (bActive && bVisible)
                {
                    ShowPage(pageNumber);
                }
                else if (IsCurrentlyActive(IkillerAddIn))
                {
                    ShowPage(PageNumbers._pageNumberOverview);
                }
            }
            return bResult;
        }

        /// <summary>
        /// Visibility is read from the page's menu node, so pages with no node, such as settings,
        /// report false. bActive is filled in for any add-in.
        /// </summary>
        public bool GetVisible(IKillerAddIn IkillerAddIn, out bool bActive)
        {
            bool bResult = false;
            bActive = IsCurrentlyActive(IkillerAddIn);

            IKillerWindowedAddIn windowedAddIn = IkillerAddIn as IKillerWindowedAddIn;
            if (windowedAddIn != null)
            {
                PageNumbers pageNumber = AddInNavPages.GetPageNumberFromNavPage(windowedAddIn);
                ITilebarSubMenu subMenu = null;
                if (_dictPageNumberToITilebarSubMenu.TryGetValue(pageNumber, out subMenu) && subMenu != null)
                {
                    bResult = !subMenu.Hidden;
                }
            }
            return bResult;
        }

        /// <summary>
        /// Converts the whole "_TopLevel" tree into a menu; the result is always true.
        /// </summary>
        public bool GetMenuTree(out IKillerMenuItem killerMenu)
        {
            killerMenu = TilebarSubMenu.Default["_TopLevel"].ConvertToMenu();
            return true;
        }

        /// <summary>
        /// The page rule shared by the SetVisible overloads. Visible and active shows the page; any
        /// other combination moves to the overview if this page is the selected one. Example:
        /// SetVisible(wifi page, true, false) while the wifi page is selected still moves to the
        /// overview.
        /// </summary>
        internal bool SetVisibleByPageCore(PageNumbers pageNumber, bool bVisible, bool bActive)
        {
            bool bResult = false;
            if (bActive && bVisible)
            {
                ShowPage(pageNumber);
            }
            else if (_pageNumberSelected == pageNumber)
            {
                ShowPage(PageNumbers._pageNumberOverview);
            }
            return bResult;
        }

        /// <summary>
        /// Only pages with a menu node are handled. For settings or unknown numbers, the node, the
        /// tray item and the current page all stay as they are.
        /// </summary>
        internal bool SetVisible(PageNumbers pageNumber, bool bVisible, bool bActive)
        {
            bool bResult = false;
            ITilebarSubMenu subMenu = null;
            _dictPageNumberToITilebarSubMenu.TryGetValue(pageNumber, out subMenu);
            if (subMenu != null)
            {
                subMenu.Hidden = !bVisible;
                SetToolStripMevnuVisibilityByPage(pageNumber, bVisible);
                SetVisibleByPageCore(pageNumber, bVisible, bActive);
            }
            return bResult;
        }

        /// <summary>
        /// The node is found by its name path. Nodes without page data, such as group nodes, only
        /// have Hidden toggled; their tray item and the current page are untouched.
        /// </summary>
        public bool SetVisible(List<string> listMenuPath, bool bVisible, bool bActive)
        {
            bool bResult = false;
            ITilebarSubMenu subMenu = TilebarSubMenu.Default.GetSubMenu(listMenuPath);
            if (subMenu != null)
            {
                subMenu.Hidden = !bVisible;
                if (subMenu.OData != null)
                {
                    PageNumbers pageNumber = (PageNumbers)subMenu.OData;
                    SetToolStripMevnuVisibilityByPage(pageNumber, bVisible);
                    SetVisibleByPageCore(pageNumber, bVisible, bActive);
                }
            }
            return bResult;
        }

        /// <summary>
        /// Shows or hides named entries inside one node by pairing each name in listMenuMulti with
        /// bVisible. Only an ITilebarMultiSubMenu node applies the pairs, and only then is the
        /// result true. The page to show or leave is then resolved from listMenuMulti when it holds
        /// exactly one name, and otherwise from the node at listMenuPath. The tray menu is not
        /// updated on this path.
        /// </summary>
        public bool SetVisible(List<string> listMenuPath, List<string> listMenuMulti, bool bVisible, bool bActive)
        {
            bool bResult = false;
            ITilebarSubMenu subMenu = TilebarSubMenu.Default.GetSubMenu(listMenuPath);
            if (subMenu != null)
            {
                List<Tuple<string, bool>> listHide = new List<Tuple<string, bool>>();
                foreach (string strMenu in listMenuMulti)
                {
                    listHide.Add(new Tuple<string, bool>(strMenu, bVisible));
                }

                ITilebarMultiSubMenu multiSubMenu = subMenu as ITilebarMultiSubMenu;
                if (multiSubMenu != null)
                {
                    multiSubMenu.Hide(listHide);
                    bResult = true;
                }

                if (listMenuMulti.Count == 1)
                {
                    subMenu = TilebarSubMenu.Default.GetSubMenu(listMenuMulti);
                }

                if (subMenu != null && subMenu.OData != null)
                {
                    PageNumbers pageNumber = (PageNumbers)subMenu.OData;
                    if (bActive && bVisible)
                    {
                        ShowPage(pageNumber);
                    }
                    else if (_pageNumberSelected == pageNumber)
                    {
                        ShowPage(PageNumbers._pageNumberOverview);
                    }
                }
            }
            return bResult;
        }

        /// <summary>
        /// bActive is true only when the node carries a page and that page is the selected one.
        /// </summary>
        public bool GetVisible(List<string> listMenuPath, out bool bActive)
        {
            bool bResult = false;
            bActive = false;
            ITilebarSubMenu subMenu = TilebarSubMenu.Default.GetSubMenu(listMenuPath);
            if (subMenu != null)
            {
                bResult = !subMenu.Hidden;
                if (subMenu.OData != null)
                {
                    PageNumbers pageNumber = (PageNumbers)subMenu.OData;
                    bActive = (_pageNumberSelected == pageNumber);
                }
            }
            return bResult;
        }

        /// <summary>
        /// Navigates only for add-ins whose AddInType is the enum's default value and that are
        /// windowed. For those the result is true, even when their page number falls outside the
        /// range ShowPageInternal acts on.
        /// </summary>
        public bool NavigateToAddIn(IKillerAddIn IkillerAddIn)
        {
            bool bResult = false;
            if (IkillerAddIn.AddInType == default(KillerAddInTypes))
            {
                IKillerWindowedAddIn windowedAddIn = IkillerAddIn as IKillerWindowedAddIn;
                if (windowedAddIn != null)
                {
                    PageNumbers pageNumber = AddInNavPages.GetPageNumberFromNavPage(windowedAddIn);
                    ShowPageInternal(pageNumber);
                    bResult = true;
                }
            }
            return bResult;
        }

        public IKillerAddIn GetAddIn(string strName)
        {
            return AddInNavPages.GetAddIn(strName);
        }

        /// <summary>
        /// Restores the window from the tray or from the minimized state and brings it to the
        /// front.
        /// </summary>
        public void EnsureApplicationVisible()
        {
            EnsureWindowVisible();
        }

        public List<string> GetAddInNames
        {
            get
            {
                return AddInNavPages.GetAddInNames;
            }
        }

        public List<IKillerAddIn> GetAddIns
        {
            get
            {
                return AddInNavPages.GetAddIns;
            }
        }

        #endregion
    }
}
