/*
 * Declares how add-in host code can get a page panel by its page number or ask for the page shown
 * now.
 */
using System.Windows.Forms;
using AddInFramework;
using DevExpress.LookAndFeel;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraEditors;
using KillerAddIn;
using KillerAddInResources;
using ZenviRio.Properties;
using Newtonsoft.Json;
using RAUtils;
using RNUtils;
using RNUtils.Loc;
using RNUtils.ProcessUtils;
using RNUtils.ProcessUtils.Extensions;
using RNUtils.Serialization;
using RNUX;
using RNUX.ControlEventArgs;

namespace ZenviRio
{
    internal interface IInternalAddinNavigation
    {
        /// <summary>
        /// The page is chosen by its PageNumbers value.
        /// </summary>
        XtraPanel GetPage(PageNumbers PageIndex);
        XtraPanel GetCurrentlyActivePage();
    }
}
