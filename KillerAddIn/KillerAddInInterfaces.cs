using System.Collections.Generic;

using DevExpress.Utils.Svg;

using KillerService;
using System;
using KillerTypes;

namespace KillerAddIn
{
    /// interface to an add in
    public interface IKillerAddIn
        : IKillerAddInDetail // winformsaddin detail
    {
        /// <summary>
        /// Initialize the addin
        /// clients like dashboard can use this handle to interact with other addins
        /// and main window
        /// </summary>
        /// <param name="IkillerAddInHost"></param>
        /// <param name="IkillerNetworkService"></param>
        bool Initialize(
            /*in*/  IKillerAddInHost IkillerAddInHost,
            /*in*/  IKillerNetworkService IkillerNetworkService
            );

        /// <summary>
        /// can be used for existence
        /// there are 2 possible states, 
        /// eAddInRunning - the addin is running
        /// eAddInPasued - the addin is paused
        /// </summary>
        KillerAddInState AddInState { get; set; }

        /// <summary>
        /// gets the owning interface for this instance
        /// </summary>
        IKillerAddInFactory Factory { get; }
    }

    /// an addin can either be a dashboard / windowless or a normal window
    public enum KillerAddInTypes
    {
        /// standard windowed addin
        Windowed,

        /// dashboard or windowless application
        Windowless
    }

    /// interface to describe the winformsaddindetail
    public interface IKillerAddInDetail
    {
        ///  very vital property of an aadin
        string ID { get; }

        /// WindowedAddIn or windowless type of Addin
        KillerAddInTypes AddInType { get; }
    }

    /// winforms addin is implemented as a windows form control
    public interface IKillerWindowedAddIn
        : IKillerAddIn
        , IKillerAddInDetail
    {
        /// allows addin to shwo / hide its main page
        void ShowPage(bool bShow);

        /// title to be used in navigation panel
        string Title { get; }

        /// optional svg image for addin
        SvgImage Image { get; }

        /// the reparent operation. we are making the control a child of parent
        System.Windows.Forms.Control Parent { get; set; }

        /// set to fill the container
        System.Windows.Forms.DockStyle Dock { get; set; }

        /// for detail view
        int PreferredWidth { get; }
        /// <summary>
        /// Pairs with PreferredWidth. Raise it whenever the value PreferredWidth returns changes,
        /// so a view sized from that width can lay out again.
        /// </summary>
        event EventHandler PreferredWidthChanged;

        /// returns the page name to be used by help window
        string HelpPage { get; }

        /// replaces [CCCPPPP] with language in use in path
        string PreprocessHelpFilePath(string strHelpFilePath);
    }

    /// on this interface the host defines all the functionality it offers to
    /// winforms uxcomponents
    public interface IKillerAddInHost
    {
        // call visbility for other addins
        bool SetVisilbe(
            /*in*/  IKillerAddInFactory IkillerAddInFactory,
            /*in*/  bool bVisible
            );

        // set visible for other addins
        bool SetVisible(
            /*in*/ IKillerAddIn IkillerAddIn,
            /*in*/ bool bVisible,
            /*in*/ bool bActive = false
            );

        // allows an addin to get the visibility of another addin
        bool GetVisible(
            /*in*/ IKillerAddIn IkillerAddIn,
            /*out*/ out bool bActive
            );

        /// <summary>
        /// Fills killerMenu with the host's menu as IKillerMenuItem nodes. Check the returned bool
        /// before using the out value.
        /// </summary>
        bool GetMenuTree(
            out IKillerMenuItem killerMenu
            );

        // allows an addin to set the visibility of another addin
        bool SetVisible(
            /*in*/ List<string> listMenuPath,
            /*in*/ bool bVisible,
            /*in*/ bool bActive = false
            );

        // allows an addin to set the visibility of another addin
        bool SetVisible(
            /*in*/ List<string> listMenuPath,
            /*in*/ List<string> listMenuMulti,
            /*in*/ bool bVisible,
            /*in*/ bool bActive = false
            );

        // allows an addin to get the visibility of another addin
        bool GetVisible(
            /*in*/ List<string> listMenuPath,
            /*out*/ out bool bActive
            );

        // navigation may be algorithmic from addin
        bool NavigateToAddIn(IKillerAddIn IkillerAddIn);

        // -------------------------------------------------
        // utility functions
        // -------------------------------------------------

        /// return instance of asked name
        IKillerAddIn GetAddIn(string strName);

        /// used by an addin to reparent itself to "MainWindow"
        System.Windows.Forms.Control MainWindow { get; }

        // some function needed by addin
        List<string> GetAddInNames { get; }

        // some function needed by addin
        List<IKillerAddIn> GetAddIns { get; }

        // some function needed by addin
        void ShowHelp();

        // some function needed by addin
        void EnsureApplicationVisible();

        // some function needed by addin
        void ShowPage(PageNumbers PageIndex);
    }

    /// defines the page numbers for windowed addins
    public enum PageNumbers
    {
        /// <summary>
        /// Sits below FIRST_PAGE, so a range check from FIRST_PAGE to LAST_PAGE rejects it.
        /// Page_Uninitialized shares this value.
        /// </summary>
        INVALID_PAGE = -1,

        /// <summary>
        /// FIRST_PAGE and Dashboard are both 0. From here on several names share each value, so a
        /// switch cannot list two names of one value as separate cases. ToString on a shared value
        /// may give any of its names.
        /// </summary>
        FIRST_PAGE = 0,
        Dashboard = 0,
        /// <summary>
        /// Values count up from Dashboard in declaration order: Applications is 1, Notifications 2,
        /// and so on up to Statistics at 11. Inserting a page shifts every later number and every
        /// alias built on it.
        /// </summary>
        Applications,
        Notifications,
        Wifi,
        GroupBoost,
        MultiInterface,
        Settings,
        xTendWired,
        xTendWireless,
        SmartAP,
        AddInTest,
        Statistics,
        /// <summary>
        /// LAST_PAGE is Statistics (11). A page added after Statistics needs LAST_PAGE moved onto
        /// it, or range checks will stop short of it.
        /// </summary>
        LAST_PAGE = Statistics,

        /// <summary>
        /// Takes LAST_PAGE + 1, that is 12, which is the count of pages from FIRST_PAGE to
        /// LAST_PAGE. Use it as an exclusive bound or an array size.
        /// </summary>
        MAX_PAGE,

        // the names the program's main window uses
        _pageNumberOverview = Dashboard,
        /// <summary>
        /// These entries add no numbers; each reuses a page value. A value reached through this set
        /// compares equal to the same page under its plain name.
        /// </summary>
        _pageNumberApplications = Applications,
        _pageNumberNotifications = Notifications,
        _pageNumberWifi = Wifi,
        _pageNumberGroupBoost = GroupBoost,
        /// <summary>
        /// Same number as MultiInterface (5) under the main window's name.
        /// </summary>
        _pageNumberDSPro = MultiInterface,
        _pageNumberSettings = Settings,
        _pageNumberWiredXtend = xTendWired,
        _pageNumberWirelessXtend = xTendWireless,
        _pageNumberSmartAP = SmartAP,
        _pageNumberStatistics = Statistics,

        // the names AddInNavPages uses
        Page_Uninitialized = INVALID_PAGE,
        /// <summary>
        /// The Page_ set is also aliases only, so a Page_ name and its plain page name are one
        /// value.
        /// </summary>
        Page_Dashboard = Dashboard,
        Page_Applications = Applications,
        Page_Notifications = Notifications,
        Page_Wifi = Wifi,
        Page_GroupBoost = GroupBoost,
        Page_MultiInterface = MultiInterface,
        Page_Settings = Settings,
        Page_SmartAP = SmartAP,
        Page_AddInTest = AddInTest,
        Page_Statistics = Statistics
    }

    /// <summary>
    /// eAddInRunning is 0, so default(KillerAddInState) and an unset field read as running.
    /// </summary>
    public enum KillerAddInState
    {
        eAddInRunning = 0,
        eAddInPasued
    };

    /// Interface describing all funtionality for creation / destruction
    /// Show hide may also be solved using this instance
    public interface IKillerAddInFactory
    {
        /// this property must be unique among all addins
        string Name { get; }

        /// for AddInDetailView, the ctor will use this title
        string Title { get; }

        /// <summary>
        /// is being used to fetch display names for list of addins
        /// because the addin implementation must have a detail control
        /// for settings page to list all available addins
        /// </summary>
        List<IKillerAddInDetail> AddInDetail { get; }

        /// createinstance using the name of the instance
        IKillerAddIn CreateInstance(string strName);

        // application closing
        void Closing();
    }

    /// <summary>
    /// UI half of an add-in. Unlike IKillerAddIn.Initialize, its Initialize also receives the
    /// owning add-in. CleanUp is its end-of-life call.
    /// </summary>
    public interface IAddInUXComponents
    {
        // business logic
        bool Initialize(
            /*in*/  IKillerAddInHost IkillerAddInHost,
            /*in*/  IKillerAddIn IkillerAddIn,
            /*in*/  IKillerNetworkService IkillerNetworkService
            );

        // addin visbility
        bool SetVisible(
            /*in*/ bool bVisible,
            /*in*/ bool bActive
            );

        // cleanup
        void CleanUp();

        /// <summary>
        /// Shows or hides the component's page, like IKillerWindowedAddIn.ShowPage.
        /// </summary>
        void ShowPage(bool bShow);
    }

    /// <summary>
    /// Non-UI half of an add-in. Its Initialize receives only the network service, with no host or
    /// add-in.
    /// </summary>
    public interface IAddInBusinessLogic
    {
        // initialize call
        void Initialize(IKillerNetworkService IkillerNetworkService);

        // cleanup call
        void CleanUp();

        // run/hold call
        void Run(bool bRun);
    }

}

namespace KillerTypes
{
    /// A variant of the PopupMenu{ToolStripMenuItem} for transmission
    /// to addin for adding menu items of an addin to the pop up menu
    public interface IKillerMenuItem
    {
        string MenuName { get; }
        string MenuDisplayText { get; }

        /// <summary>
        /// Children and Parent link both ways, so a tree can be walked down from any node or back
        /// up. Keep both links consistent when building one.
        /// </summary>
        List<IKillerMenuItem> Children { get; }
        IKillerMenuItem Parent { get; }
    }
}
