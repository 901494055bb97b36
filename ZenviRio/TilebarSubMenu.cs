/*
 * Builds a tree of menu items over DevExpress tile bars from one static root; each item links a
 * tile on its host bar to an optional sub bar of its children. Items are created by name through
 * the indexers and Add, then wired to tiles by Initialize, and setting TBItem hooks the tile's
 * click to Select. Select walks up the parents selecting tiles, shows only the sub bar of the top
 * branch, and raises EventClicked on the root. An item with parts joins the texts of its shown
 * parts, so hiding children or parts rewrites that text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraEditors;
using KillerTypes;

namespace ZenviRio
{
    /// <summary>
    /// a part of a menu item that stands for several parts (DoubleShot / xTend): its name and its text
    /// </summary>
    public class MenuNameAndDisplayString
    {
        public string MenuName { get; private set; }
        public string DisplayString { get; private set; }

        public MenuNameAndDisplayString(string strMenuName, string strDisplayString)
        {
            MenuName = strMenuName;
            DisplayString = strDisplayString;
        }
    }

    /// <summary>
    /// the navigation menu over the tile bars: each menu item is a tile on its host bar, and may open a sub bar of its
    /// children. A click on a tile selects it, shows its sub bar, and raises EventClicked on the root with the menu clicked.
    /// </summary>
    internal class TilebarSubMenu : ITilebarMultiSubMenu, IKillerMenuItem
    {
        #region Data

        /// <summary>
        /// The single root has an empty name, no parent and no tile. Default and DefaultMenuCreator
        /// both return it, and EventClicked is raised only on it, so listeners subscribe here.
        /// </summary>
        static readonly TilebarSubMenu _root = new TilebarSubMenu("", null);

        readonly List<ITilebarSubMenu> _listChildren = new List<ITilebarSubMenu>();
        /// <summary>
        /// Maps a part name to the flag last set by Hide(part, bool); a missing key counts as not
        /// hidden.
        /// </summary>
        readonly Dictionary<string, bool> _dictPartHidden = new Dictionary<string, bool>();
        /// <summary>
        /// Null for an ordinary item. It is set only by Add with parts, and then the tile text
        /// comes from UpdateText.
        /// </summary>
        MenuNameAndDisplayString[] _arrayPart = null;
        TileBarItem _tbItem = null;
        /// <summary>
        /// Kept apart from TBItem.Visible so an item can be marked hidden before a tile is
        /// attached.
        /// </summary>
        bool _bHidden = false;

        #endregion

        #region Static

        internal static ITilebarSubMenu DefaultMenuCreator
        {
            get { return _root; }
        }

        internal static ITilebarSubMenu Default
        {
            get { return _root; }
        }

        internal static Control TilebarSubMenuSeparator { get; set; }

        /// <summary>
        /// no tile of any bar is selected
        /// </summary>
        internal static void UnselectAll()
        {
            // Descendants leaves out the root itself, which has no host bar.
            foreach (TilebarSubMenu tilebarSubMenu in _root.Descendants())
            {
                if (null != tilebarSubMenu.HostBar)
                {
                    tilebarSubMenu.HostBar.SelectedItem = null;
                }
            }
        }

        #endregion

        TilebarSubMenu(string strMenuName, TilebarSubMenu parent)
        {
            MenuName = strMenuName;
            _parent = parent;
        }

        readonly TilebarSubMenu _parent;

        /// <summary>
        /// Depth-first preorder: each child comes before its own descendants. The cast holds as
        /// long as children come only from Add.
        /// </summary>
        IEnumerable<TilebarSubMenu> Descendants()
        {
            foreach (TilebarSubMenu child in _listChildren)
            {
                yield return child;
                foreach (TilebarSubMenu descendant in child.Descendants())
                {
                    yield return descendant;
                }
            }
        }

        #region ITilebarSubMenu

        public TileBar HostBar { get; set; }
        public TileBarItem ParentItem { get; set; }
        public TileBar SubBar { get; set; }
        public Control UXControl { get; set; }
        public object OData { get; set; }
        public string MenuName { get; private set; }
        public string MenuPartNameParent { get; private set; }
        public bool MenuStructureLocked { get { return false; } }
        public List<ITilebarSubMenu> Children { get { return _listChildren; } }
        public ITilebarSubMenu Parent { get { return _parent; } }
        public event EventHandler EventClicked;

        public TileBarItem TBItem
        {
            get { return _tbItem; }
            set
            {
                // Unhooking the old tile stops a replaced tile from still selecting this item.
                // Assigning the same tile twice leaves one handler.
                if (null != _tbItem)
                {
                    _tbItem.ItemClick -= TBItem_ItemClick;
                }
                _tbItem = value;
                if (null != _tbItem)
                {
                    _tbItem.ItemClick += TBItem_ItemClick;
                }
            }
        }

        public void Initialize(TileBar hostBar, TileBarItem tbParentItem, TileBarItem tbItem, TileBar subBar, Control uxControl = null, object oData = null)
        {
            HostBar = hostBar;
            ParentItem = tbParentItem;
            TBItem = tbItem;
            SubBar = subBar;
            UXControl = uxControl;
            OData = oData;
        }

        public void Initialize(string strMenuPartNameParent, TileBar hostBar, TileBarItem tbParentItem, TileBarItem tbItem, TileBar subBar, Control uxControl = null, object oData = null)
        {
            // The part name is set before UpdateText runs. UpdateText on this item only changes
            // anything when this item has parts of its own.
            MenuPartNameParent = strMenuPartNameParent;
            Initialize(hostBar, tbParentItem, tbItem, subBar, uxControl, oData);
            UpdateText();
        }

        public ITilebarSubMenu this[string strMenuName]
        {
            // Returns the first child with that name, or creates it, so reading an unknown name
            // builds it.
            get { return _listChildren.FirstOrDefault(x => x.MenuName == strMenuName) ?? Add(strMenuName); }
        }

        public ITilebarMultiSubMenu this[string strMenuName, MenuNameAndDisplayString[] menuNameAndDisplayStringArray]
        {
            // An existing child keeps its parts; only a new child gets the array passed.
            get { return _listChildren.FirstOrDefault(x => x.MenuName == strMenuName) as ITilebarMultiSubMenu ?? Add(strMenuName, menuNameAndDisplayStringArray); }
        }

        public ITilebarSubMenu Add(string strMenuName)
        {
            var tilebarSubMenu = new TilebarSubMenu(strMenuName, this);
            _listChildren.Add(tilebarSubMenu);
            return tilebarSubMenu;
        }

        public ITilebarMultiSubMenu Add(string strMenuName, MenuNameAndDisplayString[] menuNameAndDisplayStringArray)
        {
            var tilebarSubMenu = (TilebarSubMenu)Add(strMenuName);
            tilebarSubMenu._arrayPart = menuNameAndDisplayStringArray;
            return tilebarSubMenu;
        }

        public void Remove(string strMenuName)
        {
            // Removes every child with that name. Their tiles stay on their bars.
            _listChildren.RemoveAll(x => x.MenuName == strMenuName);
        }

        /// <summary>
        /// Unlike the indexer, this never creates items. An empty path returns this item, and a
        /// missing name returns null; for example, path A, B where A exists but has no child B
        /// gives null.
        /// </summary>
        public ITilebarSubMenu GetSubMenu(List<string> listMenuPath)
        {
            ITilebarSubMenu tilebarSubMenu = this;
            foreach (string strMenuName in listMenuPath)
            {
                tilebarSubMenu = tilebarSubMenu.Children.FirstOrDefault(x => x.MenuName == strMenuName);
                if (null == tilebarSubMenu)
                {
                    break;
                }
            }
            return tilebarSubMenu;
        }

        /// <summary>
        /// the child whose tile is selected on the sub bar, or else the first child shown
        /// </summary>
        public TilebarSubMenu SelectedTilebarSubMenu
        {
            get
            {
                // Only children that are not hidden and already have a tile count.
                List<TilebarSubMenu> listShown = _listChildren.Cast<TilebarSubMenu>().Where(x => !x.Hidden && null != x.TBItem).ToList();
                // With no sub bar, or no match for its selected tile, the first shown child is
                // returned; null if no child is shown.
                return listShown.FirstOrDefault(x => null != SubBar && x.TBItem == SubBar.SelectedItem) ?? listShown.FirstOrDefault();
            }
        }

        public TileBarItem SelectedTileBarItem
        {
            get { return null == SelectedTilebarSubMenu ? null : SelectedTilebarSubMenu.TBItem; }
        }

        public void MenuTileBarItemClicked(TileBarItem tbItem)
        {
            // Searches the whole tree below this item by tile; a tile that no item owns is
            // ignored.
            TilebarSubMenu tilebarSubMenu = Descendants().FirstOrDefault(x => x.TBItem == tbItem);
            if (null != tilebarSubMenu)
            {
                tilebarSubMenu.Select();
            }
        }

        void TBItem_ItemClick(object sender, TileItemEventArgs e)
        {
            Select();
        }

        /// <summary>
        /// selects this item's tile and those of its parents, shows its sub bar and hides the other ones, and tells the root
        /// </summary>
        public void Select()
        {
            // The loop also reaches the root, which is skipped because it has no host bar or tile.
            for (TilebarSubMenu tilebarSubMenu = this; null != tilebarSubMenu; tilebarSubMenu = tilebarSubMenu._parent)
            {
                if (null != tilebarSubMenu.HostBar && null != tilebarSubMenu.TBItem)
                {
                    tilebarSubMenu.HostBar.SelectedItem = tilebarSubMenu.TBItem;
                }
            }

            // Climbs while the parent has a tile. For root > A > B, with tiles on A and B, the
            // climb from B stops at A because the root has none.
            TilebarSubMenu tilebarSubMenuTop = this;
            while (null != tilebarSubMenuTop._parent && null != tilebarSubMenuTop._parent.TBItem)
            {
                tilebarSubMenuTop = tilebarSubMenuTop._parent;
            }
            // Among that top item's siblings, only its own sub bar stays visible; siblings without
            // a sub bar are left as they are.
            if (null != tilebarSubMenuTop._parent)
            {
                foreach (TilebarSubMenu sibling in tilebarSubMenuTop._parent._listChildren)
                {
                    if (null != sibling.SubBar)
                    {
                        sibling.SubBar.Visible = sibling == tilebarSubMenuTop;
                    }
                }
            }
            if (null != TilebarSubMenuSeparator && null != tilebarSubMenuTop.SubBar)
            {
                // The separator shows only when the top item has children, whichever item was
                // clicked.
                TilebarSubMenuSeparator.Visible = tilebarSubMenuTop._listChildren.Count > 0;
            }
            if (null != SubBar && null != SelectedTilebarSubMenu)
            {
                // Re-selects the chosen child's tile on this item's sub bar: the child already
                // selected, or else the first shown.
                SubBar.SelectedItem = SelectedTilebarSubMenu.TBItem;
            }

            // Raised on the root with the clicked item as sender, at any depth.
            _root.EventClicked?.Invoke(this, EventArgs.Empty);
        }

        public bool Hidden
        {
            get { return _bHidden; }
            set
            {
                _bHidden = value;
                if (null != TBItem)
                {
                    TBItem.Visible = !value;
                }
                if (null != _parent)
                {
                    // The parent recomputes its joined text, since this child may have emptied or
                    // filled a part.
                    _parent.UpdateText();
                }
            }
        }

        public void Show(string strMenuName, bool bVisible)
        {
            // Goes through the indexer, so an unknown name is created first.
            this[strMenuName].Hidden = !bVisible;
        }

        public string Text
        {
            // Before a tile is attached the name serves as the text, and setting the text does
            // nothing.
            get { return null == TBItem ? MenuName : TBItem.Text; }
            set
            {
                if (null != TBItem)
                {
                    TBItem.Text = value;
                }
            }
        }

        public IKillerMenuItem ConvertToMenu()
        {
            return this;
        }

        #endregion

        #region ITilebarMultiSubMenu

        /// <summary>
        /// a part is shown unless it is hidden or all the children that belong to it are
        /// </summary>
        public bool GetHiddenForPart(string strMenuName)
        {
            bool bHidden;
            // An explicit hide of the part wins over the children's state.
            if (_dictPartHidden.TryGetValue(strMenuName, out bHidden) && bHidden)
            {
                return true;
            }
            List<TilebarSubMenu> listPartChildren = _listChildren.Cast<TilebarSubMenu>().Where(x => x.MenuPartNameParent == strMenuName).ToList();
            // A part with no children counts as shown; one whose children are all hidden counts as
            // hidden.
            return listPartChildren.Count > 0 && listPartChildren.All(x => x.Hidden);
        }

        public void Hide(string strMenuName, bool bHide)
        {
            // The flag is stored even when no child belongs to the part yet.
            _dictPartHidden[strMenuName] = bHide;
            foreach (TilebarSubMenu child in _listChildren.Cast<TilebarSubMenu>().Where(x => x.MenuPartNameParent == strMenuName))
            {
                child.Hidden = bHide;
            }
            UpdateText();
        }

        /// <summary>
        /// each part with whether it is to be shown
        /// </summary>
        public void Hide(List<Tuple<string, bool>> listParts)
        {
            foreach (Tuple<string, bool> tuplePart in listParts)
            {
                // Item2 says whether the part is shown, so it is inverted for Hide.
                Hide(tuplePart.Item1, !tuplePart.Item2);
            }
        }

        /// <summary>
        /// the text of a multi item joins the texts of the parts shown; it is hidden when none is
        /// </summary>
        void UpdateText()
        {
            // Only items that have both parts and a tile are updated.
            if (null == _arrayPart || null == TBItem)
            {
                return;
            }
            // Parts keep the order of the array. With parts A and B and B hidden, the text is "A";
            // with both shown it is "A / B".
            List<string> listShown = _arrayPart.Where(x => !GetHiddenForPart(x.MenuName)).Select(x => x.DisplayString).ToList();
            TBItem.Text = string.Join(" / ", listShown);
            // Writes the field rather than Hidden, so this item's parent is not asked to recompute
            // its text.
            _bHidden = 0 == listShown.Count;
            TBItem.Visible = !_bHidden;
        }

        #endregion

        #region IKillerMenuItem

        public string MenuDisplayText
        {
            get { return Text; }
        }

        List<IKillerMenuItem> IKillerMenuItem.Children
        {
            // Builds a new list on each call, so adding to it does not change the menu.
            get { return _listChildren.Cast<IKillerMenuItem>().ToList(); }
        }

        IKillerMenuItem IKillerMenuItem.Parent
        {
            get { return _parent; }
        }

        #endregion
    }
}
