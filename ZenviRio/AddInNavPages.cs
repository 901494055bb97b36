/*
 * Builds and tracks the pages shown in the app's navigation UI. Built-in page classes are
 * constructed directly, and further pages are loaded from add-in DLLs beside this assembly through
 * a named factory class. InitializePages must run first. It stores the host and navigation objects
 * that SetupAddInUX and Create_Addins depend on, parents each windowed add-in to its navigation
 * page, records it in the page-number and name maps, and finally calls Initialize on everything it
 * built. Later calls look pages up by page number, name or menu index, forward width changes for
 * the active page, show help, and call Closing on every recorded factory at shutdown.
 */
#region Namespace Imports

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;

#endregion

namespace ZenviRio
{
    /// <summary>
    /// All state and members are static, so there is one set of pages per process and nothing is
    /// called through an instance.
    /// </summary>
    internal class AddInNavPages
    {
        #region Constants

        /// <summary>
        /// Prefix used to key built-in pages in _dictNameToAddIn, giving names of the form
        /// Internal.&lt;ID&gt;, apart from DLL add-ins keyed by their factory's Name.
        /// </summary>
        private const string ZenviRio_FactoryName = "Internal";

        private const string ZENVIRIO_ADDIN_DLL = "ZenviRio_Addin.dll";

        // Router
        private const string ZENVIRIO_ADDIN_ROUTER = "ZenviRio_Router.dll";
        /// <summary>
        /// Each add-in pairs a DLL file name, resolved against this assembly's folder, with the
        /// full type name of the factory class created from it; InitializePages loads only the
        /// Statistics, Test and SmartAP pairs.
        /// </summary>
        private const string ZENVIRIO_ADDIN_ROUTER_CLASSFACTORY =
            "ZenviRio_Router.KillerAddInFactory";

        // Test
        private const string ZENVIRIO_ADDIN_TEST = "ZenviRio_TestAddIn.dll";
        private const string ZENVIRIO_ADDIN_TEST_CLASSFACTORY =
            "ZenviRio_TestAddIn.KillerAddInFactory";

        // Statistics
        private const string ZENVIRIO_ADDIN_STATISTICS = "ZenviRio_Statistics.dll";
        private const string ZENVIRIO_ADDIN_STATISTICS_CLASSFACTORY =
            "ZenviRio_Statistics.KillerAddInFactory";

        // SmartAP
        private const string ZENVIRIO_ADDIN_SMARTAP = "ZenviRio_SmartAP.dll";
        private const string ZENVIRIO_ADDIN_SMARTAP_CLASSFACTORY =
            "ZenviRio_SmartAP.KillerAddInFactory";

        // xTendWired
        private const string ZENVIRIO_ADDIN_XTENDWIRED = "ZenviRio_xTendWired.dll";
        private const string ZENVIRIO_ADDIN_XTENDWIRED_CLASSFACTORY =
            "ZenviRio_xTendWired.KillerAddInFactory";

        // xTendWireless
        private const string ZENVIRIO_ADDIN_XTENDWIRELESS = "ZenviRio_xTendWireless.dll";
        private const string ZENVIRIO_ADDIN_XTENDWIRELESS_CLASSFACTORY =
            "ZenviRio_xTendWireless.KillerAddInFactory";

        // WifiHotspot
        private const string ZENVIRIO_ADDIN_WIFIHOTSPOT = "ZenviRio_WifiHotspot.dll";
        private const string ZENVIRIO_ADDIN_WIFIHOTSPOT_CLASSFACTORY =
            "ZenviRio_WifiHotspot.KillerAddInFactory";

        #endregion

        #region Class data

        /// <summary>
        /// Set only after InitializePages gets through its whole build without an exception; while
        /// false, a later call runs the build again, and the per-page null checks keep already
        /// created pages from being rebuilt.
        /// </summary>
        private static bool _bInitialized = false;

        /// <summary>
        /// Built-in page instances stay null until InitializePages constructs them, and that null
        /// test is what makes a repeated call skip a page already built.
        /// </summary>
        private static KillerAddIn.IKillerWindowedAddIn _Page_Dashboard = null;

        private static KillerAddIn.IKillerWindowedAddIn _Page_Applications = null;

        private static KillerAddIn.IKillerWindowedAddIn _Page_Notifications = null;

        private static KillerAddIn.IKillerWindowedAddIn _Page_Wifi = null;

        private static KillerAddIn.IKillerWindowedAddIn _Page_GroupBoost = null;

        private static KillerAddIn.IKillerWindowedAddIn _Page_MultiInterface = null;

        private static KillerAddIn.IKillerWindowedAddIn _Page_Settings = null;

        /// <summary>
        /// DLL pages hold the first add-in returned from the matching DLL, or stay null when that
        /// DLL yields nothing.
        /// </summary>
        private static KillerAddIn.IKillerWindowedAddIn _Page_SmartAP = null;

        private static KillerAddIn.IKillerWindowedAddIn _Page_Statistics = null;

        private static KillerAddIn.IKillerWindowedAddIn _Page_AddInTest = null;

        /// <summary>
        /// Created by the static field initializer, so the service exists as soon as the class is
        /// first used, before InitializePages; the same instance goes to every page constructor and
        /// to each Initialize call.
        /// </summary>
        private static KillerService.IKillerNetworkService _IKillerNetworkService =
            KillerService.KillerNetworkServiceFactory.CreateService();

        // Keep track of the IKillerAddInFactory for each addin
        private static List<KillerAddIn.IKillerAddInFactory> _listIKillerAddInFactory =
            new List<KillerAddIn.IKillerAddInFactory>();

        // We keep track of two lists.  One is for all Windowed IKillerWindowedAddIns.  These are each associated with
        //  a navigation page.  The other list is for all Windowless IKillerAddIns.  These are the popups window, 
        //  notifications, etc.  Windowless IKillerWindowedAddIns will have a navigation page associated with them for
        //  settings, but that navigation page will only have IKillerWindowedAddIns.
        private static List<KillerAddIn.IKillerWindowedAddIn> _listIKillerWindowedAddInAddInsWindowed =
                                            new List<KillerAddIn.IKillerWindowedAddIn>();

        private static List<KillerAddIn.IKillerAddIn> _listIAddInWindowless =
                                            new List<KillerAddIn.IKillerAddIn>();

        /// <summary>
        /// Supplies the container for each page number and the currently active page; it must be
        /// set before SetupAddInUX or Page_PreferredWidthChanged runs, which InitializePages does
        /// at its start.
        /// </summary>
        private static IInternalAddinNavigation _IInternalAddinNavigation = null;

        /// <summary>
        /// Host handed to every add-in's Initialize; while it is null Create_Addins loads no DLL
        /// and returns a null factory with an empty list.
        /// </summary>
        private static KillerAddIn.IKillerAddInHost _IKillerAddInHost = null;

        #endregion

        #region Dictionaries

        // Dictionaries to go back and forth between an AddIn and the associated PageNumber in the UI
        private static Dictionary<KillerAddIn.IKillerWindowedAddIn, KillerAddIn.PageNumbers>
                                _dictAddInToPageNumber = new Dictionary<KillerAddIn.IKillerWindowedAddIn, KillerAddIn.PageNumbers>();
        /// <summary>
        /// Reverse of the map above; reassigning a page number to another add-in replaces the entry
        /// here, while the forward map keeps both add-ins pointing at that number.
        /// </summary>
        private static Dictionary<KillerAddIn.PageNumbers, KillerAddIn.IKillerWindowedAddIn>
                                _dictPageNumberToAddIn = new Dictionary<KillerAddIn.PageNumbers, KillerAddIn.IKillerWindowedAddIn>();

        /// <summary>
        /// Keys are a factory name, a dot and the add-in ID, e.g. a factory named Stats with an
        /// add-in ID Main gives Stats.Main; adding the same key again overwrites the earlier
        /// add-in.
        /// </summary>
        private static Dictionary<string, KillerAddIn.IKillerAddIn> _dictNameToAddIn =
                                new Dictionary<string, KillerAddIn.IKillerAddIn>();

        #endregion

        #region Get AddIns

        /// <summary>
        /// Returns the service made by the static initializer, so it is available even before
        /// InitializePages has run.
        /// </summary>
        internal static KillerService.IKillerNetworkService GetIKillerNetworkService()
        {
            return _IKillerNetworkService;
        }

        #endregion Get AddIns

        #region Setup Dictionaries

        /// <summary>
        /// Writes both direction maps through the indexer, so a repeated add-in or page number
        /// overwrites rather than throws; a null add-in leaves both maps untouched.
        /// </summary>
        private static void InitializeDictionariesForAddIn(KillerAddIn.PageNumbers pageNumber,
                                                           KillerAddIn.IKillerWindowedAddIn addIn)
        {
            if (addIn != null)
            {
                try
                {
                    _dictAddInToPageNumber[addIn] = pageNumber;
                }
                catch
                {
                }

                try
                {
                    _dictPageNumberToAddIn[pageNumber] = addIn;
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Looks up by the full key built in AddInternalAddInToDictionary or AddAddInToDictionary;
        /// an unknown name returns null.
        /// </summary>
        internal static KillerAddIn.IKillerAddIn GetAddIn(string strName)
        {
            KillerAddIn.IKillerAddIn killerAddIn = null;
            _dictNameToAddIn.TryGetValue(strName, out killerAddIn);
            return killerAddIn;
        }

        /// <summary>
        /// Each read copies the current values into a new list, so callers can change what they get
        /// without touching the map.
        /// </summary>
        internal static List<KillerAddIn.IKillerAddIn> GetAddIns
        {
            get { return _dictNameToAddIn.Values.ToList(); }
        }

        internal static List<string> GetAddInNames
        {
            get { return _dictNameToAddIn.Keys.ToList(); }
        }

        /// <summary>
        /// Keys built-in pages as Internal.&lt;ID&gt;; a null add-in is ignored.
        /// </summary>
        private static void AddInternalAddInToDictionary(KillerAddIn.IKillerAddIn addIn)
        {
            if (addIn != null)
            {
                _dictNameToAddIn[ZenviRio_FactoryName + "." + addIn.ID] = addIn;
            }
        }

        /// <summary>
        /// addInFactory is dereferenced for its Name, so it must be non-null; Create_Addins calls
        /// this only after its own null check on the factory.
        /// </summary>
        private static void AddAddInToDictionary(KillerAddIn.IKillerAddInFactory addInFactory,
                                                    KillerAddIn.IKillerAddIn addIn)
        {
            if (addIn != null)
            {
                _dictNameToAddIn[addInFactory.Name + "." + addIn.ID] = addIn;
            }
        }

        #endregion Setup Dictionary

        #region Page initialization

        /// <summary>
        /// Stores the host and navigation objects first, because SetupAddInUX needs the navigation
        /// to find each page and Create_Addins loads nothing without a host. Every add-in built in
        /// this call is collected in a local list, and only after all of them are parented and
        /// mapped does InitializeAddIns call Initialize on each. Any exception is caught and
        /// swallowed, leaving _bInitialized false and whatever was already built in place.
        /// </summary>
        internal static void InitializePages(KillerAddIn.IKillerAddInHost IkillerAddInHost,
            IInternalAddinNavigation internalAddinNavigation)
        {
            try
            {
                _IInternalAddinNavigation = internalAddinNavigation;
                _IKillerAddInHost = IkillerAddInHost;

                // Holds only what this call creates, so a repeat call after a failure initializes
                // just the pages newly built in that call.
                List<KillerAddIn.IKillerAddIn> listIKillerAddInAddIn = new List<KillerAddIn.IKillerAddIn>();
                
                if (!_bInitialized)
                {
                    #region Standard pages (not add-ins)

                    // Dashboard
                    if (_Page_Dashboard == null)
                    {
                        // Built-in pages get the network service in their constructor as well as
                        // later in Initialize.
                        _Page_Dashboard = new KillerUX.Page_Dashboard(_IKillerNetworkService);

                        AddInternalAddInToDictionary(_Page_Dashboard);
                        SetupAddInUX(KillerAddIn.PageNumbers.Page_Dashboard, _Page_Dashboard);

                        listIKillerAddInAddIn.Add(_Page_Dashboard);
                        // The page's own factory is recorded so Closing reaches built-in pages
                        // too, not only DLL add-ins.
                        _listIKillerAddInFactory.Add(_Page_Dashboard.Factory);
                    }

                    // Applications
                    if (_Page_Applications == null)
                    {
                        _Page_Applications = new KillerUX.Page_Applications(_IKillerNetworkService);
                        AddInternalAddInToDictionary(_Page_Applications);
                        SetupAddInUX(KillerAddIn.PageNumbers.Page_Applications, _Page_Applications);

                        listIKillerAddInAddIn.Add(_Page_Applications);
                        _listIKillerAddInFactory.Add(_Page_Applications.Factory);
                    }

                    // Wireless
                    if (_Page_Wifi == null)
                    {
                        // The order in which pages pass through SetupAddInUX sets their order in
                        // _listIKillerWindowedAddInAddInsWindowed, and with it the item IDs of the
                        // developer radial menu.
                        _Page_Wifi = new KillerUX.Page_Wifi(_IKillerNetworkService);
                        AddInternalAddInToDictionary(_Page_Wifi);
                        SetupAddInUX(KillerAddIn.PageNumbers.Page_Wifi, _Page_Wifi);

                        listIKillerAddInAddIn.Add(_Page_Wifi);
                        _listIKillerAddInFactory.Add(_Page_Wifi.Factory);
                    }

                    // GroupBoost
                    if (_Page_GroupBoost == null)
                    {
                        _Page_GroupBoost = new KillerUX.Page_GroupBoost(_IKillerNetworkService);
                        AddInternalAddInToDictionary(_Page_GroupBoost);
                        SetupAddInUX(KillerAddIn.PageNumbers.Page_GroupBoost, _Page_GroupBoost);

                        listIKillerAddInAddIn.Add(_Page_GroupBoost);
                        _listIKillerAddInFactory.Add(_Page_GroupBoost.Factory);
                    }

                    // Alerts
                    if (_Page_Notifications == null)
                    {
                        _Page_Notifications = new KillerUX.Page_Notifications(_IKillerNetworkService);
                        AddInternalAddInToDictionary(_Page_Notifications);
                        SetupAddInUX(KillerAddIn.PageNumbers.Page_Notifications, _Page_Notifications);

                        listIKillerAddInAddIn.Add(_Page_Notifications);
                        _listIKillerAddInFactory.Add(_Page_Notifications.Factory);
                    }

                    // Settings
                    if (_Page_Settings == null)
                    {
                        _Page_Settings = new KillerUX.Page_Settings(_IKillerNetworkService);
                        AddInternalAddInToDictionary(_Page_Settings);
                        SetupAddInUX(KillerAddIn.PageNumbers.Page_Settings, _Page_Settings);

                        listIKillerAddInAddIn.Add(_Page_Settings);
                        _listIKillerAddInFactory.Add(_Page_Settings.Factory);
                    }

                    // MultiInterface
                    if (_Page_MultiInterface == null)
                    {
                        _Page_MultiInterface = new KillerUX.Page_MultiInterface(_IKillerNetworkService);
                        AddInternalAddInToDictionary(_Page_MultiInterface);
                        SetupAddInUX(KillerAddIn.PageNumbers.Page_MultiInterface, _Page_MultiInterface);

                        listIKillerAddInAddIn.Add(_Page_MultiInterface);
                        _listIKillerAddInFactory.Add(_Page_MultiInterface.Factory);
                    }

                    #endregion

                    #region Add-ins (DLLs)

                    // Statistics
                    if (_Page_Statistics == null)
                    {
                        // Create_Addins returns a null factory and an empty list when no host is
                        // set or the DLL fails to load; then the page stays null and the null
                        // factory is still recorded, which Closing skips.
                        var (factoryStatistics, listIKillerAddInStatistics) = Create_Addins(ZENVIRIO_ADDIN_STATISTICS,
                                                                ZENVIRIO_ADDIN_STATISTICS_CLASSFACTORY);
                        if (listIKillerAddInStatistics.Count > 0)
                        {
                            // Only the first add-in from the DLL gets the Statistics page; the as
                            // cast gives null for a non-windowed add-in, and SetupAddInUX then
                            // does nothing.
                            _Page_Statistics = listIKillerAddInStatistics[0] as KillerAddIn.IKillerWindowedAddIn;
                            SetupAddInUX(KillerAddIn.PageNumbers.Page_Statistics,
                                listIKillerAddInStatistics[0] as KillerAddIn.IKillerWindowedAddIn);
                        }

                        // Every add-in from the DLL is queued for Initialize, including any beyond
                        // the first that get no page.
                        listIKillerAddInAddIn.AddRange(listIKillerAddInStatistics);
                        _listIKillerAddInFactory.Add(factoryStatistics);
                    }

                    // Test
                    if (_Page_AddInTest == null)
                    {
                        var (factoryTest, listIKillerAddInTest) = Create_Addins(ZENVIRIO_ADDIN_TEST,
                                                                ZENVIRIO_ADDIN_TEST_CLASSFACTORY);
                        if (listIKillerAddInTest.Count > 0)
                        {
                            // Same pattern as Statistics: the first add-in from the test DLL takes
                            // Page_AddInTest.
                            _Page_AddInTest = listIKillerAddInTest[0] as KillerAddIn.IKillerWindowedAddIn;
                            SetupAddInUX(KillerAddIn.PageNumbers.Page_AddInTest,
                                listIKillerAddInTest[0] as KillerAddIn.IKillerWindowedAddIn);
                        }

                        listIKillerAddInAddIn.AddRange(listIKillerAddInTest);
                        _listIKillerAddInFactory.Add(factoryTest);
                    }

                    // SmartAP
                    if (_Page_SmartAP == null)
                    {
                        var (factorySmartAP, listIKillerAddInSmartAP) = Create_Addins(ZENVIRIO_ADDIN_SMARTAP,
                                                                ZENVIRIO_ADDIN_SMARTAP_CLASSFACTORY);
                        if (listIKillerAddInSmartAP.Count > 0)
                        {
                            // Same pattern again: the first add-in from the SmartAP DLL takes
                            // Page_SmartAP.
                            _Page_SmartAP = listIKillerAddInSmartAP[0] as KillerAddIn.IKillerWindowedAddIn;
                            SetupAddInUX(KillerAddIn.PageNumbers.Page_SmartAP,
                                listIKillerAddInSmartAP[0] as KillerAddIn.IKillerWindowedAddIn);
                        }

                        listIKillerAddInAddIn.AddRange(listIKillerAddInSmartAP);
                        _listIKillerAddInFactory.Add(factorySmartAP);
                    }

                    #endregion

                    // Runs after every page has its parent and map entries, so add-ins initialize
                    // with the whole page set in place.
                    InitializeAddIns(listIKillerAddInAddIn);

                    // Reached only if nothing above threw.
                    _bInitialized = true;
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion Page initialization

        #region Handle PreferredWidthChanged event

        /// <summary>
        /// Raised with a null sender and null args, so a handler must ask PreferredWidth for the
        /// active page to learn the new width.
        /// </summary>
        internal static event EventHandler NavPage_PreferredWidthChanged;

        // PreferredWidthChanged event
        private static void Page_PreferredWidthChanged(object sender, EventArgs e)
        {
            KillerAddIn.IKillerWindowedAddIn pIKillerWindowedAddIn = sender as KillerAddIn.IKillerWindowedAddIn;
            if (pIKillerWindowedAddIn != null)
            {
                // Width changes from pages not currently shown are dropped; only the active page's
                // width is passed on.
                if (pIKillerWindowedAddIn.Parent == _IInternalAddinNavigation.GetCurrentlyActivePage())
                {
                    if (NavPage_PreferredWidthChanged != null)
                    {
                        // Raise event (to notify of change in size)
                        NavPage_PreferredWidthChanged(null, null);
                    }
                }
            }

        }

        #endregion Handle PreferredWidthChanged event

        #region Setup UX

        /// <summary>
        /// Parents the add-in's control to the navigation container for pageNumber and docks it to
        /// fill, hooks its width changes, and records it in both maps and the windowed list. The
        /// order of calls here sets each add-in's index in the windowed list, which the radial menu
        /// uses as its item ID.
        /// </summary>
        private static void SetupAddInUX(KillerAddIn.PageNumbers pageNumber, KillerAddIn.IKillerWindowedAddIn pIKillerWindowedAddIn)
        {
            if (pIKillerWindowedAddIn != null)
            {
                pIKillerWindowedAddIn.Parent = _IInternalAddinNavigation.GetPage(pageNumber);
                pIKillerWindowedAddIn.PreferredWidthChanged += Page_PreferredWidthChanged;
                pIKillerWindowedAddIn.Dock = DockStyle.Fill;

                InitializeDictionariesForAddIn(pageNumber, pIKillerWindowedAddIn);
                _listIKillerWindowedAddInAddInsWindowed.Add(pIKillerWindowedAddIn);
            }
        }

        private static void InitializeAddIns(List<KillerAddIn.IKillerAddIn> listIKillerAddIn)
        {
            KillerService.IKillerNetworkService killerNetworkService = GetIKillerNetworkService();

            // Every add-in gets the same host and service; an exception from one Initialize stops
            // the ForEach and reaches the catch in InitializePages, so add-ins after it in the
            // list are not initialized.
            listIKillerAddIn.ForEach((x) => x.Initialize(_IKillerAddInHost, killerNetworkService));
        }

        #endregion Setup UX

        #region Add-In retrieval

        /// <summary>
        /// Loads strDLLAddIn, creates strFactoryClass from it by full type name, and asks that
        /// factory for one add-in per entry in its AddInDetail list, each named from the factory
        /// Name, KillerAddInConstants.NameSeparator and the detail ID. A failure creating one
        /// add-in skips only that add-in; a failure loading the DLL or reading the details ends the
        /// work and returns what was gathered so far. The factory is returned even when it created
        /// no add-ins.
        /// </summary>
        private static (KillerAddIn.IKillerAddInFactory, List<KillerAddIn.IKillerAddIn>) Create_Addins(
                                                                            string strDLLAddIn,
                                                                            string strFactoryClass)
        {
            // Assume there are none in the DLL
            List<KillerAddIn.IKillerAddIn> listIKillerAddIn = new List<KillerAddIn.IKillerAddIn>();

            KillerAddIn.IKillerAddInFactory pIKillerAddInFactory = null;

            // Try to get one from the DLL
            string strExecutingAssembly = Assembly.GetExecutingAssembly().Location;

            // Resolving against this assembly's directory looks the DLLs up next to it regardless
            // of the process's current directory.
            string strModulePath = System.IO.Path.GetDirectoryName(strExecutingAssembly);
            string strAddInDllPath = System.IO.Path.Combine(strModulePath, strDLLAddIn);

            if (_IKillerAddInHost != null)
            {
                try
                {
                    Assembly ZenviRio_AddinAssembly = Assembly.LoadFile(strAddInDllPath);

                    // Create an instance of IKillerAddInFactory
                    if (ZenviRio_AddinAssembly != null)
                    {
                        // The as cast gives null when the type name is not found or the type does
                        // not implement IKillerAddInFactory, and then no add-ins are created.
                        pIKillerAddInFactory = ZenviRio_AddinAssembly.CreateInstance(strFactoryClass)
                                                                            as KillerAddIn.IKillerAddInFactory;

                        // Create all of the add-ins
                        if (pIKillerAddInFactory != null)
                        {
                            List<KillerAddIn.IKillerAddInDetail> listAddInDetails = pIKillerAddInFactory.AddInDetail;
                            foreach (KillerAddIn.IKillerAddInDetail addInDetail in listAddInDetails)
                            {
                                try
                                {
                                    // Create a new one with this ID
                                    KillerAddIn.IKillerAddIn pIKillerAddIn =
                                        pIKillerAddInFactory.CreateInstance(pIKillerAddInFactory.Name +
                                                KillerAddIn.KillerAddInConstants.NameSeparator.ToString() + addInDetail.ID);
                                    // Only non-null add-ins are keyed by name and returned.
                                    if (pIKillerAddIn != null)
                                    {
                                        // Keep track of which name goes to each addin
                                        AddAddInToDictionary(pIKillerAddInFactory, pIKillerAddIn);

                                        // Add to our list
                                        listIKillerAddIn.Add(pIKillerAddIn);
                                    }
                                }
                                catch (Exception exInner)
                                {
                                    // Nothing more to do
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Nothing to do
                }
            }

            return (pIKillerAddInFactory, listIKillerAddIn);
        }

        #endregion Add-in retrieval

        #region Exposed events/methods

        /// <summary>
        /// Returns null for a page number no add-in was mapped to, such as a DLL page whose DLL did
        /// not load.
        /// </summary>
        internal static KillerAddIn.IKillerWindowedAddIn GetNavPageFromPageNumber(KillerAddIn.PageNumbers pageNumber)
        {
            KillerAddIn.IKillerWindowedAddIn windowedAddIn = null;
            _dictPageNumberToAddIn.TryGetValue(pageNumber, out windowedAddIn);

            return windowedAddIn;
        }

        internal static KillerAddIn.PageNumbers GetPageNumberFromNavPage(
                KillerAddIn.IKillerWindowedAddIn killerWindowedAddIn)
        {
            KillerAddIn.PageNumbers pageNumbers = KillerAddIn.PageNumbers.Page_Uninitialized;

            _dictAddInToPageNumber.TryGetValue(killerWindowedAddIn, out pageNumbers);
            return pageNumbers;
        }

        /// <summary>
        /// Yields 0 when the page has no add-in, so callers need no null check before sizing.
        /// </summary>
        internal static int PreferredWidth(KillerAddIn.PageNumbers pageNumber)
        {
            int width = 0;

            KillerAddIn.IKillerWindowedAddIn pIKillerWindowedAddIn = GetNavPageFromPageNumber(pageNumber);
            if (pIKillerWindowedAddIn != null)
            {
                width = pIKillerWindowedAddIn.PreferredWidth;
            }

            return width;
        }

        /// <summary>
        /// Does nothing for a page number with no mapped add-in.
        /// </summary>
        internal static void ShowPage(KillerAddIn.PageNumbers pageNumber, bool bVisible)
        {
            KillerAddIn.IKillerWindowedAddIn pIKillerWindowedAddIn = GetNavPageFromPageNumber(pageNumber);
            if (pIKillerWindowedAddIn != null)
            {
                pIKillerWindowedAddIn.ShowPage(bVisible);
            }
        }

        /// <summary>
        /// The help path is built from the page's HelpPage name through KillerHelp, then handed to
        /// the page's PreprocessHelpFilePath so the page can change it before it is shown.
        /// </summary>
        internal static void ShowHelp(KillerAddIn.PageNumbers pageNumber)
        {
            KillerAddIn.IKillerWindowedAddIn pIKillerWindowedAddIn = GetNavPageFromPageNumber(pageNumber);
            if (pIKillerWindowedAddIn != null)
            {
                string strRequestedHelpPage = pIKillerWindowedAddIn.HelpPage;
                string strHelpFile = ZenviRio.KillerHelp.GetHelpFilePath(_IKillerNetworkService, strRequestedHelpPage);
                strHelpFile = pIKillerWindowedAddIn.PreprocessHelpFilePath(strHelpFile);

                ZenviRio.KillerHelp.ShowHelp(_IKillerNetworkService, strHelpFile);
            }
        }

        /// <summary>
        /// Calls Closing on every recorded factory, built-in and DLL alike; null entries are the
        /// ones recorded when a DLL yielded no factory.
        /// </summary>
        internal static void Closing()
        {
            // Call closing for each
            _listIKillerAddInFactory.ForEach((item) =>
            {
                if (item != null)
                {
                    item.Closing();
                }
            });
        }

        /// <summary>
        /// The key test is equality with Control plus Shift, so holding Alt as well shows nothing.
        /// The callback is kept in a static field, so each call that shows the menu replaces the
        /// previous one.
        /// </summary>
        internal static void ShowAddInMenu(BarManager barManager, AddInItemClick addInItemClick)
        {
            // If Control+Shift are pressed when the app is opened, pop the Radial Menu showing any AddIns by name
            // so that they can be navigated to.  This is only meant for development purposes
            if ((Control.ModifierKeys == (Keys.Control | Keys.Shift)) &&
                (_listIKillerWindowedAddInAddInsWindowed.Count > 0))
            {
                _AddInItemClick = addInItemClick;

                DevExpress.XtraBars.Ribbon.RadialMenu radialMenu = new DevExpress.XtraBars.Ribbon.RadialMenu();
                radialMenu.Manager = barManager;
                radialMenu.AddItems(CreateBarItems(barManager));
                radialMenu.AutoExpand = true;

                radialMenu.ShowPopup(Cursor.Position);
            }
        }

        /// <summary>
        /// Gives each windowed add-in a button whose Id is its position 0, 1, 2 and so on in the
        /// windowed list. That list holds no nulls because SetupAddInUX skips them, so each Id
        /// equals the index GetNavPageFromAddInIndex expects; e.g. Dashboard is added first and
        /// gets Id 0.
        /// </summary>
        private static BarItem[] CreateBarItems(BarManager barManager)
        {
            int iIndex = 0;
            List<BarItem> listBarItems = new List<BarItem>();

            foreach (KillerAddIn.IKillerWindowedAddIn item in _listIKillerWindowedAddInAddInsWindowed)
            {
                if (item != null)
                {
                    DevExpress.XtraBars.BarButtonItem barButtonItem = new BarButtonItem(barManager, item.Title, 0);
                    barButtonItem.ImageOptions.SvgImage = item.Image;
                    barButtonItem.CloseRadialMenuOnItemClick = true;
                    barButtonItem.ItemClick += BarButtonItem_ItemClick;
                    barButtonItem.Id = iIndex++;
                    listBarItems.Add(barButtonItem);
                }
            }

            return listBarItems.ToArray();
        }

        // Declare a delegate for call back
        public delegate void AddInItemClick(int iItemIndex);

        /// <summary>
        /// Set by ShowAddInMenu; until then a click reaches no callback.
        /// </summary>
        private static AddInItemClick _AddInItemClick = null;

        /// <summary>
        /// Passes the button's Id, which is the add-in's index in the windowed list, to the
        /// callback stored by ShowAddInMenu.
        /// </summary>
        private static void BarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            BarButtonItem item = e.Item as BarButtonItem;
            if (item != null)
            {
                int iIndex = item.Id;

                // Invoke the delegate, but only if it's not null 
                if (_AddInItemClick != null)
                {
                    _AddInItemClick(item.Id);
                }
            }
        }

        /// <summary>
        /// Maps a radial menu index back to its add-in; an index at or past the end of the list
        /// returns null.
        /// </summary>
        internal static KillerAddIn.IKillerWindowedAddIn GetNavPageFromAddInIndex(int iIndex)
        {
            KillerAddIn.IKillerWindowedAddIn windowedAddIn = null;
            if (iIndex < _listIKillerWindowedAddInAddInsWindowed.Count)
            {
                windowedAddIn = _listIKillerWindowedAddInAddInsWindowed[iIndex];
            }

            return windowedAddIn;
        }
        #endregion Exposed events/methods
    }
}
