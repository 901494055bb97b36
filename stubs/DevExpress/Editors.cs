// Stand-in for the DevExpress WinForms controls (DevExpress.XtraEditors, .XtraTab, .XtraBars, .Utils, .LookAndFeel, .Skins),
// with the members the program uses, drawn with plain WinForms. Members that the program only sets are plain properties.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Svg;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }
    public enum Trimming { Default, None, Character, Word, EllipsisCharacter, EllipsisWord, EllipsisPath }
    public enum HorzAlignment { Default, Near, Center, Far }

    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseFont { get; set; }
        public bool UseTextOptions { get; set; }
    }

    public class TextOptions
    {
        public Trimming Trimming { get; set; }
        public HorzAlignment HAlignment { get; set; }
    }

    /// <summary>
    /// the colours and font of a control or of a tile in one of its states
    /// </summary>
    public class AppearanceObject
    {
        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public Color ForeColor { get; set; }
        public Font Font { get; set; }
        public LinearGradientMode GradientMode { get; set; }
        public int FontSizeDelta { get; set; }
        public FontStyle FontStyleDelta { get; set; }
        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; } = new TextOptions();
    }
}

namespace DevExpress.Utils.Behaviors
{
    public class BehaviorManager : Component, ISupportInitialize
    {
        public BehaviorManager(IContainer container) { container.Add(this); }
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.LookAndFeel
{
    /// <summary>
    /// the skin in use; a skin here is a plain colour scheme, dark for RN_Skin (gaming) and blue-grey for RNC_Skin (creator)
    /// </summary>
    public class UserLookAndFeel
    {
        public static UserLookAndFeel Default { get; } = new UserLookAndFeel();

        public string SkinName { get; private set; } = "RN_Skin";

        public event EventHandler StyleChanged;

        public Color BackColor
        {
            get { return SkinName == "RNC_Skin" ? Color.FromArgb(38, 50, 64) : Color.FromArgb(24, 24, 24); }
        }

        public Color AccentColor
        {
            get { return SkinName == "RNC_Skin" ? Color.FromArgb(0, 150, 214) : Color.FromArgb(200, 30, 40); }
        }

        public void SetSkinStyle(string strSkinName)
        {
            SkinName = strSkinName;
            StyleChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace DevExpress.LookAndFeel.Helpers
{
    /// the program names this namespace and uses nothing of it
    class NamespacePlaceholder { }
}

namespace DevExpress.Skins
{
    public class SkinManager
    {
        public static SkinManager Default { get; } = new SkinManager();

        public void RegisterAssembly(Assembly assembly)
        {
        }
    }
}

namespace DevExpress.UserSkins
{
    /// the program's gaming skin (art: a colour scheme of UserLookAndFeel here)
    public class RN_Skin { }

    /// the program's creator skin
    public class RNC_Skin { }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003 }
}

namespace DevExpress.XtraEditors.Container
{
    /// the program names this namespace and uses nothing of it
    class NamespacePlaceholder { }
}

namespace DevExpress.XtraEditors
{
    public enum TileItemContentAlignment { Default, TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight, Manual }
    public enum TileControlImageToTextAlignment { Default, None, Left, Top, Right, Bottom }
    public enum TileItemBorderVisibility { Auto, Always, Never }
    public enum TileItemImageScaleMode { Default, NoScale, Squeeze, Stretch, ZoomInside, ZoomOutside }
    public enum TileControlScrollMode { Default, None, ScrollButtons, ScrollBar }
    public enum ImageLocation { Default, TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight }
    public enum Alignment { Default, Near, Center, Far }

    public class ImageOptions
    {
        public ImageLocation Location { get; set; }
        public SvgImage SvgImage { get; set; }
        public Size SvgImageSize { get; set; }
        public TileItemContentAlignment ImageAlignment { get; set; }
        public Point ImageLocation { get; set; }
        public TileControlImageToTextAlignment ImageToTextAlignment { get; set; }
        public int ImageToTextIndent { get; set; }
    }

    public class FormIconOptions
    {
        readonly Form _form;

        internal FormIconOptions(Form form)
        {
            _form = form;
        }

        public Icon Icon
        {
            get { return _form.Icon; }
            set { _form.Icon = value; }
        }
    }

    /// <summary>
    /// a Form with a look and feel
    /// </summary>
    public class XtraForm : Form
    {
        bool _bLoaded;
        bool _bMinimizedOutOfSight;

        public XtraForm()
        {
            IconOptions = new FormIconOptions(this);
        }

        public UserLookAndFeel LookAndFeel
        {
            get { return UserLookAndFeel.Default; }
        }

        public FormIconOptions IconOptions { get; private set; }

        /// <summary>
        /// as on Windows, Shown comes after the Load handler has returned, even when it shows the form itself, and not for a
        /// form that it closed; and a form minimized before it was shown stays out of sight (see WindowState)
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            if (IsDisposed)
            {
                return;
            }
            BeginInvoke(new Action(() =>
            {
                if (_bMinimizedOutOfSight)
                {
                    Hide();
                }
                base.OnShown(e);
            }));
        }

        /// <summary>
        /// as on Windows, Load comes once: Mono raises it again when the handle is made anew (as ShowInTaskbar does)
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (!_bLoaded)
            {
                _bLoaded = true;
                // until the form has been shown, Mono still tells the state that was set
                _bMinimizedOutOfSight = FormWindowState.Minimized == base.WindowState;
                base.OnLoad(e);
            }
        }

        /// <summary>
        /// as on Windows, a form minimized before it was shown stays minimized until its state is set again, and leaving that
        /// state changes its size. Mono, with no window manager to keep it as an icon, shows such a form and tells it normal:
        /// here it is hidden instead
        /// </summary>
        public new FormWindowState WindowState
        {
            get { return _bMinimizedOutOfSight ? FormWindowState.Minimized : base.WindowState; }
            set
            {
                bool bRestored = _bMinimizedOutOfSight && FormWindowState.Minimized != value;
                _bMinimizedOutOfSight &= !bRestored;
                base.WindowState = value;
                if (bRestored)
                {
                    OnSizeChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// as on Windows, the controls keep their windows when the form's handle is made anew: Mono leaves the old windows
        /// of their children behind, where a control hidden later shows as a black box. Here they are off the form meanwhile
        /// </summary>
        public new bool ShowInTaskbar
        {
            get { return base.ShowInTaskbar; }
            set
            {
                var controls = new Control[Controls.Count];
                Controls.CopyTo(controls, 0);
                Controls.Clear();
                base.ShowInTaskbar = value;
                Controls.AddRange(controls);
            }
        }

        /// <summary>
        /// as on Windows, Close() closes a disabled form too: Mono's Form ignores the close of a disabled form
        /// </summary>
        public new void Close()
        {
            Enabled = true;
            base.Close();
        }
    }

    public class XtraPanel : Panel
    {
    }

    public class PanelControl : XtraPanel, ISupportInitialize
    {
        public new BorderStyles BorderStyle { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class LabelControl : Label
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();

        protected override void OnCreateControl()
        {
            if (Appearance.Options.UseFont && null != Appearance.Font)
            {
                Font = Appearance.Font;
            }
            base.OnCreateControl();
        }
    }

    public class SimpleButton : Button
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public BorderStyles ButtonStyle { get; set; }
        public ImageOptions ImageOptions { get; } = new ImageOptions();

        public SimpleButton()
        {
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
        }
    }

    public class RepositoryItemPictureEdit : ISupportInitialize
    {
        public bool AllowFocused { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public BorderStyles BorderStyle { get; set; }
        public bool ReadOnly { get; set; }
        public DefaultBoolean ShowEditMenuItem { get; set; }
        public bool ShowMenu { get; set; }
        public Size SvgImageSize { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class PictureEdit : PictureBox
    {
        public RepositoryItemPictureEdit Properties { get; } = new RepositoryItemPictureEdit();
        public object EditValue { get; set; }
    }

    /// <summary>
    /// a line across the control
    /// </summary>
    public class SeparatorControl : Control, ISupportInitialize
    {
        public SeparatorControl()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }

        public Alignment LineAlignment { get; set; }
        public Color LineColor { get; set; } = Color.Gray;
        public int LineThickness { get; set; } = 1;
        public void BeginInit() { }
        public void EndInit() { }

        protected override void OnPaint(PaintEventArgs e)
        {
            using (var pen = new Pen(LineColor, LineThickness))
            {
                int iY = LineAlignment == Alignment.Near ? LineThickness / 2 : Height / 2;
                e.Graphics.DrawLine(pen, 0, iY, Width, iY);
            }
        }
    }

    /// <summary>
    /// the text (and image) of a tile
    /// </summary>
    public class TileItemElement
    {
        public string Text { get; set; } = "";
        public ImageOptions ImageOptions { get; } = new ImageOptions();
        public TileItemContentAlignment TextAlignment { get; set; }
        public Point TextLocation { get; set; }
    }

    public class TileItemEventArgs : EventArgs
    {
        public DevExpress.XtraBars.Navigation.TileBarItem Item { get; private set; }

        public TileItemEventArgs(DevExpress.XtraBars.Navigation.TileBarItem item)
        {
            Item = item;
        }
    }

    public delegate void TileItemClickEventHandler(object sender, TileItemEventArgs e);
}
