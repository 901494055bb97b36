/*
 * Built-in pages of the main window act as windowed add-ins, and each page is its own add-in
 * instance: KillerPageFactory hands back the same page from CreateInstance and forwards Closing to
 * it. ShowPage(true) runs the subclass's RefreshPage with _bRefreshing set. Check boxes made by
 * NewCheckBox ignore changes while that flag is set, so filling them does not write back. A change
 * the user makes runs its action and then refreshes the whole page. Static helpers build the dark
 * list views, bottom button bars and buttons the pages share.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils.Svg;
using KillerAddIn;
using KillerService;

namespace KillerUX
{
    /// <summary>
    /// a built-in page of the main window, as a windowed add-in: while shown, it shows what the service holds for its area
    /// </summary>
    public abstract class KillerPage : UserControl, IKillerWindowedAddIn
    {
        /// <summary>
        /// set by the constructor and replaced by Initialize.
        /// </summary>
        protected IKillerNetworkService _killerNetworkService;
        protected IKillerAddInHost _killerAddInHost;
        /// <summary>
        /// true only while ShowPage is inside RefreshPage; NewCheckBox's handler checks it.
        /// </summary>
        protected bool _bRefreshing = false;

        protected KillerPage(IKillerNetworkService killerNetworkService, string strID, string strTitle)
        {
            _killerNetworkService = killerNetworkService;
            ID = strID;
            Title = strTitle;
            // the factory wraps this very page, so the page is both factory product and add-in.
            Factory = new KillerPageFactory(this);
            BackColor = UserLookAndFeel.Default.BackColor;
            ForeColor = Color.White;
            // keeps the background in step with the skin after each style change.
            UserLookAndFeel.Default.StyleChanged += (sender, e) => BackColor = UserLookAndFeel.Default.BackColor;
        }

        public string ID { get; private set; }
        public KillerAddInTypes AddInType { get { return KillerAddInTypes.Windowed; } }
        public KillerAddInState AddInState { get; set; }
        public IKillerAddInFactory Factory { get; private set; }
        public string Title { get; protected set; }
        public SvgImage Image { get { return null; } }
        public int PreferredWidth { get { return 0; } }
        public event EventHandler PreferredWidthChanged;

        /// the anchor of the page in the help file
        public string HelpPage { get { return ID; } }

        public bool Initialize(IKillerAddInHost killerAddInHost, IKillerNetworkService killerNetworkService)
        {
            // replaces the service given to the constructor; always reports success.
            _killerAddInHost = killerAddInHost;
            _killerNetworkService = killerNetworkService;
            return true;
        }

        public virtual void ShowPage(bool bShow)
        {
            // ShowPage(false) does nothing.
            if (bShow)
            {
                _bRefreshing = true;
                try
                {
                    RefreshPage();
                }
                finally
                {
                    // reset in finally so an exception in RefreshPage cannot leave check boxes
                    // muted.
                    _bRefreshing = false;
                }
            }
        }

        public string PreprocessHelpFilePath(string strHelpFilePath)
        {
            // the "[CCCPPPP]" placeholder becomes the UI language, e.g. "help\[CCCPPPP]\index.htm"
            // turns into "help\de\index.htm" under a German UI.
            return strHelpFilePath.Replace("[CCCPPPP]", CultureInfo.CurrentUICulture.TwoLetterISOLanguageName);
        }

        /// <summary>
        /// reads the page's area from the service
        /// </summary>
        protected abstract void RefreshPage();

        /// <summary>
        /// called through KillerPageFactory.Closing; the base does nothing.
        /// </summary>
        internal virtual void Closing()
        {
        }

        protected static ListView NewListView(string strName, params string[] strArrayColumn)
        {
            var listView = new ListView { Name = strName, View = View.Details, FullRowSelect = true, HideSelection = false, MultiSelect = false, Dock = DockStyle.Fill, BackColor = Color.FromArgb(48, 48, 48), ForeColor = Color.White };
            foreach (string strColumn in strArrayColumn)
            {
                // every column is 130 pixels wide.
                listView.Columns.Add(strColumn, 130);
            }
            return listView;
        }

        protected static void Fill<T>(ListView listView, IEnumerable<T> items, Func<T, string[]> getRow)
        {
            // the list is cleared and refilled inside BeginUpdate/EndUpdate; the first string of
            // each row is the item text and the rest are sub-items.
            listView.BeginUpdate();
            listView.Items.Clear();
            foreach (T item in items)
            {
                // the item goes in Tag so GetSelected can hand it back.
                listView.Items.Add(new ListViewItem(getRow(item)) { Tag = item });
            }
            listView.EndUpdate();
        }

        protected static T GetSelected<T>(ListView listView) where T : class
        {
            // null when nothing is selected or the Tag is not a T.
            return listView.SelectedItems.Count > 0 ? listView.SelectedItems[0].Tag as T : null;
        }

        protected static FlowLayoutPanel NewBar(params Control[] arrayControl)
        {
            var flowLayoutPanel = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36 };
            // controls line up left to right in the order given.
            flowLayoutPanel.Controls.AddRange(arrayControl);
            return flowLayoutPanel;
        }

        protected static Button NewButton(string strName, string strText, EventHandler eventHandlerClick)
        {
            var button = new Button { Name = strName, Text = strText, AutoSize = true, FlatStyle = FlatStyle.Flat };
            button.Click += eventHandlerClick;
            return button;
        }

        protected CheckBox NewCheckBox(string strName, string strText, Action<bool> actionChanged)
        {
            var checkBox = new CheckBox { Name = strName, Text = strText, AutoSize = true };
            checkBox.CheckedChanged += (sender, e) =>
            {
                // without this check, setting Checked inside RefreshPage would run the action and
                // call ShowPage again in a loop.
                if (!_bRefreshing)
                {
                    actionChanged(checkBox.Checked);
                    // re-reads the page so every control shows what the service now holds.
                    ShowPage(true);
                }
            };
            return checkBox;
        }
    }

    /// <summary>
    /// the factory of a built-in page, which AddInNavPages keeps and closes
    /// </summary>
    class KillerPageFactory : IKillerAddInFactory
    {
        readonly KillerPage _killerPage;

        internal KillerPageFactory(KillerPage killerPage)
        {
            _killerPage = killerPage;
        }

        public string Name { get { return "Internal"; } }
        public string Title { get { return _killerPage.Title; } }
        /// <summary>
        /// a new list on every read, holding one windowed entry with the page's ID.
        /// </summary>
        public List<IKillerAddInDetail> AddInDetail { get { return new List<IKillerAddInDetail> { new KillerAddInDetail(_killerPage.ID, KillerAddInTypes.Windowed) }; } }

        public IKillerAddIn CreateInstance(string strName)
        {
            // the name is ignored; every call returns the same page.
            return _killerPage;
        }

        public void Closing()
        {
            _killerPage.Closing();
        }
    }
}
