namespace ZenviRio
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            DevExpress.XtraEditors.TileItemElement tileItemElement1 = new DevExpress.XtraEditors.TileItemElement();
            DevExpress.XtraEditors.TileItemElement tileItemElement2 = new DevExpress.XtraEditors.TileItemElement();
            DevExpress.XtraEditors.TileItemElement tileItemElement3 = new DevExpress.XtraEditors.TileItemElement();
            DevExpress.XtraEditors.TileItemElement tileItemElement4 = new DevExpress.XtraEditors.TileItemElement();
            DevExpress.XtraEditors.TileItemElement tileItemElement5 = new DevExpress.XtraEditors.TileItemElement();
            DevExpress.XtraEditors.TileItemElement tileItemElement6 = new DevExpress.XtraEditors.TileItemElement();
            DevExpress.XtraEditors.TileItemElement tileItemElement7 = new DevExpress.XtraEditors.TileItemElement();
            DevExpress.XtraEditors.TileItemElement tileItemElement8 = new DevExpress.XtraEditors.TileItemElement();
            DevExpress.XtraEditors.TileItemElement tileItemElement9 = new DevExpress.XtraEditors.TileItemElement();
            DevExpress.XtraEditors.TileItemElement tileItemElement10 = new DevExpress.XtraEditors.TileItemElement();
            DevExpress.XtraEditors.TileItemElement tileItemElement11 = new DevExpress.XtraEditors.TileItemElement();
            DevExpress.XtraEditors.TileItemElement tileItemElement12 = new DevExpress.XtraEditors.TileItemElement();
            DevExpress.XtraEditors.TileItemElement tileItemElement13 = new DevExpress.XtraEditors.TileItemElement();
            DevExpress.XtraEditors.TileItemElement tileItemElement14 = new DevExpress.XtraEditors.TileItemElement();
            DevExpress.XtraEditors.TileItemElement tileItemElement15 = new DevExpress.XtraEditors.TileItemElement();
            DevExpress.XtraEditors.TileItemElement tileItemElement16 = new DevExpress.XtraEditors.TileItemElement();
            DevExpress.XtraEditors.TileItemElement tileItemElement17 = new DevExpress.XtraEditors.TileItemElement();
            DevExpress.XtraEditors.TileItemElement tileItemElement18 = new DevExpress.XtraEditors.TileItemElement();
            DevExpress.XtraEditors.TileItemElement tileItemElement19 = new DevExpress.XtraEditors.TileItemElement();
            this.panelControl_Body = new DevExpress.XtraEditors.PanelControl();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPageOverview = new DevExpress.XtraTab.XtraTabPage();
            this.xtraTabPageApplications = new DevExpress.XtraTab.XtraTabPage();
            this.xtraTabPageNotifications = new DevExpress.XtraTab.XtraTabPage();
            this.xtraTabPageWifi = new DevExpress.XtraTab.XtraTabPage();
            this.xtraTabPageGroupBoost = new DevExpress.XtraTab.XtraTabPage();
            this.xtraTabPageMultiInterface = new DevExpress.XtraTab.XtraTabPage();
            this.xtraTabPageSettings = new DevExpress.XtraTab.XtraTabPage();
            this.xtraTabPagexTendWired = new DevExpress.XtraTab.XtraTabPage();
            this.xtraTabPagexTendWireless = new DevExpress.XtraTab.XtraTabPage();
            this.xtraTabPageSmartAP = new DevExpress.XtraTab.XtraTabPage();
            this.xtraTabPageAddInTest = new DevExpress.XtraTab.XtraTabPage();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.panelControlServiceNotRunning = new DevExpress.XtraEditors.PanelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.panelControl_Header = new KillerUserControls.Panel_Skinned();
            this.tileBar_TitleBar = new DevExpress.XtraBars.Navigation.TileBar();
            this.tileBarGroupTitleBar = new DevExpress.XtraBars.Navigation.TileBarGroup();
            this.tileBarItem_Minimize = new DevExpress.XtraBars.Navigation.TileBarItem();
            this.tileBarItem_MaximizeRestore = new DevExpress.XtraBars.Navigation.TileBarItem();
            this.tileBarItem_Close = new DevExpress.XtraBars.Navigation.TileBarItem();
            this.simpleButton_Help = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton_Settings = new DevExpress.XtraEditors.SimpleButton();
            this.tileBar_SubPriorizationEngine = new DevExpress.XtraBars.Navigation.TileBar();
            this.tileBarGroup_SubPriorizationEngine = new DevExpress.XtraBars.Navigation.TileBarGroup();
            this.tileBarItem_Apps = new DevExpress.XtraBars.Navigation.TileBarItem();
            this.tileBarItem_GroupBoost = new DevExpress.XtraBars.Navigation.TileBarItem();
            this.pictureBox1 = new DevExpress.XtraEditors.PictureEdit();
            this.separatorControl1 = new DevExpress.XtraEditors.SeparatorControl();
            this.tileBar_SubNull = new DevExpress.XtraBars.Navigation.TileBar();
            this.tileBar_SubDSXtend = new DevExpress.XtraBars.Navigation.TileBar();
            this.tileBarGroup_SubDSXtend = new DevExpress.XtraBars.Navigation.TileBarGroup();
            this.tileBarItem_DSPro = new DevExpress.XtraBars.Navigation.TileBarItem();
            this.tileBarItem_WirelessXtend = new DevExpress.XtraBars.Navigation.TileBarItem();
            this.tileBarItem_WiredXTend = new DevExpress.XtraBars.Navigation.TileBarItem();
            this.tileBar_SubIntelligenceEngine = new DevExpress.XtraBars.Navigation.TileBar();
            this.tileBarGroup_SubIntelligenceEngine = new DevExpress.XtraBars.Navigation.TileBarGroup();
            this.tileBarItem_Recommendations = new DevExpress.XtraBars.Navigation.TileBarItem();
            this.tileBarItem_SmartAP = new DevExpress.XtraBars.Navigation.TileBarItem();
            this.tileBarItem_WifiAnalyzer = new DevExpress.XtraBars.Navigation.TileBarItem();
            this.tileBar_Top = new DevExpress.XtraBars.Navigation.TileBar();
            this.tileBarGroup_Top = new DevExpress.XtraBars.Navigation.TileBarGroup();
            this.tileBarItem_Dashboard = new DevExpress.XtraBars.Navigation.TileBarItem();
            this.tileBarItem_PriorizationEngine = new DevExpress.XtraBars.Navigation.TileBarItem();
            this.tileBarItem_IntelligenceEngine = new DevExpress.XtraBars.Navigation.TileBarItem();
            this.tileBarItem_DSXTend = new DevExpress.XtraBars.Navigation.TileBarItem();
            this.tileBarItem_Statistics = new DevExpress.XtraBars.Navigation.TileBarItem();
            this.tileBar_ApplicationMode = new DevExpress.XtraBars.Navigation.TileBar();
            this.tileBarGroup_ApplicationMode = new DevExpress.XtraBars.Navigation.TileBarGroup();
            this.tileBarItem_AppModeGaming = new DevExpress.XtraBars.Navigation.TileBarItem();
            this.tileBarItem_AppModeCreator = new DevExpress.XtraBars.Navigation.TileBarItem();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenuStripTrayIcon = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.overviewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.applicationsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBoostToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.notificationsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.smartAPToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.wiFiAnalyzerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.doubleshotProToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.wiredXtendToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.wirelessXTendToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statisticsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.startDriverToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stopDriverToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.quitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.radialMenu1 = new DevExpress.XtraBars.Ribbon.RadialMenu(this.components);
            this.tileBarItem1 = new DevExpress.XtraBars.Navigation.TileBarItem();
            this.behaviorManager1 = new DevExpress.Utils.Behaviors.BehaviorManager(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl_Body)).BeginInit();
            this.panelControl_Body.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlServiceNotRunning)).BeginInit();
            this.panelControlServiceNotRunning.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl_Header)).BeginInit();
            this.panelControl_Header.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.separatorControl1)).BeginInit();
            this.contextMenuStripTrayIcon.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radialMenu1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControl_Body
            // 
            this.panelControl_Body.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl_Body.Controls.Add(this.xtraTabControl1);
            resources.ApplyResources(this.panelControl_Body, "panelControl_Body");
            this.panelControl_Body.Name = "panelControl_Body";
            // 
            // xtraTabControl1
            // 
            resources.ApplyResources(this.xtraTabControl1, "xtraTabControl1");
            this.xtraTabControl1.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.xtraTabPageOverview;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPageOverview,
            this.xtraTabPageApplications,
            this.xtraTabPageNotifications,
            this.xtraTabPageWifi,
            this.xtraTabPageGroupBoost,
            this.xtraTabPageMultiInterface,
            this.xtraTabPageSettings,
            this.xtraTabPagexTendWired,
            this.xtraTabPagexTendWireless,
            this.xtraTabPageSmartAP,
            this.xtraTabPageAddInTest});
            this.xtraTabControl1.TabStop = false;
            // 
            // xtraTabPageOverview
            // 
            resources.ApplyResources(this.xtraTabPageOverview, "xtraTabPageOverview");
            this.xtraTabPageOverview.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.xtraTabPageOverview.Name = "xtraTabPageOverview";
            // 
            // xtraTabPageApplications
            // 
            resources.ApplyResources(this.xtraTabPageApplications, "xtraTabPageApplications");
            this.xtraTabPageApplications.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.xtraTabPageApplications.Name = "xtraTabPageApplications";
            // 
            // xtraTabPageNotifications
            // 
            resources.ApplyResources(this.xtraTabPageNotifications, "xtraTabPageNotifications");
            this.xtraTabPageNotifications.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.xtraTabPageNotifications.Name = "xtraTabPageNotifications";
            // 
            // xtraTabPageWifi
            // 
            resources.ApplyResources(this.xtraTabPageWifi, "xtraTabPageWifi");
            this.xtraTabPageWifi.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.xtraTabPageWifi.Name = "xtraTabPageWifi";
            // 
            // xtraTabPageGroupBoost
            // 
            resources.ApplyResources(this.xtraTabPageGroupBoost, "xtraTabPageGroupBoost");
            this.xtraTabPageGroupBoost.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.xtraTabPageGroupBoost.Name = "xtraTabPageGroupBoost";
            // 
            // xtraTabPageMultiInterface
            // 
            resources.ApplyResources(this.xtraTabPageMultiInterface, "xtraTabPageMultiInterface");
            this.xtraTabPageMultiInterface.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.xtraTabPageMultiInterface.Name = "xtraTabPageMultiInterface";
            // 
            // xtraTabPageSettings
            // 
            resources.ApplyResources(this.xtraTabPageSettings, "xtraTabPageSettings");
            this.xtraTabPageSettings.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.xtraTabPageSettings.Name = "xtraTabPageSettings";
            // 
            // xtraTabPagexTendWired
            // 
            resources.ApplyResources(this.xtraTabPagexTendWired, "xtraTabPagexTendWired");
            this.xtraTabPagexTendWired.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.xtraTabPagexTendWired.Name = "xtraTabPagexTendWired";
            // 
            // xtraTabPagexTendWireless
            // 
            resources.ApplyResources(this.xtraTabPagexTendWireless, "xtraTabPagexTendWireless");
            this.xtraTabPagexTendWireless.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.xtraTabPagexTendWireless.Name = "xtraTabPagexTendWireless";
            // 
            // xtraTabPageSmartAP
            // 
            resources.ApplyResources(this.xtraTabPageSmartAP, "xtraTabPageSmartAP");
            this.xtraTabPageSmartAP.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.xtraTabPageSmartAP.Name = "xtraTabPageSmartAP";
            // 
            // xtraTabPageAddInTest
            // 
            this.xtraTabPageAddInTest.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.xtraTabPageAddInTest.Name = "xtraTabPageAddInTest";
            resources.ApplyResources(this.xtraTabPageAddInTest, "xtraTabPageAddInTest");
            // 
            // barManager1
            // 
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.MaxItemId = 1;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
            this.barDockControlTop.Manager = this.barManager1;
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
            this.barDockControlBottom.Manager = this.barManager1;
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
            this.barDockControlLeft.Manager = this.barManager1;
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
            this.barDockControlRight.Manager = this.barManager1;
            // 
            // panelControlServiceNotRunning
            // 
            this.panelControlServiceNotRunning.Controls.Add(this.labelControl1);
            resources.ApplyResources(this.panelControlServiceNotRunning, "panelControlServiceNotRunning");
            this.panelControlServiceNotRunning.Name = "panelControlServiceNotRunning";
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelControl1.Appearance.Font")));
            this.labelControl1.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // panelControl_Header
            // 
            this.panelControl_Header.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl_Header.Controls.Add(this.tileBar_TitleBar);
            this.panelControl_Header.Controls.Add(this.simpleButton_Help);
            this.panelControl_Header.Controls.Add(this.simpleButton_Settings);
            this.panelControl_Header.Controls.Add(this.tileBar_SubPriorizationEngine);
            this.panelControl_Header.Controls.Add(this.pictureBox1);
            this.panelControl_Header.Controls.Add(this.separatorControl1);
            this.panelControl_Header.Controls.Add(this.tileBar_SubNull);
            this.panelControl_Header.Controls.Add(this.tileBar_SubDSXtend);
            this.panelControl_Header.Controls.Add(this.tileBar_SubIntelligenceEngine);
            this.panelControl_Header.Controls.Add(this.tileBar_Top);
            this.panelControl_Header.Controls.Add(this.tileBar_ApplicationMode);
            resources.ApplyResources(this.panelControl_Header, "panelControl_Header");
            this.panelControl_Header.Name = "panelControl_Header";
            this.panelControl_Header.SkinItemName = "Panel_Darkest";
            this.panelControl_Header.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelControl_Header_MouseDown);
            // 
            // tileBar_TitleBar
            // 
            this.tileBar_TitleBar.AllowSelectedItemBorder = false;
            resources.ApplyResources(this.tileBar_TitleBar, "tileBar_TitleBar");
            this.tileBar_TitleBar.DropDownOptions.BeakColor = System.Drawing.Color.Empty;
            this.tileBar_TitleBar.Groups.Add(this.tileBarGroupTitleBar);
            this.tileBar_TitleBar.IndentBetweenGroups = 0;
            this.tileBar_TitleBar.IndentBetweenItems = 1;
            this.tileBar_TitleBar.ItemImageScaleMode = DevExpress.XtraEditors.TileItemImageScaleMode.Stretch;
            this.tileBar_TitleBar.ItemPadding = new System.Windows.Forms.Padding(0);
            this.tileBar_TitleBar.ItemSize = 20;
            this.tileBar_TitleBar.MaxId = 6;
            this.tileBar_TitleBar.Name = "tileBar_TitleBar";
            this.tileBar_TitleBar.ScrollMode = DevExpress.XtraEditors.TileControlScrollMode.ScrollButtons;
            this.tileBar_TitleBar.ShowGroupText = false;
            this.tileBar_TitleBar.TabStop = false;
            this.tileBar_TitleBar.WideTileWidth = 21;
            // 
            // tileBarGroupTitleBar
            // 
            this.tileBarGroupTitleBar.Items.Add(this.tileBarItem_Minimize);
            this.tileBarGroupTitleBar.Items.Add(this.tileBarItem_MaximizeRestore);
            this.tileBarGroupTitleBar.Items.Add(this.tileBarItem_Close);
            this.tileBarGroupTitleBar.Name = "tileBarGroupTitleBar";
            // 
            // tileBarItem_Minimize
            // 
            this.tileBarItem_Minimize.BackgroundImage = global::ZenviRio.Properties.Resources.Minimize;
            this.tileBarItem_Minimize.BorderVisibility = DevExpress.XtraEditors.TileItemBorderVisibility.Never;
            this.tileBarItem_Minimize.DropDownOptions.BeakColor = System.Drawing.Color.Empty;
            this.tileBarItem_Minimize.Elements.Add(tileItemElement1);
            this.tileBarItem_Minimize.Id = 3;
            this.tileBarItem_Minimize.ItemSize = DevExpress.XtraBars.Navigation.TileBarItemSize.Medium;
            this.tileBarItem_Minimize.Name = "tileBarItem_Minimize";
            this.tileBarItem_Minimize.Visible = false;
            this.tileBarItem_Minimize.ItemClick += new DevExpress.XtraEditors.TileItemClickEventHandler(this.tileBarItem_Minimize_ItemClick);
            // 
            // tileBarItem_MaximizeRestore
            // 
            this.tileBarItem_MaximizeRestore.BackgroundImage = global::ZenviRio.Properties.Resources.Maximize;
            this.tileBarItem_MaximizeRestore.DropDownOptions.BeakColor = System.Drawing.Color.Empty;
            this.tileBarItem_MaximizeRestore.Elements.Add(tileItemElement2);
            this.tileBarItem_MaximizeRestore.Id = 4;
            this.tileBarItem_MaximizeRestore.ItemSize = DevExpress.XtraBars.Navigation.TileBarItemSize.Medium;
            this.tileBarItem_MaximizeRestore.Name = "tileBarItem_MaximizeRestore";
            this.tileBarItem_MaximizeRestore.Visible = false;
            this.tileBarItem_MaximizeRestore.ItemClick += new DevExpress.XtraEditors.TileItemClickEventHandler(this.tileBarItem_MaximizeRestore_ItemClick);
            // 
            // tileBarItem_Close
            // 
            resources.ApplyResources(this.tileBarItem_Close, "tileBarItem_Close");
            this.tileBarItem_Close.AppearanceItem.Hovered.BackColor = System.Drawing.Color.Red;
            this.tileBarItem_Close.AppearanceItem.Hovered.Options.UseBackColor = true;
            this.tileBarItem_Close.AppearanceItem.Normal.BackColor = System.Drawing.Color.Transparent;
            this.tileBarItem_Close.AppearanceItem.Normal.Options.UseBackColor = true;
            this.tileBarItem_Close.BackgroundImage = global::ZenviRio.Properties.Resources.Close;
            this.tileBarItem_Close.DropDownOptions.BeakColor = System.Drawing.Color.Empty;
            this.tileBarItem_Close.Elements.Add(tileItemElement3);
            this.tileBarItem_Close.Id = 5;
            this.tileBarItem_Close.ItemSize = DevExpress.XtraBars.Navigation.TileBarItemSize.Medium;
            this.tileBarItem_Close.Name = "tileBarItem_Close";
            this.tileBarItem_Close.ItemClick += new DevExpress.XtraEditors.TileItemClickEventHandler(this.tileBarItem_Close_ItemClick);
            // 
            // simpleButton_Help
            // 
            resources.ApplyResources(this.simpleButton_Help, "simpleButton_Help");
            this.simpleButton_Help.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.simpleButton_Help.Appearance.Options.UseBackColor = true;
            this.simpleButton_Help.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.simpleButton_Help.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.simpleButton_Help.ImageOptions.SvgImage = global::ZenviRio.Properties.Resources.Help;
            this.simpleButton_Help.ImageOptions.SvgImageSize = new System.Drawing.Size(25, 25);
            this.simpleButton_Help.Name = "simpleButton_Help";
            this.simpleButton_Help.Click += new System.EventHandler(this.pictureBox_Help_Click);
            // 
            // simpleButton_Settings
            // 
            resources.ApplyResources(this.simpleButton_Settings, "simpleButton_Settings");
            this.simpleButton_Settings.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.simpleButton_Settings.Appearance.Options.UseBackColor = true;
            this.simpleButton_Settings.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.simpleButton_Settings.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.simpleButton_Settings.ImageOptions.SvgImage = global::ZenviRio.Properties.Resources.Settings;
            this.simpleButton_Settings.ImageOptions.SvgImageSize = new System.Drawing.Size(25, 25);
            this.simpleButton_Settings.Name = "simpleButton_Settings";
            this.simpleButton_Settings.Click += new System.EventHandler(this.simpleButton_Settings_Click);
            this.simpleButton_Settings.MouseDown += new System.Windows.Forms.MouseEventHandler(this.simpleButton_Settings_MouseDown);
            // 
            // tileBar_SubPriorizationEngine
            // 
            this.tileBar_SubPriorizationEngine.AllowSelectedItem = true;
            this.tileBar_SubPriorizationEngine.AppearanceItem.Normal.FontSizeDelta = ((int)(resources.GetObject("tileBar_SubPriorizationEngine.AppearanceItem.Normal.FontSizeDelta")));
            this.tileBar_SubPriorizationEngine.AppearanceItem.Normal.Options.UseFont = true;
            this.tileBar_SubPriorizationEngine.DropDownOptions.BeakColor = System.Drawing.Color.Empty;
            this.tileBar_SubPriorizationEngine.Groups.Add(this.tileBarGroup_SubPriorizationEngine);
            this.tileBar_SubPriorizationEngine.IndentBetweenGroups = 5;
            this.tileBar_SubPriorizationEngine.IndentBetweenItems = 1;
            this.tileBar_SubPriorizationEngine.ItemPadding = new System.Windows.Forms.Padding(5);
            this.tileBar_SubPriorizationEngine.ItemSize = 22;
            resources.ApplyResources(this.tileBar_SubPriorizationEngine, "tileBar_SubPriorizationEngine");
            this.tileBar_SubPriorizationEngine.MaxId = 10;
            this.tileBar_SubPriorizationEngine.Name = "tileBar_SubPriorizationEngine";
            this.tileBar_SubPriorizationEngine.ScrollMode = DevExpress.XtraEditors.TileControlScrollMode.ScrollButtons;
            this.tileBar_SubPriorizationEngine.SelectedItem = this.tileBarItem_Apps;
            this.tileBar_SubPriorizationEngine.SelectionColor = System.Drawing.Color.Transparent;
            this.tileBar_SubPriorizationEngine.ShowGroupText = false;
            this.tileBar_SubPriorizationEngine.WideTileWidth = 80;
            // 
            // tileBarGroup_SubPriorizationEngine
            // 
            this.tileBarGroup_SubPriorizationEngine.Items.Add(this.tileBarItem_Apps);
            this.tileBarGroup_SubPriorizationEngine.Items.Add(this.tileBarItem_GroupBoost);
            this.tileBarGroup_SubPriorizationEngine.Name = "tileBarGroup_SubPriorizationEngine";
            // 
            // tileBarItem_Apps
            // 
            resources.ApplyResources(this.tileBarItem_Apps, "tileBarItem_Apps");
            this.tileBarItem_Apps.AppearanceItem.Selected.BackColor = System.Drawing.Color.Black;
            this.tileBarItem_Apps.AppearanceItem.Selected.BackColor2 = ((System.Drawing.Color)(resources.GetObject("tileBarItem_Apps.AppearanceItem.Selected.BackColor2")));
            this.tileBarItem_Apps.AppearanceItem.Selected.ForeColor = System.Drawing.Color.White;
            this.tileBarItem_Apps.AppearanceItem.Selected.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("tileBarItem_Apps.AppearanceItem.Selected.GradientMode")));
            this.tileBarItem_Apps.AppearanceItem.Selected.Options.UseBackColor = true;
            this.tileBarItem_Apps.AppearanceItem.Selected.Options.UseForeColor = true;
            this.tileBarItem_Apps.DropDownOptions.BeakColor = System.Drawing.Color.Empty;
            resources.ApplyResources(tileItemElement4, "tileItemElement4");
            tileItemElement4.TextAlignment = DevExpress.XtraEditors.TileItemContentAlignment.MiddleCenter;
            this.tileBarItem_Apps.Elements.Add(tileItemElement4);
            this.tileBarItem_Apps.Id = 5;
            this.tileBarItem_Apps.ItemSize = DevExpress.XtraBars.Navigation.TileBarItemSize.Wide;
            this.tileBarItem_Apps.Name = "tileBarItem_Apps";
            this.tileBarItem_Apps.ItemClick += new DevExpress.XtraEditors.TileItemClickEventHandler(this.tileBarItem_Apps_ItemClick);
            // 
            // tileBarItem_GroupBoost
            // 
            resources.ApplyResources(this.tileBarItem_GroupBoost, "tileBarItem_GroupBoost");
            this.tileBarItem_GroupBoost.AppearanceItem.Selected.BackColor = System.Drawing.Color.Black;
            this.tileBarItem_GroupBoost.AppearanceItem.Selected.BackColor2 = ((System.Drawing.Color)(resources.GetObject("tileBarItem_GroupBoost.AppearanceItem.Selected.BackColor2")));
            this.tileBarItem_GroupBoost.AppearanceItem.Selected.ForeColor = System.Drawing.Color.White;
            this.tileBarItem_GroupBoost.AppearanceItem.Selected.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("tileBarItem_GroupBoost.AppearanceItem.Selected.GradientMode")));
            this.tileBarItem_GroupBoost.AppearanceItem.Selected.Options.UseBackColor = true;
            this.tileBarItem_GroupBoost.AppearanceItem.Selected.Options.UseForeColor = true;
            this.tileBarItem_GroupBoost.DropDownOptions.BeakColor = System.Drawing.Color.Empty;
            resources.ApplyResources(tileItemElement5, "tileItemElement5");
            tileItemElement5.TextAlignment = DevExpress.XtraEditors.TileItemContentAlignment.MiddleCenter;
            this.tileBarItem_GroupBoost.Elements.Add(tileItemElement5);
            this.tileBarItem_GroupBoost.Id = 6;
            this.tileBarItem_GroupBoost.ItemSize = DevExpress.XtraBars.Navigation.TileBarItemSize.Wide;
            this.tileBarItem_GroupBoost.Name = "tileBarItem_GroupBoost";
            this.tileBarItem_GroupBoost.ItemClick += new DevExpress.XtraEditors.TileItemClickEventHandler(this.tileBarItem_GroupBoost_ItemClick);
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.EditValue = global::ZenviRio.Properties.Resources.Logo_ControlCenter;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Properties.AllowFocused = false;
            this.pictureBox1.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Properties.Appearance.Options.UseBackColor = true;
            this.pictureBox1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureBox1.Properties.ReadOnly = true;
            this.pictureBox1.Properties.ShowEditMenuItem = DevExpress.Utils.DefaultBoolean.False;
            this.pictureBox1.Properties.ShowMenu = false;
            this.pictureBox1.Properties.SvgImageSize = new System.Drawing.Size(172, 36);
            this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelControl_Header_MouseDown);
            // 
            // separatorControl1
            // 
            this.separatorControl1.BackColor = System.Drawing.Color.Transparent;
            this.separatorControl1.LineAlignment = DevExpress.XtraEditors.Alignment.Near;
            this.separatorControl1.LineColor = System.Drawing.Color.FromArgb(1, 115, 165);
            this.separatorControl1.LineThickness = 1;
            resources.ApplyResources(this.separatorControl1, "separatorControl1");
            this.separatorControl1.Name = "separatorControl1";
            // 
            // tileBar_SubNull
            // 
            this.tileBar_SubNull.DropDownOptions.BeakColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.tileBar_SubNull, "tileBar_SubNull");
            this.tileBar_SubNull.Name = "tileBar_SubNull";
            this.tileBar_SubNull.ScrollMode = DevExpress.XtraEditors.TileControlScrollMode.ScrollButtons;
            this.tileBar_SubNull.TabStop = false;
            // 
            // tileBar_SubDSXtend
            // 
            this.tileBar_SubDSXtend.AllowSelectedItem = true;
            this.tileBar_SubDSXtend.AppearanceItem.Normal.FontSizeDelta = ((int)(resources.GetObject("tileBar_SubDSXtend.AppearanceItem.Normal.FontSizeDelta")));
            this.tileBar_SubDSXtend.AppearanceItem.Normal.Options.UseFont = true;
            this.tileBar_SubDSXtend.DropDownOptions.BeakColor = System.Drawing.Color.Empty;
            this.tileBar_SubDSXtend.Groups.Add(this.tileBarGroup_SubDSXtend);
            this.tileBar_SubDSXtend.IndentBetweenGroups = 11;
            this.tileBar_SubDSXtend.IndentBetweenItems = 1;
            this.tileBar_SubDSXtend.ItemBorderVisibility = DevExpress.XtraEditors.TileItemBorderVisibility.Never;
            this.tileBar_SubDSXtend.ItemImageScaleMode = DevExpress.XtraEditors.TileItemImageScaleMode.Stretch;
            this.tileBar_SubDSXtend.ItemPadding = new System.Windows.Forms.Padding(5);
            this.tileBar_SubDSXtend.ItemSize = 22;
            resources.ApplyResources(this.tileBar_SubDSXtend, "tileBar_SubDSXtend");
            this.tileBar_SubDSXtend.MaxId = 10;
            this.tileBar_SubDSXtend.Name = "tileBar_SubDSXtend";
            this.tileBar_SubDSXtend.ScrollMode = DevExpress.XtraEditors.TileControlScrollMode.ScrollButtons;
            this.tileBar_SubDSXtend.SelectedItem = this.tileBarItem_DSPro;
            this.tileBar_SubDSXtend.SelectionColor = System.Drawing.Color.Transparent;
            this.tileBar_SubDSXtend.ShowGroupText = false;
            this.tileBar_SubDSXtend.WideTileWidth = 90;
            // 
            // tileBarGroup_SubDSXtend
            // 
            this.tileBarGroup_SubDSXtend.Items.Add(this.tileBarItem_DSPro);
            this.tileBarGroup_SubDSXtend.Items.Add(this.tileBarItem_WirelessXtend);
            this.tileBarGroup_SubDSXtend.Items.Add(this.tileBarItem_WiredXTend);
            this.tileBarGroup_SubDSXtend.Name = "tileBarGroup_SubDSXtend";
            // 
            // tileBarItem_DSPro
            // 
            resources.ApplyResources(this.tileBarItem_DSPro, "tileBarItem_DSPro");
            this.tileBarItem_DSPro.AppearanceItem.Selected.BackColor = System.Drawing.Color.Black;
            this.tileBarItem_DSPro.AppearanceItem.Selected.BackColor2 = ((System.Drawing.Color)(resources.GetObject("tileBarItem_DSPro.AppearanceItem.Selected.BackColor2")));
            this.tileBarItem_DSPro.AppearanceItem.Selected.ForeColor = System.Drawing.Color.White;
            this.tileBarItem_DSPro.AppearanceItem.Selected.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("tileBarItem_DSPro.AppearanceItem.Selected.GradientMode")));
            this.tileBarItem_DSPro.AppearanceItem.Selected.Options.UseBackColor = true;
            this.tileBarItem_DSPro.AppearanceItem.Selected.Options.UseForeColor = true;
            this.tileBarItem_DSPro.DropDownOptions.BeakColor = System.Drawing.Color.Empty;
            resources.ApplyResources(tileItemElement6, "tileItemElement6");
            tileItemElement6.TextAlignment = DevExpress.XtraEditors.TileItemContentAlignment.MiddleCenter;
            this.tileBarItem_DSPro.Elements.Add(tileItemElement6);
            this.tileBarItem_DSPro.Id = 5;
            this.tileBarItem_DSPro.ItemSize = DevExpress.XtraBars.Navigation.TileBarItemSize.Wide;
            this.tileBarItem_DSPro.Name = "tileBarItem_DSPro";
            this.tileBarItem_DSPro.ItemClick += new DevExpress.XtraEditors.TileItemClickEventHandler(this.tileBarItem_MultiInterface_ItemClick);
            // 
            // tileBarItem_WirelessXtend
            // 
            resources.ApplyResources(this.tileBarItem_WirelessXtend, "tileBarItem_WirelessXtend");
            this.tileBarItem_WirelessXtend.AppearanceItem.Selected.BackColor = System.Drawing.Color.Black;
            this.tileBarItem_WirelessXtend.AppearanceItem.Selected.BackColor2 = ((System.Drawing.Color)(resources.GetObject("tileBarItem_WirelessXtend.AppearanceItem.Selected.BackColor2")));
            this.tileBarItem_WirelessXtend.AppearanceItem.Selected.ForeColor = System.Drawing.Color.White;
            this.tileBarItem_WirelessXtend.AppearanceItem.Selected.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("tileBarItem_WirelessXtend.AppearanceItem.Selected.GradientMode")));
            this.tileBarItem_WirelessXtend.AppearanceItem.Selected.Options.UseBackColor = true;
            this.tileBarItem_WirelessXtend.AppearanceItem.Selected.Options.UseForeColor = true;
            this.tileBarItem_WirelessXtend.DropDownOptions.BeakColor = System.Drawing.Color.Empty;
            resources.ApplyResources(tileItemElement7, "tileItemElement7");
            tileItemElement7.TextAlignment = DevExpress.XtraEditors.TileItemContentAlignment.MiddleCenter;
            this.tileBarItem_WirelessXtend.Elements.Add(tileItemElement7);
            this.tileBarItem_WirelessXtend.Id = 6;
            this.tileBarItem_WirelessXtend.ItemSize = DevExpress.XtraBars.Navigation.TileBarItemSize.Wide;
            this.tileBarItem_WirelessXtend.Name = "tileBarItem_WirelessXtend";
            this.tileBarItem_WirelessXtend.ItemClick += new DevExpress.XtraEditors.TileItemClickEventHandler(this.tileBarItem_xTendWireless_ItemClick);
            // 
            // tileBarItem_WiredXTend
            // 
            resources.ApplyResources(this.tileBarItem_WiredXTend, "tileBarItem_WiredXTend");
            this.tileBarItem_WiredXTend.AppearanceItem.Selected.BackColor = System.Drawing.Color.Black;
            this.tileBarItem_WiredXTend.AppearanceItem.Selected.BackColor2 = ((System.Drawing.Color)(resources.GetObject("tileBarItem_WiredXTend.AppearanceItem.Selected.BackColor2")));
            this.tileBarItem_WiredXTend.AppearanceItem.Selected.ForeColor = System.Drawing.Color.White;
            this.tileBarItem_WiredXTend.AppearanceItem.Selected.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("tileBarItem_WiredXTend.AppearanceItem.Selected.GradientMode")));
            this.tileBarItem_WiredXTend.AppearanceItem.Selected.Options.UseBackColor = true;
            this.tileBarItem_WiredXTend.AppearanceItem.Selected.Options.UseForeColor = true;
            this.tileBarItem_WiredXTend.DropDownOptions.BeakColor = System.Drawing.Color.Empty;
            resources.ApplyResources(tileItemElement8, "tileItemElement8");
            tileItemElement8.TextAlignment = DevExpress.XtraEditors.TileItemContentAlignment.MiddleCenter;
            this.tileBarItem_WiredXTend.Elements.Add(tileItemElement8);
            this.tileBarItem_WiredXTend.Id = 7;
            this.tileBarItem_WiredXTend.ItemSize = DevExpress.XtraBars.Navigation.TileBarItemSize.Wide;
            this.tileBarItem_WiredXTend.Name = "tileBarItem_WiredXTend";
            this.tileBarItem_WiredXTend.ItemClick += new DevExpress.XtraEditors.TileItemClickEventHandler(this.tileBarItem_xTendWired_ItemClick);
            // 
            // tileBar_SubIntelligenceEngine
            // 
            this.tileBar_SubIntelligenceEngine.AllowSelectedItem = true;
            this.tileBar_SubIntelligenceEngine.AppearanceItem.Normal.FontSizeDelta = ((int)(resources.GetObject("tileBar_SubIntelligenceEngine.AppearanceItem.Normal.FontSizeDelta")));
            this.tileBar_SubIntelligenceEngine.AppearanceItem.Normal.Options.UseFont = true;
            this.tileBar_SubIntelligenceEngine.DropDownOptions.BeakColor = System.Drawing.Color.Empty;
            this.tileBar_SubIntelligenceEngine.Groups.Add(this.tileBarGroup_SubIntelligenceEngine);
            this.tileBar_SubIntelligenceEngine.IndentBetweenGroups = 5;
            this.tileBar_SubIntelligenceEngine.IndentBetweenItems = 1;
            this.tileBar_SubIntelligenceEngine.ItemPadding = new System.Windows.Forms.Padding(5);
            this.tileBar_SubIntelligenceEngine.ItemSize = 22;
            resources.ApplyResources(this.tileBar_SubIntelligenceEngine, "tileBar_SubIntelligenceEngine");
            this.tileBar_SubIntelligenceEngine.MaxId = 10;
            this.tileBar_SubIntelligenceEngine.Name = "tileBar_SubIntelligenceEngine";
            this.tileBar_SubIntelligenceEngine.ScrollMode = DevExpress.XtraEditors.TileControlScrollMode.ScrollButtons;
            this.tileBar_SubIntelligenceEngine.SelectedItem = this.tileBarItem_Recommendations;
            this.tileBar_SubIntelligenceEngine.SelectionColor = System.Drawing.Color.Transparent;
            this.tileBar_SubIntelligenceEngine.ShowGroupText = false;
            this.tileBar_SubIntelligenceEngine.WideTileWidth = 105;
            // 
            // tileBarGroup_SubIntelligenceEngine
            // 
            this.tileBarGroup_SubIntelligenceEngine.Items.Add(this.tileBarItem_Recommendations);
            this.tileBarGroup_SubIntelligenceEngine.Items.Add(this.tileBarItem_SmartAP);
            this.tileBarGroup_SubIntelligenceEngine.Items.Add(this.tileBarItem_WifiAnalyzer);
            this.tileBarGroup_SubIntelligenceEngine.Name = "tileBarGroup_SubIntelligenceEngine";
            // 
            // tileBarItem_Recommendations
            // 
            resources.ApplyResources(this.tileBarItem_Recommendations, "tileBarItem_Recommendations");
            this.tileBarItem_Recommendations.AppearanceItem.Selected.BackColor = System.Drawing.Color.Black;
            this.tileBarItem_Recommendations.AppearanceItem.Selected.BackColor2 = ((System.Drawing.Color)(resources.GetObject("tileBarItem_Recommendations.AppearanceItem.Selected.BackColor2")));
            this.tileBarItem_Recommendations.AppearanceItem.Selected.ForeColor = System.Drawing.Color.White;
            this.tileBarItem_Recommendations.AppearanceItem.Selected.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("tileBarItem_Recommendations.AppearanceItem.Selected.GradientMode")));
            this.tileBarItem_Recommendations.AppearanceItem.Selected.Options.UseBackColor = true;
            this.tileBarItem_Recommendations.AppearanceItem.Selected.Options.UseForeColor = true;
            this.tileBarItem_Recommendations.DropDownOptions.BeakColor = System.Drawing.Color.Empty;
            resources.ApplyResources(tileItemElement9, "tileItemElement9");
            tileItemElement9.TextAlignment = DevExpress.XtraEditors.TileItemContentAlignment.MiddleCenter;
            this.tileBarItem_Recommendations.Elements.Add(tileItemElement9);
            this.tileBarItem_Recommendations.Id = 5;
            this.tileBarItem_Recommendations.ItemSize = DevExpress.XtraBars.Navigation.TileBarItemSize.Wide;
            this.tileBarItem_Recommendations.Name = "tileBarItem_Recommendations";
            this.tileBarItem_Recommendations.ItemClick += new DevExpress.XtraEditors.TileItemClickEventHandler(this.tileBarItem_Notifications_ItemClick);
            // 
            // tileBarItem_SmartAP
            // 
            resources.ApplyResources(this.tileBarItem_SmartAP, "tileBarItem_SmartAP");
            this.tileBarItem_SmartAP.AppearanceItem.Selected.BackColor = System.Drawing.Color.Black;
            this.tileBarItem_SmartAP.AppearanceItem.Selected.BackColor2 = ((System.Drawing.Color)(resources.GetObject("tileBarItem_SmartAP.AppearanceItem.Selected.BackColor2")));
            this.tileBarItem_SmartAP.AppearanceItem.Selected.ForeColor = System.Drawing.Color.White;
            this.tileBarItem_SmartAP.AppearanceItem.Selected.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("tileBarItem_SmartAP.AppearanceItem.Selected.GradientMode")));
            this.tileBarItem_SmartAP.AppearanceItem.Selected.Options.UseBackColor = true;
            this.tileBarItem_SmartAP.AppearanceItem.Selected.Options.UseForeColor = true;
            this.tileBarItem_SmartAP.DropDownOptions.BeakColor = System.Drawing.Color.Empty;
            resources.ApplyResources(tileItemElement10, "tileItemElement10");
            tileItemElement10.TextAlignment = DevExpress.XtraEditors.TileItemContentAlignment.MiddleCenter;
            this.tileBarItem_SmartAP.Elements.Add(tileItemElement10);
            this.tileBarItem_SmartAP.Id = 6;
            this.tileBarItem_SmartAP.ItemSize = DevExpress.XtraBars.Navigation.TileBarItemSize.Wide;
            this.tileBarItem_SmartAP.Name = "tileBarItem_SmartAP";
            this.tileBarItem_SmartAP.ItemClick += new DevExpress.XtraEditors.TileItemClickEventHandler(this.tileBarItem_SmartAP_ItemClick);
            // 
            // tileBarItem_WifiAnalyzer
            // 
            resources.ApplyResources(this.tileBarItem_WifiAnalyzer, "tileBarItem_WifiAnalyzer");
            this.tileBarItem_WifiAnalyzer.AppearanceItem.Selected.BackColor = System.Drawing.Color.Black;
            this.tileBarItem_WifiAnalyzer.AppearanceItem.Selected.BackColor2 = ((System.Drawing.Color)(resources.GetObject("tileBarItem_WifiAnalyzer.AppearanceItem.Selected.BackColor2")));
            this.tileBarItem_WifiAnalyzer.AppearanceItem.Selected.ForeColor = System.Drawing.Color.White;
            this.tileBarItem_WifiAnalyzer.AppearanceItem.Selected.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("tileBarItem_WifiAnalyzer.AppearanceItem.Selected.GradientMode")));
            this.tileBarItem_WifiAnalyzer.AppearanceItem.Selected.Options.UseBackColor = true;
            this.tileBarItem_WifiAnalyzer.AppearanceItem.Selected.Options.UseForeColor = true;
            this.tileBarItem_WifiAnalyzer.DropDownOptions.BeakColor = System.Drawing.Color.Empty;
            resources.ApplyResources(tileItemElement11, "tileItemElement11");
            tileItemElement11.TextAlignment = DevExpress.XtraEditors.TileItemContentAlignment.MiddleCenter;
            this.tileBarItem_WifiAnalyzer.Elements.Add(tileItemElement11);
            this.tileBarItem_WifiAnalyzer.Id = 7;
            this.tileBarItem_WifiAnalyzer.ItemSize = DevExpress.XtraBars.Navigation.TileBarItemSize.Wide;
            this.tileBarItem_WifiAnalyzer.Name = "tileBarItem_WifiAnalyzer";
            this.tileBarItem_WifiAnalyzer.ItemClick += new DevExpress.XtraEditors.TileItemClickEventHandler(this.tileBarItem_Wifi_ItemClick);
            // 
            // tileBar_Top
            // 
            this.tileBar_Top.AllowSelectedItem = true;
            this.tileBar_Top.AppearanceItem.Normal.FontSizeDelta = ((int)(resources.GetObject("tileBar_Top.AppearanceItem.Normal.FontSizeDelta")));
            this.tileBar_Top.AppearanceItem.Normal.FontStyleDelta = ((System.Drawing.FontStyle)(resources.GetObject("tileBar_Top.AppearanceItem.Normal.FontStyleDelta")));
            this.tileBar_Top.AppearanceItem.Normal.Options.UseFont = true;
            this.tileBar_Top.BackColor = System.Drawing.Color.Transparent;
            this.tileBar_Top.DropDownOptions.BeakColor = System.Drawing.Color.Empty;
            this.tileBar_Top.Groups.Add(this.tileBarGroup_Top);
            this.tileBar_Top.IndentBetweenGroups = 11;
            this.tileBar_Top.IndentBetweenItems = 1;
            this.tileBar_Top.ItemBorderVisibility = DevExpress.XtraEditors.TileItemBorderVisibility.Never;
            this.tileBar_Top.ItemImageScaleMode = DevExpress.XtraEditors.TileItemImageScaleMode.Stretch;
            this.tileBar_Top.ItemPadding = new System.Windows.Forms.Padding(5);
            this.tileBar_Top.ItemSize = 22;
            resources.ApplyResources(this.tileBar_Top, "tileBar_Top");
            this.tileBar_Top.MaxId = 11;
            this.tileBar_Top.Name = "tileBar_Top";
            this.tileBar_Top.ScrollMode = DevExpress.XtraEditors.TileControlScrollMode.ScrollButtons;
            this.tileBar_Top.SelectedItem = this.tileBarItem_Dashboard;
            this.tileBar_Top.SelectionColor = System.Drawing.Color.Transparent;
            this.tileBar_Top.ShowGroupText = false;
            this.tileBar_Top.WideTileWidth = 152;
            // 
            // tileBarGroup_Top
            // 
            this.tileBarGroup_Top.Items.Add(this.tileBarItem_Dashboard);
            this.tileBarGroup_Top.Items.Add(this.tileBarItem_PriorizationEngine);
            this.tileBarGroup_Top.Items.Add(this.tileBarItem_IntelligenceEngine);
            this.tileBarGroup_Top.Items.Add(this.tileBarItem_DSXTend);
            this.tileBarGroup_Top.Items.Add(this.tileBarItem_Statistics);
            this.tileBarGroup_Top.Name = "tileBarGroup_Top";
            resources.ApplyResources(this.tileBarGroup_Top, "tileBarGroup_Top");
            // 
            // tileBarItem_Dashboard
            // 
            resources.ApplyResources(this.tileBarItem_Dashboard, "tileBarItem_Dashboard");
            this.tileBarItem_Dashboard.AppearanceItem.Disabled.Options.UseTextOptions = true;
            this.tileBarItem_Dashboard.AppearanceItem.Disabled.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
            this.tileBarItem_Dashboard.AppearanceItem.Hovered.Options.UseTextOptions = true;
            this.tileBarItem_Dashboard.AppearanceItem.Hovered.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
            this.tileBarItem_Dashboard.AppearanceItem.Normal.Options.UseTextOptions = true;
            this.tileBarItem_Dashboard.AppearanceItem.Normal.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
            this.tileBarItem_Dashboard.AppearanceItem.Pressed.Options.UseTextOptions = true;
            this.tileBarItem_Dashboard.AppearanceItem.Pressed.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
            this.tileBarItem_Dashboard.AppearanceItem.Selected.BackColor = System.Drawing.Color.Transparent;
            this.tileBarItem_Dashboard.AppearanceItem.Selected.BackColor2 = ((System.Drawing.Color)(resources.GetObject("tileBarItem_Dashboard.AppearanceItem.Selected.BackColor2")));
            this.tileBarItem_Dashboard.AppearanceItem.Selected.ForeColor = System.Drawing.Color.White;
            this.tileBarItem_Dashboard.AppearanceItem.Selected.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("tileBarItem_Dashboard.AppearanceItem.Selected.GradientMode")));
            this.tileBarItem_Dashboard.AppearanceItem.Selected.Options.UseBackColor = true;
            this.tileBarItem_Dashboard.AppearanceItem.Selected.Options.UseForeColor = true;
            this.tileBarItem_Dashboard.AppearanceItem.Selected.Options.UseTextOptions = true;
            this.tileBarItem_Dashboard.AppearanceItem.Selected.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
            this.tileBarItem_Dashboard.DropDownOptions.BeakColor = System.Drawing.Color.Empty;
            tileItemElement12.ImageOptions.ImageAlignment = DevExpress.XtraEditors.TileItemContentAlignment.Manual;
            tileItemElement12.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.TileControlImageToTextAlignment.Left;
            resources.ApplyResources(tileItemElement12, "tileItemElement12");
            tileItemElement12.TextAlignment = DevExpress.XtraEditors.TileItemContentAlignment.MiddleCenter;
            this.tileBarItem_Dashboard.Elements.Add(tileItemElement12);
            this.tileBarItem_Dashboard.Id = 5;
            this.tileBarItem_Dashboard.ItemSize = DevExpress.XtraBars.Navigation.TileBarItemSize.Wide;
            this.tileBarItem_Dashboard.Name = "tileBarItem_Dashboard";
            this.tileBarItem_Dashboard.ItemClick += new DevExpress.XtraEditors.TileItemClickEventHandler(this.tileBarItem_Dashboard_ItemClick);
            // 
            // tileBarItem_PriorizationEngine
            // 
            resources.ApplyResources(this.tileBarItem_PriorizationEngine, "tileBarItem_PriorizationEngine");
            this.tileBarItem_PriorizationEngine.AppearanceItem.Selected.BackColor = System.Drawing.Color.Black;
            this.tileBarItem_PriorizationEngine.AppearanceItem.Selected.BackColor2 = ((System.Drawing.Color)(resources.GetObject("tileBarItem_PriorizationEngine.AppearanceItem.Selected.BackColor2")));
            this.tileBarItem_PriorizationEngine.AppearanceItem.Selected.ForeColor = System.Drawing.Color.White;
            this.tileBarItem_PriorizationEngine.AppearanceItem.Selected.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("tileBarItem_PriorizationEngine.AppearanceItem.Selected.GradientMode")));
            this.tileBarItem_PriorizationEngine.AppearanceItem.Selected.Options.UseBackColor = true;
            this.tileBarItem_PriorizationEngine.AppearanceItem.Selected.Options.UseForeColor = true;
            this.tileBarItem_PriorizationEngine.DropDownOptions.BeakColor = System.Drawing.Color.Empty;
            resources.ApplyResources(tileItemElement13, "tileItemElement13");
            tileItemElement13.TextAlignment = DevExpress.XtraEditors.TileItemContentAlignment.MiddleCenter;
            this.tileBarItem_PriorizationEngine.Elements.Add(tileItemElement13);
            this.tileBarItem_PriorizationEngine.Id = 6;
            this.tileBarItem_PriorizationEngine.ItemSize = DevExpress.XtraBars.Navigation.TileBarItemSize.Wide;
            this.tileBarItem_PriorizationEngine.Name = "tileBarItem_PriorizationEngine";
            // 
            // tileBarItem_IntelligenceEngine
            // 
            resources.ApplyResources(this.tileBarItem_IntelligenceEngine, "tileBarItem_IntelligenceEngine");
            this.tileBarItem_IntelligenceEngine.AppearanceItem.Selected.BackColor = System.Drawing.Color.Black;
            this.tileBarItem_IntelligenceEngine.AppearanceItem.Selected.BackColor2 = ((System.Drawing.Color)(resources.GetObject("tileBarItem_IntelligenceEngine.AppearanceItem.Selected.BackColor2")));
            this.tileBarItem_IntelligenceEngine.AppearanceItem.Selected.ForeColor = System.Drawing.Color.White;
            this.tileBarItem_IntelligenceEngine.AppearanceItem.Selected.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("tileBarItem_IntelligenceEngine.AppearanceItem.Selected.GradientMode")));
            this.tileBarItem_IntelligenceEngine.AppearanceItem.Selected.Options.UseBackColor = true;
            this.tileBarItem_IntelligenceEngine.AppearanceItem.Selected.Options.UseForeColor = true;
            this.tileBarItem_IntelligenceEngine.DropDownOptions.BeakColor = System.Drawing.Color.Empty;
            resources.ApplyResources(tileItemElement14, "tileItemElement14");
            tileItemElement14.TextAlignment = DevExpress.XtraEditors.TileItemContentAlignment.MiddleCenter;
            this.tileBarItem_IntelligenceEngine.Elements.Add(tileItemElement14);
            this.tileBarItem_IntelligenceEngine.Id = 7;
            this.tileBarItem_IntelligenceEngine.ItemSize = DevExpress.XtraBars.Navigation.TileBarItemSize.Wide;
            this.tileBarItem_IntelligenceEngine.Name = "tileBarItem_IntelligenceEngine";
            // 
            // tileBarItem_DSXTend
            // 
            resources.ApplyResources(this.tileBarItem_DSXTend, "tileBarItem_DSXTend");
            this.tileBarItem_DSXTend.AppearanceItem.Selected.BackColor = System.Drawing.Color.Black;
            this.tileBarItem_DSXTend.AppearanceItem.Selected.BackColor2 = ((System.Drawing.Color)(resources.GetObject("tileBarItem_DSXTend.AppearanceItem.Selected.BackColor2")));
            this.tileBarItem_DSXTend.AppearanceItem.Selected.ForeColor = System.Drawing.Color.White;
            this.tileBarItem_DSXTend.AppearanceItem.Selected.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("tileBarItem_DSXTend.AppearanceItem.Selected.GradientMode")));
            this.tileBarItem_DSXTend.AppearanceItem.Selected.Options.UseBackColor = true;
            this.tileBarItem_DSXTend.AppearanceItem.Selected.Options.UseForeColor = true;
            this.tileBarItem_DSXTend.DropDownOptions.BeakColor = System.Drawing.Color.Empty;
            resources.ApplyResources(tileItemElement15, "tileItemElement15");
            tileItemElement15.TextAlignment = DevExpress.XtraEditors.TileItemContentAlignment.MiddleCenter;
            this.tileBarItem_DSXTend.Elements.Add(tileItemElement15);
            this.tileBarItem_DSXTend.Id = 8;
            this.tileBarItem_DSXTend.ItemSize = DevExpress.XtraBars.Navigation.TileBarItemSize.Wide;
            this.tileBarItem_DSXTend.Name = "tileBarItem_DSXTend";
            // 
            // tileBarItem_Statistics
            // 
            resources.ApplyResources(this.tileBarItem_Statistics, "tileBarItem_Statistics");
            this.tileBarItem_Statistics.AppearanceItem.Selected.BackColor = System.Drawing.Color.Black;
            this.tileBarItem_Statistics.AppearanceItem.Selected.BackColor2 = ((System.Drawing.Color)(resources.GetObject("tileBarItem_Statistics.AppearanceItem.Selected.BackColor2")));
            this.tileBarItem_Statistics.AppearanceItem.Selected.ForeColor = System.Drawing.Color.White;
            this.tileBarItem_Statistics.AppearanceItem.Selected.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("tileBarItem_Statistics.AppearanceItem.Selected.GradientMode")));
            this.tileBarItem_Statistics.AppearanceItem.Selected.Options.UseBackColor = true;
            this.tileBarItem_Statistics.AppearanceItem.Selected.Options.UseForeColor = true;
            this.tileBarItem_Statistics.DropDownOptions.BeakColor = System.Drawing.Color.Empty;
            resources.ApplyResources(tileItemElement16, "tileItemElement16");
            tileItemElement16.TextAlignment = DevExpress.XtraEditors.TileItemContentAlignment.MiddleCenter;
            this.tileBarItem_Statistics.Elements.Add(tileItemElement16);
            this.tileBarItem_Statistics.Id = 10;
            this.tileBarItem_Statistics.ItemSize = DevExpress.XtraBars.Navigation.TileBarItemSize.Wide;
            this.tileBarItem_Statistics.Name = "tileBarItem_Statistics";
            this.tileBarItem_Statistics.ItemClick += new DevExpress.XtraEditors.TileItemClickEventHandler(this.tileBarItem_Statistics_ItemClick);
            // 
            // tileBar_ApplicationMode
            // 
            this.tileBar_ApplicationMode.AllowSelectedItem = true;
            this.tileBar_ApplicationMode.DropDownOptions.BeakColor = System.Drawing.Color.Empty;
            this.tileBar_ApplicationMode.Groups.Add(this.tileBarGroup_ApplicationMode);
            this.tileBar_ApplicationMode.IndentBetweenItems = 1;
            this.tileBar_ApplicationMode.ItemBorderVisibility = DevExpress.XtraEditors.TileItemBorderVisibility.Always;
            this.tileBar_ApplicationMode.ItemImageAlignment = DevExpress.XtraEditors.TileItemContentAlignment.TopCenter;
            this.tileBar_ApplicationMode.ItemPadding = new System.Windows.Forms.Padding(0);
            this.tileBar_ApplicationMode.ItemSize = 80;
            resources.ApplyResources(this.tileBar_ApplicationMode, "tileBar_ApplicationMode");
            this.tileBar_ApplicationMode.MaxId = 2;
            this.tileBar_ApplicationMode.Name = "tileBar_ApplicationMode";
            this.tileBar_ApplicationMode.ScrollMode = DevExpress.XtraEditors.TileControlScrollMode.ScrollButtons;
            this.tileBar_ApplicationMode.SelectionColor = System.Drawing.Color.Transparent;
            this.tileBar_ApplicationMode.ShowGroupText = false;
            this.tileBar_ApplicationMode.WideTileWidth = 90;
            // 
            // tileBarGroup_ApplicationMode
            // 
            this.tileBarGroup_ApplicationMode.Items.Add(this.tileBarItem_AppModeGaming);
            this.tileBarGroup_ApplicationMode.Items.Add(this.tileBarItem_AppModeCreator);
            this.tileBarGroup_ApplicationMode.Name = "tileBarGroup_ApplicationMode";
            // 
            // tileBarItem_AppModeGaming
            // 
            this.tileBarItem_AppModeGaming.DropDownOptions.BeakColor = System.Drawing.Color.Empty;
            tileItemElement17.ImageOptions.ImageLocation = new System.Drawing.Point(0, 2);
            tileItemElement17.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.TileControlImageToTextAlignment.Top;
            tileItemElement17.ImageOptions.ImageToTextIndent = 1;
            tileItemElement17.ImageOptions.SvgImage = global::ZenviRio.Properties.Resources.GamingMode;
            tileItemElement17.ImageOptions.SvgImageSize = new System.Drawing.Size(35, 28);
            resources.ApplyResources(tileItemElement17, "tileItemElement17");
            tileItemElement17.TextAlignment = DevExpress.XtraEditors.TileItemContentAlignment.BottomCenter;
            this.tileBarItem_AppModeGaming.Elements.Add(tileItemElement17);
            this.tileBarItem_AppModeGaming.Id = 0;
            this.tileBarItem_AppModeGaming.ItemSize = DevExpress.XtraBars.Navigation.TileBarItemSize.Medium;
            this.tileBarItem_AppModeGaming.Name = "tileBarItem_AppModeGaming";
            this.tileBarItem_AppModeGaming.Padding = new System.Windows.Forms.Padding(10, 6, 5, 0);
            this.tileBarItem_AppModeGaming.ItemClick += new DevExpress.XtraEditors.TileItemClickEventHandler(this.tileBarItem_AppModeGame_ItemClick);
            // 
            // tileBarItem_AppModeCreator
            // 
            this.tileBarItem_AppModeCreator.DropDownOptions.BeakColor = System.Drawing.Color.Empty;
            tileItemElement18.ImageOptions.ImageLocation = new System.Drawing.Point(0, 2);
            tileItemElement18.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.TileControlImageToTextAlignment.Top;
            tileItemElement18.ImageOptions.ImageToTextIndent = 1;
            tileItemElement18.ImageOptions.SvgImage = global::ZenviRio.Properties.Resources.CreatorMode;
            tileItemElement18.ImageOptions.SvgImageSize = new System.Drawing.Size(35, 28);
            resources.ApplyResources(tileItemElement18, "tileItemElement18");
            tileItemElement18.TextAlignment = DevExpress.XtraEditors.TileItemContentAlignment.BottomCenter;
            this.tileBarItem_AppModeCreator.Elements.Add(tileItemElement18);
            this.tileBarItem_AppModeCreator.Id = 1;
            this.tileBarItem_AppModeCreator.Name = "tileBarItem_AppModeCreator";
            this.tileBarItem_AppModeCreator.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.tileBarItem_AppModeCreator.ItemClick += new DevExpress.XtraEditors.TileItemClickEventHandler(this.tileBarItem_AppModeCreator_ItemClick);
            // 
            // notifyIcon1
            // 
            resources.ApplyResources(this.notifyIcon1, "notifyIcon1");
            this.notifyIcon1.ContextMenuStrip = this.contextMenuStripTrayIcon;
            this.notifyIcon1.BalloonTipClicked += new System.EventHandler(this.notifyIcon1_BalloonTipClick);
            this.notifyIcon1.Click += new System.EventHandler(this.notifyIcon1_Click);
            // 
            // contextMenuStripTrayIcon
            // 
            this.contextMenuStripTrayIcon.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuStripTrayIcon.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.overviewToolStripMenuItem,
            this.applicationsToolStripMenuItem,
            this.groupBoostToolStripMenuItem,
            this.notificationsToolStripMenuItem,
            this.smartAPToolStripMenuItem,
            this.wiFiAnalyzerToolStripMenuItem,
            this.doubleshotProToolStripMenuItem,
            this.wiredXtendToolStripMenuItem,
            this.wirelessXTendToolStripMenuItem,
            this.statisticsToolStripMenuItem,
            this.settingsToolStripMenuItem,
            this.toolStripSeparator1,
            this.startDriverToolStripMenuItem,
            this.stopDriverToolStripMenuItem,
            this.toolStripSeparator2,
            this.quitToolStripMenuItem});
            this.contextMenuStripTrayIcon.Name = "contextMenuStripTrayIcon";
            resources.ApplyResources(this.contextMenuStripTrayIcon, "contextMenuStripTrayIcon");
            this.contextMenuStripTrayIcon.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripTrayIcon_Opening);
            // 
            // overviewToolStripMenuItem
            // 
            this.overviewToolStripMenuItem.Name = "overviewToolStripMenuItem";
            resources.ApplyResources(this.overviewToolStripMenuItem, "overviewToolStripMenuItem");
            this.overviewToolStripMenuItem.Click += new System.EventHandler(this.dashboardToolStripMenuItem_Click);
            // 
            // applicationsToolStripMenuItem
            // 
            this.applicationsToolStripMenuItem.Name = "applicationsToolStripMenuItem";
            resources.ApplyResources(this.applicationsToolStripMenuItem, "applicationsToolStripMenuItem");
            this.applicationsToolStripMenuItem.Click += new System.EventHandler(this.applicationsToolStripMenuItem_Click);
            // 
            // groupBoostToolStripMenuItem
            // 
            this.groupBoostToolStripMenuItem.Name = "groupBoostToolStripMenuItem";
            resources.ApplyResources(this.groupBoostToolStripMenuItem, "groupBoostToolStripMenuItem");
            this.groupBoostToolStripMenuItem.Click += new System.EventHandler(this.groupBoostToolStripMenuItem_Click);
            // 
            // notificationsToolStripMenuItem
            // 
            this.notificationsToolStripMenuItem.Name = "notificationsToolStripMenuItem";
            resources.ApplyResources(this.notificationsToolStripMenuItem, "notificationsToolStripMenuItem");
            this.notificationsToolStripMenuItem.Click += new System.EventHandler(this.notificationsToolStripMenuItem_Click);
            // 
            // smartAPToolStripMenuItem
            // 
            this.smartAPToolStripMenuItem.Name = "smartAPToolStripMenuItem";
            resources.ApplyResources(this.smartAPToolStripMenuItem, "smartAPToolStripMenuItem");
            this.smartAPToolStripMenuItem.Click += new System.EventHandler(this.smartAPToolStripMenuItem_Click);
            // 
            // wiFiAnalyzerToolStripMenuItem
            // 
            this.wiFiAnalyzerToolStripMenuItem.Name = "wiFiAnalyzerToolStripMenuItem";
            resources.ApplyResources(this.wiFiAnalyzerToolStripMenuItem, "wiFiAnalyzerToolStripMenuItem");
            this.wiFiAnalyzerToolStripMenuItem.Click += new System.EventHandler(this.wiFiAnalyzerToolStripMenuItem_Click);
            // 
            // doubleshotProToolStripMenuItem
            // 
            this.doubleshotProToolStripMenuItem.Name = "doubleshotProToolStripMenuItem";
            resources.ApplyResources(this.doubleshotProToolStripMenuItem, "doubleshotProToolStripMenuItem");
            this.doubleshotProToolStripMenuItem.Click += new System.EventHandler(this.doubleshotProToolStripMenuItem_Click);
            // 
            // wiredXtendToolStripMenuItem
            // 
            this.wiredXtendToolStripMenuItem.Name = "wiredXtendToolStripMenuItem";
            resources.ApplyResources(this.wiredXtendToolStripMenuItem, "wiredXtendToolStripMenuItem");
            this.wiredXtendToolStripMenuItem.Click += new System.EventHandler(this.wiredXtendToolStripMenuItem_Click);
            // 
            // wirelessXTendToolStripMenuItem
            // 
            this.wirelessXTendToolStripMenuItem.Name = "wirelessXTendToolStripMenuItem";
            resources.ApplyResources(this.wirelessXTendToolStripMenuItem, "wirelessXTendToolStripMenuItem");
            this.wirelessXTendToolStripMenuItem.Click += new System.EventHandler(this.wirelessXTendToolStripMenuItem_Click);
            // 
            // statisticsToolStripMenuItem
            // 
            this.statisticsToolStripMenuItem.Name = "statisticsToolStripMenuItem";
            resources.ApplyResources(this.statisticsToolStripMenuItem, "statisticsToolStripMenuItem");
            this.statisticsToolStripMenuItem.Click += new System.EventHandler(this.statisticsToolStripMenuItem_Click);
            // 
            // settingsToolStripMenuItem
            // 
            this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
            resources.ApplyResources(this.settingsToolStripMenuItem, "settingsToolStripMenuItem");
            this.settingsToolStripMenuItem.Click += new System.EventHandler(this.settingsToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // startDriverToolStripMenuItem
            // 
            resources.ApplyResources(this.startDriverToolStripMenuItem, "startDriverToolStripMenuItem");
            this.startDriverToolStripMenuItem.Name = "startDriverToolStripMenuItem";
            this.startDriverToolStripMenuItem.Click += new System.EventHandler(this.startDriverToolStripMenuItem_Click);
            // 
            // stopDriverToolStripMenuItem
            // 
            resources.ApplyResources(this.stopDriverToolStripMenuItem, "stopDriverToolStripMenuItem");
            this.stopDriverToolStripMenuItem.Name = "stopDriverToolStripMenuItem";
            this.stopDriverToolStripMenuItem.Click += new System.EventHandler(this.stopDriverToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // quitToolStripMenuItem
            // 
            this.quitToolStripMenuItem.Name = "quitToolStripMenuItem";
            resources.ApplyResources(this.quitToolStripMenuItem, "quitToolStripMenuItem");
            this.quitToolStripMenuItem.Click += new System.EventHandler(this.quitToolStripMenuItem_Click);
            // 
            // radialMenu1
            // 
            this.radialMenu1.AllowGlyphSkinning = true;
            this.radialMenu1.ItemAutoSize = DevExpress.XtraBars.Ribbon.RadialMenuItemAutoSize.None;
            this.radialMenu1.Manager = this.barManager1;
            this.radialMenu1.Name = "radialMenu1";
            // 
            // tileBarItem1
            // 
            this.tileBarItem1.AppearanceItem.Hovered.BackColor = System.Drawing.Color.FromArgb(100, 100, 100);
            this.tileBarItem1.AppearanceItem.Hovered.Font = ((System.Drawing.Font)(resources.GetObject("tileBarItem1.AppearanceItem.Hovered.Font")));
            this.tileBarItem1.AppearanceItem.Hovered.Options.UseBackColor = true;
            this.tileBarItem1.AppearanceItem.Hovered.Options.UseFont = true;
            this.tileBarItem1.AppearanceItem.Hovered.Options.UseTextOptions = true;
            this.tileBarItem1.AppearanceItem.Hovered.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.tileBarItem1.AppearanceItem.Normal.BackColor = System.Drawing.Color.FromArgb(80, 80, 75);
            this.tileBarItem1.AppearanceItem.Normal.Font = ((System.Drawing.Font)(resources.GetObject("tileBarItem1.AppearanceItem.Normal.Font")));
            this.tileBarItem1.AppearanceItem.Normal.Options.UseBackColor = true;
            this.tileBarItem1.AppearanceItem.Normal.Options.UseFont = true;
            this.tileBarItem1.AppearanceItem.Normal.Options.UseTextOptions = true;
            this.tileBarItem1.AppearanceItem.Normal.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.tileBarItem1.AppearanceItem.Pressed.Font = ((System.Drawing.Font)(resources.GetObject("tileBarItem1.AppearanceItem.Pressed.Font")));
            this.tileBarItem1.AppearanceItem.Pressed.Options.UseFont = true;
            this.tileBarItem1.AppearanceItem.Pressed.Options.UseTextOptions = true;
            this.tileBarItem1.AppearanceItem.Pressed.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.tileBarItem1.AppearanceItem.Selected.BackColor = System.Drawing.Color.FromArgb(0, 122, 204);
            this.tileBarItem1.AppearanceItem.Selected.Font = ((System.Drawing.Font)(resources.GetObject("tileBarItem1.AppearanceItem.Selected.Font")));
            this.tileBarItem1.AppearanceItem.Selected.Options.UseBackColor = true;
            this.tileBarItem1.AppearanceItem.Selected.Options.UseFont = true;
            this.tileBarItem1.AppearanceItem.Selected.Options.UseTextOptions = true;
            this.tileBarItem1.AppearanceItem.Selected.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.tileBarItem1.DropDownOptions.BeakColor = System.Drawing.Color.Empty;
            tileItemElement19.TextAlignment = DevExpress.XtraEditors.TileItemContentAlignment.BottomCenter;
            tileItemElement19.TextLocation = new System.Drawing.Point(0, -10);
            this.tileBarItem1.Elements.Add(tileItemElement19);
            this.tileBarItem1.Id = 5;
            this.tileBarItem1.ItemSize = DevExpress.XtraBars.Navigation.TileBarItemSize.Medium;
            this.tileBarItem1.Name = "tileBarItem1";
            // 
            // MainForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.panelControl_Body);
            this.Controls.Add(this.panelControl_Header);
            this.Controls.Add(this.panelControlServiceNotRunning);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("MainForm.IconOptions.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.SizeChanged += new System.EventHandler(this.MainForm_SizeChanged);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.MainForm_HelpRequested);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl_Body)).EndInit();
            this.panelControl_Body.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlServiceNotRunning)).EndInit();
            this.panelControlServiceNotRunning.ResumeLayout(false);
            this.panelControlServiceNotRunning.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl_Header)).EndInit();
            this.panelControl_Header.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.separatorControl1)).EndInit();
            this.contextMenuStripTrayIcon.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radialMenu1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManager1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private KillerUserControls.Panel_Skinned panelControl_Header;
        private DevExpress.XtraEditors.PanelControl panelControl_Body;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageOverview;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageApplications;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageNotifications;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageMultiInterface;
        private DevExpress.XtraTab.XtraTabPage xtraTabPagexTendWired;
        private DevExpress.XtraTab.XtraTabPage xtraTabPagexTendWireless;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageSettings;
        private DevExpress.XtraEditors.PanelControl panelControlServiceNotRunning;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripTrayIcon;
        private System.Windows.Forms.ToolStripMenuItem overviewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem applicationsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem wiFiAnalyzerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem settingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem quitToolStripMenuItem;
        private DevExpress.XtraBars.Navigation.TileBar tileBar_TitleBar;
        private DevExpress.XtraBars.Navigation.TileBarItem tileBarItem_Minimize;
        private DevExpress.XtraBars.Navigation.TileBarItem tileBarItem_MaximizeRestore;
        private DevExpress.XtraBars.Navigation.TileBarItem tileBarItem_Close;
        private DevExpress.XtraBars.Ribbon.RadialMenu radialMenu1;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private System.Windows.Forms.ToolStripMenuItem startDriverToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem stopDriverToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageSmartAP;
        private DevExpress.XtraEditors.SimpleButton simpleButton_Help;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageAddInTest;
        private DevExpress.XtraBars.Navigation.TileBarItem tileBarItem1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageGroupBoost;
        private System.Windows.Forms.ToolStripMenuItem groupBoostToolStripMenuItem;
        private DevExpress.XtraBars.Navigation.TileBar tileBar_ApplicationMode;
        private DevExpress.XtraBars.Navigation.TileBarGroup tileBarGroup_ApplicationMode;
        private DevExpress.XtraBars.Navigation.TileBarItem tileBarItem_AppModeCreator;
        private DevExpress.Utils.Behaviors.BehaviorManager behaviorManager1;
        private DevExpress.XtraBars.Navigation.TileBarItem tileBarItem_AppModeGaming;
        private System.Windows.Forms.ToolStripMenuItem notificationsToolStripMenuItem;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageWifi;
        private DevExpress.XtraBars.Navigation.TileBar tileBar_SubNull;
        private DevExpress.XtraBars.Navigation.TileBar tileBar_SubDSXtend;
        private DevExpress.XtraBars.Navigation.TileBarGroup tileBarGroup_SubDSXtend;
        private DevExpress.XtraBars.Navigation.TileBarItem tileBarItem_DSPro;
        private DevExpress.XtraBars.Navigation.TileBarItem tileBarItem_WirelessXtend;
        private DevExpress.XtraBars.Navigation.TileBarItem tileBarItem_WiredXTend;
        private DevExpress.XtraBars.Navigation.TileBar tileBar_SubIntelligenceEngine;
        private DevExpress.XtraBars.Navigation.TileBarGroup tileBarGroup_SubIntelligenceEngine;
        private DevExpress.XtraBars.Navigation.TileBarItem tileBarItem_Recommendations;
        private DevExpress.XtraBars.Navigation.TileBarItem tileBarItem_SmartAP;
        private DevExpress.XtraBars.Navigation.TileBarItem tileBarItem_WifiAnalyzer;
        private DevExpress.XtraBars.Navigation.TileBar tileBar_Top;
        private DevExpress.XtraBars.Navigation.TileBarGroup tileBarGroup_Top;
        private DevExpress.XtraBars.Navigation.TileBarItem tileBarItem_Dashboard;
        private DevExpress.XtraBars.Navigation.TileBarItem tileBarItem_PriorizationEngine;
        private DevExpress.XtraBars.Navigation.TileBarItem tileBarItem_IntelligenceEngine;
        private DevExpress.XtraBars.Navigation.TileBarItem tileBarItem_DSXTend;
        private DevExpress.XtraEditors.SeparatorControl separatorControl1;
        private DevExpress.XtraEditors.PictureEdit pictureBox1;
        private DevExpress.XtraBars.Navigation.TileBar tileBar_SubPriorizationEngine;
        private DevExpress.XtraBars.Navigation.TileBarGroup tileBarGroup_SubPriorizationEngine;
        private DevExpress.XtraBars.Navigation.TileBarItem tileBarItem_Apps;
        private DevExpress.XtraBars.Navigation.TileBarItem tileBarItem_GroupBoost;
        private DevExpress.XtraEditors.SimpleButton simpleButton_Settings;
        private DevExpress.XtraBars.Navigation.TileBarItem tileBarItem_Statistics;
        private System.Windows.Forms.ToolStripMenuItem smartAPToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem wiredXtendToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem wirelessXTendToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem doubleshotProToolStripMenuItem;
        private DevExpress.XtraBars.Navigation.TileBarGroup tileBarGroupTitleBar;
        private System.Windows.Forms.ToolStripMenuItem statisticsToolStripMenuItem;
    }
}
