// Stand-in for DevExpress's tab control, tile bars and bar items (see Editors.cs), drawn with plain WinForms.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors;

namespace DevExpress.XtraTab
{
    public class XtraTabPage : XtraPanel
    {
    }

    public class TabPageChangingEventArgs : CancelEventArgs
    {
        public XtraTabPage PrevPage { get; private set; }
        public XtraTabPage Page { get; private set; }

        public TabPageChangingEventArgs(XtraTabPage prevPage, XtraTabPage page)
        {
            PrevPage = prevPage;
            Page = page;
        }
    }

    public delegate void TabPageChangingEventHandler(object sender, TabPageChangingEventArgs e);

    public class XtraTabPageCollection : Collection<XtraTabPage>
    {
        readonly XtraTabControl _xtraTabControl;

        internal XtraTabPageCollection(XtraTabControl xtraTabControl)
        {
            _xtraTabControl = xtraTabControl;
        }

        public void AddRange(XtraTabPage[] xtraTabPageArray)
        {
            foreach (XtraTabPage xtraTabPage in xtraTabPageArray)
            {
                Add(xtraTabPage);
            }
        }

        protected override void InsertItem(int index, XtraTabPage item)
        {
            base.InsertItem(index, item);
            item.Dock = DockStyle.Fill;
            item.Visible = item == _xtraTabControl.SelectedTabPage;
            _xtraTabControl.Controls.Add(item);
        }
    }

    /// <summary>
    /// shows its selected page, without a tab strip
    /// </summary>
    public class XtraTabControl : Panel, ISupportInitialize
    {
        XtraTabPage _xtraTabPageSelected;

        /// <summary>
        /// No tab headers are drawn in this stub, so pages change only when SelectedTabPage is set,
        /// whereas DevExpress's XtraTabControl shows a header for each page that the user can
        /// click.
        /// </summary>
        public XtraTabControl()
        {
            TabPages = new XtraTabPageCollection(this);
        }

        public XtraTabPageCollection TabPages { get; private set; }

        public event TabPageChangingEventHandler SelectedPageChanging;

        public XtraTabPage SelectedTabPage
        {
            get { return _xtraTabPageSelected; }
            set
            {
                if (value == _xtraTabPageSelected)
                {
                    return;
                }
                var tabPageChangingEventArgs = new TabPageChangingEventArgs(_xtraTabPageSelected, value);
                SelectedPageChanging?.Invoke(this, tabPageChangingEventArgs);
                if (tabPageChangingEventArgs.Cancel)
                {
                    return;
                }
                XtraTabPage xtraTabPagePrevious = _xtraTabPageSelected;
                _xtraTabPageSelected = value;
                if (null != xtraTabPagePrevious && TabPages.Contains(xtraTabPagePrevious))
                {
                    xtraTabPagePrevious.Visible = false;
                }
                if (null != value && TabPages.Contains(value))
                {
                    value.Visible = true;
                }
            }
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraBars.Navigation
{
    public enum TileBarItemSize { Default, Medium, Wide }

    public class TileItemAppearances
    {
        public AppearanceObject Normal { get; } = new AppearanceObject();
        public AppearanceObject Hovered { get; } = new AppearanceObject();
        public AppearanceObject Pressed { get; } = new AppearanceObject();
        public AppearanceObject Selected { get; } = new AppearanceObject();
        public AppearanceObject Disabled { get; } = new AppearanceObject();
    }

    public class DropDownOptions
    {
        public Color BeakColor { get; set; }
    }

    /// <summary>
    /// a list that tells its owner when it changes
    /// </summary>
    public class NotifyingCollection<T> : Collection<T>
    {
        readonly Action _actionChanged;

        internal NotifyingCollection(Action actionChanged)
        {
            _actionChanged = actionChanged;
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            _actionChanged();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            _actionChanged();
        }
    }

    /// <summary>
    /// a tile: a button on its tile bar
    /// </summary>
    public class TileBarItem : Component
    {
        bool _bVisible = true;
        Image _imageBackground;
        internal TileBar TileBar;
        internal readonly Button Button = new Button { FlatStyle = FlatStyle.Flat, TextAlign = ContentAlignment.MiddleCenter, BackgroundImageLayout = ImageLayout.Zoom };

        public TileBarItem()
        {
            Elements = new NotifyingCollection<TileItemElement>(Update);
            Button.FlatAppearance.BorderSize = 0;
            Button.Click += (sender, e) => OnItemClick();
        }

        public TileItemAppearances AppearanceItem { get; } = new TileItemAppearances();
        public DropDownOptions DropDownOptions { get; } = new DropDownOptions();
        public NotifyingCollection<TileItemElement> Elements { get; private set; }
        public TileItemBorderVisibility BorderVisibility { get; set; }
        public int Id { get; set; }
        public TileBarItemSize ItemSize { get; set; }
        public string Name { get; set; }
        public Padding Padding { get; set; }

        public event TileItemClickEventHandler ItemClick;

        public string Text
        {
            get { return Elements.Count > 0 ? Elements[0].Text : ""; }
            set
            {
                if (0 == Elements.Count)
                {
                    Elements.Add(new TileItemElement());
                }
                Elements[0].Text = value;
                Update();
            }
        }

        public Image BackgroundImage
        {
            get { return _imageBackground; }
            set
            {
                _imageBackground = value;
                Update();
            }
        }

        public bool Visible
        {
            get { return _bVisible; }
            set
            {
                _bVisible = value;
                Update();
            }
        }

        internal void Update()
        {
            Button.Text = Text;
            Button.BackgroundImage = _imageBackground;
            Button.Visible = _bVisible;
            if (null != TileBar)
            {
                TileBar.Paint();
            }
        }

        /// <summary>
        /// a click selects the tile and is reported by the tile and by its bar
        /// </summary>
        public void OnItemClick()
        {
            var tileItemEventArgs = new TileItemEventArgs(this);
            if (null != TileBar && TileBar.AllowSelectedItem)
            {
                TileBar.SelectedItem = this;
            }
            ItemClick?.Invoke(this, tileItemEventArgs);
            if (null != TileBar)
            {
                TileBar.OnItemClick(tileItemEventArgs);
            }
        }
    }

    public class TileBarGroup : Component
    {
        internal TileBar TileBar;

        public TileBarGroup()
        {
            Items = new NotifyingCollection<TileBarItem>(() => TileBar?.Rebuild());
        }

        public NotifyingCollection<TileBarItem> Items { get; private set; }
        public string Name { get; set; }
        public string Text { get; set; }
    }

    /// <summary>
    /// lays out the tiles of its groups in a row
    /// </summary>
    public class TileBar : FlowLayoutPanel
    {
        TileBarItem _tileBarItemSelected;

        public TileBar()
        {
            Groups = new NotifyingCollection<TileBarGroup>(Rebuild);
            WrapContents = false;
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            UserLookAndFeel.Default.StyleChanged += (sender, e) => Paint();
        }

        public NotifyingCollection<TileBarGroup> Groups { get; private set; }
        public TileItemAppearances AppearanceItem { get; } = new TileItemAppearances();
        public DropDownOptions DropDownOptions { get; } = new DropDownOptions();
        public bool AllowSelectedItem { get; set; }
        public bool AllowSelectedItemBorder { get; set; }
        public int IndentBetweenGroups { get; set; }
        public int IndentBetweenItems { get; set; }
        public TileItemBorderVisibility ItemBorderVisibility { get; set; }
        public TileItemContentAlignment ItemImageAlignment { get; set; }
        public TileItemImageScaleMode ItemImageScaleMode { get; set; }
        public Padding ItemPadding { get; set; }
        public int ItemSize { get; set; } = 40;
        public int MaxId { get; set; }
        public TileControlScrollMode ScrollMode { get; set; }
        public Color SelectionColor { get; set; }
        public bool ShowGroupText { get; set; }
        public int WideTileWidth { get; set; } = 120;

        public event TileItemClickEventHandler ItemClick;

        public TileBarItem SelectedItem
        {
            get { return _tileBarItemSelected; }
            set
            {
                _tileBarItemSelected = value;
                Paint();
            }
        }

        internal void OnItemClick(TileItemEventArgs tileItemEventArgs)
        {
            ItemClick?.Invoke(this, tileItemEventArgs);
        }

        internal void Rebuild()
        {
            Controls.Clear();
            foreach (TileBarGroup tileBarGroup in Groups)
            {
                tileBarGroup.TileBar = this;
                foreach (TileBarItem tileBarItem in tileBarGroup.Items)
                {
                    tileBarItem.TileBar = this;
                    Controls.Add(tileBarItem.Button);
                }
            }
            Paint();
        }

        /// <summary>
        /// sizes the tiles and colours the selected one in the skin's accent
        /// </summary>
        internal new void Paint()
        {
            foreach (TileBarItem tileBarItem in Groups.SelectMany(x => x.Items))
            {
                tileBarItem.Button.Size = new Size(tileBarItem.ItemSize == TileBarItemSize.Wide ? WideTileWidth : ItemSize + 8, ItemSize + 8);
                tileBarItem.Button.Margin = new Padding(0, 0, IndentBetweenItems, 0);
                bool bSelected = AllowSelectedItem && tileBarItem == _tileBarItemSelected;
                AppearanceObject appearanceObject = bSelected ? tileBarItem.AppearanceItem.Selected : tileBarItem.AppearanceItem.Normal;
                tileBarItem.Button.BackColor = bSelected && appearanceObject.BackColor.A == 0 ? UserLookAndFeel.Default.AccentColor : appearanceObject.Options.UseBackColor || bSelected ? appearanceObject.BackColor : Color.Transparent;
                tileBarItem.Button.ForeColor = appearanceObject.ForeColor.IsEmpty ? Color.White : appearanceObject.ForeColor;
            }
        }
    }
}

namespace DevExpress.XtraBars
{
    public class BarManager : Component, ISupportInitialize
    {
        public BarManager(IContainer container) { container.Add(this); }
        public List<BarDockControl> DockControls { get; } = new List<BarDockControl>();
        public Control Form { get; set; }
        public int MaxItemId { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class BarDockControl : Control
    {
        public BarManager Manager { get; set; }
    }

    public class BarItemImageOptions
    {
        public DevExpress.Utils.Svg.SvgImage SvgImage { get; set; }
    }

    public class ItemClickEventArgs : EventArgs
    {
        public BarItem Item { get; private set; }

        public ItemClickEventArgs(BarItem item)
        {
            Item = item;
        }
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class BarItem : Component
    {
        public string Caption { get; set; }
        public int Id { get; set; }
        public BarItemImageOptions ImageOptions { get; } = new BarItemImageOptions();

        public event ItemClickEventHandler ItemClick;

        public void PerformClick()
        {
            ItemClick?.Invoke(this, new ItemClickEventArgs(this));
        }
    }

    public class BarButtonItem : BarItem
    {
        /// <summary>
        /// The manager and image index are ignored in this stub, whereas the DevExpress constructor
        /// adds the item to the manager's items and sets its image index.
        /// </summary>
        public BarButtonItem(BarManager barManager, string strCaption, int iImageIndex)
        {
            Caption = strCaption;
        }

        public bool CloseRadialMenuOnItemClick { get; set; }
    }
}

namespace DevExpress.XtraBars.Ribbon
{
    public enum RadialMenuItemAutoSize { Default, None, Spring }

    /// <summary>
    /// its items in a pop-up menu
    /// </summary>
    public class RadialMenu : Component, ISupportInitialize
    {
        readonly List<BarItem> _listBarItem = new List<BarItem>();

        public RadialMenu() { }
        public RadialMenu(IContainer container) { container.Add(this); }
        public BarManager Manager { get; set; }
        public bool AutoExpand { get; set; }
        public bool AllowGlyphSkinning { get; set; }
        public RadialMenuItemAutoSize ItemAutoSize { get; set; }
        public string Name { get; set; }

        public void AddItems(BarItem[] barItemArray)
        {
            _listBarItem.AddRange(barItemArray);
        }

        public void ShowPopup(Point point)
        {
            // In this stub the items appear as an ordinary context menu at the given point, not
            // laid out in a ring as in DevExpress's RadialMenu.
            var contextMenuStrip = new ContextMenuStrip();
            foreach (BarItem barItem in _listBarItem)
            {
                BarItem barItemClicked = barItem;
                contextMenuStrip.Items.Add(barItem.Caption, null, (sender, e) => barItemClicked.PerformClick());
            }
            contextMenuStrip.Show(point);
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
