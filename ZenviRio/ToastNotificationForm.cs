/*
 * Lists three choices of logic for whether the toast notification form's button is enabled.
 */
using DevExpress.XtraEditors;
using ZenviRio.Properties;
using System.Windows.Forms;
using DevExpress.XtraBars.Navigation;
using ZenviRio;
using MibeNo;
using KillerAddIn;
using KillerNetworkController;
using DevExpress.LookAndFeel;
using Microsoft.Win32;

namespace ZenviRio
{
    /// <summary>
    /// The choice decides whether the button follows a checkbox.
    /// </summary>
    public enum ToastNotifcationFormButtonEnabledLogic
    {
        Always,
        InverseOfCheckbox,
        SameAsCheckbox
    }

}
