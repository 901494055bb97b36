/*
 * Shows notifications in borderless topmost windows at the bottom right of the primary screen's
 * working area, and reports the outcome through two static events. ToastNotificationHelper builds
 * a NotificationActionInfo, creates a ToastNotificationForm on it and shows that form on the
 * owner's UI thread. The form writes the clicked button and the check state into that same object
 * and raises Clicked or Dismissed. The helper then forwards these as ToastClicked or
 * ToastDismissed.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ZenviRio
{
    /// <summary>
    /// a notification shown, and what the user did with it
    /// </summary>
    public interface INotificationActionInfo
    {
        ToastNotificationHelper.enumNotificationInfoType NotificationInfoType { get; }
        /// <summary>
        /// One flag per button, set for the button clicked; all stay false when the text was
        /// clicked or the window was closed.
        /// </summary>
        bool[] ButtonClicked { get; }
        int[] ActionIDs { get; }
        bool Checked { get; }
        object Data { get; }
    }

    public class NotificationActionInfo : INotificationActionInfo
    {
        public ToastNotificationHelper.enumNotificationInfoType NotificationInfoType { get; internal set; }
        public bool[] ButtonClicked { get; internal set; }
        public int[] ActionIDs { get; internal set; }
        public bool Checked { get; internal set; }
        public object Data { get; internal set; }
        public string Text { get; internal set; }
    }

    /// <summary>
    /// shows notifications as small windows at the corner of the screen, and tells what the user did with them
    /// </summary>
    public class ToastNotificationHelper
    {
        [Flags]
        public enum enumNotificationInfoType
        {
            Type_Information = 1,
            Type_NeedsUserAction = 2
        }

        /// <summary>
        /// Static, so the toasts of every helper raise the same events, with the helper as sender.
        /// </summary>
        public static event EventHandler<INotificationActionInfo> ToastClicked;
        public static event EventHandler<INotificationActionInfo> ToastDismissed;

        readonly Form _formOwner;

        public ToastNotificationHelper(Form formOwner)
        {
            _formOwner = formOwner;
        }

        public INotificationActionInfo ShowNotificationWithButtonAndCheckbox(bool bShow, string strText, string[] strArrayButton, int[] iArrayActionID, object oData, int iButtonCount, string strCheckboxText, bool bChecked, ToastNotifcationFormButtonEnabledLogic buttonEnabledLogic, Image image)
        {
            var notificationActionInfo = new NotificationActionInfo
            {
                NotificationInfoType = iButtonCount > 0 ? enumNotificationInfoType.Type_NeedsUserAction : enumNotificationInfoType.Type_Information,
                ButtonClicked = new bool[iButtonCount],
                ActionIDs = iArrayActionID.Take(iButtonCount).ToArray(),
                Checked = bChecked,
                Data = oData,
                Text = strText,
            };
            // When bShow is false nothing is displayed, but the info object is still built and
            // returned.
            if (bShow)
            {
                Show(new ToastNotificationForm(notificationActionInfo, strArrayButton.Take(iButtonCount).ToArray(), strCheckboxText, buttonEnabledLogic));
            }
            return notificationActionInfo;
        }

        public INotificationActionInfo ShowNotificationWithButton(bool bShow, string strText, string[] strArrayButton, int[] iArrayActionID, object oData, int iButtonCount, Image image)
        {
            return ShowNotificationWithButtonAndCheckbox(bShow, strText, strArrayButton, iArrayActionID, oData, iButtonCount, "", false, ToastNotifcationFormButtonEnabledLogic.Always, image);
        }

        public INotificationActionInfo ShowNotification(bool bShow, string strText, Image image)
        {
            return ShowNotificationWithButtonAndCheckbox(bShow, strText, new string[0], new int[0], null, 0, "", false, ToastNotifcationFormButtonEnabledLogic.Always, image);
        }

        void Show(ToastNotificationForm toastNotificationForm)
        {
            Action actionShow = () =>
            {
                // Forwards each event with the helper as sender and the same info object the
                // caller got back.
                toastNotificationForm.Clicked += (sender, e) => ToastClicked?.Invoke(this, e);
                toastNotificationForm.Dismissed += (sender, e) => ToastDismissed?.Invoke(this, e);
                toastNotificationForm.Show();
            };
            // The form is already built on the calling thread. Only the wiring and Show go to the
            // owner's thread, through BeginInvoke, which returns at once.
            if (null != _formOwner && _formOwner.InvokeRequired)
            {
                _formOwner.BeginInvoke(actionShow);
            }
            else
            {
                actionShow();
            }
        }
    }

    /// <summary>
    /// a notification window: its text, its buttons and its check option; a button or the text is a click, closing it a dismissal
    /// </summary>
    public class ToastNotificationForm : Form
    {
        readonly NotificationActionInfo _notificationActionInfo;
        readonly CheckBox _checkBox = new CheckBox { AutoSize = true, ForeColor = Color.White };
        readonly Button[] _arrayButton;
        readonly ToastNotifcationFormButtonEnabledLogic _buttonEnabledLogic;
        bool _bClicked = false;

        internal event EventHandler<INotificationActionInfo> Clicked;
        internal event EventHandler<INotificationActionInfo> Dismissed;

        internal ToastNotificationForm(NotificationActionInfo notificationActionInfo, string[] strArrayButton, string strCheckboxText, ToastNotifcationFormButtonEnabledLogic buttonEnabledLogic)
        {
            _notificationActionInfo = notificationActionInfo;
            _buttonEnabledLogic = buttonEnabledLogic;
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.Manual;
            BackColor = Color.FromArgb(40, 40, 40);
            Size = new Size(360, 130);
            Rectangle rectangleWorkingArea = Screen.PrimaryScreen.WorkingArea;
            // Places the window 10 pixels in from the working area's bottom right. A 1920x1040
            // working area at the origin gives (1920-360-10, 1040-130-10) = (1550, 900).
            Location = new Point(rectangleWorkingArea.Right - Width - 10, rectangleWorkingArea.Bottom - Height - 10);

            var label = new Label { Text = notificationActionInfo.Text, ForeColor = Color.White, Dock = DockStyle.Top, Height = 50, Padding = new Padding(8) };
            // -1 marks a click on the text rather than a button, so no ButtonClicked flag is set.
            label.Click += (sender, e) => Click(-1);
            var buttonClose = new Button { Text = "×", FlatStyle = FlatStyle.Flat, ForeColor = Color.White, Size = new Size(24, 24), Anchor = AnchorStyles.Top | AnchorStyles.Right, Location = new Point(Width - 28, 4) };
            // Closing without a click is reported as a dismissal by OnFormClosed.
            buttonClose.Click += (sender, e) => Close();
            var flowLayoutPanel = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36 };
            _arrayButton = strArrayButton.Select((x, i) =>
            {
                var button = new Button { Text = x, AutoSize = true, FlatStyle = FlatStyle.Flat, ForeColor = Color.White };
                // The captured i is the button's index, which matches ButtonClicked and ActionIDs.
                button.Click += (sender, e) => Click(i);
                return button;
            }).ToArray();
            flowLayoutPanel.Controls.AddRange(_arrayButton);
            Controls.Add(buttonClose);
            Controls.Add(label);
            Controls.Add(flowLayoutPanel);
            // With an empty check text the box is never added, but EnableButtons still reads its
            // unchecked state.
            if (strCheckboxText != "")
            {
                _checkBox.Text = strCheckboxText;
                _checkBox.Checked = notificationActionInfo.Checked;
                _checkBox.Dock = DockStyle.Bottom;
                _checkBox.CheckedChanged += (sender, e) => EnableButtons();
                Controls.Add(_checkBox);
            }
            EnableButtons();
        }

        void EnableButtons()
        {
            // Keeps the info's Checked in step with the box on each change.
            _notificationActionInfo.Checked = _checkBox.Checked;
            foreach (Button button in _arrayButton)
            {
                // Always enables every button, and InverseOfCheckbox enables them while the box is
                // unchecked. Any other value enables them only while the box is checked.
                button.Enabled = _buttonEnabledLogic == ToastNotifcationFormButtonEnabledLogic.Always
                    || (_buttonEnabledLogic == ToastNotifcationFormButtonEnabledLogic.InverseOfCheckbox) != _checkBox.Checked;
            }
        }

        void Click(int iButton)
        {
            if (iButton >= 0)
            {
                _notificationActionInfo.ButtonClicked[iButton] = true;
            }
            // Set before Close so OnFormClosed does not also report a dismissal.
            _bClicked = true;
            Clicked?.Invoke(this, _notificationActionInfo);
            Close();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // A window reports a click or a dismissal, not both.
            if (!_bClicked)
            {
                Dismissed?.Invoke(this, _notificationActionInfo);
            }
            base.OnFormClosed(e);
        }
    }
}
