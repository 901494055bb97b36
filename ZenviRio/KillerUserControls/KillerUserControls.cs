/*
 * Keeps panels and whole control trees coloured to match the DevExpress default look and feel.
 * Each one subscribes to UserLookAndFeel.Default.StyleChanged, paints at once and again on every
 * style change, and unsubscribes when its control is disposed. Panel_Skinned takes the skin's back
 * colour, darkened with ControlPaint.Dark at 0.5 for the name "Panel_Darkest". Enrolment walks a
 * control tree, setting all fore colours to white and a form's back colour to the skin's.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;

namespace KillerUserControls
{
    public enum NotificationAction_Severity
    {
        NotificationAction_Severity_Unknown,
        NotificationAction_Severity_Information,
        NotificationAction_Severity_Warning,
        NotificationAction_Severity_Error
    }

    /// <summary>
    /// a panel in the colours of the skin; "Panel_Darkest" is darker than the skin's background
    /// </summary>
    public class Panel_Skinned : PanelControl
    {
        private string _strSkinItemName;

        public string SkinItemName
        {
            get { return _strSkinItemName; }
            // Refreshing in the setter makes a name set after construction take effect without
            // waiting for a style change.
            set { _strSkinItemName = value; RefreshSkinColor(); }
        }

        public Panel_Skinned()
        {
            EventHandler eventHandlerStyleChanged = (sender, e) => RefreshSkinColor();
            UserLookAndFeel.Default.StyleChanged += eventHandlerStyleChanged;
            // The handler is kept in a local so the same delegate can be removed. Without this,
            // the static Default event would hold the panel and keep recolouring it after
            // disposal.
            Disposed += (sender, e) => UserLookAndFeel.Default.StyleChanged -= eventHandlerStyleChanged;
            RefreshSkinColor();
        }

        public void RefreshSkinColor()
        {
            Color color = UserLookAndFeel.Default.BackColor;
            // Any other name, null included, gets the plain skin colour.
            BackColor = SkinItemName == "Panel_Darkest" ? ControlPaint.Dark(color, 0.5f) : color;
        }
    }

    /// <summary>
    /// keeps the controls of a form readable on the skin's background
    /// </summary>
    public static class DevExpressControlUtils
    {
        public static void EnrolControlsInAutoForegroundColorUpdate(Control control)
        {
            UpdateColors(control);
            EventHandler eventHandlerStyleChanged = (sender, e) => UpdateColors(control);
            UserLookAndFeel.Default.StyleChanged += eventHandlerStyleChanged;
            // The delegate is removed on Disposed for the same reason as in Panel_Skinned.
            control.Disposed += (sender, e) => UserLookAndFeel.Default.StyleChanged -= eventHandlerStyleChanged;
        }

        /// <summary>
        /// Controls added after enrolment are coloured only at the next style change.
        /// </summary>
        static void UpdateColors(Control control)
        {
            if (control is Form)
            {
                control.BackColor = UserLookAndFeel.Default.BackColor;
            }
            // Every control in the tree gets white text, but only forms get the skin back colour;
            // children keep their own.
            control.ForeColor = Color.White;
            foreach (Control controlChild in control.Controls)
            {
                UpdateColors(controlChild);
            }
        }
    }
}
