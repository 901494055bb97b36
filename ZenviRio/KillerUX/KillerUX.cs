using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraBars.Navigation;
using KillerService;

namespace KillerUX
{
    /// <summary>
    /// what the pages and helpers ask of the main window
    /// </summary>
    public interface IMainForm
    {
        void SetApplicationMode(string strApplicationMode);
    }

    public static class Constants
    {
        public const int DefaultPollInterval = 1000;
    }

    /// <summary>
    /// the application mode, "Gaming" or "Creator", which the service keeps as its current profile
    /// </summary>
    public static class ApplicationModeUtils
    {
        static IMainForm _mainForm = null;
        static IKillerNetworkService _killerNetworkService = null;
        static string _strApplicationMode = "Gaming";

        public static void Initialize(IMainForm mainForm, IKillerNetworkService killerNetworkService)
        {
            _mainForm = mainForm;
            _killerNetworkService = killerNetworkService;
        }

        public static string GetApplicationMode()
        {
            return _strApplicationMode;
        }

        /// <summary>
        /// the only place the stored mode changes; SwitchApplicationMode does not set it.
        /// </summary>
        public static void SetApplicationMode(string strApplicationMode)
        {
            _strApplicationMode = strApplicationMode;
        }

        /// <summary>
        /// changes to the other mode: the service's profile, then the main window
        /// </summary>
        public static void SwitchApplicationMode()
        {
            // any mode but "Gaming" switches to "Gaming"; the stored mode is left as it is.
            string strApplicationMode = _strApplicationMode == "Gaming" ? "Creator" : "Gaming";
            // before Initialize both steps are skipped and nothing changes.
            if (null != _killerNetworkService)
            {
                _killerNetworkService.ConfigurationFileManager.SetCurrentProfile(strApplicationMode);
            }
            if (null != _mainForm)
            {
                _mainForm.SetApplicationMode(strApplicationMode);
            }
        }
    }

    public static class DevExpresssUtils
    {
        /// <summary>
        /// selected tiles take the accent colour of the look and feel
        /// </summary>
        public static void InitializeTileBarItemColors(UserLookAndFeel userLookAndFeel, TileBarGroup[] tileBarGroupArray)
        {
            foreach (TileBarGroup tileBarGroup in tileBarGroupArray)
            {
                foreach (TileBarItem tileBarItem in tileBarGroup.Items)
                {
                    // only the selected state is coloured; the accent is read at this call, so a
                    // later skin change does not recolour the tiles.
                    tileBarItem.AppearanceItem.Selected.BackColor = userLookAndFeel.AccentColor;
                    tileBarItem.AppearanceItem.Selected.ForeColor = Color.White;
                    tileBarItem.Visible = tileBarItem.Visible;
                }
            }
        }
    }

    public static class CategoriesPageLogic
    {
        /// <summary>
        /// the categories are shown by their names
        /// </summary>
        public static string GetCategoryDisplayNameByName(string strName)
        {
            return strName;
        }
    }

    public static class DialogUtils
    {
        public static DialogResult ShowMessageBox(IWin32Window owner, string strText)
        {
            return MessageBox.Show(owner, strText, "ZenviRio");
        }
    }
}
