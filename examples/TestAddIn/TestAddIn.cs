/*
 * A factory hands the host one windowed add-in detail and builds a new TestAddIn control on each
 * CreateInstance call, keeping the latest one in _testAddIn. The host must call Initialize before
 * ShowPage runs or the button is clicked, since both use the host and network service that
 * Initialize stores. ShowPage rebuilds a list box each time the page is shown, with one line per
 * connected network and one line for the top entries of the menu tree. The button sends the host
 * to whatever GetAddIn returns for "Internal.Dashboard".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils.Svg;
using KillerAddIn;
using KillerService;
using KillerTypes;

namespace ZenviRio_TestAddIn
{
    /// <summary>
    /// the factory ZenviRio looks for in ZenviRio_TestAddIn.dll; it makes one windowed add-in
    /// </summary>
    public class KillerAddInFactory : IKillerAddInFactory
    {
        TestAddIn _testAddIn;

        public string Name { get { return "TestAddIn"; } }
        public string Title { get { return "Test add-in"; } }
        /// <summary>
        /// A new list is built on each read, and its one entry, "Test", matches TestAddIn.ID.
        /// </summary>
        public List<IKillerAddInDetail> AddInDetail { get { return new List<IKillerAddInDetail> { new KillerAddInDetail("Test", KillerAddInTypes.Windowed) }; } }

        public IKillerAddIn CreateInstance(string strName)
        {
            _testAddIn = new TestAddIn(this);
            return _testAddIn;
        }

        public void Closing()
        {
        }
    }

    /// <summary>
    /// shows the service's connected networks and the host's menu tree, and goes to the dashboard through its host
    /// </summary>
    public class TestAddIn : UserControl, IKillerWindowedAddIn
    {
        readonly ListBox _listBox = new ListBox { Name = "listBoxTest", Dock = DockStyle.Fill };
        IKillerAddInHost _killerAddInHost;
        IKillerNetworkService _killerNetworkService;

        public TestAddIn(IKillerAddInFactory killerAddInFactory)
        {
            Factory = killerAddInFactory;
            var button = new Button { Name = "buttonDashboard", Text = "Go to the dashboard", Dock = DockStyle.Bottom };
            button.Click += (sender, e) => _killerAddInHost.NavigateToAddIn(_killerAddInHost.GetAddIn("Internal.Dashboard"));
            // The button is added after the list box, so WinForms docks it first along the bottom
            // and the Fill-docked list box takes the rest.
            Controls.Add(_listBox);
            Controls.Add(button);
        }

        public string ID { get { return "Test"; } }
        public KillerAddInTypes AddInType { get { return KillerAddInTypes.Windowed; } }
        public KillerAddInState AddInState { get; set; }
        public IKillerAddInFactory Factory { get; private set; }
        public string Title { get { return "Test add-in"; } }
        public SvgImage Image { get { return null; } }
        public int PreferredWidth { get { return 0; } }
        /// <summary>
        /// Handlers are dropped, so PreferredWidthChanged never fires, and the width stays 0.
        /// </summary>
        public event EventHandler PreferredWidthChanged { add { } remove { } }
        public string HelpPage { get { return "Dashboard"; } }

        public bool Initialize(IKillerAddInHost killerAddInHost, IKillerNetworkService killerNetworkService)
        {
            _killerAddInHost = killerAddInHost;
            _killerNetworkService = killerNetworkService;
            return true;
        }

        public void ShowPage(bool bShow)
        {
            if (!bShow)
            {
                return;
            }
            // The list is cleared first so that showing the page again replaces the lines instead
            // of adding to them.
            _listBox.Items.Clear();
            foreach (INetworkInfo networkInfo in _killerNetworkService.NetworkManager.GetCurrentlyConnectedNetworkInfoList())
            {
                _listBox.Items.Add("Network: " + networkInfo.DisplayName + " " + networkInfo.IPV4Address);
            }
            IKillerMenuItem killerMenuItem;
            if (_killerAddInHost.GetMenuTree(out killerMenuItem))
            {
                // Only the root's direct children are named: children "Home" and "Settings" give
                // "Menu: Home, Settings".
                _listBox.Items.Add("Menu: " + string.Join(", ", killerMenuItem.Children.Select(x => x.MenuDisplayText)));
            }
        }

        public string PreprocessHelpFilePath(string strHelpFilePath)
        {
            return strHelpFilePath;
        }
    }
}
