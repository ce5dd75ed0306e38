namespace Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager
{
    partial class Main
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mnSynchronization = new System.Windows.Forms.MenuStrip();
            this.miActions = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.miSyncMode = new System.Windows.Forms.ToolStripMenuItem();
            this.miResetSecret = new System.Windows.Forms.ToolStripMenuItem();
            this.miHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.lblDBCloudOrg = new System.Windows.Forms.Label();
            this.pnlTitle = new System.Windows.Forms.Panel();
            this.timerDs = new System.Windows.Forms.Timer(this.components);
            this.pnlDSSync = new System.Windows.Forms.Panel();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.refreshF5ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpDocumentatonToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.miTestRun = new System.Windows.Forms.ToolStripMenuItem();
            this.imgList = new System.Windows.Forms.ImageList(this.components);
            this.miSyncNow = new System.Windows.Forms.ToolStripMenuItem();
            this.miSyncIncremental = new System.Windows.Forms.ToolStripMenuItem();
            this.miSyncFull = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTipDs = new System.Windows.Forms.ToolTip(this.components);
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.tbtnTestRun = new System.Windows.Forms.ToolStripButton();
            this.tbtnRefresh = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.tbtnEventViewer = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.tbtnSchedSyncNow = new System.Windows.Forms.ToolStripButton();
            this.dataGridViewImageColumn1 = new System.Windows.Forms.DataGridViewImageColumn();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvDsConnectors = new System.Windows.Forms.DataGridView();
            this.lbtCurrentDSSync = new System.Windows.Forms.Label();
            this.lbtDSConfigSummary = new System.Windows.Forms.Label();
            this.lbtDSConnectors = new System.Windows.Forms.Label();
            this.lblDSCurrentStats = new System.Windows.Forms.Label();
            this.lblDSSyncSchedule = new System.Windows.Forms.Label();
            this.lstDSConfig = new System.Windows.Forms.ListBox();
            this.lblDSLastSync = new System.Windows.Forms.Label();
            this.lblDSLastFullSync = new System.Windows.Forms.Label();
            this.lblDSNextSync = new System.Windows.Forms.Label();
            this.miEnableSynchronization = new System.Windows.Forms.ToolStripMenuItem();
            this.miPauseSync = new System.Windows.Forms.ToolStripMenuItem();
            this.miDisableSynchronization = new System.Windows.Forms.ToolStripMenuItem();
            this.pnlDSSyncInProgress = new Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager.RoundedPanel();
            this.pbDSSipProgress = new System.Windows.Forms.PictureBox();
            this.lblDSSipPhaseTask = new System.Windows.Forms.Label();
            this.lblDSSipStartTime = new System.Windows.Forms.Label();
            this.lblDSSipType = new System.Windows.Forms.Label();
            this.lblDSSipConnectorName = new System.Windows.Forms.Label();
            this.lblDSSyncInProgress = new System.Windows.Forms.Label();
            this.pbDSSipBullet = new System.Windows.Forms.PictureBox();
            this.roundedPanel1 = new Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager.RoundedPanel();
            this.lblDSCSStatus = new System.Windows.Forms.Label();
            this.lblDSCsStartLabel = new System.Windows.Forms.Label();
            this.lblDSCsTypeLabel = new System.Windows.Forms.Label();
            this.lblDSSipPhase = new System.Windows.Forms.Label();
            this.lblDSCsConnectorLabel = new System.Windows.Forms.Label();
            this.pnlDSLastIncrementalSync = new Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager.RoundedPanel();
            this.pnlDSLastIncrementalSyncSide = new Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager.RoundedPanel();
            this.lblDSLisTypeLabel = new System.Windows.Forms.Label();
            this.lblDSLisEndLabel = new System.Windows.Forms.Label();
            this.lblDSLisStartLabel = new System.Windows.Forms.Label();
            this.lblDSLisConnectorLabel = new System.Windows.Forms.Label();
            this.lblDSLisStatusLabel = new System.Windows.Forms.Label();
            this.lblDSLisStatus = new System.Windows.Forms.Label();
            this.lblDSLfsType = new System.Windows.Forms.Label();
            this.lblDSLisType = new System.Windows.Forms.Label();
            this.lblDSLfsStatus = new System.Windows.Forms.Label();
            this.lblDSLisFinishTime = new System.Windows.Forms.Label();
            this.lblDSLfsFinishTime = new System.Windows.Forms.Label();
            this.lblDSLisStartTime = new System.Windows.Forms.Label();
            this.lblDSLfsStartTime = new System.Windows.Forms.Label();
            this.pbDSLisBullet = new System.Windows.Forms.PictureBox();
            this.pbDSLfsBullet = new System.Windows.Forms.PictureBox();
            this.lblDSLfsConnectorName = new System.Windows.Forms.Label();
            this.lblDSLisConnectorName = new System.Windows.Forms.Label();
            this.pnlDSNextSync = new Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager.RoundedPanel();
            this.pnlDSNextSyncSide = new Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager.RoundedPanel();
            this.lblDSNsfLabel = new System.Windows.Forms.Label();
            this.lblDSNsiLabel = new System.Windows.Forms.Label();
            this.lblDSNsIncrementalStart = new System.Windows.Forms.Label();
            this.lblDSNsFullStart = new System.Windows.Forms.Label();
            this.pnlDSCurrentStatus = new Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager.RoundedPanel();
            this.pnlDSCurrentStatusSide = new Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager.RoundedPanel();
            this.lblDSCurrentSyncStatus = new System.Windows.Forms.Label();
            this.btnDSLisOverride = new System.Windows.Forms.Button();
            this.lblDSCssStatusLabel = new System.Windows.Forms.Label();
            this.pnlConfigSummary = new Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager.RoundedPanel();
            this.pnlDSCurrentStats = new Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager.RoundedPanel();
            this.pnlDSCurrentStatsSide = new Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager.RoundedPanel();
            this.lblDSGroupCountLabel = new System.Windows.Forms.Label();
            this.lblDSUserCountLabel = new System.Windows.Forms.Label();
            this.lblDSCsGroups = new System.Windows.Forms.Label();
            this.lblDSCsUsers = new System.Windows.Forms.Label();
            this.pnlDSConnectors = new Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager.RoundedPanel();
            this.pnlDSSyncSchedule = new Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager.RoundedPanel();
            this.pnlDSSyncScheduleSide = new Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager.RoundedPanel();
            this.lblDSSsIncremental = new System.Windows.Forms.Label();
            this.lblDSSsFull = new System.Windows.Forms.Label();
            this.lblDSSsfLabel = new System.Windows.Forms.Label();
            this.lblDSSsiLabel = new System.Windows.Forms.Label();
            this.lblDBOrgName = new System.Windows.Forms.Label();
            this.lblDBADDomainName = new System.Windows.Forms.Label();
            this.lblDBActiveDirectoryDomain = new System.Windows.Forms.Label();
            this.roundedPanel2 = new Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager.RoundedPanel();
            this.roundedPanel3 = new Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager.RoundedPanel();
            this.lblDSLfsTypeLabel = new System.Windows.Forms.Label();
            this.lblDSLfsEndLabel = new System.Windows.Forms.Label();
            this.lblDSLfsStartLabel = new System.Windows.Forms.Label();
            this.lblDSLfsConnectorLabel = new System.Windows.Forms.Label();
            this.lblDSLfsStatusLabel = new System.Windows.Forms.Label();
            this.colImg = new System.Windows.Forms.DataGridViewImageColumn();
            this.colConnector = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colLastConnection = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblCopyright = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pnlConfig = new System.Windows.Forms.Panel();
            this.miConfigActions = new System.Windows.Forms.TabControl();
            this.tabDashboard = new System.Windows.Forms.TabPage();
            this.tabConfiguration = new System.Windows.Forms.TabPage();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lblConfigADDomainName = new System.Windows.Forms.Label();
            this.lblConfigActiveDirectoryDomain = new System.Windows.Forms.Label();
            this.lblConfigOrgName = new System.Windows.Forms.Label();
            this.lblConfigCloudOrg = new System.Windows.Forms.Label();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.mnConfiguration = new System.Windows.Forms.MenuStrip();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem13 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem14 = new System.Windows.Forms.ToolStripMenuItem();
            this.configHelpDocumentatonToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.configAboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tbtnConfigLaunchEventViewer = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator21 = new System.Windows.Forms.ToolStripSeparator();
            this.tabCtlDSConfiguration = new System.Windows.Forms.TabControl();
            this.tabDSGeneral = new System.Windows.Forms.TabPage();
            this.txtDSConnectorName = new System.Windows.Forms.TextBox();
            this.gbDSDomainControllerAddress = new System.Windows.Forms.GroupBox();
            this.btnDSRemove = new System.Windows.Forms.Button();
            this.btnDSDown = new System.Windows.Forms.Button();
            this.btnDSUp = new System.Windows.Forms.Button();
            this.btnDSDCAdd = new System.Windows.Forms.Button();
            this.cboDSDCSelect = new System.Windows.Forms.ComboBox();
            this.lstDSPreferredDC = new System.Windows.Forms.ListBox();
            this.cboDSLogLevel = new System.Windows.Forms.ComboBox();
            this.lblDSLogLevel = new System.Windows.Forms.Label();
            this.lblDSConnectorName = new System.Windows.Forms.Label();
            this.tabDSObjectSelection = new System.Windows.Forms.TabPage();
            this.gbDSBaseDN = new System.Windows.Forms.GroupBox();
            this.lstDSBaseDN = new System.Windows.Forms.ListBox();
            this.btnDSSelectBaseDns = new System.Windows.Forms.Button();
            this.txtDSFilterUserProxies = new System.Windows.Forms.TextBox();
            this.txtDSFilterGroups = new System.Windows.Forms.TextBox();
            this.txtDSFilterUsers = new System.Windows.Forms.TextBox();
            this.lblDSLdapFilters = new System.Windows.Forms.Label();
            this.lblDSObjectType = new System.Windows.Forms.Label();
            this.chkDSObjectTypeUserProxies = new System.Windows.Forms.CheckBox();
            this.chkDSObjectTypeGroups = new System.Windows.Forms.CheckBox();
            this.chkDSObjectTypeUsers = new System.Windows.Forms.CheckBox();
            this.tabDSPolicy = new System.Windows.Forms.TabPage();
            this.chkDSDeleteThreshold = new System.Windows.Forms.CheckBox();
            this.txtDSObjectsToDelete = new System.Windows.Forms.TextBox();
            this.gbxDSDeleteThreshold = new System.Windows.Forms.GroupBox();
            this.lblDSDeletedObjects = new System.Windows.Forms.Label();
            this.lblDSDeleteObjectsBegin = new System.Windows.Forms.Label();
            this.tabDSSchedule = new System.Windows.Forms.TabPage();
            this.lbDSFailoverUnits = new System.Windows.Forms.Label();
            this.nudDSFailoverInterval = new System.Windows.Forms.NumericUpDown();
            this.lbDSFailoverInterval = new System.Windows.Forms.Label();
            this.gbDSFullSync = new System.Windows.Forms.GroupBox();
            this.cboDSFullSync = new System.Windows.Forms.ComboBox();
            this.cbDSSun = new System.Windows.Forms.CheckBox();
            this.cbDSMon = new System.Windows.Forms.CheckBox();
            this.cbDSTue = new System.Windows.Forms.CheckBox();
            this.cbDSWed = new System.Windows.Forms.CheckBox();
            this.cbDSThu = new System.Windows.Forms.CheckBox();
            this.cbDSFri = new System.Windows.Forms.CheckBox();
            this.cbDSSat = new System.Windows.Forms.CheckBox();
            this.cbDSAll = new System.Windows.Forms.CheckBox();
            this.lblDSOn = new System.Windows.Forms.Label();
            this.cbDSEnableFullSync = new System.Windows.Forms.CheckBox();
            this.lblDSIncrementalSyncUnits = new System.Windows.Forms.Label();
            this.nudDSIncrementalSyncInterval = new System.Windows.Forms.NumericUpDown();
            this.lblDSIncrementalSync = new System.Windows.Forms.Label();
            this.tabDSAttributeMapping = new System.Windows.Forms.TabPage();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tblDSProgressDetail = new System.Windows.Forms.TableLayoutPanel();
            this.lblDSProgressDetailMainTitle = new System.Windows.Forms.Label();
            this.lblDSProgressDetailPluginTitle = new System.Windows.Forms.Label();
            this.lblDSProgressDetailMainUpload = new System.Windows.Forms.Label();
            this.lblDSProgressDetailMainProcess = new System.Windows.Forms.Label();
            this.lblDSProgressDetailPluginUpload = new System.Windows.Forms.Label();
            this.lblDSProgressDetailPluginProcess = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.nudDSIncrementalSyncReportInterval = new System.Windows.Forms.NumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.troubleShootingMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cancelSyncJobMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fAQFrequentlyAskedQuestionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.configfAQFrequentlyAskedQuestionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.switchDomainToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setDomainPriorityItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lblWelcome = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.lblSignOut = new System.Windows.Forms.Label();
            this.gradientPanel1 = new global::GradientPanel.GradientPanel();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.lbTitle = new System.Windows.Forms.Label();
            this.lbSyncScheduleTip = new System.Windows.Forms.Label();
            this.lblDSCsSyncMode = new System.Windows.Forms.Label();
            this.lblDSCsSyncModeLabel = new System.Windows.Forms.Label();
            this.lblDSCsRooms = new System.Windows.Forms.Label();
            this.lblDSRoomCountLabel = new System.Windows.Forms.Label();
            this.chkDSIncldRoom = new System.Windows.Forms.CheckBox();
            this.mappingLstHost = new System.Windows.Forms.Integration.ElementHost();
            this.chbDSAutoUpgrade = new System.Windows.Forms.CheckBox();
            this.chbSSL = new System.Windows.Forms.CheckBox();
            this.TabNotification = new System.Windows.Forms.TabPage();
            this.Chk_EnableNotify = new System.Windows.Forms.CheckBox();
            this.Btn_RemoveNotify = new System.Windows.Forms.Button();
            this.Btn_AddNotify = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.PB_NotifyMails = new System.Windows.Forms.PictureBox();
            this.Lbl_NotifyStatusMsg = new System.Windows.Forms.Label();
            this.DGV_NotifyMails = new System.Windows.Forms.DataGridView();
            this.Mail = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.VerifyStatus = new System.Windows.Forms.DataGridViewImageColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDsConnectors)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbDSSipProgress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbDSSipBullet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbDSLisBullet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbDSLfsBullet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDSFailoverInterval)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDSIncrementalSyncInterval)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDSIncrementalSyncReportInterval)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PB_NotifyMails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DGV_NotifyMails)).BeginInit();
            this.mnSynchronization.SuspendLayout();
            this.pnlTitle.SuspendLayout();
            this.pnlDSSync.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.pnlDSSyncInProgress.SuspendLayout();
            this.roundedPanel1.SuspendLayout();
            this.pnlDSLastIncrementalSync.SuspendLayout();
            this.pnlDSLastIncrementalSyncSide.SuspendLayout();
            this.pnlDSNextSync.SuspendLayout();
            this.pnlDSNextSyncSide.SuspendLayout();
            this.pnlDSCurrentStatus.SuspendLayout();
            this.pnlDSCurrentStatusSide.SuspendLayout();
            this.pnlConfigSummary.SuspendLayout();
            this.pnlDSCurrentStats.SuspendLayout();
            this.pnlDSCurrentStatsSide.SuspendLayout();
            this.pnlDSConnectors.SuspendLayout();
            this.pnlDSSyncSchedule.SuspendLayout();
            this.pnlDSSyncScheduleSide.SuspendLayout();
            this.roundedPanel2.SuspendLayout();
            this.roundedPanel3.SuspendLayout();
            this.panel1.SuspendLayout();
            this.pnlConfig.SuspendLayout();
            this.miConfigActions.SuspendLayout();
            this.tabDashboard.SuspendLayout();
            this.tabConfiguration.SuspendLayout();
            this.panel2.SuspendLayout();
            this.mnConfiguration.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.tabCtlDSConfiguration.SuspendLayout();
            this.tabDSGeneral.SuspendLayout();
            this.gbDSDomainControllerAddress.SuspendLayout();
            this.tabDSObjectSelection.SuspendLayout();
            this.gbDSBaseDN.SuspendLayout();
            this.tabDSPolicy.SuspendLayout();
            this.gbxDSDeleteThreshold.SuspendLayout();
            this.tabDSSchedule.SuspendLayout();
            this.gbDSFullSync.SuspendLayout();
            this.tabDSAttributeMapping.SuspendLayout();
            this.tblDSProgressDetail.SuspendLayout();
            this.gradientPanel1.SuspendLayout();
            this.TabNotification.SuspendLayout();
            this.SuspendLayout();
            // 
            // mnSynchronization
            // 
            this.mnSynchronization.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miActions,
            this.miHelp});
            this.mnSynchronization.Name = "mnSynchronization";
            this.mnSynchronization.Dock = System.Windows.Forms.DockStyle.Top;
            // 
            // miActions
            // 
            this.miActions.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miSyncNow,
            this.cancelSyncJobMenuItem,
            this.toolStripSeparator1,
            this.miTestRun,
            this.toolStripMenuItem13,
            this.miSyncMode,
            this.toolStripSeparator2,
            this.miResetSecret,
            this.switchDomainToolStripMenuItem,
            this.setDomainPriorityItem,
            this.troubleShootingMenuItem,
            this.toolStripSeparator3,
            this.refreshF5ToolStripMenuItem,
            this.toolStripSeparator4,
            this.exitToolStripMenuItem});
            this.miActions.Name = "miActions";
            this.miActions.Text = Properties.Resources.AmpersandActions;
            // 
            // toolStripSeparator1
            // 
            // 
            // miSyncMode
            // 
            this.miSyncMode.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miEnableSynchronization,
            this.miPauseSync,
            this.miDisableSynchronization});
            this.miSyncMode.Name = "miSyncMode";
            this.miSyncMode.Text = Properties.Resources.SynchronizationMode;
            // 
            // miResetSecret
            // 
            this.miResetSecret.Name = "miResetSecret";
            this.miResetSecret.Text = Properties.Resources.AmpersandResetConnectorSecret;
            // 
            // miHelp
            // 
            this.miHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpDocumentatonToolStripMenuItem,
            this.fAQFrequentlyAskedQuestionsToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.miHelp.Name = "miHelp";
            this.miHelp.Text = Properties.Resources.AmpersandHelp;
            // 
            // lblDBCloudOrg
            // 
            this.lblDBCloudOrg.Name = "lblDBCloudOrg";
            this.lblDBCloudOrg.AutoSize = true;
            this.lblDBCloudOrg.Location = new System.Drawing.Point(16, 8);
            // 
            // pnlTitle
            // 
            this.pnlTitle.Controls.Add(this.lblDBCloudOrg);
            this.pnlTitle.Controls.Add(this.lblDBOrgName);
            this.pnlTitle.Controls.Add(this.lblDBActiveDirectoryDomain);
            this.pnlTitle.Controls.Add(this.lblDBADDomainName);
            this.pnlTitle.Name = "pnlTitle";
            this.pnlTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTitle.Height = 48;
            // 
            // timerDs
            // 
            this.timerDs.Interval = 5000;
            // 
            // pnlDSSync
            // 
            this.pnlDSSync.Controls.Add(this.lbtCurrentDSSync);
            this.pnlDSSync.Controls.Add(this.pnlDSSyncInProgress);
            this.pnlDSSync.Controls.Add(this.roundedPanel1);
            this.pnlDSSync.Controls.Add(this.pnlDSLastIncrementalSync);
            this.pnlDSSync.Controls.Add(this.roundedPanel2);
            this.pnlDSSync.Controls.Add(this.pnlDSNextSync);
            this.pnlDSSync.Controls.Add(this.pnlDSCurrentStatus);
            this.pnlDSSync.Controls.Add(this.lbSyncScheduleTip);
            this.pnlDSSync.Controls.Add(this.pnlDSSyncSchedule);
            this.pnlDSSync.Controls.Add(this.pnlDSCurrentStats);
            this.pnlDSSync.Controls.Add(this.pnlDSConnectors);
            this.pnlDSSync.Controls.Add(this.pnlConfigSummary);
            this.pnlDSSync.Name = "pnlDSSync";
            this.pnlDSSync.AutoScroll = true;
            this.pnlDSSync.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // toolStripSeparator3
            // 
            // 
            // refreshF5ToolStripMenuItem
            // 
            this.refreshF5ToolStripMenuItem.Name = "refreshF5ToolStripMenuItem";
            this.refreshF5ToolStripMenuItem.Text = Properties.Resources.RefreshF5;
            this.refreshF5ToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F5;
            // 
            // toolStripSeparator4
            // 
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Text = Properties.Resources.Exit;
            // 
            // helpDocumentatonToolStripMenuItem
            // 
            this.helpDocumentatonToolStripMenuItem.Name = "helpDocumentatonToolStripMenuItem";
            this.helpDocumentatonToolStripMenuItem.Text = Properties.Resources.AmpersandHelpDocument;
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Text = Properties.Resources.AmpersandAbout;
            // 
            // toolStripSeparator2
            // 
            // 
            // miTestRun
            // 
            this.miTestRun.Name = "miTestRun";
            this.miTestRun.Text = Properties.Resources.DryRun;
            // 
            // imgList
            // 
            this.imgList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imgList.ImageSize = new System.Drawing.Size(16, 16);
            this.imgList.Images.Add("bullet_green.gif", Resource.bullet_green);
            this.imgList.Images.Add("bullet_orange.gif", Resource.bullet_orange);
            this.imgList.Images.Add("bullet_red.gif", Resource.bullet_red);
            this.imgList.Images.Add("bullet_blue.gif", Resource.bullet_blue);
            // 
            // miSyncNow
            // 
            this.miSyncNow.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miSyncIncremental,
            this.miSyncFull});
            this.miSyncNow.Name = "miSyncNow";
            this.miSyncNow.Text = Properties.Resources.AmpersandSyncNow;
            // 
            // miSyncIncremental
            // 
            this.miSyncIncremental.Name = "miSyncIncremental";
            this.miSyncIncremental.Text = Properties.Resources.AmpersandIncremental;
            // 
            // miSyncFull
            // 
            this.miSyncFull.Name = "miSyncFull";
            this.miSyncFull.Text = Properties.Resources.AmpersandFull;
            // 
            // toolTipDs
            // 
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbtnRefresh,
            this.toolStripSeparator6,
            this.tbtnSchedSyncNow,
            this.toolStripSeparator7,
            this.tbtnTestRun,
            this.toolStripSeparator10,
            this.tbtnEventViewer,
            this.toolStripSeparator11,
            this.toolStripSeparator13});
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Dock = System.Windows.Forms.DockStyle.Top;
            // 
            // tbtnTestRun
            // 
            this.tbtnTestRun.Name = "tbtnTestRun";
            this.tbtnTestRun.Text = Properties.Resources.DryRun;
            this.tbtnTestRun.Image = Resource.test_run;
            // 
            // tbtnRefresh
            // 
            this.tbtnRefresh.Name = "tbtnRefresh";
            this.tbtnRefresh.Text = Properties.Resources.Refresh;
            this.tbtnRefresh.Image = Resource.refresh;
            // 
            // toolStripSeparator6
            // 
            // 
            // toolStripSeparator7
            // 
            // 
            // tbtnEventViewer
            // 
            this.tbtnEventViewer.Name = "tbtnEventViewer";
            this.tbtnEventViewer.Text = Properties.Resources.LaunchEventViewer;
            // 
            // toolStripSeparator11
            // 
            // 
            // toolStripSeparator13
            // 
            // 
            // toolStripSeparator10
            // 
            // 
            // tbtnSchedSyncNow
            // 
            this.tbtnSchedSyncNow.Name = "tbtnSchedSyncNow";
            this.tbtnSchedSyncNow.Text = Properties.Resources.SyncNow;
            // 
            // dataGridViewImageColumn1
            // 
            // 
            // dataGridViewTextBoxColumn1
            // 
            // 
            // dataGridViewTextBoxColumn2
            // 
            // 
            // dataGridViewTextBoxColumn3
            // 
            // 
            // dgvDsConnectors
            // 
            this.dgvDsConnectors.Name = "dgvDsConnectors";
            this.dgvDsConnectors.AllowUserToAddRows = false;
            this.dgvDsConnectors.AllowUserToDeleteRows = false;
            this.dgvDsConnectors.ReadOnly = true;
            this.dgvDsConnectors.RowHeadersVisible = false;
            this.dgvDsConnectors.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colImg,
            this.colConnector,
            this.colLastConnection});
            this.dgvDsConnectors.Location = new System.Drawing.Point(8, 24);
            this.dgvDsConnectors.Size = new System.Drawing.Size(400, 90);
            // 
            // lbtCurrentDSSync
            // 
            this.lbtCurrentDSSync.Name = "lbtCurrentDSSync";
            this.lbtCurrentDSSync.Text = Properties.Resources.CurrentSynchronizationStatus;
            this.lbtCurrentDSSync.AutoSize = true;
            this.lbtCurrentDSSync.Location = new System.Drawing.Point(8, 4);
            // 
            // lbtDSConfigSummary
            // 
            this.lbtDSConfigSummary.Name = "lbtDSConfigSummary";
            this.lbtDSConfigSummary.Text = Properties.Resources.ConfigurationSummary;
            this.lbtDSConfigSummary.AutoSize = true;
            this.lbtDSConfigSummary.Location = new System.Drawing.Point(16, 8);
            // 
            // lbtDSConnectors
            // 
            this.lbtDSConnectors.Name = "lbtDSConnectors";
            this.lbtDSConnectors.Text = Properties.Resources.Connectors;
            this.lbtDSConnectors.AutoSize = true;
            this.lbtDSConnectors.Location = new System.Drawing.Point(16, 8);
            // 
            // lblDSCurrentStats
            // 
            this.lblDSCurrentStats.Name = "lblDSCurrentStats";
            this.lblDSCurrentStats.Text = Properties.Resources.CloudStatistics;
            this.lblDSCurrentStats.AutoSize = true;
            this.lblDSCurrentStats.Location = new System.Drawing.Point(196, 8);
            // 
            // lblDSSyncSchedule
            // 
            this.lblDSSyncSchedule.Name = "lblDSSyncSchedule";
            this.lblDSSyncSchedule.Text = Properties.Resources.SynchronizationSchedule;
            this.lblDSSyncSchedule.AutoSize = true;
            this.lblDSSyncSchedule.Location = new System.Drawing.Point(196, 8);
            // 
            // lstDSConfig
            // 
            this.lstDSConfig.Name = "lstDSConfig";
            this.lstDSConfig.Location = new System.Drawing.Point(16, 36);
            this.lstDSConfig.Size = new System.Drawing.Size(360, 76);
            // 
            // lblDSLastSync
            // 
            this.lblDSLastSync.Name = "lblDSLastSync";
            this.lblDSLastSync.Text = Properties.Resources.LastSynchronization;
            this.lblDSLastSync.AutoSize = true;
            this.lblDSLastSync.Location = new System.Drawing.Point(196, 8);
            // 
            // lblDSLastFullSync
            // 
            this.lblDSLastFullSync.Name = "lblDSLastFullSync";
            this.lblDSLastFullSync.Text = "Last Full Synchronization";
            this.lblDSLastFullSync.AutoSize = true;
            this.lblDSLastFullSync.Location = new System.Drawing.Point(196, 8);
            // 
            // lblDSNextSync
            // 
            this.lblDSNextSync.Name = "lblDSNextSync";
            this.lblDSNextSync.Text = Properties.Resources.NextSynchronization;
            this.lblDSNextSync.AutoSize = true;
            this.lblDSNextSync.Location = new System.Drawing.Point(196, 8);
            // 
            // miEnableSynchronization
            // 
            this.miEnableSynchronization.Name = "miEnableSynchronization";
            this.miEnableSynchronization.Text = Properties.Resources.EnableSynchronization;
            // 
            // miPauseSync
            // 
            this.miPauseSync.Name = "miPauseSync";
            this.miPauseSync.Text = Properties.Resources.PauseSynchronization;
            // 
            // miDisableSynchronization
            // 
            this.miDisableSynchronization.Name = "miDisableSynchronization";
            this.miDisableSynchronization.Text = Properties.Resources.DisableSynchronization;
            // 
            // pnlDSSyncInProgress
            // 
            this.pnlDSSyncInProgress.Controls.Add(this.pbDSSipBullet);
            this.pnlDSSyncInProgress.Controls.Add(this.lblDSSyncInProgress);
            this.pnlDSSyncInProgress.Controls.Add(this.lblDSCsConnectorLabel);
            this.pnlDSSyncInProgress.Controls.Add(this.lblDSSipConnectorName);
            this.pnlDSSyncInProgress.Controls.Add(this.lblDSCsTypeLabel);
            this.pnlDSSyncInProgress.Controls.Add(this.lblDSSipType);
            this.pnlDSSyncInProgress.Controls.Add(this.lblDSCsStartLabel);
            this.pnlDSSyncInProgress.Controls.Add(this.lblDSSipStartTime);
            this.pnlDSSyncInProgress.Controls.Add(this.lblDSSipPhase);
            this.pnlDSSyncInProgress.Controls.Add(this.lblDSSipPhaseTask);
            this.pnlDSSyncInProgress.Controls.Add(this.pbDSSipProgress);
            this.pnlDSSyncInProgress.Name = "pnlDSSyncInProgress";
            this.pnlDSSyncInProgress.Location = new System.Drawing.Point(8, 24);
            this.pnlDSSyncInProgress.Size = new System.Drawing.Size(410, 120);
            // 
            // pbDSSipProgress
            // 
            this.pbDSSipProgress.Name = "pbDSSipProgress";
            this.pbDSSipProgress.Location = new System.Drawing.Point(176, 8);
            this.pbDSSipProgress.Size = new System.Drawing.Size(16, 16);
            // 
            // lblDSSipPhaseTask
            // 
            this.lblDSSipPhaseTask.Name = "lblDSSipPhaseTask";
            this.lblDSSipPhaseTask.AutoSize = true;
            this.lblDSSipPhaseTask.Location = new System.Drawing.Point(196, 88);
            // 
            // lblDSSipStartTime
            // 
            this.lblDSSipStartTime.Name = "lblDSSipStartTime";
            this.lblDSSipStartTime.AutoSize = true;
            this.lblDSSipStartTime.Location = new System.Drawing.Point(196, 68);
            // 
            // lblDSSipType
            // 
            this.lblDSSipType.Name = "lblDSSipType";
            this.lblDSSipType.AutoSize = true;
            this.lblDSSipType.Location = new System.Drawing.Point(196, 48);
            // 
            // lblDSSipConnectorName
            // 
            this.lblDSSipConnectorName.Name = "lblDSSipConnectorName";
            this.lblDSSipConnectorName.AutoSize = true;
            this.lblDSSipConnectorName.Location = new System.Drawing.Point(196, 28);
            // 
            // lblDSSyncInProgress
            // 
            this.lblDSSyncInProgress.Name = "lblDSSyncInProgress";
            this.lblDSSyncInProgress.AutoSize = true;
            this.lblDSSyncInProgress.Location = new System.Drawing.Point(196, 8);
            // 
            // pbDSSipBullet
            // 
            this.pbDSSipBullet.Name = "pbDSSipBullet";
            this.pbDSSipBullet.Location = new System.Drawing.Point(16, 8);
            this.pbDSSipBullet.Size = new System.Drawing.Size(16, 16);
            // 
            // roundedPanel1
            // 
            this.roundedPanel1.Controls.Add(this.lblDSCSStatus);
            this.roundedPanel1.Controls.Add(this.tblDSProgressDetail);
            this.roundedPanel1.Name = "roundedPanel1";
            this.roundedPanel1.Location = new System.Drawing.Point(428, 24);
            this.roundedPanel1.Size = new System.Drawing.Size(410, 120);
            // 
            // lblDSCSStatus
            // 
            this.lblDSCSStatus.Name = "lblDSCSStatus";
            this.lblDSCSStatus.AutoSize = true;
            this.lblDSCSStatus.Location = new System.Drawing.Point(16, 8);
            // 
            // lblDSCsStartLabel
            // 
            this.lblDSCsStartLabel.Name = "lblDSCsStartLabel";
            this.lblDSCsStartLabel.Text = Properties.Resources.Started;
            this.lblDSCsStartLabel.AutoSize = true;
            this.lblDSCsStartLabel.Location = new System.Drawing.Point(16, 68);
            // 
            // lblDSCsTypeLabel
            // 
            this.lblDSCsTypeLabel.Name = "lblDSCsTypeLabel";
            this.lblDSCsTypeLabel.Text = Properties.Resources.Type;
            this.lblDSCsTypeLabel.AutoSize = true;
            this.lblDSCsTypeLabel.Location = new System.Drawing.Point(16, 48);
            // 
            // lblDSSipPhase
            // 
            this.lblDSSipPhase.Name = "lblDSSipPhase";
            this.lblDSSipPhase.Text = Properties.Resources.Phase;
            this.lblDSSipPhase.AutoSize = true;
            this.lblDSSipPhase.Location = new System.Drawing.Point(16, 88);
            // 
            // lblDSCsConnectorLabel
            // 
            this.lblDSCsConnectorLabel.Name = "lblDSCsConnectorLabel";
            this.lblDSCsConnectorLabel.Text = Properties.Resources.Connector;
            this.lblDSCsConnectorLabel.AutoSize = true;
            this.lblDSCsConnectorLabel.Location = new System.Drawing.Point(16, 28);
            // 
            // pnlDSLastIncrementalSync
            // 
            this.pnlDSLastIncrementalSync.Controls.Add(this.pnlDSLastIncrementalSyncSide);
            this.pnlDSLastIncrementalSync.Controls.Add(this.lblDSLastSync);
            this.pnlDSLastIncrementalSync.Controls.Add(this.lblDSLisConnectorLabel);
            this.pnlDSLastIncrementalSync.Controls.Add(this.lblDSLisConnectorName);
            this.pnlDSLastIncrementalSync.Controls.Add(this.lblDSLisTypeLabel);
            this.pnlDSLastIncrementalSync.Controls.Add(this.lblDSLisType);
            this.pnlDSLastIncrementalSync.Controls.Add(this.lblDSLisStartLabel);
            this.pnlDSLastIncrementalSync.Controls.Add(this.lblDSLisStartTime);
            this.pnlDSLastIncrementalSync.Controls.Add(this.lblDSLisEndLabel);
            this.pnlDSLastIncrementalSync.Controls.Add(this.lblDSLisFinishTime);
            this.pnlDSLastIncrementalSync.Controls.Add(this.lblDSLisStatusLabel);
            this.pnlDSLastIncrementalSync.Controls.Add(this.pbDSLisBullet);
            this.pnlDSLastIncrementalSync.Controls.Add(this.lblDSLisStatus);
            this.pnlDSLastIncrementalSync.Controls.Add(this.btnDSLisOverride);
            this.pnlDSLastIncrementalSync.Name = "pnlDSLastIncrementalSync";
            this.pnlDSLastIncrementalSync.Location = new System.Drawing.Point(8, 154);
            this.pnlDSLastIncrementalSync.Size = new System.Drawing.Size(410, 120);
            // 
            // pnlDSLastIncrementalSyncSide
            // 
            this.pnlDSLastIncrementalSyncSide.Name = "pnlDSLastIncrementalSyncSide";
            this.pnlDSLastIncrementalSyncSide.Location = new System.Drawing.Point(0, 0);
            this.pnlDSLastIncrementalSyncSide.Size = new System.Drawing.Size(6, 120);
            // 
            // lblDSLisTypeLabel
            // 
            this.lblDSLisTypeLabel.Name = "lblDSLisTypeLabel";
            this.lblDSLisTypeLabel.Text = Properties.Resources.Type;
            this.lblDSLisTypeLabel.AutoSize = true;
            this.lblDSLisTypeLabel.Location = new System.Drawing.Point(16, 48);
            // 
            // lblDSLisEndLabel
            // 
            this.lblDSLisEndLabel.Name = "lblDSLisEndLabel";
            this.lblDSLisEndLabel.Text = Properties.Resources.Finished;
            this.lblDSLisEndLabel.AutoSize = true;
            this.lblDSLisEndLabel.Location = new System.Drawing.Point(16, 88);
            // 
            // lblDSLisStartLabel
            // 
            this.lblDSLisStartLabel.Name = "lblDSLisStartLabel";
            this.lblDSLisStartLabel.Text = Properties.Resources.Started;
            this.lblDSLisStartLabel.AutoSize = true;
            this.lblDSLisStartLabel.Location = new System.Drawing.Point(16, 68);
            // 
            // lblDSLisConnectorLabel
            // 
            this.lblDSLisConnectorLabel.Name = "lblDSLisConnectorLabel";
            this.lblDSLisConnectorLabel.Text = Properties.Resources.Connector;
            this.lblDSLisConnectorLabel.AutoSize = true;
            this.lblDSLisConnectorLabel.Location = new System.Drawing.Point(16, 28);
            // 
            // lblDSLisStatusLabel
            // 
            this.lblDSLisStatusLabel.Name = "lblDSLisStatusLabel";
            this.lblDSLisStatusLabel.Text = Properties.Resources.Status;
            this.lblDSLisStatusLabel.AutoSize = true;
            this.lblDSLisStatusLabel.Location = new System.Drawing.Point(16, 104);
            // 
            // lblDSLisStatus
            // 
            this.lblDSLisStatus.Name = "lblDSLisStatus";
            this.lblDSLisStatus.AutoSize = true;
            this.lblDSLisStatus.Location = new System.Drawing.Point(216, 104);
            // 
            // lblDSLfsType
            // 
            this.lblDSLfsType.Name = "lblDSLfsType";
            this.lblDSLfsType.AutoSize = true;
            this.lblDSLfsType.Location = new System.Drawing.Point(196, 48);
            // 
            // lblDSLisType
            // 
            this.lblDSLisType.Name = "lblDSLisType";
            this.lblDSLisType.AutoSize = true;
            this.lblDSLisType.Location = new System.Drawing.Point(196, 48);
            // 
            // lblDSLfsStatus
            // 
            this.lblDSLfsStatus.Name = "lblDSLfsStatus";
            this.lblDSLfsStatus.AutoSize = true;
            this.lblDSLfsStatus.Location = new System.Drawing.Point(216, 104);
            // 
            // lblDSLisFinishTime
            // 
            this.lblDSLisFinishTime.Name = "lblDSLisFinishTime";
            this.lblDSLisFinishTime.AutoSize = true;
            this.lblDSLisFinishTime.Location = new System.Drawing.Point(196, 88);
            // 
            // lblDSLfsFinishTime
            // 
            this.lblDSLfsFinishTime.Name = "lblDSLfsFinishTime";
            this.lblDSLfsFinishTime.AutoSize = true;
            this.lblDSLfsFinishTime.Location = new System.Drawing.Point(196, 88);
            // 
            // lblDSLisStartTime
            // 
            this.lblDSLisStartTime.Name = "lblDSLisStartTime";
            this.lblDSLisStartTime.AutoSize = true;
            this.lblDSLisStartTime.Location = new System.Drawing.Point(196, 68);
            // 
            // lblDSLfsStartTime
            // 
            this.lblDSLfsStartTime.Name = "lblDSLfsStartTime";
            this.lblDSLfsStartTime.AutoSize = true;
            this.lblDSLfsStartTime.Location = new System.Drawing.Point(196, 68);
            // 
            // pbDSLisBullet
            // 
            this.pbDSLisBullet.Name = "pbDSLisBullet";
            this.pbDSLisBullet.Location = new System.Drawing.Point(196, 104);
            this.pbDSLisBullet.Size = new System.Drawing.Size(16, 16);
            // 
            // pbDSLfsBullet
            // 
            this.pbDSLfsBullet.Name = "pbDSLfsBullet";
            this.pbDSLfsBullet.Location = new System.Drawing.Point(196, 104);
            this.pbDSLfsBullet.Size = new System.Drawing.Size(16, 16);
            // 
            // lblDSLfsConnectorName
            // 
            this.lblDSLfsConnectorName.Name = "lblDSLfsConnectorName";
            this.lblDSLfsConnectorName.AutoSize = true;
            this.lblDSLfsConnectorName.Location = new System.Drawing.Point(196, 28);
            // 
            // lblDSLisConnectorName
            // 
            this.lblDSLisConnectorName.Name = "lblDSLisConnectorName";
            this.lblDSLisConnectorName.AutoSize = true;
            this.lblDSLisConnectorName.Location = new System.Drawing.Point(196, 28);
            // 
            // pnlDSNextSync
            // 
            this.pnlDSNextSync.Controls.Add(this.pnlDSNextSyncSide);
            this.pnlDSNextSync.Controls.Add(this.lblDSNextSync);
            this.pnlDSNextSync.Controls.Add(this.lblDSNsiLabel);
            this.pnlDSNextSync.Controls.Add(this.lblDSNsIncrementalStart);
            this.pnlDSNextSync.Controls.Add(this.lblDSNsfLabel);
            this.pnlDSNextSync.Controls.Add(this.lblDSNsFullStart);
            this.pnlDSNextSync.Name = "pnlDSNextSync";
            this.pnlDSNextSync.Location = new System.Drawing.Point(8, 284);
            this.pnlDSNextSync.Size = new System.Drawing.Size(410, 120);
            // 
            // pnlDSNextSyncSide
            // 
            this.pnlDSNextSyncSide.Name = "pnlDSNextSyncSide";
            this.pnlDSNextSyncSide.Location = new System.Drawing.Point(0, 0);
            this.pnlDSNextSyncSide.Size = new System.Drawing.Size(6, 120);
            // 
            // lblDSNsfLabel
            // 
            this.lblDSNsfLabel.Name = "lblDSNsfLabel";
            this.lblDSNsfLabel.Text = Properties.Resources.Full;
            this.lblDSNsfLabel.AutoSize = true;
            this.lblDSNsfLabel.Location = new System.Drawing.Point(16, 48);
            // 
            // lblDSNsiLabel
            // 
            this.lblDSNsiLabel.Name = "lblDSNsiLabel";
            this.lblDSNsiLabel.Text = Properties.Resources.Incremental;
            this.lblDSNsiLabel.AutoSize = true;
            this.lblDSNsiLabel.Location = new System.Drawing.Point(16, 28);
            // 
            // lblDSNsIncrementalStart
            // 
            this.lblDSNsIncrementalStart.Name = "lblDSNsIncrementalStart";
            this.lblDSNsIncrementalStart.AutoSize = true;
            this.lblDSNsIncrementalStart.Location = new System.Drawing.Point(196, 28);
            // 
            // lblDSNsFullStart
            // 
            this.lblDSNsFullStart.Name = "lblDSNsFullStart";
            this.lblDSNsFullStart.AutoSize = true;
            this.lblDSNsFullStart.Location = new System.Drawing.Point(196, 48);
            // 
            // pnlDSCurrentStatus
            // 
            this.pnlDSCurrentStatus.Controls.Add(this.pnlDSCurrentStatusSide);
            this.pnlDSCurrentStatus.Controls.Add(this.lblDSCssStatusLabel);
            this.pnlDSCurrentStatus.Controls.Add(this.lblDSCurrentSyncStatus);
            this.pnlDSCurrentStatus.Controls.Add(this.lblDSCsSyncModeLabel);
            this.pnlDSCurrentStatus.Controls.Add(this.lblDSCsSyncMode);
            this.pnlDSCurrentStatus.Name = "pnlDSCurrentStatus";
            this.pnlDSCurrentStatus.Location = new System.Drawing.Point(428, 284);
            this.pnlDSCurrentStatus.Size = new System.Drawing.Size(410, 120);
            // 
            // pnlDSCurrentStatusSide
            // 
            this.pnlDSCurrentStatusSide.Name = "pnlDSCurrentStatusSide";
            this.pnlDSCurrentStatusSide.Location = new System.Drawing.Point(0, 0);
            this.pnlDSCurrentStatusSide.Size = new System.Drawing.Size(6, 120);
            // 
            // lblDSCurrentSyncStatus
            // 
            this.lblDSCurrentSyncStatus.Name = "lblDSCurrentSyncStatus";
            this.lblDSCurrentSyncStatus.AutoSize = true;
            this.lblDSCurrentSyncStatus.Location = new System.Drawing.Point(16, 28);
            // 
            // btnDSLisOverride
            // 
            this.btnDSLisOverride.Name = "btnDSLisOverride";
            this.btnDSLisOverride.Text = Properties.Resources.OverrideThreshold;
            this.btnDSLisOverride.Location = new System.Drawing.Point(16, 4);
            this.btnDSLisOverride.Size = new System.Drawing.Size(110, 23);
            // 
            // lblDSCssStatusLabel
            // 
            this.lblDSCssStatusLabel.Name = "lblDSCssStatusLabel";
            this.lblDSCssStatusLabel.Text = Properties.Resources.Status;
            this.lblDSCssStatusLabel.AutoSize = true;
            this.lblDSCssStatusLabel.Location = new System.Drawing.Point(196, 8);
            // 
            // pnlConfigSummary
            // 
            this.pnlConfigSummary.Controls.Add(this.lbtDSConfigSummary);
            this.pnlConfigSummary.Controls.Add(this.lstDSConfig);
            this.pnlConfigSummary.Name = "pnlConfigSummary";
            this.pnlConfigSummary.Location = new System.Drawing.Point(428, 544);
            this.pnlConfigSummary.Size = new System.Drawing.Size(410, 120);
            // 
            // pnlDSCurrentStats
            // 
            this.pnlDSCurrentStats.Controls.Add(this.pnlDSCurrentStatsSide);
            this.pnlDSCurrentStats.Controls.Add(this.lblDSCurrentStats);
            this.pnlDSCurrentStats.Controls.Add(this.lblDSUserCountLabel);
            this.pnlDSCurrentStats.Controls.Add(this.lblDSCsUsers);
            this.pnlDSCurrentStats.Controls.Add(this.lblDSGroupCountLabel);
            this.pnlDSCurrentStats.Controls.Add(this.lblDSCsGroups);
            this.pnlDSCurrentStats.Controls.Add(this.lblDSRoomCountLabel);
            this.pnlDSCurrentStats.Controls.Add(this.lblDSCsRooms);
            this.pnlDSCurrentStats.Name = "pnlDSCurrentStats";
            this.pnlDSCurrentStats.Location = new System.Drawing.Point(428, 414);
            this.pnlDSCurrentStats.Size = new System.Drawing.Size(410, 120);
            // 
            // pnlDSCurrentStatsSide
            // 
            this.pnlDSCurrentStatsSide.Name = "pnlDSCurrentStatsSide";
            this.pnlDSCurrentStatsSide.Location = new System.Drawing.Point(0, 0);
            this.pnlDSCurrentStatsSide.Size = new System.Drawing.Size(6, 120);
            // 
            // lblDSGroupCountLabel
            // 
            this.lblDSGroupCountLabel.Name = "lblDSGroupCountLabel";
            this.lblDSGroupCountLabel.Text = Properties.Resources.Groups;
            this.lblDSGroupCountLabel.AutoSize = true;
            this.lblDSGroupCountLabel.Location = new System.Drawing.Point(16, 48);
            // 
            // lblDSUserCountLabel
            // 
            this.lblDSUserCountLabel.Name = "lblDSUserCountLabel";
            this.lblDSUserCountLabel.Text = Properties.Resources.Users;
            this.lblDSUserCountLabel.AutoSize = true;
            this.lblDSUserCountLabel.Location = new System.Drawing.Point(16, 28);
            // 
            // lblDSCsGroups
            // 
            this.lblDSCsGroups.Name = "lblDSCsGroups";
            this.lblDSCsGroups.AutoSize = true;
            this.lblDSCsGroups.Location = new System.Drawing.Point(196, 48);
            // 
            // lblDSCsUsers
            // 
            this.lblDSCsUsers.Name = "lblDSCsUsers";
            this.lblDSCsUsers.AutoSize = true;
            this.lblDSCsUsers.Location = new System.Drawing.Point(196, 28);
            // 
            // pnlDSConnectors
            // 
            this.pnlDSConnectors.Controls.Add(this.lbtDSConnectors);
            this.pnlDSConnectors.Controls.Add(this.dgvDsConnectors);
            this.pnlDSConnectors.Name = "pnlDSConnectors";
            this.pnlDSConnectors.Location = new System.Drawing.Point(8, 544);
            this.pnlDSConnectors.Size = new System.Drawing.Size(410, 120);
            // 
            // pnlDSSyncSchedule
            // 
            this.pnlDSSyncSchedule.Controls.Add(this.pnlDSSyncScheduleSide);
            this.pnlDSSyncSchedule.Controls.Add(this.lblDSSyncSchedule);
            this.pnlDSSyncSchedule.Controls.Add(this.lblDSSsiLabel);
            this.pnlDSSyncSchedule.Controls.Add(this.lblDSSsIncremental);
            this.pnlDSSyncSchedule.Controls.Add(this.lblDSSsfLabel);
            this.pnlDSSyncSchedule.Controls.Add(this.lblDSSsFull);
            this.pnlDSSyncSchedule.Name = "pnlDSSyncSchedule";
            this.pnlDSSyncSchedule.Location = new System.Drawing.Point(8, 414);
            this.pnlDSSyncSchedule.Size = new System.Drawing.Size(410, 120);
            // 
            // pnlDSSyncScheduleSide
            // 
            this.pnlDSSyncScheduleSide.Name = "pnlDSSyncScheduleSide";
            this.pnlDSSyncScheduleSide.Location = new System.Drawing.Point(0, 0);
            this.pnlDSSyncScheduleSide.Size = new System.Drawing.Size(6, 120);
            // 
            // lblDSSsIncremental
            // 
            this.lblDSSsIncremental.Name = "lblDSSsIncremental";
            this.lblDSSsIncremental.AutoSize = true;
            this.lblDSSsIncremental.Location = new System.Drawing.Point(196, 28);
            // 
            // lblDSSsFull
            // 
            this.lblDSSsFull.Name = "lblDSSsFull";
            this.lblDSSsFull.AutoSize = true;
            this.lblDSSsFull.Location = new System.Drawing.Point(196, 48);
            // 
            // lblDSSsfLabel
            // 
            this.lblDSSsfLabel.Name = "lblDSSsfLabel";
            this.lblDSSsfLabel.Text = Properties.Resources.Full;
            this.lblDSSsfLabel.AutoSize = true;
            this.lblDSSsfLabel.Location = new System.Drawing.Point(16, 48);
            // 
            // lblDSSsiLabel
            // 
            this.lblDSSsiLabel.Name = "lblDSSsiLabel";
            this.lblDSSsiLabel.Text = Properties.Resources.Incremental;
            this.lblDSSsiLabel.AutoSize = true;
            this.lblDSSsiLabel.Location = new System.Drawing.Point(16, 28);
            // 
            // lblDBOrgName
            // 
            this.lblDBOrgName.Name = "lblDBOrgName";
            this.lblDBOrgName.AutoSize = true;
            this.lblDBOrgName.Location = new System.Drawing.Point(196, 8);
            // 
            // lblDBADDomainName
            // 
            this.lblDBADDomainName.Name = "lblDBADDomainName";
            this.lblDBADDomainName.AutoSize = true;
            this.lblDBADDomainName.Location = new System.Drawing.Point(196, 28);
            // 
            // lblDBActiveDirectoryDomain
            // 
            this.lblDBActiveDirectoryDomain.Name = "lblDBActiveDirectoryDomain";
            this.lblDBActiveDirectoryDomain.AutoSize = true;
            this.lblDBActiveDirectoryDomain.Location = new System.Drawing.Point(16, 28);
            // 
            // roundedPanel2
            // 
            this.roundedPanel2.Controls.Add(this.roundedPanel3);
            this.roundedPanel2.Controls.Add(this.lblDSLastFullSync);
            this.roundedPanel2.Controls.Add(this.lblDSLfsConnectorLabel);
            this.roundedPanel2.Controls.Add(this.lblDSLfsConnectorName);
            this.roundedPanel2.Controls.Add(this.lblDSLfsTypeLabel);
            this.roundedPanel2.Controls.Add(this.lblDSLfsType);
            this.roundedPanel2.Controls.Add(this.lblDSLfsStartLabel);
            this.roundedPanel2.Controls.Add(this.lblDSLfsStartTime);
            this.roundedPanel2.Controls.Add(this.lblDSLfsEndLabel);
            this.roundedPanel2.Controls.Add(this.lblDSLfsFinishTime);
            this.roundedPanel2.Controls.Add(this.lblDSLfsStatusLabel);
            this.roundedPanel2.Controls.Add(this.pbDSLfsBullet);
            this.roundedPanel2.Controls.Add(this.lblDSLfsStatus);
            this.roundedPanel2.Name = "roundedPanel2";
            this.roundedPanel2.Location = new System.Drawing.Point(428, 154);
            this.roundedPanel2.Size = new System.Drawing.Size(410, 120);
            // 
            // roundedPanel3
            // 
            this.roundedPanel3.Name = "roundedPanel3";
            this.roundedPanel3.Location = new System.Drawing.Point(0, 0);
            this.roundedPanel3.Size = new System.Drawing.Size(6, 120);
            // 
            // lblDSLfsTypeLabel
            // 
            this.lblDSLfsTypeLabel.Name = "lblDSLfsTypeLabel";
            this.lblDSLfsTypeLabel.Text = Properties.Resources.Type;
            this.lblDSLfsTypeLabel.AutoSize = true;
            this.lblDSLfsTypeLabel.Location = new System.Drawing.Point(16, 48);
            // 
            // lblDSLfsEndLabel
            // 
            this.lblDSLfsEndLabel.Name = "lblDSLfsEndLabel";
            this.lblDSLfsEndLabel.Text = Properties.Resources.Finished;
            this.lblDSLfsEndLabel.AutoSize = true;
            this.lblDSLfsEndLabel.Location = new System.Drawing.Point(16, 88);
            // 
            // lblDSLfsStartLabel
            // 
            this.lblDSLfsStartLabel.Name = "lblDSLfsStartLabel";
            this.lblDSLfsStartLabel.Text = Properties.Resources.Started;
            this.lblDSLfsStartLabel.AutoSize = true;
            this.lblDSLfsStartLabel.Location = new System.Drawing.Point(16, 68);
            // 
            // lblDSLfsConnectorLabel
            // 
            this.lblDSLfsConnectorLabel.Name = "lblDSLfsConnectorLabel";
            this.lblDSLfsConnectorLabel.Text = Properties.Resources.Connector;
            this.lblDSLfsConnectorLabel.AutoSize = true;
            this.lblDSLfsConnectorLabel.Location = new System.Drawing.Point(16, 28);
            // 
            // lblDSLfsStatusLabel
            // 
            this.lblDSLfsStatusLabel.Name = "lblDSLfsStatusLabel";
            this.lblDSLfsStatusLabel.Text = Properties.Resources.Status;
            this.lblDSLfsStatusLabel.AutoSize = true;
            this.lblDSLfsStatusLabel.Location = new System.Drawing.Point(16, 104);
            // 
            // colImg
            // 
            this.colImg.Name = "colImg";
            this.colImg.HeaderText = "";
            this.colImg.Width = 24;
            // 
            // colConnector
            // 
            this.colConnector.Name = "colConnector";
            this.colConnector.HeaderText = Properties.Resources.Connector;
            // 
            // colLastConnection
            // 
            this.colLastConnection.Name = "colLastConnection";
            this.colLastConnection.HeaderText = Properties.Resources.LastConnection;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Image = Resource.calranex_logo;
            this.pictureBox1.Location = new System.Drawing.Point(8, 4);
            this.pictureBox1.Size = new System.Drawing.Size(20, 20);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // lblCopyright
            // 
            this.lblCopyright.Name = "lblCopyright";
            this.lblCopyright.Text = Properties.Resources.Copyright;
            this.lblCopyright.AutoSize = true;
            this.lblCopyright.Location = new System.Drawing.Point(36, 8);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Controls.Add(this.lblCopyright);
            this.panel1.Name = "panel1";
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Height = 28;
            // 
            // pnlConfig
            // 
            this.pnlConfig.Size = new System.Drawing.Size(856, 467);
            this.pnlConfig.Controls.Add(this.tabCtlDSConfiguration);
            this.pnlConfig.Controls.Add(this.btnApply);
            this.pnlConfig.Controls.Add(this.btnCancel);
            this.pnlConfig.Name = "pnlConfig";
            this.pnlConfig.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // miConfigActions
            // 
            this.miConfigActions.Controls.Add(this.tabDashboard);
            this.miConfigActions.Controls.Add(this.tabConfiguration);
            this.miConfigActions.Name = "miConfigActions";
            this.miConfigActions.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // tabDashboard
            // 
            this.tabDashboard.Controls.Add(this.pnlDSSync);
            this.tabDashboard.Controls.Add(this.pnlTitle);
            this.tabDashboard.Controls.Add(this.toolStrip);
            this.tabDashboard.Controls.Add(this.mnSynchronization);
            this.tabDashboard.Name = "tabDashboard";
            this.tabDashboard.Text = "Dashboard";
            this.tabDashboard.UseVisualStyleBackColor = true;
            // 
            // tabConfiguration
            // 
            this.tabConfiguration.Controls.Add(this.pnlConfig);
            this.tabConfiguration.Controls.Add(this.panel2);
            this.tabConfiguration.Controls.Add(this.toolStrip1);
            this.tabConfiguration.Controls.Add(this.mnConfiguration);
            this.tabConfiguration.Name = "tabConfiguration";
            this.tabConfiguration.Text = Properties.Resources.Configuration;
            this.tabConfiguration.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.lblConfigCloudOrg);
            this.panel2.Controls.Add(this.lblConfigOrgName);
            this.panel2.Controls.Add(this.lblConfigActiveDirectoryDomain);
            this.panel2.Controls.Add(this.lblConfigADDomainName);
            this.panel2.Name = "panel2";
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Height = 48;
            // 
            // lblConfigADDomainName
            // 
            this.lblConfigADDomainName.Name = "lblConfigADDomainName";
            this.lblConfigADDomainName.AutoSize = true;
            this.lblConfigADDomainName.Location = new System.Drawing.Point(196, 28);
            // 
            // lblConfigActiveDirectoryDomain
            // 
            this.lblConfigActiveDirectoryDomain.Name = "lblConfigActiveDirectoryDomain";
            this.lblConfigActiveDirectoryDomain.AutoSize = true;
            this.lblConfigActiveDirectoryDomain.Location = new System.Drawing.Point(16, 28);
            // 
            // lblConfigOrgName
            // 
            this.lblConfigOrgName.Name = "lblConfigOrgName";
            this.lblConfigOrgName.AutoSize = true;
            this.lblConfigOrgName.Location = new System.Drawing.Point(196, 8);
            // 
            // lblConfigCloudOrg
            // 
            this.lblConfigCloudOrg.Name = "lblConfigCloudOrg";
            this.lblConfigCloudOrg.AutoSize = true;
            this.lblConfigCloudOrg.Location = new System.Drawing.Point(16, 8);
            // 
            // btnApply
            // 
            this.btnApply.Name = "btnApply";
            this.btnApply.Text = Properties.Resources.Apply;
            this.btnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnApply.Location = new System.Drawing.Point(692, 436);
            // 
            // btnCancel
            // 
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Text = Properties.Resources.Cancel;
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(773, 436);
            // 
            // mnConfiguration
            // 
            this.mnConfiguration.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.configHelpDocumentatonToolStripMenuItem,
            this.configfAQFrequentlyAskedQuestionsToolStripMenuItem,
            this.configAboutToolStripMenuItem});
            this.mnConfiguration.Name = "mnConfiguration";
            this.mnConfiguration.Dock = System.Windows.Forms.DockStyle.Top;
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem14});
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Text = Properties.Resources.AmpersandActions;
            // 
            // toolStripMenuItem13
            // 
            this.toolStripMenuItem13.Name = "toolStripMenuItem13";
            this.toolStripMenuItem13.Text = Properties.Resources.AmpersandConfigure;
            // 
            // toolStripMenuItem14
            // 
            this.toolStripMenuItem14.Name = "toolStripMenuItem14";
            this.toolStripMenuItem14.Text = Properties.Resources.Exit;
            // 
            // configHelpDocumentatonToolStripMenuItem
            // 
            this.configHelpDocumentatonToolStripMenuItem.Name = "configHelpDocumentatonToolStripMenuItem";
            this.configHelpDocumentatonToolStripMenuItem.Text = Properties.Resources.AmpersandHelpDocument;
            // 
            // configAboutToolStripMenuItem
            // 
            this.configAboutToolStripMenuItem.Name = "configAboutToolStripMenuItem";
            this.configAboutToolStripMenuItem.Text = Properties.Resources.AmpersandAbout;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbtnConfigLaunchEventViewer,
            this.toolStripSeparator21});
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Top;
            // 
            // tbtnConfigLaunchEventViewer
            // 
            this.tbtnConfigLaunchEventViewer.Name = "tbtnConfigLaunchEventViewer";
            this.tbtnConfigLaunchEventViewer.Text = Properties.Resources.LaunchEventViewer;
            // 
            // toolStripSeparator21
            // 
            // 
            // tabCtlDSConfiguration
            // 
            this.tabCtlDSConfiguration.Controls.Add(this.tabDSGeneral);
            this.tabCtlDSConfiguration.Controls.Add(this.tabDSObjectSelection);
            this.tabCtlDSConfiguration.Controls.Add(this.tabDSPolicy);
            this.tabCtlDSConfiguration.Controls.Add(this.tabDSSchedule);
            this.tabCtlDSConfiguration.Controls.Add(this.tabDSAttributeMapping);
            this.tabCtlDSConfiguration.Controls.Add(this.TabNotification);
            this.tabCtlDSConfiguration.Name = "tabCtlDSConfiguration";
            this.tabCtlDSConfiguration.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tabCtlDSConfiguration.Location = new System.Drawing.Point(8, 8);
            this.tabCtlDSConfiguration.Size = new System.Drawing.Size(840, 420);
            // 
            // tabDSGeneral
            // 
            this.tabDSGeneral.Controls.Add(this.lblDSConnectorName);
            this.tabDSGeneral.Controls.Add(this.txtDSConnectorName);
            this.tabDSGeneral.Controls.Add(this.chbDSAutoUpgrade);
            this.tabDSGeneral.Controls.Add(this.lblDSLogLevel);
            this.tabDSGeneral.Controls.Add(this.cboDSLogLevel);
            this.tabDSGeneral.Controls.Add(this.chbSSL);
            this.tabDSGeneral.Controls.Add(this.gbDSDomainControllerAddress);
            this.tabDSGeneral.Name = "tabDSGeneral";
            this.tabDSGeneral.Text = Properties.Resources.General;
            // 
            // txtDSConnectorName
            // 
            this.txtDSConnectorName.Name = "txtDSConnectorName";
            this.txtDSConnectorName.Location = new System.Drawing.Point(16, 36);
            // 
            // gbDSDomainControllerAddress
            // 
            this.gbDSDomainControllerAddress.Controls.Add(this.cboDSDCSelect);
            this.gbDSDomainControllerAddress.Controls.Add(this.btnDSDCAdd);
            this.gbDSDomainControllerAddress.Controls.Add(this.lstDSPreferredDC);
            this.gbDSDomainControllerAddress.Controls.Add(this.btnDSUp);
            this.gbDSDomainControllerAddress.Controls.Add(this.btnDSDown);
            this.gbDSDomainControllerAddress.Controls.Add(this.btnDSRemove);
            this.gbDSDomainControllerAddress.Name = "gbDSDomainControllerAddress";
            this.gbDSDomainControllerAddress.Text = Properties.Resources.PreferDCs;
            this.gbDSDomainControllerAddress.Location = new System.Drawing.Point(200, 8);
            this.gbDSDomainControllerAddress.Size = new System.Drawing.Size(520, 200);
            // 
            // btnDSRemove
            // 
            this.btnDSRemove.Name = "btnDSRemove";
            this.btnDSRemove.Text = Properties.Resources.Remove;
            this.btnDSRemove.Location = new System.Drawing.Point(384, 120);
            // 
            // btnDSDown
            // 
            this.btnDSDown.Name = "btnDSDown";
            this.btnDSDown.Text = Properties.Resources.Down;
            this.btnDSDown.Location = new System.Drawing.Point(384, 92);
            // 
            // btnDSUp
            // 
            this.btnDSUp.Name = "btnDSUp";
            this.btnDSUp.Text = Properties.Resources.Up;
            this.btnDSUp.Location = new System.Drawing.Point(384, 64);
            // 
            // btnDSDCAdd
            // 
            this.btnDSDCAdd.Name = "btnDSDCAdd";
            this.btnDSDCAdd.Text = Properties.Resources.Add;
            this.btnDSDCAdd.Location = new System.Drawing.Point(16, 36);
            // 
            // cboDSDCSelect
            // 
            this.cboDSDCSelect.Name = "cboDSDCSelect";
            this.cboDSDCSelect.Location = new System.Drawing.Point(16, 8);
            // 
            // lstDSPreferredDC
            // 
            this.lstDSPreferredDC.Name = "lstDSPreferredDC";
            this.lstDSPreferredDC.Location = new System.Drawing.Point(16, 64);
            this.lstDSPreferredDC.Size = new System.Drawing.Size(360, 100);
            // 
            // cboDSLogLevel
            // 
            this.cboDSLogLevel.Name = "cboDSLogLevel";
            this.cboDSLogLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDSLogLevel.Location = new System.Drawing.Point(16, 120);
            // 
            // lblDSLogLevel
            // 
            this.lblDSLogLevel.Name = "lblDSLogLevel";
            this.lblDSLogLevel.Text = Properties.Resources.LogLevel;
            this.lblDSLogLevel.AutoSize = true;
            this.lblDSLogLevel.Location = new System.Drawing.Point(16, 92);
            // 
            // lblDSConnectorName
            // 
            this.lblDSConnectorName.Name = "lblDSConnectorName";
            this.lblDSConnectorName.Text = Properties.Resources.ConnectorName;
            this.lblDSConnectorName.AutoSize = true;
            this.lblDSConnectorName.Location = new System.Drawing.Point(16, 8);
            // 
            // tabDSObjectSelection
            // 
            this.tabDSObjectSelection.Controls.Add(this.lblDSObjectType);
            this.tabDSObjectSelection.Controls.Add(this.chkDSObjectTypeUsers);
            this.tabDSObjectSelection.Controls.Add(this.chkDSObjectTypeGroups);
            this.tabDSObjectSelection.Controls.Add(this.chkDSObjectTypeUserProxies);
            this.tabDSObjectSelection.Controls.Add(this.chkDSIncldRoom);
            this.tabDSObjectSelection.Controls.Add(this.lblDSLdapFilters);
            this.tabDSObjectSelection.Controls.Add(this.txtDSFilterUsers);
            this.tabDSObjectSelection.Controls.Add(this.txtDSFilterGroups);
            this.tabDSObjectSelection.Controls.Add(this.txtDSFilterUserProxies);
            this.tabDSObjectSelection.Controls.Add(this.gbDSBaseDN);
            this.tabDSObjectSelection.Name = "tabDSObjectSelection";
            this.tabDSObjectSelection.Text = Properties.Resources.ObjectSelection;
            // 
            // gbDSBaseDN
            // 
            this.gbDSBaseDN.Controls.Add(this.lstDSBaseDN);
            this.gbDSBaseDN.Controls.Add(this.btnDSSelectBaseDns);
            this.gbDSBaseDN.Name = "gbDSBaseDN";
            this.gbDSBaseDN.Text = Properties.Resources.DistinguishedName;
            this.gbDSBaseDN.Location = new System.Drawing.Point(200, 8);
            this.gbDSBaseDN.Size = new System.Drawing.Size(520, 200);
            // 
            // lstDSBaseDN
            // 
            this.lstDSBaseDN.Name = "lstDSBaseDN";
            this.lstDSBaseDN.Location = new System.Drawing.Point(16, 8);
            this.lstDSBaseDN.Size = new System.Drawing.Size(360, 100);
            // 
            // btnDSSelectBaseDns
            // 
            this.btnDSSelectBaseDns.Name = "btnDSSelectBaseDns";
            this.btnDSSelectBaseDns.Text = Properties.Resources.Select;
            this.btnDSSelectBaseDns.Location = new System.Drawing.Point(384, 8);
            // 
            // txtDSFilterUserProxies
            // 
            this.txtDSFilterUserProxies.Name = "txtDSFilterUserProxies";
            this.txtDSFilterUserProxies.Location = new System.Drawing.Point(16, 232);
            // 
            // txtDSFilterGroups
            // 
            this.txtDSFilterGroups.Name = "txtDSFilterGroups";
            this.txtDSFilterGroups.Location = new System.Drawing.Point(16, 204);
            // 
            // txtDSFilterUsers
            // 
            this.txtDSFilterUsers.Name = "txtDSFilterUsers";
            this.txtDSFilterUsers.Location = new System.Drawing.Point(16, 176);
            // 
            // lblDSLdapFilters
            // 
            this.lblDSLdapFilters.Name = "lblDSLdapFilters";
            this.lblDSLdapFilters.Text = Properties.Resources.LDAPFilters;
            this.lblDSLdapFilters.AutoSize = true;
            this.lblDSLdapFilters.Location = new System.Drawing.Point(16, 148);
            // 
            // lblDSObjectType
            // 
            this.lblDSObjectType.Name = "lblDSObjectType";
            this.lblDSObjectType.Text = Properties.Resources.ObjectSelType;
            this.lblDSObjectType.AutoSize = true;
            this.lblDSObjectType.Location = new System.Drawing.Point(16, 8);
            // 
            // chkDSObjectTypeUserProxies
            // 
            this.chkDSObjectTypeUserProxies.Name = "chkDSObjectTypeUserProxies";
            this.chkDSObjectTypeUserProxies.Text = Properties.Resources.UserProxies;
            this.chkDSObjectTypeUserProxies.AutoSize = true;
            this.chkDSObjectTypeUserProxies.Location = new System.Drawing.Point(16, 92);
            // 
            // chkDSObjectTypeGroups
            // 
            this.chkDSObjectTypeGroups.Name = "chkDSObjectTypeGroups";
            this.chkDSObjectTypeGroups.Text = Properties.Resources.Groups;
            this.chkDSObjectTypeGroups.AutoSize = true;
            this.chkDSObjectTypeGroups.Location = new System.Drawing.Point(16, 64);
            // 
            // chkDSObjectTypeUsers
            // 
            this.chkDSObjectTypeUsers.Name = "chkDSObjectTypeUsers";
            this.chkDSObjectTypeUsers.Text = Properties.Resources.Users;
            this.chkDSObjectTypeUsers.AutoSize = true;
            this.chkDSObjectTypeUsers.Location = new System.Drawing.Point(16, 36);
            // 
            // tabDSPolicy
            // 
            this.tabDSPolicy.Controls.Add(this.chkDSDeleteThreshold);
            this.tabDSPolicy.Controls.Add(this.gbxDSDeleteThreshold);
            this.tabDSPolicy.Name = "tabDSPolicy";
            this.tabDSPolicy.Text = Properties.Resources.Policy;
            // 
            // chkDSDeleteThreshold
            // 
            this.chkDSDeleteThreshold.Name = "chkDSDeleteThreshold";
            this.chkDSDeleteThreshold.Text = Properties.Resources.EnableDeleteTrriger;
            this.chkDSDeleteThreshold.AutoSize = true;
            this.chkDSDeleteThreshold.Location = new System.Drawing.Point(24, 8);
            // 
            // txtDSObjectsToDelete
            // 
            this.txtDSObjectsToDelete.Name = "txtDSObjectsToDelete";
            this.txtDSObjectsToDelete.Location = new System.Drawing.Point(16, 64);
            // 
            // gbxDSDeleteThreshold
            // 
            this.gbxDSDeleteThreshold.Controls.Add(this.lblDSDeleteObjectsBegin);
            this.gbxDSDeleteThreshold.Controls.Add(this.txtDSObjectsToDelete);
            this.gbxDSDeleteThreshold.Controls.Add(this.lblDSDeletedObjects);
            this.gbxDSDeleteThreshold.Name = "gbxDSDeleteThreshold";
            this.gbxDSDeleteThreshold.Text = Properties.Resources.DeleteThreshold;
            this.gbxDSDeleteThreshold.Location = new System.Drawing.Point(16, 8);
            this.gbxDSDeleteThreshold.Size = new System.Drawing.Size(520, 200);
            // 
            // lblDSDeletedObjects
            // 
            this.lblDSDeletedObjects.Name = "lblDSDeletedObjects";
            this.lblDSDeletedObjects.Text = Properties.Resources.Objects;
            this.lblDSDeletedObjects.AutoSize = true;
            this.lblDSDeletedObjects.Location = new System.Drawing.Point(16, 92);
            // 
            // lblDSDeleteObjectsBegin
            // 
            this.lblDSDeleteObjectsBegin.Name = "lblDSDeleteObjectsBegin";
            this.lblDSDeleteObjectsBegin.Text = Properties.Resources.StopSyncIfMoreThan;
            this.lblDSDeleteObjectsBegin.AutoSize = true;
            this.lblDSDeleteObjectsBegin.Location = new System.Drawing.Point(16, 36);
            // 
            // tabDSSchedule
            // 
            this.tabDSSchedule.Controls.Add(this.lblDSIncrementalSync);
            this.tabDSSchedule.Controls.Add(this.nudDSIncrementalSyncInterval);
            this.tabDSSchedule.Controls.Add(this.lblDSIncrementalSyncUnits);
            this.tabDSSchedule.Controls.Add(this.label4);
            this.tabDSSchedule.Controls.Add(this.nudDSIncrementalSyncReportInterval);
            this.tabDSSchedule.Controls.Add(this.label5);
            this.tabDSSchedule.Controls.Add(this.label6);
            this.tabDSSchedule.Controls.Add(this.lbDSFailoverInterval);
            this.tabDSSchedule.Controls.Add(this.nudDSFailoverInterval);
            this.tabDSSchedule.Controls.Add(this.lbDSFailoverUnits);
            this.tabDSSchedule.Controls.Add(this.cbDSEnableFullSync);
            this.tabDSSchedule.Controls.Add(this.gbDSFullSync);
            this.tabDSSchedule.Name = "tabDSSchedule";
            this.tabDSSchedule.Text = Properties.Resources.Schedule;
            // 
            // lbDSFailoverUnits
            // 
            this.lbDSFailoverUnits.Name = "lbDSFailoverUnits";
            this.lbDSFailoverUnits.Text = "min";
            this.lbDSFailoverUnits.AutoSize = true;
            this.lbDSFailoverUnits.Location = new System.Drawing.Point(328, 107);
            // 
            // nudDSFailoverInterval
            // 
            this.nudDSFailoverInterval.Name = "nudDSFailoverInterval";
            this.nudDSFailoverInterval.Maximum = new decimal(new int[] { 86400, 0, 0, 0 });
            this.nudDSFailoverInterval.Location = new System.Drawing.Point(200, 104);
            // 
            // lbDSFailoverInterval
            // 
            this.lbDSFailoverInterval.Name = "lbDSFailoverInterval";
            this.lbDSFailoverInterval.Text = "Failover interval";
            this.lbDSFailoverInterval.AutoSize = true;
            this.lbDSFailoverInterval.Location = new System.Drawing.Point(16, 107);
            // 
            // gbDSFullSync
            // 
            this.gbDSFullSync.Controls.Add(this.lblDSOn);
            this.gbDSFullSync.Controls.Add(this.cbDSAll);
            this.gbDSFullSync.Controls.Add(this.cbDSSun);
            this.gbDSFullSync.Controls.Add(this.cbDSMon);
            this.gbDSFullSync.Controls.Add(this.cbDSTue);
            this.gbDSFullSync.Controls.Add(this.cbDSWed);
            this.gbDSFullSync.Controls.Add(this.cbDSThu);
            this.gbDSFullSync.Controls.Add(this.cbDSFri);
            this.gbDSFullSync.Controls.Add(this.cbDSSat);
            this.gbDSFullSync.Controls.Add(this.label1);
            this.gbDSFullSync.Controls.Add(this.cboDSFullSync);
            this.gbDSFullSync.Name = "gbDSFullSync";
            this.gbDSFullSync.Text = "Full Synchronization";
            this.gbDSFullSync.Location = new System.Drawing.Point(16, 136);
            this.gbDSFullSync.Size = new System.Drawing.Size(520, 200);
            // 
            // cboDSFullSync
            // 
            this.cboDSFullSync.Name = "cboDSFullSync";
            this.cboDSFullSync.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDSFullSync.Location = new System.Drawing.Point(264, 90);
            // 
            // cbDSSun
            // 
            this.cbDSSun.Name = "cbDSSun";
            this.cbDSSun.Text = "Sun";
            this.cbDSSun.AutoSize = true;
            this.cbDSSun.Location = new System.Drawing.Point(16, 92);
            // 
            // cbDSMon
            // 
            this.cbDSMon.Name = "cbDSMon";
            this.cbDSMon.Text = "Mon";
            this.cbDSMon.AutoSize = true;
            this.cbDSMon.Location = new System.Drawing.Point(16, 120);
            // 
            // cbDSTue
            // 
            this.cbDSTue.Name = "cbDSTue";
            this.cbDSTue.Text = "Tue";
            this.cbDSTue.AutoSize = true;
            this.cbDSTue.Location = new System.Drawing.Point(16, 148);
            // 
            // cbDSWed
            // 
            this.cbDSWed.Name = "cbDSWed";
            this.cbDSWed.Text = "Wed";
            this.cbDSWed.AutoSize = true;
            this.cbDSWed.Location = new System.Drawing.Point(16, 176);
            // 
            // cbDSThu
            // 
            this.cbDSThu.Name = "cbDSThu";
            this.cbDSThu.Text = "Thu";
            this.cbDSThu.AutoSize = true;
            this.cbDSThu.Location = new System.Drawing.Point(120, 92);
            // 
            // cbDSFri
            // 
            this.cbDSFri.Name = "cbDSFri";
            this.cbDSFri.Text = "Fri";
            this.cbDSFri.AutoSize = true;
            this.cbDSFri.Location = new System.Drawing.Point(120, 120);
            // 
            // cbDSSat
            // 
            this.cbDSSat.Name = "cbDSSat";
            this.cbDSSat.Text = "Sat";
            this.cbDSSat.AutoSize = true;
            this.cbDSSat.Location = new System.Drawing.Point(120, 148);
            // 
            // cbDSAll
            // 
            this.cbDSAll.Name = "cbDSAll";
            this.cbDSAll.Text = "All";
            this.cbDSAll.AutoSize = true;
            this.cbDSAll.Location = new System.Drawing.Point(16, 64);
            // 
            // lblDSOn
            // 
            this.lblDSOn.Name = "lblDSOn";
            this.lblDSOn.Text = Properties.Resources.On;
            this.lblDSOn.AutoSize = true;
            this.lblDSOn.Location = new System.Drawing.Point(16, 36);
            // 
            // cbDSEnableFullSync
            // 
            this.cbDSEnableFullSync.Name = "cbDSEnableFullSync";
            this.cbDSEnableFullSync.Text = Properties.Resources.EnableFulSyncSchedule;
            this.cbDSEnableFullSync.AutoSize = true;
            this.cbDSEnableFullSync.Location = new System.Drawing.Point(24, 136);
            // 
            // lblDSIncrementalSyncUnits
            // 
            this.lblDSIncrementalSyncUnits.Name = "lblDSIncrementalSyncUnits";
            this.lblDSIncrementalSyncUnits.Text = Properties.Resources.Miniutes;
            this.lblDSIncrementalSyncUnits.AutoSize = true;
            this.lblDSIncrementalSyncUnits.Location = new System.Drawing.Point(328, 19);
            // 
            // nudDSIncrementalSyncInterval
            // 
            this.nudDSIncrementalSyncInterval.Name = "nudDSIncrementalSyncInterval";
            this.nudDSIncrementalSyncInterval.Maximum = new decimal(new int[] { 1440, 0, 0, 0 });
            this.nudDSIncrementalSyncInterval.Location = new System.Drawing.Point(200, 16);
            // 
            // lblDSIncrementalSync
            // 
            this.lblDSIncrementalSync.Name = "lblDSIncrementalSync";
            this.lblDSIncrementalSync.Text = Properties.Resources.IncrementalSyncInterval;
            this.lblDSIncrementalSync.AutoSize = true;
            this.lblDSIncrementalSync.Location = new System.Drawing.Point(16, 19);
            // 
            // tabDSAttributeMapping
            // 
            this.tabDSAttributeMapping.Controls.Add(this.mappingLstHost);
            this.tabDSAttributeMapping.Controls.Add(this.label2);
            this.tabDSAttributeMapping.Controls.Add(this.label3);
            this.tabDSAttributeMapping.Name = "tabDSAttributeMapping";
            this.tabDSAttributeMapping.Text = Properties.Resources.UserAttributeMapping;
            // 
            // label3
            // 
            this.label3.Name = "label3";
            this.label3.Text = "";
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(16, 64);
            // 
            // label2
            // 
            this.label2.Name = "label2";
            this.label2.Text = Properties.Resources.UserAttributeMapping;
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(16, 36);
            // 
            // tblDSProgressDetail
            // 
            this.tblDSProgressDetail.Controls.Add(this.lblDSProgressDetailMainTitle);
            this.tblDSProgressDetail.Controls.Add(this.lblDSProgressDetailPluginTitle);
            this.tblDSProgressDetail.Controls.Add(this.lblDSProgressDetailMainUpload);
            this.tblDSProgressDetail.Controls.Add(this.lblDSProgressDetailPluginUpload);
            this.tblDSProgressDetail.Controls.Add(this.lblDSProgressDetailMainProcess);
            this.tblDSProgressDetail.Controls.Add(this.lblDSProgressDetailPluginProcess);
            this.tblDSProgressDetail.Name = "tblDSProgressDetail";
            this.tblDSProgressDetail.ColumnCount = 2;
            this.tblDSProgressDetail.RowCount = 3;
            this.tblDSProgressDetail.Location = new System.Drawing.Point(16, 28);
            this.tblDSProgressDetail.Size = new System.Drawing.Size(212, 87);
            // 
            // lblDSProgressDetailMainTitle
            // 
            this.lblDSProgressDetailMainTitle.Name = "lblDSProgressDetailMainTitle";
            this.lblDSProgressDetailMainTitle.Text = "Main";
            // 
            // lblDSProgressDetailPluginTitle
            // 
            this.lblDSProgressDetailPluginTitle.Name = "lblDSProgressDetailPluginTitle";
            this.lblDSProgressDetailPluginTitle.Text = "Plug-in";
            // 
            // lblDSProgressDetailMainUpload
            // 
            this.lblDSProgressDetailMainUpload.Name = "lblDSProgressDetailMainUpload";
            // 
            // lblDSProgressDetailMainProcess
            // 
            this.lblDSProgressDetailMainProcess.Name = "lblDSProgressDetailMainProcess";
            // 
            // lblDSProgressDetailPluginUpload
            // 
            this.lblDSProgressDetailPluginUpload.Name = "lblDSProgressDetailPluginUpload";
            // 
            // lblDSProgressDetailPluginProcess
            // 
            this.lblDSProgressDetailPluginProcess.Name = "lblDSProgressDetailPluginProcess";
            // 
            // label1
            // 
            this.label1.Name = "label1";
            this.label1.Text = "at";
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(240, 94);
            // 
            // label4
            // 
            this.label4.Name = "label4";
            this.label4.Text = "Report interval";
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(16, 51);
            // 
            // label5
            // 
            this.label5.Name = "label5";
            this.label5.Text = "min";
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(328, 51);
            // 
            // nudDSIncrementalSyncReportInterval
            // 
            this.nudDSIncrementalSyncReportInterval.Name = "nudDSIncrementalSyncReportInterval";
            this.nudDSIncrementalSyncReportInterval.Maximum = new decimal(new int[] { 1440, 0, 0, 0 });
            this.nudDSIncrementalSyncReportInterval.Location = new System.Drawing.Point(200, 48);
            // 
            // label6
            // 
            this.label6.Name = "label6";
            this.label6.Text = "Failover";
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(16, 83);
            // 
            // troubleShootingMenuItem
            // 
            this.troubleShootingMenuItem.Name = "troubleShootingMenuItem";
            this.troubleShootingMenuItem.Text = "Troubleshooting";
            this.troubleShootingMenuItem.CheckOnClick = false;
            // 
            // cancelSyncJobMenuItem
            // 
            this.cancelSyncJobMenuItem.Name = "cancelSyncJobMenuItem";
            this.cancelSyncJobMenuItem.Text = "Cancel Sync";
            // 
            // fAQFrequentlyAskedQuestionsToolStripMenuItem
            // 
            this.fAQFrequentlyAskedQuestionsToolStripMenuItem.Name = "fAQFrequentlyAskedQuestionsToolStripMenuItem";
            this.fAQFrequentlyAskedQuestionsToolStripMenuItem.Text = Properties.Resources.AmpersandFAQ;
            // 
            // configfAQFrequentlyAskedQuestionsToolStripMenuItem
            // 
            this.configfAQFrequentlyAskedQuestionsToolStripMenuItem.Name = "configfAQFrequentlyAskedQuestionsToolStripMenuItem";
            this.configfAQFrequentlyAskedQuestionsToolStripMenuItem.Text = Properties.Resources.AmpersandFAQ;
            // 
            // switchDomainToolStripMenuItem
            // 
            this.switchDomainToolStripMenuItem.Name = "switchDomainToolStripMenuItem";
            this.switchDomainToolStripMenuItem.Text = "Switch Domain";
            // 
            // setDomainPriorityItem
            // 
            this.setDomainPriorityItem.Name = "setDomainPriorityItem";
            this.setDomainPriorityItem.Text = "Set Domain Priority";
            // 
            // lblWelcome
            // 
            this.lblWelcome.Name = "lblWelcome";
            this.lblWelcome.AutoSize = true;
            this.lblWelcome.Location = new System.Drawing.Point(600, 18);
            // 
            // label7
            // 
            this.label7.Name = "label7";
            this.label7.Text = "|";
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(760, 18);
            // 
            // lblSignOut
            // 
            this.lblSignOut.Name = "lblSignOut";
            this.lblSignOut.AutoSize = true;
            this.lblSignOut.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblSignOut.ForeColor = System.Drawing.Color.Blue;
            this.lblSignOut.Location = new System.Drawing.Point(775, 18);
            // 
            // gradientPanel1
            // 
            this.gradientPanel1.Controls.Add(this.pictureBox2);
            this.gradientPanel1.Controls.Add(this.lbTitle);
            this.gradientPanel1.Controls.Add(this.lblWelcome);
            this.gradientPanel1.Controls.Add(this.label7);
            this.gradientPanel1.Controls.Add(this.lblSignOut);
            this.gradientPanel1.Name = "gradientPanel1";
            this.gradientPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.gradientPanel1.Height = 56;
            this.gradientPanel1.GradientStartColor = System.Drawing.Color.White;
            this.gradientPanel1.GradientEndColor = System.Drawing.Color.SteelBlue;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Image = Resource.calranex_logo;
            this.pictureBox2.Location = new System.Drawing.Point(8, 8);
            this.pictureBox2.Size = new System.Drawing.Size(40, 40);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // lbTitle
            // 
            this.lbTitle.Name = "lbTitle";
            this.lbTitle.Text = Properties.Resources.CloudConnectorManagerName;
            this.lbTitle.AutoSize = true;
            this.lbTitle.Location = new System.Drawing.Point(56, 18);
            // 
            // lbSyncScheduleTip
            // 
            this.lbSyncScheduleTip.Name = "lbSyncScheduleTip";
            this.lbSyncScheduleTip.Text = "Synchronization is in manual mode: it runs only when you start it with Sync Now.";
            this.lbSyncScheduleTip.AutoSize = true;
            this.lbSyncScheduleTip.Location = new System.Drawing.Point(16, 422);
            // 
            // lblDSCsSyncMode
            // 
            this.lblDSCsSyncMode.Name = "lblDSCsSyncMode";
            this.lblDSCsSyncMode.AutoSize = true;
            this.lblDSCsSyncMode.Location = new System.Drawing.Point(16, 48);
            // 
            // lblDSCsSyncModeLabel
            // 
            this.lblDSCsSyncModeLabel.Name = "lblDSCsSyncModeLabel";
            this.lblDSCsSyncModeLabel.Text = Properties.Resources.SynchronizationMode;
            this.lblDSCsSyncModeLabel.AutoSize = true;
            this.lblDSCsSyncModeLabel.Location = new System.Drawing.Point(196, 28);
            // 
            // lblDSCsRooms
            // 
            this.lblDSCsRooms.Name = "lblDSCsRooms";
            this.lblDSCsRooms.AutoSize = true;
            this.lblDSCsRooms.Location = new System.Drawing.Point(196, 68);
            // 
            // lblDSRoomCountLabel
            // 
            this.lblDSRoomCountLabel.Name = "lblDSRoomCountLabel";
            this.lblDSRoomCountLabel.Text = Properties.Resources.Rooms;
            this.lblDSRoomCountLabel.AutoSize = true;
            this.lblDSRoomCountLabel.Location = new System.Drawing.Point(16, 68);
            // 
            // chkDSIncldRoom
            // 
            this.chkDSIncldRoom.Name = "chkDSIncldRoom";
            this.chkDSIncldRoom.Text = Properties.Resources.Rooms;
            this.chkDSIncldRoom.AutoSize = true;
            this.chkDSIncldRoom.Location = new System.Drawing.Point(16, 120);
            // 
            // mappingLstHost
            // 
            this.mappingLstHost.Name = "mappingLstHost";
            this.mappingLstHost.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mappingLstHost.Child = null;
            // 
            // chbDSAutoUpgrade
            // 
            this.chbDSAutoUpgrade.Name = "chbDSAutoUpgrade";
            this.chbDSAutoUpgrade.Text = "Auto upgrade";
            this.chbDSAutoUpgrade.AutoSize = true;
            this.chbDSAutoUpgrade.Location = new System.Drawing.Point(16, 64);
            // 
            // chbSSL
            // 
            this.chbSSL.Name = "chbSSL";
            this.chbSSL.Text = "Use LDAPS";
            this.chbSSL.AutoSize = true;
            this.chbSSL.Location = new System.Drawing.Point(16, 148);
            // 
            // TabNotification
            // 
            this.TabNotification.Controls.Add(this.Chk_EnableNotify);
            this.TabNotification.Controls.Add(this.label8);
            this.TabNotification.Controls.Add(this.DGV_NotifyMails);
            this.TabNotification.Controls.Add(this.Btn_AddNotify);
            this.TabNotification.Controls.Add(this.Btn_RemoveNotify);
            this.TabNotification.Controls.Add(this.PB_NotifyMails);
            this.TabNotification.Controls.Add(this.Lbl_NotifyStatusMsg);
            this.TabNotification.Name = "TabNotification";
            this.TabNotification.Text = "Notification";
            // 
            // Chk_EnableNotify
            // 
            this.Chk_EnableNotify.Name = "Chk_EnableNotify";
            this.Chk_EnableNotify.Text = "Enable notification e-mails";
            this.Chk_EnableNotify.AutoSize = true;
            this.Chk_EnableNotify.Location = new System.Drawing.Point(16, 8);
            // 
            // Btn_RemoveNotify
            // 
            this.Btn_RemoveNotify.Name = "Btn_RemoveNotify";
            this.Btn_RemoveNotify.Text = Properties.Resources.Remove;
            this.Btn_RemoveNotify.Location = new System.Drawing.Point(504, 92);
            // 
            // Btn_AddNotify
            // 
            this.Btn_AddNotify.Name = "Btn_AddNotify";
            this.Btn_AddNotify.Text = Properties.Resources.Add;
            this.Btn_AddNotify.Location = new System.Drawing.Point(504, 64);
            // 
            // label8
            // 
            this.label8.Name = "label8";
            this.label8.Text = "Notification e-mail addresses";
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(16, 36);
            // 
            // PB_NotifyMails
            // 
            this.PB_NotifyMails.Name = "PB_NotifyMails";
            this.PB_NotifyMails.Location = new System.Drawing.Point(16, 312);
            this.PB_NotifyMails.Size = new System.Drawing.Size(16, 16);
            // 
            // Lbl_NotifyStatusMsg
            // 
            this.Lbl_NotifyStatusMsg.Name = "Lbl_NotifyStatusMsg";
            this.Lbl_NotifyStatusMsg.AutoSize = true;
            this.Lbl_NotifyStatusMsg.Location = new System.Drawing.Point(36, 314);
            // 
            // DGV_NotifyMails
            // 
            this.DGV_NotifyMails.Name = "DGV_NotifyMails";
            this.DGV_NotifyMails.AutoGenerateColumns = false;
            this.DGV_NotifyMails.AllowUserToAddRows = false;
            this.DGV_NotifyMails.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Mail,
            this.VerifyStatus});
            this.DGV_NotifyMails.Location = new System.Drawing.Point(16, 64);
            this.DGV_NotifyMails.Size = new System.Drawing.Size(480, 240);
            // 
            // Mail
            // 
            this.Mail.Name = "Mail";
            this.Mail.DataPropertyName = "Mail";
            this.Mail.HeaderText = "Mail";
            this.Mail.Width = 360;
            // 
            // VerifyStatus
            // 
            this.VerifyStatus.Name = "VerifyStatus";
            this.VerifyStatus.DataPropertyName = "VerifyStatus";
            this.VerifyStatus.HeaderText = "VerifyStatus";
            // 
            // Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(880, 620);
            this.Controls.Add(this.miConfigActions);
            this.Controls.Add(this.gradientPanel1);
            this.Controls.Add(this.panel1);
            this.MainMenuStrip = this.mnSynchronization;
            this.Name = "Main";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = Program.ProductName;
            this.Load += new System.EventHandler(this.Main_Load);
            this.Shown += new System.EventHandler(this.Main_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Main_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainClosedEventHandler);
            this.timerDs.Tick += new System.EventHandler(this.TimerDs_Tick);
            this.miSyncIncremental.Click += new System.EventHandler(this.MiSyncIncremental_Click);
            this.miSyncFull.Click += new System.EventHandler(this.MiSyncFull_Click);
            this.cancelSyncJobMenuItem.Click += new System.EventHandler(this.MiSyncCancel_Click);
            this.miTestRun.Click += new System.EventHandler(this.MiTestRun_Click);
            this.miEnableSynchronization.Click += new System.EventHandler(this.MiEnableSynchronization_Click);
            this.miPauseSync.Click += new System.EventHandler(this.MiPause_Click);
            this.miDisableSynchronization.Click += new System.EventHandler(this.MiDisableSynchronization_Click);
            this.miResetSecret.Click += new System.EventHandler(this.MiResetSecret_Click);
            this.switchDomainToolStripMenuItem.Click += new System.EventHandler(this.switchDomainToolStripMenuItem_Click);
            this.setDomainPriorityItem.Click += new System.EventHandler(this.setDomainPriorityItem_Click);
            this.troubleShootingMenuItem.Click += new System.EventHandler(this.troubleShootingMenuItem_Click);
            this.refreshF5ToolStripMenuItem.Click += new System.EventHandler(this.MiRefreshF5ToolStripMenuItem_Click);
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.ExitToolStripMenuItem_Click);
            this.helpDocumentatonToolStripMenuItem.Click += new System.EventHandler(this.HelpDocumentatonToolStripMenuItem_Click);
            this.fAQFrequentlyAskedQuestionsToolStripMenuItem.Click += new System.EventHandler(this.fAQFrequentlyAskedQuestionsToolStripMenuItem_Click);
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.MiAbout_Click);
            this.tbtnRefresh.Click += new System.EventHandler(this.MiRefreshF5ToolStripMenuItem_Click);
            this.tbtnSchedSyncNow.Click += new System.EventHandler(this.MiSyncIncremental_Click);
            this.tbtnTestRun.Click += new System.EventHandler(this.MiTestRun_Click);
            this.tbtnEventViewer.Click += new System.EventHandler(this.MiEventViewer_Click);
            this.toolStripMenuItem13.Click += new System.EventHandler(this.MiConfig_Click);
            this.toolStripMenuItem14.Click += new System.EventHandler(this.TbtnExit_Click);
            this.configHelpDocumentatonToolStripMenuItem.Click += new System.EventHandler(this.HelpDocumentatonToolStripMenuItem_Click);
            this.configfAQFrequentlyAskedQuestionsToolStripMenuItem.Click += new System.EventHandler(this.fAQFrequentlyAskedQuestionsToolStripMenuItem_Click);
            this.configAboutToolStripMenuItem.Click += new System.EventHandler(this.MiAbout_Click);
            this.tbtnConfigLaunchEventViewer.Click += new System.EventHandler(this.MiEventViewer_Click);
            this.lblSignOut.Click += new System.EventHandler(this.LblSignOut_Click);
            this.btnDSLisOverride.Click += new System.EventHandler(this.BtnDSLisOverride_Click);
            this.Btn_AddNotify.Click += new System.EventHandler(this.Btn_AddNotify_Click);
            this.Btn_RemoveNotify.Click += new System.EventHandler(this.Btn_RemoveNotify_Click);
            this.Chk_EnableNotify.CheckedChanged += new System.EventHandler(this.Chk_EnableNotify_CheckedChanged);
            this.DGV_NotifyMails.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.DGV_NotifyMails_CellBeginEdit);
            this.DGV_NotifyMails.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.DGV_NotifyMails_CellEndEdit);
            this.DGV_NotifyMails.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.DGV_NotifyMails_CellFormatting);
            this.DGV_NotifyMails.SelectionChanged += new System.EventHandler(this.DGV_NotifyMails_SelectionChanged);
            ((System.ComponentModel.ISupportInitialize)(this.dgvDsConnectors)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbDSSipProgress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbDSSipBullet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbDSLisBullet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbDSLfsBullet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDSFailoverInterval)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDSIncrementalSyncInterval)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDSIncrementalSyncReportInterval)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PB_NotifyMails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DGV_NotifyMails)).EndInit();
            this.mnSynchronization.ResumeLayout(false);
            this.pnlTitle.ResumeLayout(false);
            this.pnlDSSync.ResumeLayout(false);
            this.toolStrip.ResumeLayout(false);
            this.pnlDSSyncInProgress.ResumeLayout(false);
            this.roundedPanel1.ResumeLayout(false);
            this.pnlDSLastIncrementalSync.ResumeLayout(false);
            this.pnlDSLastIncrementalSyncSide.ResumeLayout(false);
            this.pnlDSNextSync.ResumeLayout(false);
            this.pnlDSNextSyncSide.ResumeLayout(false);
            this.pnlDSCurrentStatus.ResumeLayout(false);
            this.pnlDSCurrentStatusSide.ResumeLayout(false);
            this.pnlConfigSummary.ResumeLayout(false);
            this.pnlDSCurrentStats.ResumeLayout(false);
            this.pnlDSCurrentStatsSide.ResumeLayout(false);
            this.pnlDSConnectors.ResumeLayout(false);
            this.pnlDSSyncSchedule.ResumeLayout(false);
            this.pnlDSSyncScheduleSide.ResumeLayout(false);
            this.roundedPanel2.ResumeLayout(false);
            this.roundedPanel3.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.pnlConfig.ResumeLayout(false);
            this.miConfigActions.ResumeLayout(false);
            this.tabDashboard.ResumeLayout(false);
            this.tabConfiguration.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.mnConfiguration.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.tabCtlDSConfiguration.ResumeLayout(false);
            this.tabDSGeneral.ResumeLayout(false);
            this.gbDSDomainControllerAddress.ResumeLayout(false);
            this.tabDSObjectSelection.ResumeLayout(false);
            this.gbDSBaseDN.ResumeLayout(false);
            this.tabDSPolicy.ResumeLayout(false);
            this.gbxDSDeleteThreshold.ResumeLayout(false);
            this.tabDSSchedule.ResumeLayout(false);
            this.gbDSFullSync.ResumeLayout(false);
            this.tabDSAttributeMapping.ResumeLayout(false);
            this.tblDSProgressDetail.ResumeLayout(false);
            this.gradientPanel1.ResumeLayout(false);
            this.TabNotification.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
