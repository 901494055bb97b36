using System;
using System.Collections.Generic;
using System.Diagnostics.Eventing.Reader;
using DevExpress.XtraBars.Navigation;
using KillerAddIn;
using RNUX;
using KillerTypes;
using System.Windows.Forms;
using DevExpress.XtraEditors.Container;
using MibeNo;

namespace ZenviRio
{
    /// <summary>
    /// Submenu split into named parts under MenuPartNameParent, each part carrying its own hidden
    /// flag.
    /// </summary>
    internal interface ITilebarMultiSubMenu : ITilebarSubMenu
    {
        void Initialize(string strMenuPartNameParent, TileBar hostBar, TileBarItem tbParentItem, TileBarItem tbItem, TileBar subBar, Control uxControl = null, object oData = null);
        /// <summary>
        /// Batch form of Hide(string, bool): each tuple holds a part name and its hidden flag.
        /// </summary>
        void Hide(List<Tuple<string, bool>> listParts);
        void Hide(string strMenuName, bool bHide);
        bool GetHiddenForPart(string strMenuName);
        string MenuPartNameParent { get; }
        /// <summary>
        /// Redeclares Text from ITilebarSubMenu. Access through the base interface binds to the
        /// base member, so one public property serves both unless implemented explicitly.
        /// </summary>
        string Text { get; set; }
    }


    internal interface ITilebarSubMenu
    {
        //prebuilt bars (dll generated)
        /// <summary>
        /// AddIn Specific Bar : This is the host bar that the menu is actually added to.
        /// </summary>
        TileBar HostBar { get; set; }
        TileBarItem ParentItem { get; set; }
        TileBarItem TBItem { get; set; }
        TileBar SubBar { get; set; }

        IKillerMenuItem ConvertToMenu();

        Control UXControl { get; set; }
        object OData { get; set; }
        /// <summary>
        /// uxControl and oData default to null, so UXControl and OData can be null after
        /// initialization.
        /// </summary>
        void Initialize(TileBar hostBar, TileBarItem tbParentItem, TileBarItem tbItem, TileBar subBar, Control uxControl = null, object oData = null);

        /// <summary>
        /// This protrudes down to the implementing class.. can be null until implemented.. but should persist.
        /// </summary>
        /// <returns></returns>
        ITilebarSubMenu GetSubMenu(List<string> listMenuPath);

        /// <summary>
        /// Simplifies the indexing into submenu by name.. - single name not recursive.. only first level of children.
        /// </summary>
        /// <param name="strMenuName"></param>
        /// <returns></returns>
        ITilebarSubMenu this[string strMenuName] { get; }
        /// <summary>
        /// Multi-part lookup; the array supplies each part's menu name and display string.
        /// </summary>
        ITilebarMultiSubMenu this[string strMenuName, MenuNameAndDisplayString[] menuNameAndDisplayStringArray] { get; }

        ITilebarSubMenu Parent { get; }

        /// <summary>
        /// Messy way to do what I want... Adds to an ITilebarSubMenu, just a menu item name and has home brewed code for title of the menu item.
        /// Requres an override in the implementation for hierarchial functionality.
        /// </summary>
        /// <param name="strMenuName">string - menu name</param>
        /// <returns></returns>
        ITilebarSubMenu Add(string strMenuName);

        /// <summary>
        /// Removes based on menu item name, only tracks name not full path.  Assumes single instance of a menu item within a HOME BASE'd system.. path is top level expected.
        /// </summary>
        /// <param name="strMenuName"></param>
        void Remove(string strMenuName);

        ITilebarMultiSubMenu Add(string strMenuName, MenuNameAndDisplayString[] menuNameAndDisplayStringArray);

        TileBarItem SelectedTileBarItem { get; }

        /// <summary>
        /// Returns the concrete TilebarSubMenu rather than the interface, so callers depend on that
        /// class.
        /// </summary>
        TilebarSubMenu SelectedTilebarSubMenu { get; }

        /// <summary>
        /// This should only apply to the host menu..  its different.. singleplay/multiplay.
        /// </summary>
        /// <param name="tbItem"></param>
        void MenuTileBarItemClicked(TileBarItem tbItem);

        bool Hidden { get; set; }
        string Text { get; set; }
        string MenuName { get; }
        bool MenuStructureLocked { get; }
        List<ITilebarSubMenu> Children { get; }
        void Show(string strMenuName, bool bVisible);
        event EventHandler EventClicked;
        void Select();
    }

}
