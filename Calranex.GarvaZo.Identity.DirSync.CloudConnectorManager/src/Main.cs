using System;
using System.Configuration;
using System.Windows.Forms;
using Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager.Properties;
using System.Drawing;
using System.ComponentModel;
using System.Globalization;
using System.Security.Cryptography;
using System.Threading;
using Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager.Utility;
using Calranex.GarvaZo.Identity.ConnectorService.Management;
using System.Collections.Generic;
using System.Security.AccessControl;
using System.Linq;
using System.Security.Principal;
using Calranex.GarvaZo.Identity.CloudConnector.Common;
using Calranex.GarvaZo.Identity.DirSync.CloudConnectorControls;

namespace Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager
{
    public partial class Main : Form
    {
        /// <summary>
        /// Update the display at about 1 Hz, the resolution of a ToString of TimeSpan.
        /// </summary>
        private const int OneSecond = 1000; // milliseconds

        /// <summary>
        /// Maximum times the display should be updated, once per second, after a sync is started.
        /// </summary>
        private const int MaxRefreshTime = 5; // seconds
        
        // Declared here in case we get error messages before initialization of these vars.

        private IDirSyncConnectorConfiguration[] beginConnectorConfig;
        private bool dirSyncSettingAllCheck;
        private string domainName;
        private ISyncDomain domain;
        private string[] preferredHosts;
        private ComboBox inFocusCB;
        IAttributeExprMetaData _attrExprMeta;
        private bool _dirSyncPluginsLoaded = false;
        UserAttributeMappingList _mappingCtrl;

        /// <summary>
        /// Caches the value returned by connector for its properties.current
        /// </summary>
        IDirSyncConfiguration baseDsConfig;

        /// <summary>
        /// Caches last published event.
        /// Used to check if it is necessary to refresh the display after a timer update.
        /// </summary>
        IEventInformation curDsEvent;

        /// <summary>
        /// Caches the value returned by connector service for its info API.
        /// </summary>
        IServiceInformation curDsInfo;

        /// <summary>
        /// Caches the current DirSync Sync Mode.
        /// </summary>
        Mode curDsMode;

        /// <summary>
        /// The state of the last displayed Sync Room status, determines whether to do a refresh.
        /// </summary>
        bool curSyncRoomToggle;

        /// <summary>
        /// Tracks the number of times the refresh timer has run, triggers reseting the server info cache.
        /// </summary>
        int curRefreshTime;

        /// <summary>
        /// Tracks the ServiceType pending a full connector info read.
        /// </summary>
        static volatile ServiceType drawRequestServiceType = ServiceType.DirSync;


        private enum UIAction { Refreshing, Launching, WaitingForIdleConnector,
            FullSync, IncrementalSync, SyncEnable, SyncDisable, DsPauseResume, Configure, ResetSecret, DeleteThresholdOverride, CancelSync };
        private UIAction _curUiAction;

        /// <summary>
        /// The form last populated after a logon.
        /// </summary>
        static Main curMain;
        static bool formVisible;
        static ServiceType activeServiceType = ServiceType.DirSync;

        bool isLoggedIn;
        bool NeedDryrun;

        /// <summary>
        /// The refresh worker and the command worker; each is null while none runs.
        /// </summary>
        BackgroundWorker backgroundDraw;
        BackgroundWorker backgroundCommand;
        readonly object drawLock = new object();
        readonly object cmdLock = new object();
        bool drawRequestPending;

        /// <summary>
        /// The quick refresh interval set after a sync is started, in milliseconds; 0 when none.
        /// </summary>
        int dirSyncRefreshTime;
        private System.Action _curUiActionCallback;

        private NetworkSniffer _networkSniffer;

        private IContainer components;
        private MenuStrip mnSynchronization;
        private ToolStripMenuItem miActions;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem miSyncMode;
        private ToolStripMenuItem miResetSecret;
        private ToolStripMenuItem miHelp;
        private Label lblDBCloudOrg;
        private Panel pnlTitle;
        private System.Windows.Forms.Timer timerDs;
        private Panel pnlDSSync;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem refreshF5ToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem helpDocumentatonToolStripMenuItem;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem miTestRun;
        private ImageList imgList;
        private ToolStripMenuItem miSyncNow;
        private ToolStripMenuItem miSyncIncremental;
        private ToolStripMenuItem miSyncFull;
        private ToolTip toolTipDs;
        private ToolStrip toolStrip;
        private ToolStripButton tbtnTestRun;
        private ToolStripButton tbtnRefresh;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripButton tbtnEventViewer;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripSeparator toolStripSeparator13;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripButton tbtnSchedSyncNow;
        private DataGridViewImageColumn dataGridViewImageColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private DataGridView dgvDsConnectors;
        private Label lbtCurrentDSSync;
        private Label lbtDSConfigSummary;
        private Label lbtDSConnectors;
        private Label lblDSCurrentStats;
        private Label lblDSSyncSchedule;
        private ListBox lstDSConfig;
        private Label lblDSLastSync;
        private Label lblDSLastFullSync;
        private Label lblDSNextSync;
        private ToolStripMenuItem miEnableSynchronization;
        private ToolStripMenuItem miPauseSync;
        private ToolStripMenuItem miDisableSynchronization;
        private RoundedPanel pnlDSSyncInProgress;
        private PictureBox pbDSSipProgress;
        private Label lblDSSipPhaseTask;
        private Label lblDSSipStartTime;
        private Label lblDSSipType;
        private Label lblDSSipConnectorName;
        private Label lblDSSyncInProgress;
        private PictureBox pbDSSipBullet;
        private RoundedPanel roundedPanel1;
        private Label lblDSCSStatus;
        private Label lblDSCsStartLabel;
        private Label lblDSCsTypeLabel;
        private Label lblDSSipPhase;
        private Label lblDSCsConnectorLabel;
        private RoundedPanel pnlDSLastIncrementalSync;
        private RoundedPanel pnlDSLastIncrementalSyncSide;
        private Label lblDSLisTypeLabel;
        private Label lblDSLisEndLabel;
        private Label lblDSLisStartLabel;
        private Label lblDSLisConnectorLabel;
        private Label lblDSLisStatusLabel;
        private Label lblDSLisStatus;
        private Label lblDSLfsType;
        private Label lblDSLisType;
        private Label lblDSLfsStatus;
        private Label lblDSLisFinishTime;
        private Label lblDSLfsFinishTime;
        private Label lblDSLisStartTime;
        private Label lblDSLfsStartTime;
        private PictureBox pbDSLisBullet;
        private PictureBox pbDSLfsBullet;
        private Label lblDSLfsConnectorName;
        private Label lblDSLisConnectorName;
        private RoundedPanel pnlDSNextSync;
        private RoundedPanel pnlDSNextSyncSide;
        private Label lblDSNsfLabel;
        private Label lblDSNsiLabel;
        private Label lblDSNsIncrementalStart;
        private Label lblDSNsFullStart;
        private RoundedPanel pnlDSCurrentStatus;
        private RoundedPanel pnlDSCurrentStatusSide;
        private Label lblDSCurrentSyncStatus;
        private Button btnDSLisOverride;
        private Label lblDSCssStatusLabel;
        private RoundedPanel pnlConfigSummary;
        private RoundedPanel pnlDSCurrentStats;
        private RoundedPanel pnlDSCurrentStatsSide;
        private Label lblDSGroupCountLabel;
        private Label lblDSUserCountLabel;
        private Label lblDSCsGroups;
        private Label lblDSCsUsers;
        private RoundedPanel pnlDSConnectors;
        private RoundedPanel pnlDSSyncSchedule;
        private RoundedPanel pnlDSSyncScheduleSide;
        private Label lblDSSsIncremental;
        private Label lblDSSsFull;
        private Label lblDSSsfLabel;
        private Label lblDSSsiLabel;
        private Label lblDBOrgName;
        private Label lblDBADDomainName;
        private Label lblDBActiveDirectoryDomain;
        private RoundedPanel roundedPanel2;
        private RoundedPanel roundedPanel3;
        private Label lblDSLfsTypeLabel;
        private Label lblDSLfsEndLabel;
        private Label lblDSLfsStartLabel;
        private Label lblDSLfsConnectorLabel;
        private Label lblDSLfsStatusLabel;
        private DataGridViewImageColumn colImg;
        private DataGridViewTextBoxColumn colConnector;
        private DataGridViewTextBoxColumn colLastConnection;
        private PictureBox pictureBox1;
        private Label lblCopyright;
        private Panel panel1;
        private Panel pnlConfig;
        private TabControl miConfigActions;
        private TabPage tabDashboard;
        private TabPage tabConfiguration;
        private Panel panel2;
        private Label lblConfigADDomainName;
        private Label lblConfigActiveDirectoryDomain;
        private Label lblConfigOrgName;
        private Label lblConfigCloudOrg;
        private Button btnApply;
        private Button btnCancel;
        private MenuStrip mnConfiguration;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem toolStripMenuItem13;
        private ToolStripMenuItem toolStripMenuItem14;
        private ToolStripMenuItem configHelpDocumentatonToolStripMenuItem;
        private ToolStripMenuItem configAboutToolStripMenuItem;
        private ToolStrip toolStrip1;
        private ToolStripButton tbtnConfigLaunchEventViewer;
        private ToolStripSeparator toolStripSeparator21;
        private TabControl tabCtlDSConfiguration;
        private TabPage tabDSGeneral;
        private TextBox txtDSConnectorName;
        private GroupBox gbDSDomainControllerAddress;
        private Button btnDSRemove;
        private Button btnDSDown;
        private Button btnDSUp;
        private Button btnDSDCAdd;
        private ComboBox cboDSDCSelect;
        private ListBox lstDSPreferredDC;
        private ComboBox cboDSLogLevel;
        private Label lblDSLogLevel;
        private Label lblDSConnectorName;
        private TabPage tabDSObjectSelection;
        private GroupBox gbDSBaseDN;
        private ListBox lstDSBaseDN;
        private Button btnDSSelectBaseDns;
        private TextBox txtDSFilterUserProxies;
        private TextBox txtDSFilterGroups;
        private TextBox txtDSFilterUsers;
        private Label lblDSLdapFilters;
        private Label lblDSObjectType;
        private CheckBox chkDSObjectTypeUserProxies;
        private CheckBox chkDSObjectTypeGroups;
        private CheckBox chkDSObjectTypeUsers;
        private TabPage tabDSPolicy;
        private CheckBox chkDSDeleteThreshold;
        private TextBox txtDSObjectsToDelete;
        private GroupBox gbxDSDeleteThreshold;
        private Label lblDSDeletedObjects;
        private Label lblDSDeleteObjectsBegin;
        private TabPage tabDSSchedule;
        private Label lbDSFailoverUnits;
        private NumericUpDown nudDSFailoverInterval;
        private Label lbDSFailoverInterval;
        private GroupBox gbDSFullSync;
        private ComboBox cboDSFullSync;
        private CheckBox cbDSSun;
        private CheckBox cbDSMon;
        private CheckBox cbDSTue;
        private CheckBox cbDSWed;
        private CheckBox cbDSThu;
        private CheckBox cbDSFri;
        private CheckBox cbDSSat;
        private CheckBox cbDSAll;
        private Label lblDSOn;
        private CheckBox cbDSEnableFullSync;
        private Label lblDSIncrementalSyncUnits;
        private NumericUpDown nudDSIncrementalSyncInterval;
        private Label lblDSIncrementalSync;
        private TabPage tabDSAttributeMapping;
        private Label label3;
        private Label label2;
        private TableLayoutPanel tblDSProgressDetail;
        private Label lblDSProgressDetailMainTitle;
        private Label lblDSProgressDetailPluginTitle;
        private Label lblDSProgressDetailMainUpload;
        private Label lblDSProgressDetailMainProcess;
        private Label lblDSProgressDetailPluginUpload;
        private Label lblDSProgressDetailPluginProcess;
        private Label label1;
        private Label label4;
        private Label label5;
        private NumericUpDown nudDSIncrementalSyncReportInterval;
        private Label label6;
        private ToolStripMenuItem troubleShootingMenuItem;
        private ToolStripMenuItem cancelSyncJobMenuItem;
        private ToolStripMenuItem fAQFrequentlyAskedQuestionsToolStripMenuItem;
        private ToolStripMenuItem configfAQFrequentlyAskedQuestionsToolStripMenuItem;
        private ToolStripMenuItem switchDomainToolStripMenuItem;
        private ToolStripMenuItem setDomainPriorityItem;
        private Label lblWelcome;
        private Label label7;
        private Label lblSignOut;
        private GradientPanel.GradientPanel gradientPanel1;
        private PictureBox pictureBox2;
        private Label lbTitle;
        private Label lbSyncScheduleTip;
        private Label lblDSCsSyncMode;
        private Label lblDSCsSyncModeLabel;
        private Label lblDSCsRooms;
        private Label lblDSRoomCountLabel;
        private CheckBox chkDSIncldRoom;
        private System.Windows.Forms.Integration.ElementHost mappingLstHost;
        private CheckBox chbDSAutoUpgrade;
        private CheckBox chbSSL;
        private TabPage TabNotification;
        private CheckBox Chk_EnableNotify;
        private Button Btn_RemoveNotify;
        private Button Btn_AddNotify;
        private Label label8;
        private PictureBox PB_NotifyMails;
        private Label Lbl_NotifyStatusMsg;
        private DataGridView DGV_NotifyMails;
        private DataGridViewTextBoxColumn Mail;
        private DataGridViewImageColumn VerifyStatus;


        /// <summary>
        /// Used to initialize the DirSyncConfiguration panel when first it is first displayed, after DirSync plug-in initialization.
        /// </summary>
        public void InitializeDirSyncConfiguration()
        {
            // The day checkboxes are stored in Sunday-first order, index 0 to 6, which matches
            // DayOfWeek numbering. This has to be filled before the configuration is read so that
            // the day values can be mapped onto it.
            checkBoxDSDow[0] = cbDSSun;
            checkBoxDSDow[1] = cbDSMon;
            checkBoxDSDow[2] = cbDSTue;
            checkBoxDSDow[3] = cbDSWed;
            checkBoxDSDow[4] = cbDSThu;
            checkBoxDSDow[5] = cbDSFri;
            checkBoxDSDow[6] = cbDSSat;

            // The handlers are attached before ReadDirSyncConfiguration fills the controls. Any
            // change events raised while loading will therefore run these handlers.
            SetWindowEventHandlers();

            ReadDirSyncConfiguration();
            // This runs after the read so the preferred domain controller buttons match the loaded
            // list and selection.
            DSUpdatePreferredDCButtons();

            // Help data
            toolTipDs.SetToolTip(txtDSFilterUsers, Resources.ToolTipUserFilter);
            toolTipDs.SetToolTip(txtDSFilterGroups, Resources.ToolTipGroupFilter);
        }


        private static int CompareDNs(string dn1, string dn2)
        {
            // ref <http://tools.ietf.org/html/rfc1779#page-2>

            var delim = new[] { ",DC=", ",dc=", "DC=", "dc=",
                                ",CN=", ",cn=", "CN=", "cn=",
                                ",OU=", ",ou=", "OU=", "ou=",
                                ",O=",  ",o=",  "O=",  "o=",
                                ",C=",  ",c=",  "C=",  "c=",
                                ",L=",  ",l=",  "L=",  "l=",
            };

            // Splitting on the RDN type prefixes leaves only the attribute values, so
            // "OU=Sales,DC=corp,DC=com" becomes "Sales", "corp" and "com". Empty pieces are
            // dropped because a leading prefix leaves an empty string in front.
            var s1 = dn1.Split(delim, StringSplitOptions.RemoveEmptyEntries);
            var s2 = dn2.Split(delim, StringSplitOptions.RemoveEmptyEntries);

            int i1 = s1.Length - 1;
            int i2 = s2.Length - 1;
            // The values are compared from the last RDN back to the first, so DNs are ordered by
            // their domain root before their leaf. "OU=A,DC=x" and "OU=B,DC=x" first tie on "x"
            // and then differ on "A" against "B".
            for (; i1 >= 0 && i2 >= 0; i1--, i2--)
            {
                // The comparison ignores case and uses the current culture, so "Sales" and "sales"
                // count as equal. Only the values are compared, so "OU=x" and "CN=x" also compare
                // as equal.
                var diff = string.Compare(s1[i1], s2[i2], true, CultureInfo.CurrentCulture);
                if (diff != 0)
                {
                    return diff;
                }
            }

            // When every shared value matches, the loop stops as soon as one side runs out. If dn1
            // has 3 RDNs and dn2 has 2, i1 ends at 0 and i2 at -1, giving -1, so the deeper DN
            // sorts first. Equal depth gives 0.
            return (i2 - i1);      // unequal # of RDNs produces difference.
        }


        private static void MoveListboxItem(int index, ListBox listBox)
        {
            // With nothing selected there is no item to move, so the call does nothing.
            if (listBox.SelectedIndex != -1)
            {
                // A negative index moves the item up, so the scan starts at the top. A positive
                // index moves it down, so the scan starts at the bottom. Each step of the loop
                // subtracts index, which walks away from the start.
                int start = (index < 0 ? 0 : listBox.Items.Count - 1);
                for (int i = start; index < 0 ? i < listBox.Items.Count : i > -1; i -= index)
                {
                    if (i == listBox.SelectedIndex)
                    {
                        // Nothing is moved when the item is already at the edge it would move
                        // past, which is the top for an up move and the bottom for a down move.
                        // Moving past the edge would make Insert fail on an index outside the
                        // list.
                        if (((index >= 0 || i <= 0) && (index <= 0 || i >= listBox.Items.Count - 1)) ||
                            ((index >= 0 || i - 1 == listBox.SelectedIndex) && (index <= 0 || i + 1 == listBox.SelectedIndex)))
                        {
                            break;
                        }
                        object itemToBeMoved = listBox.Items[i];
                        // The item is removed and then inserted at i + index, so with index 1 at
                        // position 2 it ends up at position 3. The selection follows it, so
                        // repeated clicks keep moving the same entry.
                        listBox.Items.Remove(itemToBeMoved);
                        listBox.Items.Insert(i + index, itemToBeMoved);
                        listBox.SetSelected(i + index, true);
                        break;
                    }
                }
            }
        }


        private static void SetCheckBox(CheckBox cb, bool isChecked)
        {
            cb.BackColor = isChecked ? SystemColors.ControlDarkDark : SystemColors.Control;
            cb.ForeColor = isChecked ? SystemColors.ControlLightLight : SystemColors.ControlText;
        }


        static string[] GetPreferredHosts(IDirSyncConfiguration dirSyncConfig)
        {
            // ToArray runs before the null check below, so a null DirSyncConnectorConfigurations
            // would throw here and never reach that check.
            var connectorConfigurations = dirSyncConfig.DirSyncConnectorConfigurations.ToArray();

            string[] preferredHosts = null;
            if (connectorConfigurations != null)
            {
                foreach (var cc in connectorConfigurations)
                {
                    // Find the first connector with the right GUID; keep it.
                    if (Util.IsEqual(cc.ConnectorId, ConnectorUtil.ConnectorGUID))
                    {
                        // Assure that only one connector with the right GUID.
                        if (preferredHosts != null)
                        {
                            // Only one connector may carry the connector GUID. A second match
                            // throws instead of quietly choosing between two host lists.
                            throw new CloudConnectorException(Resources.MoreThanOnePreferredHost);
                        }

                        IHost[] hosts = cc.Hosts.ToArray();
                        if (hosts != null)
                        {
                            // The hosts are sorted by ascending Priority, so the returned names
                            // are in preference order, with the lowest Priority value first.
                            Array.Sort(hosts, (h1, h2) => h1.Priority.CompareTo(h2.Priority));

                            int i = 0;

                            preferredHosts = new string[hosts.Length];
                            foreach (var h in hosts)
                            {
                                preferredHosts[i++] = h.Hostname;
                            }
                        }
                    }
                }
            }

            // An empty array is returned when no matching connector exists, so callers never
            // receive null.
            return preferredHosts ?? new string[] {};
        }


        void SetWindowEventHandlers()
        {
            btnCancel.Click += BtnCancel_Click;
            btnApply.Click += BtnApply_Click;

            // DSConfiguration
            txtDSConnectorName.Validating += ConnectorNameValidating;
            cboDSLogLevel.SelectedIndexChanged += DSLogLevel_SelectedIndexChanged;

            btnDSRemove.Click += BtnDSRemove_Click;
            btnDSUp.Click += BtnDSUp_Click;
            btnDSDown.Click += BtnDSDown_Click;
            btnDSDCAdd.Click += BtnDSDCAdd_Click;
            cboDSDCSelect.SelectedIndexChanged += DSUpdatePreferredDCButtons;
            lstDSPreferredDC.SelectedIndexChanged += DSUpdatePreferredDCButtons;

            txtDSConnectorName.TextChanged += TxtDSConnectorName_TextChanged;
            chbDSAutoUpgrade.CheckedChanged += ChbDSAutoUpgrade_CheckedChanged;
            chbSSL.CheckedChanged += ChbSSL_CheckedChanged;
            Chk_EnableNotify.CheckedChanged += ChbEnableNotify_CheckedChanged;


            btnDSSelectBaseDns.Click += BtnDSSelectBaseDns_Click;
            txtDSFilterUsers.Validating += FilterValidating;
            txtDSFilterGroups.Validating += FilterValidating;
            txtDSFilterUserProxies.Validating += FilterValidating;

            chkDSObjectTypeUsers.CheckedChanged += ChkDSObjectTypeUsers_CheckedChanged;
            chkDSObjectTypeGroups.CheckedChanged += ChkDSObjectTypeGroups_CheckedChanged;
            chkDSObjectTypeUserProxies.CheckedChanged += ChkDSObjectTypeContacts_CheckedChanged;
            chkDSIncldRoom.CheckedChanged += ChkDSIncldRoom_CheckedChanged;

            txtDSFilterUserProxies.TextChanged += TxtDSFilterContacts_TextChanged;
            txtDSFilterUsers.TextChanged += TxtDSFilterUsers_TextChanged;
            txtDSFilterGroups.TextChanged += TxtDSFilterGroups_TextChanged;
            chkDSDeleteThreshold.CheckedChanged += ChkDSDeleteThreshold_CheckedChanged;
            txtDSObjectsToDelete.TextChanged += DSObjectsToDelete_TextChanged;

            // No KeyDown/Up playback for certain keystrokes e.g. BSP
            // KeyPress is sometimes not OK for arrow keys,
            // but that is not a problem in this particular textbox
            txtDSObjectsToDelete.KeyPress += TxtDSObjectsToDelete_KeyPress;

            cbDSEnableFullSync.CheckedChanged += CbDSEnableFullSync_CheckedChanged;
            cbDSAll.CheckedChanged += CbDSAll_CheckedChanged;
            cbDSSun.CheckedChanged += CbDay_CheckedChanged;
            cbDSMon.CheckedChanged += CbDay_CheckedChanged;
            cbDSTue.CheckedChanged += CbDay_CheckedChanged;
            cbDSWed.CheckedChanged += CbDay_CheckedChanged;
            cbDSThu.CheckedChanged += CbDay_CheckedChanged;
            cbDSFri.CheckedChanged += CbDay_CheckedChanged;
            cbDSSat.CheckedChanged += CbDay_CheckedChanged;
            nudDSIncrementalSyncInterval.ValueChanged += DSIncrementalSyncInterval_ValueChanged;
            nudDSIncrementalSyncReportInterval.ValueChanged += DSIncrementalSyncReportInterval_ValueChanged;
            nudDSFailoverInterval.ValueChanged += DSFailoverInterval_ValueChanged;
            cboDSFullSync.SelectedIndexChanged += CboDSFullSync_SelectedIndexChanged;
        }


        /// <summary>
        /// Preventing from input other than number
        /// </summary>
        void TxtDSObjectsToDelete_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Character 8 is Backspace, which is let through so that the field can still be
            // edited. Every other non-digit key is swallowed, so typed input stays numeric. Pasted
            // text does not pass through KeyPress.
            if (e.KeyChar != 8 && (e.KeyChar < '0' || e.KeyChar > '9'))
            {
                e.Handled = true;
            }
        }


        /// <summary>
        /// Resets all of the configuration parameters to default or empty values.
        /// </summary>
        void ConfigurationClearScreenData()
        {
            txtDSConnectorName.Text = String.Empty;

            // DNS servers
            lstDSPreferredDC.Items.Clear();
            chbDSAutoUpgrade.Checked = false;
            chbSSL.Checked = false;


            // LDAP Sync Filter
            chkDSObjectTypeUsers.Checked = false;
            chkDSIncldRoom.Checked = false;
            chkDSObjectTypeGroups.Checked = false;
            chkDSObjectTypeUserProxies.Checked = false;
            txtDSFilterUsers.Text = String.Empty;
            txtDSFilterGroups.Text = String.Empty;
            txtDSFilterUserProxies.Text = String.Empty;
            lstDSBaseDN.Items.Clear();

            chkDSDeleteThreshold.Checked = false;
            txtDSObjectsToDelete.Text = String.Empty;

            // The interval controls are reset to 1 rather than 0, which keeps the cleared value at
            // the lowest interval a user would enter.
            nudDSIncrementalSyncInterval.Value = 1;
            nudDSFailoverInterval.Value = 1;
            cbDSEnableFullSync.Checked = false;
            // Clearing the time text means VerifyTime rejects a save if full sync is enabled again
            // before a new time is picked.
            cboDSFullSync.Text = String.Empty;
            cbDSAll.Checked = false;
            cbDSMon.Checked = false;
            cbDSTue.Checked = false;
            cbDSWed.Checked = false;
            cbDSThu.Checked = false;
            cbDSFri.Checked = false;
            cbDSSat.Checked = false;
            cbDSSun.Checked = false;
        }


        /// <summary>
        /// Fill drop down combo box with full sync scheduled times in 30 minute increments.
        /// </summary>
        void PopulateDSFullSyncTimes()
        {
            DateTime now = DateTime.Now;
            // Times are produced from midnight in 30-minute steps until the date rolls over, which
            // gives 48 entries from 0:00 to 23:30. The labels use the short time format of the
            // current culture.
            for (var dt = new DateTime(now.Year, now.Month, now.Day, 0, 0, 0); dt.Day == now.Day; dt = dt.AddMinutes(30.0))
            {
                cboDSFullSync.Items.Add(dt.ToShortTimeString());
            }
        }


        // if on a page where full sync can happen, make sure we've got a time
        // to put it in
        bool VerifyTime()
        {
            // A full sync that is enabled but has no time would be written as an incomplete
            // schedule, so the save is stopped before anything is written.
            if (cbDSEnableFullSync.Checked && cboDSFullSync.Text.Length == 0)
            {
                MessageBox.Show
                (
                    Resources.FullSyncScheduleTimeNotSelected,
                    Resources.Error,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                );
                return false;
            }

            return true;
        }


        /// <summary>
        /// Writes the DirSync configuration and, on success, resets the configuration buttons and refreshes the display.
        /// </summary>
        void BtnOk_Click(object sender, EventArgs e)
        {

            bool bConfigSuccessful = false;

            // no point in saving just to bug out on the next setting due
            // to setting not finished
            if (!VerifyTime())
            {
                return;
            }

            try
            {
                bConfigSuccessful = WriteDirSyncConfiguration();
            }
            catch (Exception ex)
            {
                // While the program is exiting, a failed write is dropped without a message box so
                // that shutdown is not held up by a dialog.
                if (Program.Exiting)
                {
                    return;
                }

                MessageBox.Show
                (
                    String.Format(CultureInfo.CurrentCulture,
                        Resources.UnableToWriteConfigurationError, Util.ExceptionToString(ex)),
                    Resources.Error,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                );
            }

            // disable use of configuration changes now
            if (bConfigSuccessful)
            {
                // Apply and Cancel are turned off only after a successful write. After a failure
                // they stay enabled so the user can try again or discard the changes.
                btnApply.Enabled = false;
                btnCancel.Enabled = false;

                // reset the * tab text that indicates something not applied yet
                miConfigActions.TabPages["tabConfiguration"].Text = Resources.Configuration;

                // trigger a refresh of the whole screen from connector info
                RefreshInfo(ServiceType.DirSync);
                InitDsConfigSummaryPanel();
            }
        }

    }
}
