/*
 * Loads the directory-sync settings into the Main form's configuration tabs and writes edited
 * settings back. Each Update…Tab method copies values from an IDirSyncConfiguration, and for
 * object selection an IDomainSyncPolicy, into controls, clamping or filtering them to what the
 * controls can hold. Plugin tabs are discovered once and then re-initialised on every load.
 * WriteDirSyncConfiguration validates through CheckConfiguration, may run a dry-run dialog and a
 * full-sync prompt, then writes the cloud configuration, may start a full sync and saves the LDAPS
 * flag. DSRefreshInfoWorker fills baseDsConfig, curDsMode and curDsInfo, which the status
 * properties, notification list and menu setup read afterwards.
 */
namespace Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Configuration;
    using System.Diagnostics;
    using System.DirectoryServices;
    using System.Drawing;
    using System.Globalization;
    using System.IO.IsolatedStorage;
    using System.Linq;
    using System.Net.Mail;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;
    using System.Xml.XPath;
    using Calranex.GarvaZo.Identity.CloudConnector.Common;
    using Calranex.GarvaZo.Identity.ConnectorService.Configuration;
    using Calranex.GarvaZo.Identity.ConnectorService.Management;
    using Calranex.GarvaZo.Identity.DirSync.Common;
    using Calranex.GarvaZo.Identity.DirSync.Common.Plugins;
    using Calranex.GarvaZo.Identity.DirSync.CloudConnectorControls;
    using Microsoft.Win32;

    public partial class Main : Form
    {
        #region DirSync Plugins

        /// <summary>
        /// Plugin discovery happens only on the first call. After that, each discovered control is
        /// re-initialised with the replica from DomainToReplica(this.domain) and with the config
        /// items stored under its Id.
        /// </summary>
        private void LoadAndRenderDirSyncPlugins(IDirSyncConfiguration dirSyncConfig)
        {
            if (!_dirSyncPluginsLoaded)
            {
                FindAllInstalledDirSyncPlugins();
            }
            var replica = DomainToReplica(this.domain);

            foreach (DirSyncPluginControl ctrl in _dynamicDirSyncPluginControls)
            {
                IDirSyncPluginConfiguration pluginConfig = null;
                IDictionary<string, string> configItems = null;
                // When the configuration has no entry for this control's Id, TryGetValue leaves
                // pluginConfig null, so configItems stays null and Init receives null instead of
                // an empty dictionary.
                if (dirSyncConfig.PluginConfigurations.TryGetValue(ctrl.Id, out pluginConfig))
                {
                    configItems = pluginConfig.Items;
                }
                ctrl.Init(configItems, replica);
            }

        }

        /// <summary>
        /// Creates one tab page per plugin instance returned by DynamicLoader and registers each
        /// plugin's UI control. The flag is set before the loader runs, so the search is not
        /// repeated on later calls, even when it found no plugins.
        /// </summary>
        private void FindAllInstalledDirSyncPlugins()
        {
            if (_dirSyncPluginsLoaded) return;

            _dirSyncPluginsLoaded = true;
            IEnumerable<IDirSyncPlugin> plugins = DynamicLoader.FindAndCreateTypeInstances<IDirSyncPlugin>();
            if (plugins == null || !plugins.Any()) return;

            foreach (IDirSyncPlugin plugin in plugins)
            {
                string name = plugin.Name;
                TabPage tabPage = new TabPage();
                // The page is added before TabIndex is computed, so Count already includes it. For
                // example, with two existing pages Count becomes 3 and TabIndex is set to 4.
                this.tabCtlDSConfiguration.Controls.Add(tabPage);
                tabPage.Text = name;
                tabPage.UseVisualStyleBackColor = true;
                tabPage.TabIndex = this.tabCtlDSConfiguration.Controls.Count + 1;
                DirSyncPluginControl ctrl = plugin.UiControl;
                tabPage.Controls.Add(ctrl);
                // Routes edits made inside the plugin's control to the form's ConfigChanged
                // handler, the same one the built-in attribute mapping control uses.
                ctrl.ConfigChanged += new ConfigChanged(this.ConfigChanged);
                // This list is what LoadAndRenderDirSyncPlugins initialises and what
                // SaveDirSyncPluginsChanges saves, in discovery order.
                _dynamicDirSyncPluginControls.Add(ctrl);
            }
        }
        #endregion

        #region General Tab

        /// <summary>
        /// Returns one display string per replica, in input order. For example, an AD LDS replica
        /// with host name dc1 and LDAP port 50000 becomes "dc1:50000", and any other replica type
        /// becomes just "dc1".
        /// </summary>
        private IEnumerable<string> ToHostEntries(IEnumerable<AdReplica> replicas)
        {

            List<string> hostEntries = new List<string>();
            foreach (AdReplica replica in replicas)
            {
                // AD LDS replicas are listed as "host:port" and the rest as the bare
                // host name. These strings must match the stored preferred-host entries exactly,
                // because they are compared with Contains below.
                string hostEntry = (replica.Type == AdReplicaType.ADLDS) ? replica.Hostname + ":" + replica.LdapPort : replica.Hostname;
                hostEntries.Add(hostEntry);
            }

            return hostEntries;
        }

        /// <summary>
        /// Update the General tab in the UI
        /// </summary>
        /// <param name="dirSyncConfig">The configurations</param>
        private void UpdateGeneralTab(IDirSyncConfiguration dirSyncConfig)
        {
            // This only ever checks the box and never clears it here. WriteDirSyncConfiguration
            // later compares the box with Config.EnableLDAPS to decide whether the flag must be
            // saved.
            if (Config.EnableLDAPS == true)
            {
                this.chbSSL.Checked = true;
            }

            // Keeps the connector configurations as an array and the preferred hosts in fields.
            // preferredHosts then decides which replicas go into the preferred list and which into
            // the drop-down below.
            this.beginConnectorConfig = dirSyncConfig.DirSyncConnectorConfigurations.ToArray();
            this.preferredHosts = GetPreferredHosts(dirSyncConfig);

            IEnumerable<AdReplica> replicas = Util.GetAllReplicas(this.domain);
            IEnumerable<string> items = this.ToHostEntries(replicas);

            if (this.preferredHosts != null)
            {
                // Only list preferred hosts that are still among the available replicas
                if (this.lstDSPreferredDC.Items.Count > 0)
                {
                    // Both lists are cleared before refilling, so repeated loads do not add
                    // duplicate entries.
                    this.lstDSPreferredDC.Items.Clear();
                }
                foreach (string preferredHost in this.preferredHosts)
                {
                    // Enumerable.Contains uses default string equality, so the stored preferred
                    // host must match the generated entry exactly, including case and any ":port"
                    // suffix.
                    if (items != null && items.Contains(preferredHost))
                    {
                        this.lstDSPreferredDC.Items.Add(preferredHost);
                    }
                }
            }

            if (this.cboDSDCSelect.Items.Count > 0)
            {
                this.cboDSDCSelect.Items.Clear();
            }
            foreach (string item in items)
            {
                // A host goes either into the preferred list or into the drop-down, never both.
                // For example, with replicas dc1, dc2 and dc3 and preferred host dc2, the list
                // shows dc2 and the drop-down shows dc1 and dc3. When preferredHosts is null,
                // every replica goes into the drop-down.
                if (this.preferredHosts == null || !this.preferredHosts.Contains(item))
                {
                    this.cboDSDCSelect.Items.Add(item);
                }
            }
            this.cboDSDCSelect.FormattingEnabled = true;

            // log details
            if (this.cboDSLogLevel.Items.Count > 0)
            {
                this.cboDSLogLevel.Items.Clear();
            }

            // The items are added in Debug, Info, Warn, Error order because the next step selects
            // by the numeric value of dirSyncConfig.LogLevel. This works only while those enum
            // values match positions 0 to 3.
            this.cboDSLogLevel.Items.Add(new LogLevelItem(LogLevel.Debug.ToString(), LogLevel.Debug));
            this.cboDSLogLevel.Items.Add(new LogLevelItem(LogLevel.Info.ToString(), LogLevel.Info));
            this.cboDSLogLevel.Items.Add(new LogLevelItem(LogLevel.Warn.ToString(), LogLevel.Warn));
            this.cboDSLogLevel.Items.Add(new LogLevelItem(LogLevel.Error.ToString(), LogLevel.Error));
            this.cboDSLogLevel.SelectedIndex = (int)dirSyncConfig.LogLevel;
        }
        #endregion

        #region Object Selection Tab

        /// <summary>
        /// When the policy has selection criteria for the type, the text box shows the trimmed
        /// filter and both controls are enabled only if a filter exists. For example, a filter of "
        /// (x) " shows as "(x)" with the box checked, while a null filter gives empty text,
        /// unchecked. Without criteria, both controls are hidden.
        /// </summary>
        private void RenderObjectType(string objectType, CheckBox checkBox, TextBox textBox,
            IDomainSyncPolicy domainSyncPolicy)
        {
            var selectionCriteria = DSUtil.GetObjectSelectionCriteria(domainSyncPolicy, objectType);
            if (selectionCriteria != null)
            {
                var filter = DSUtil.GetFilter(domainSyncPolicy, objectType);
                textBox.Text = filter == null ? "" : filter.Trim();
                // A chained assignment: the checkbox state and the text box's Enabled flag both
                // take the result of filter != null.
                textBox.Enabled = checkBox.Checked = filter != null;
            }
            else
            {
                // The controls are hidden rather than disabled. IsEnabled and GetFilter still read
                // their Checked and Text values.
                textBox.Visible = checkBox.Visible = false;
            }
        }

        /// <summary>
        /// Update the Object Selection tab in the UI
        /// </summary>
        /// <param name="dirSyncConfig">The configurations</param>
        /// <param name="domainSyncPolicy">The domain sync policy</param>
        private void UpdateObjectSelectionTab(IDirSyncConfiguration dirSyncConfig, IDomainSyncPolicy domainSyncPolicy)
        {
            // These type names are the same strings IsEnabled and GetFilter match
            // case-insensitively, so they must stay in step with them.
            RenderObjectType("User", this.chkDSObjectTypeUsers, this.txtDSFilterUsers, domainSyncPolicy);
            RenderObjectType("Group", this.chkDSObjectTypeGroups, this.txtDSFilterGroups, domainSyncPolicy);
            RenderObjectType("UserProxy", this.chkDSObjectTypeUserProxies, this.txtDSFilterUserProxies, domainSyncPolicy);

            // A missing RoomIdentifier is treated the same as a disabled one.
            if (domainSyncPolicy.RoomIdentifier != null)
            {
                this.chkDSIncldRoom.Checked = domainSyncPolicy.RoomIdentifier.Enabled;
            }
            else
            {
                this.chkDSIncldRoom.Checked = false;
            }

            // When Bases is null, the list keeps whatever items it already had. Otherwise it is
            // replaced by the sorted base DNs.
            if (domainSyncPolicy.Bases != null)
            {
                // Load into a List for sorting
                List<string> bases = new List<string>();

                foreach (string dn in domainSyncPolicy.Bases)
                {
                    bases.Add(dn);
                }

                // The display order comes from CompareDNs, not from the order in the policy.
                bases.Sort(CompareDNs);

                if (this.lstDSBaseDN.Items.Count > 0)
                {
                    this.lstDSBaseDN.Items.Clear();
                }

                foreach (string dn in bases)
                {
                    this.lstDSBaseDN.Items.Add(dn);
                }
            }

            // An empty list gets a single EntireDomainWillBeSynchronized resource entry in place
            // of any base DN.
            if (this.lstDSBaseDN.Items.Count == 0)
            {
                if (this.lstDSBaseDN.Items.Count > 0)
                {
                    this.lstDSBaseDN.Items.Clear();
                }

                this.lstDSBaseDN.Items.Add(Properties.Resources.EntireDomainWillBeSynchronized);
            }
        }

        #endregion

        #region Policy Tab

        /// <summary>
        /// Update the Policy tab in the UI
        /// </summary>
        /// <param name="dirSyncConfig">The configurations </param>
        private void UpdatePolicyTab(IDirSyncConfiguration dirSyncConfig)
        {
            // Synchronization Policy
            if (dirSyncConfig.DeleteThresholdEnabled)
            {
                // The threshold is written with the invariant culture, so it never picks up locale
                // digit grouping. In the else branch the text box keeps its previous text and is
                // only disabled.
                this.chkDSDeleteThreshold.Checked = true;
                this.gbxDSDeleteThreshold.Enabled = true;
                this.txtDSObjectsToDelete.Text = dirSyncConfig.DeleteThresholdEnabled ? dirSyncConfig.DeleteThreshold.ToString(CultureInfo.InvariantCulture) : string.Empty;
            }
            else
            {
                this.chkDSDeleteThreshold.Checked = false;
                this.gbxDSDeleteThreshold.Enabled = false;
            }
            // The text box's Enabled state always follows the group box, so both are turned on or
            // off together.
            this.txtDSObjectsToDelete.Enabled = this.gbxDSDeleteThreshold.Enabled;
        }

        #endregion

        #region Schedule Tab

        /// <summary>
        /// Switches the schedule controls between two modes based on Util.GetSyncControl. When a
        /// sync control exists and DeleteIsolated is false, the interval and full-sync inputs are
        /// disabled, the schedule is hidden, the tip is shown and the mode reads Manual. Otherwise,
        /// including when no sync control is returned, the mode reads Automatic.
        /// </summary>
        private void UpdateSyncModelInfo()
        {
            ISyncControl syncControl = Util.GetSyncControl();
            if (syncControl != null && !syncControl.DeleteIsolated)
            {
                this.nudDSIncrementalSyncInterval.Enabled = false;
                this.cbDSEnableFullSync.Enabled = false;
                this.lbSyncScheduleTip.Visible = true;

                this.lblDSSyncSchedule.Visible = false;
                this.pnlDSSyncSchedule.Visible = false;

                this.lblDSCsSyncMode.Text = "Manual";
            }
            else
            {
                this.nudDSIncrementalSyncInterval.Enabled = true;
                this.cbDSEnableFullSync.Enabled = true;
                this.lbSyncScheduleTip.Visible = false;

                this.lblDSSyncSchedule.Visible = true;
                this.pnlDSSyncSchedule.Visible = true;
                this.lblDSCsSyncMode.Text = "Automatic";
            }
        }


        /// <summary>
        /// Update the Schedule tab in the UI
        /// </summary>
        /// <param name="dirSyncConfig">The configurations</param>
        private void UpdateScheduleTab(IDirSyncConfiguration dirSyncConfig)
        {
            // The stored value is divided by 60 with integer division, so 150 becomes 2. It is
            // then clamped into the control's Minimum..Maximum, because setting
            // NumericUpDown.Value outside that range throws ArgumentOutOfRangeException.
            uint failoverIntervalMins = dirSyncConfig.FailoverInterval / 60;
            if (failoverIntervalMins > nudDSFailoverInterval.Maximum)
            {
                failoverIntervalMins = (uint)nudDSFailoverInterval.Maximum;
            }

            if (failoverIntervalMins < nudDSFailoverInterval.Minimum)
            {
                failoverIntervalMins = (uint)nudDSFailoverInterval.Minimum;
            }
            nudDSFailoverInterval.Value = failoverIntervalMins;

            // Converted and clamped the same way as the failover interval, against this control's
            // own limits.
            uint incrementalSyncIntervalMins = dirSyncConfig.IncrementalSyncInterval / 60;
            if (incrementalSyncIntervalMins > nudDSIncrementalSyncInterval.Maximum)
            {
                incrementalSyncIntervalMins = (uint)nudDSIncrementalSyncInterval.Maximum;
            }

            if (incrementalSyncIntervalMins < nudDSIncrementalSyncInterval.Minimum)
            {
                incrementalSyncIntervalMins = (uint)nudDSIncrementalSyncInterval.Minimum;
            }
            nudDSIncrementalSyncInterval.Value = incrementalSyncIntervalMins;

            // This value is used as stored, not divided by 60, and is clamped to the fixed range
            // 1..99 instead of the control's limits. For example, 0 becomes 1 and 150 becomes 99.
            uint incrementalSyncReportIntervalMins = dirSyncConfig.IncrementalSyncReportInterval;
            incrementalSyncReportIntervalMins = Math.Max(1, incrementalSyncReportIntervalMins);
            incrementalSyncReportIntervalMins = Math.Min(99, incrementalSyncReportIntervalMins);
            nudDSIncrementalSyncReportInterval.Value = incrementalSyncReportIntervalMins;

            this.cbDSEnableFullSync.Checked = dirSyncConfig.FullSyncEnabled;
            // The group box is only disabled here. When full sync is on, its Enabled state is left
            // as it already was.
            if (!this.cbDSEnableFullSync.Checked)
            {
                this.gbDSFullSync.Enabled = false;
            }
            // If the stored cron schedule is not valid, the time box and weekday checkboxes keep
            // their previous values.
            FullSyncSchedule schedule = new FullSyncSchedule(dirSyncConfig.FullSyncCronSchedule);
            if (schedule.IsValid)
            {
                this.cboDSFullSync.Text = schedule.Time.ToShortTimeString();

                bool isDaily = schedule.IsDaily;
                // All seven day boxes are first set from IsDaily, checked for a daily schedule and
                // cleared otherwise. Then each entry of DaysOfWeek is checked by using it directly
                // as an index, so those entries must be 0..6.
                for (int i = 0; i < 7; i++)
                {
                    this.checkBoxDSDow[i].CheckState = isDaily ? CheckState.Checked : CheckState.Unchecked;
                }

                foreach (int i in schedule.DaysOfWeek)
                {
                    this.checkBoxDSDow[i].CheckState = CheckState.Checked;
                }
            }
        }

        #endregion

        #region Attribute Mapping Tab

        /// <summary>
        /// Takes the mappings of the entry whose Type equals "user", ignoring case; if several
        /// match, the last one wins. Each call builds a new UserAttributeMappingList and puts it
        /// into mappingLstHost. If no user entry exists, the previous control stays in place.
        /// </summary>
        private void UpdateAttributeMappingTab(IDirSyncConfiguration dirSyncConfig)
        {
            IList<IMapping> userMappings = null;
            var replica = DomainToReplica(this.domain);
            foreach (IAttributeMapping mapping in dirSyncConfig.AttributeMappings)
            {
                if (string.Compare(mapping.Type, "user", true) == 0)
                {
                    userMappings = mapping.Mappings;
                }
            }

            if (userMappings != null)
            {
                _mappingCtrl = new UserAttributeMappingList(userMappings, _attrExprMeta, replica);
                // Mapping edits go to the form's ConfigChanged handler. Expression checks and
                // sampling go to the Util helpers, and the control uses the program's shared
                // connector session.
                _mappingCtrl.MappingConfigChanged += new UserAttributeMappingList.MappingConfigureChanged(this.ConfigChanged);
                _mappingCtrl.VerifyExpr += new VerifyAttrExpr(Util.VerifyAttriExpr);
                _mappingCtrl.SamplingExpr += new SamplingAttrExpr(Util.SamplingAttriExpr);
                _mappingCtrl.ConnectorSession = Program.ConnectorSession;
                this.mappingLstHost.Child = _mappingCtrl;
            }
        }

        #endregion

        #region Notification Tab

        private void UpdateNotificationTab(IDirSyncConfiguration dirSyncConfig)
        {
            // A null notification config counts as disabled. Only the checkbox is set here; the
            // receiver grid is filled by RefreshNotificationReceivers.
            if (dirSyncConfig.NotificationReceiversConfig != null && dirSyncConfig.NotificationReceiversConfig.Enabled == true)
            {
                this.Chk_EnableNotify.Checked = true;
            }
            else
            {
                this.Chk_EnableNotify.Checked = false;
            }
        }

        #endregion
        #region Write Configuration

        /// <summary>
        /// Write the new configuration to the cloud and local disk
        /// </summary>
        /// <returns>bool - if the configuration was written</returns>
        private bool WriteDirSyncConfiguration()
        {
            bool startFullSync = false;
            // The steps run in a fixed order: validation, optional dry run, full-sync prompt,
            // local log level, cloud save, full sync start, then the LDAPS flag. Any step that
            // returns false stops all later steps.
            ConfigurationCheck configCheck = this.CheckConfiguration();

            if (configCheck.ErrorString != null)
            {
                MessageBox.Show(configCheck.ErrorString, Properties.Resources.ConfigurationError,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // The dry run covers only the first domain of the updated configuration. Cancel with a
            // message shows that message as a dry-run error, and Cancel without one aborts
            // silently.
            if (configCheck.DryRunNeeded)
            {
                var dsConfig = configCheck.UpdatedConfig;
                var dryrun = new ConfigurationChangesConfirm(dsConfig.Domains[0]);
                var dryrunResult = dryrun.ShowDialog();
                if (dryrunResult == DialogResult.Cancel)
                {
                    if (!string.IsNullOrEmpty(dryrun.Message))
                    {
                        MessageBox.Show(
                            string.Format(CultureInfo.CurrentCulture, Properties.Resources.UnableToPerformDryRun,
                            dryrun.Message), Properties.Resources.DryRunError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    return false;
                }
                else if (dryrunResult == DialogResult.OK) // user chose to save the configurations along with dryrun
                {
                    var dryrunRetval = DialogResult.None;
                    // Cancelling the dry run itself abandons the save. Any other dialog result
                    // skips the dry run and continues to the steps below.
                    dryrunRetval = this.StartDryRun(false, dsConfig);
                    if (dryrunRetval == DialogResult.Cancel)
                    {
                        return false;
                    }
                }
            }

            // There is no full-sync prompt while sync is paused, so startFullSync stays false and
            // no full sync is started.
            if (configCheck.FullSyncNeeded && this.curDsMode != Mode.Paused)
            {
                // Cancel abandons the save before anything is written, Yes requests a full sync,
                // and any other result saves without one.
                DSFullSyncRequired fullSyncRequired = new DSFullSyncRequired();
                DialogResult result = fullSyncRequired.ShowDialog(this);
                if (result == DialogResult.Cancel)
                {
                    return false;
                }
                if (result == DialogResult.Yes)
                {
                    startFullSync = true;
                }
                else
                {
                    startFullSync = false;
                }
            }

            // Unless the local override is set, the local log level follows the updated
            // configuration, and it is written only when the string differs. This happens before
            // SetConfiguration, so it stays changed even if the cloud write then fails.
            if (!DirSyncConfig.LocalLogLevelOverride)
            {
                IDirSyncConfiguration conf = configCheck.UpdatedConfig;
                if (conf.LogLevel.ToString() != DirSyncConfig.LocalLogLevel)
                {
                    DirSyncConfig.LocalLogLevel = conf.LogLevel.ToString();
                }
            }

            // The cloud configuration is sent only when CheckConfiguration reports a change. A
            // failed write returns before the full sync or the LDAPS save.
            if (configCheck.CloudConfigChanged)
            {
                if (!this.SetConfiguration(configCheck.UpdatedConfig))
                {
                    return false;
                }
            }

            // The full sync is requested only after any cloud configuration change has been
            // written.
            if (startFullSync)
            {
                RunBackgroundAction(UIAction.FullSync);
            }

            // Save the LDAPS flag
            if (this.chbSSL.Checked != Config.EnableLDAPS)
            {
                // The flag is saved only when the checkbox differs from Config.EnableLDAPS. A
                // failure returns false even though the cloud configuration and the full sync may
                // already have gone through.
                if (Util.SaveLDAPSFLag(this.chbSSL.Checked) == false)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Calls Save on every discovered plugin control. WriteDirSyncConfiguration does not call
        /// this, so plugin changes are written only when a caller invokes it separately.
        /// </summary>
        private void SaveDirSyncPluginsChanges()
        {
            foreach (DirSyncPluginControl ctrl in _dynamicDirSyncPluginControls)
            {
                ctrl.Save();
            }
        }

        #endregion
        
        #region Dir Sync Status Tab

        /// <summary>
        /// Check if objectType is checked on the GUI
        /// </summary>
        /// <param name="objectType">The name of the object type</param>
        /// <returns>bool - true if the object type should be checked</returns>
        private bool IsEnabled(string objectType)
        {
            // Matching ignores case, and any unknown type name returns false.
            if (objectType.Equals("User", StringComparison.OrdinalIgnoreCase))
            {
                return this.chkDSObjectTypeUsers.Checked;
            }
            else if (objectType.Equals("Group", StringComparison.OrdinalIgnoreCase))
            {
                return this.chkDSObjectTypeGroups.Checked;
            }
            else if (objectType.Equals("UserProxy", StringComparison.OrdinalIgnoreCase))
            {
                return this.chkDSObjectTypeUserProxies.Checked;
            }
            return false;
        }

        /// <summary>
        /// Get the filter for the selected object type
        /// </summary>
        /// <param name="objectType">The name of the object type</param>
        /// <returns>string - The value of the filter text box for the object type</returns>
        private string GetFilter(string objectType)
        {
            // Returns the raw text, untrimmed, even when the type's checkbox is unchecked. An
            // unknown type name yields an empty string.
            if (objectType.Equals("User", StringComparison.OrdinalIgnoreCase))
            {
                return this.txtDSFilterUsers.Text;
            }
            else if (objectType.Equals("Group", StringComparison.OrdinalIgnoreCase))
            {
                return this.txtDSFilterGroups.Text;
            }
            else if (objectType.Equals("UserProxy", StringComparison.OrdinalIgnoreCase))
            {
                return this.txtDSFilterUserProxies.Text;
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns an empty string before any configuration has been fetched, and the None resource
        /// unless exactly one domain is configured. For example, two domains give None.
        /// </summary>
        private string DSDomainName
        {
            get
            {
                if (this.baseDsConfig == null)
                {
                    return string.Empty;
                }

                IDirSyncConfiguration config = this.baseDsConfig;
                if (config.Domains.Count != 1)
                {
                    return Properties.Resources.None;
                }

                ISyncDomain adDomain = config.Domains[0];
                return adDomain.DomainName;
            }
        }

        /// <summary>
        /// Uses the same empty and None rules as DSDomainName. For the single domain it returns the
        /// ADLDS label for AD LDS stores and the ADDomain label for every other store type.
        /// </summary>
        private string DSDomainLabel
        {
            get
            {
                if (this.baseDsConfig == null)
                {
                    return string.Empty;
                }

                IDirSyncConfiguration config = this.baseDsConfig;
                if (config.Domains.Count != 1)
                {
                    return Properties.Resources.None;
                }
                ISyncDomain adDomain = config.Domains[0];
                if (adDomain.IdentityStoreType != IdentityStoreType.ADLDS)
                {
                    return Properties.Resources.ADDomain;
                }
                else
                {
                    return Properties.Resources.ADLDS;
                }
            }
        }

        private bool IsDirSyncEnabled
        {
            get
            {
                // Only Mode.Enabled counts. Paused and any other mode make this false, which
                // disables the sync-now commands.
                return this.curDsMode == Mode.Enabled;
            }
        }

        /// <summary>
        /// Set all the dirsync fields to empty
        /// </summary>
        private void DSClearScreenData()
        {
            // Blanks every status label and hides the three object-count labels, so stale counts
            // are not shown until they are filled again.
            this.lblDBOrgName.Text = string.Empty;
            this.lblDBADDomainName.Text = string.Empty;

            this.lblDSSipConnectorName.Text = string.Empty;
            this.lblDSSipType.Text = string.Empty;
            this.lblDSSipPhaseTask.Text = string.Empty;
            this.lblDSSyncInProgress.Text = string.Empty;
            this.lblDSSsIncremental.Text = string.Empty;

            this.lblDSLisConnectorName.Text = string.Empty;
            this.lblDSLisStartTime.Text = string.Empty;
            this.lblDSLisFinishTime.Text = string.Empty;
            this.lblDSLisType.Text = string.Empty;
            this.lblDSCurrentSyncStatus.Text = string.Empty;

            this.lblDSCsUsers.Visible = false;
            this.lblDSCsGroups.Visible = false;
            this.lblDSCsRooms.Visible = false;
            this.lblDSCsUsers.Text = string.Empty;
            this.lblDSCsGroups.Text = string.Empty;
            this.lblDSCsRooms.Text = string.Empty;

            this.lblDSNsFullStart.Text = string.Empty;
            this.lblDSNsIncrementalStart.Text = string.Empty;

            this.lblDSLfsConnectorName.Text = string.Empty;
            this.lblDSLfsStartTime.Text = string.Empty;
            this.lblDSLfsType.Text = string.Empty;
            this.lblDSLfsFinishTime.Text = string.Empty;
            this.lblDSLfsStatus.Text = string.Empty;

            this.lblDSSsFull.Text = string.Empty;
            this.lblDSSsIncremental.Text = string.Empty;
        }

        private void DSRefreshInfoDone()
        {
            // The order matters: the tab is rebuilt first, then the shared refresh completion
            // runs, then the receiver grid is rebound. baseDsConfig must be non-null here, because
            // RefreshNotificationReceivers reads it directly.
            this.InitDsTab();
            RefreshInfoDone();
            this.RefreshNotificationReceivers();
        }

        private void RefreshNotificationReceivers()
        {
            // When the notification config is null, the checkbox and grid keep their current
            // state. A null receiver list binds an empty grid.
            if (this.baseDsConfig.NotificationReceiversConfig != null)
            {
                this.Chk_EnableNotify.Checked = this.baseDsConfig.NotificationReceiversConfig.Enabled;
                // A new list is built on every call, and each address is checked with
                // ValidateNotifyMail so the grid shows a verify status per row.
                BindingList<NotificationReceiver> notifyMailList = new BindingList<NotificationReceiver>();
                if (this.baseDsConfig.NotificationReceiversConfig.Receivers != null)
                {
                    foreach (string receiver in this.baseDsConfig.NotificationReceiversConfig.Receivers)
                    {
                        var r = new NotificationReceiver(receiver);
                        r.VerifyStatus = this.ValidateNotifyMail(receiver);
                        notifyMailList.Add(r);
                    }
                }
                this.DGV_NotifyMails.DataSource = notifyMailList;
                // Binding the grid selects a row, so the selection is cleared afterwards.
                this.DGV_NotifyMails.ClearSelection();
            }
        }

        /// <summary>
        /// Call into the web service on a different thread to get the Dir Sync config and status
        /// </summary>
        /// <param name="sender">The caller</param>
        /// <param name="e">params</param>
        private void DSRefreshInfoWorker(object sender, DoWorkEventArgs e)
        {
            try
            {
                // The result is set first so that a successful run reports the DirSync service
                // type. GetServiceInformation runs before GetConfiguration, so if either call
                // throws, nothing is stored in the fields.
                e.Result = ServiceType.DirSync;
                IDirSyncContext dsContext = Program.ConnectorSession.GetDirSyncContext();
                IServiceInformation dsInfo = dsContext.GetServiceInformation();
                this.baseDsConfig = dsContext.GetConfiguration();

                this.curDsMode = this.baseDsConfig.ServiceMode;
                this.curDsInfo = dsInfo;
            }
            catch (SessionExpiredException ex)
            {
                // An expired session is passed back through e.Result for the completion side to
                // handle. Other errors are shown to the user and leave the result as
                // ServiceType.DirSync.
                e.Result = ex;
                return;
            }
            catch (ServiceException ex)
            {
                Util.DisplayExceptionToUser(Properties.Resources.UnableToGetConfiguration,
                    Properties.Resources.ServiceException,
                    ex);
            }
            catch (Exception ex)
            {
                // While the program is exiting, general failures are dropped without any message.
                if (Program.Exiting)
                {
                    return;
                }
                Util.DisplayExceptionToUser(Properties.Resources.UnableToGetConfiguration,
                    Properties.Resources.ExceptionMessage,
                    ex);
            }
        }
        #endregion

        #region Menu and Toolbar

        private void DSInitMenuAndToolbar()
        {
            // The four sync-now commands are available only while directory sync is enabled.
            this.miSyncFull.Enabled = this.IsDirSyncEnabled;
            this.miSyncIncremental.Enabled = this.IsDirSyncEnabled;
            this.miSyncNow.Enabled = this.IsDirSyncEnabled;
            this.tbtnSchedSyncNow.Enabled = this.IsDirSyncEnabled;
            // Enable is offered only while paused. Pause/Resume is enabled in every mode except
            // Paused, and its text reads Resume in any mode other than Enabled.
            this.miEnableSynchronization.Enabled = this.curDsMode == Mode.Paused;
            this.miPauseSync.Text = this.curDsMode == Mode.Enabled ?
                Properties.Resources.PauseDirectorySynchronization :
                Properties.Resources.ResumeDirectorySynchronization;
            this.miPauseSync.Enabled = !(this.curDsMode == Mode.Paused);
            this.miDisableSynchronization.Enabled = !(this.curDsMode == Mode.Paused);
        }

        #endregion

        /// <summary>
        /// Action: Manage > Delete Threshold OverRide > OK button to accept the current sync results.
        /// Overrides the delete threshold on the service.
        /// </summary>
        /// <param name="sender">The caller</param>
        /// <param name="e">params</param>
        private void DeleteThresholdOverride(object sender, DoWorkEventArgs e)
        {
            // Asks the service to override its delete threshold. Only SessionExpiredException is
            // caught, and it is returned through e.Result; other exceptions are not caught here.
            IDirSyncContext dsContext = Program.ConnectorSession.GetDirSyncContext();
            try
            {
                dsContext.OverrideDeleteThreshold();
            }
            catch (SessionExpiredException ex)
            {
                e.Result = ex;
            }
        }

        /// <summary>
        /// Maps a connector status to a bullet image looked up by key in imgList: green for Normal,
        /// orange for MissedOnce and NeverConnected, red for everything else.
        /// </summary>
        private Image GetDsConnectorStatusBullet(Status status)
        {
            if (status == Status.Normal)
            {
                return this.imgList.Images["bullet_green.gif"];
            }
            else if (status == Status.MissedOnce)
            {
                return this.imgList.Images["bullet_orange.gif"];
            }
            else if (status == Status.MissedMultipleTimes)
            {
                return this.imgList.Images["bullet_red.gif"];
            }
            else if (status == Status.FailedAuthentication)
            {
                // FailedAuthentication is shown with the same red bullet as MissedMultipleTimes, and
                // any status not listed falls back to red.
                return this.imgList.Images["bullet_red.gif"];
            }
            else if (status == Status.NeverConnected)
            {
                return this.imgList.Images["bullet_orange.gif"];
            }
            else
            {
                return this.imgList.Images["bullet_red.gif"];
            }
        }
    }
}
