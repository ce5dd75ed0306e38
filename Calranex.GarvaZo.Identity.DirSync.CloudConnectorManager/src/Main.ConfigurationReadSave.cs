/*
 * Moves directory sync settings between the connector service and this form's controls.
 * ReadDirSyncConfiguration fetches the configuration through the session's dir sync context,
 * checks for exactly one domain and for this connector's entry, then fills each tab and may offer
 * to turn on auto upgrade. GetUpdatedDirSyncConfiguration works the other way: it writes control
 * values into the configuration object it is given, in place, and returns a ConfigurationCheck.
 * That result records whether cloud settings changed, whether a dry run or full sync is needed,
 * and an error string. SetConfiguration sends a configuration back to the service, logging on
 * again and retrying once if the session has expired. RecommandAutoUpgrade reuses SetConfiguration
 * to save auto upgrade when the user agrees.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using System.Linq;
using System.ComponentModel;
using Calranex.GarvaZo.Identity.CloudConnector.Common;
using Calranex.GarvaZo.Identity.ConnectorService.Management;
using Calranex.GarvaZo.Identity.DirSync.CloudConnectorControls;
using Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager.Properties;
using Calranex.GarvaZo.Identity.DirSync.Common.Plugins;

namespace Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager
{
    public partial class Main : Form
    {
        /// <summary>
        /// Edits the passed configuration in place and returns it inside the result, so the
        /// caller's object changes even when a validation error is found. Validation errors do not
        /// stop processing: each check assigns result.ErrorString, so when several checks fail only
        /// the last message assigned survives. A null configuration or an empty or missing domain
        /// list throws before anything is written.
        /// </summary>
        private ConfigurationCheck GetUpdatedDirSyncConfiguration(IDirSyncConfiguration config)
        {
            ConfigurationCheck result = new ConfigurationCheck();

            if (config == null)
            {
                throw new CloudConnectorException(Resources.NoConfiguration);
            }

            if (config.Domains == null || config.Domains.Count == 0)
            {
                throw new CloudConnectorException(Resources.NoDomainConfigured);
            }

            // configuration for ConnectorName and AutoUpgrade
            if (config.Connectors != null)
            {
                foreach (IConnectorType connectorType in config.Connectors)
                {
                    // Only the first connector entry whose Guid matches this connector's GUID is
                    // compared and updated; the break skips any later matches.
                    if (Util.IsEqual(connectorType.Guid, ConnectorUtil.ConnectorGUID))
                    {
                        if (this.txtDSConnectorName.Text != connectorType.Name)
                        {
                            result.CloudConfigChanged = true;
                            connectorType.Name = this.txtDSConnectorName.Text;
                        }

                        if (this.chbDSAutoUpgrade.Checked != connectorType.AutoUpgrade)
                        {
                            result.CloudConfigChanged = true;
                            connectorType.AutoUpgrade = this.chbDSAutoUpgrade.Checked;
                        }

                        break;
                    }
                }
            }

            // The domain count is checked only after the connector name and auto upgrade values
            // may already have been written into config, so a throw here still leaves those edits
            // on the caller's object.
            if (config.Domains.Count > 1)
            {
                throw new CloudConnectorException(Resources.MoreThanOneDomainConfigured);
            }
            else
            {
                uint seconds;
                uint minutes;

                // The numeric boxes show minutes, but the failover and incremental sync intervals
                // are stored in seconds. For example, 30 in the box gives 60 * 30 = 1800 seconds.
                // The report interval below is stored as minutes without conversion.
                seconds = 60 * (uint)this.nudDSFailoverInterval.Value;
                if (config.FailoverInterval != seconds)
                {
                    config.FailoverInterval = seconds;
                    result.CloudConfigChanged = true;
                }

                seconds = 60 * (uint)this.nudDSIncrementalSyncInterval.Value;
                if (config.IncrementalSyncInterval != seconds)
                {
                    config.IncrementalSyncInterval = seconds;
                    result.CloudConfigChanged = true;
                }

                minutes = (uint)this.nudDSIncrementalSyncReportInterval.Value;
                if (config.IncrementalSyncReportInterval != minutes)
                {
                    config.IncrementalSyncReportInterval = minutes;
                    result.CloudConfigChanged = true;
                }

                // -- Full sync --

                if (config.FullSyncEnabled != this.cbDSEnableFullSync.Checked)
                {
                    config.FullSyncEnabled = this.cbDSEnableFullSync.Checked;
                    result.CloudConfigChanged = true;
                }

                // This tests the value just copied from the checkbox, so the time and day controls
                // are read only when full sync is enabled in the form.
                if (config.FullSyncEnabled)
                {
                    // Full sync time indicator
                    DateTime fullSyncTime = DateTime.ParseExact(this.cboDSFullSync.Text,
                        System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern, null);
                    // The time text must match the current culture's short time pattern exactly,
                    // or ParseExact throws. The parsed hour and minute are placed on today's date
                    // as local time, so the conversion to UTC uses today's offset, including any
                    // daylight saving in effect.
                    DateTime fullSyncTimeLocal = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, fullSyncTime.Hour, fullSyncTime.Minute, fullSyncTime.Second, DateTimeKind.Local);
                    DateTime fullSyncTimeUTC = fullSyncTimeLocal.ToUniversalTime();

                    // This is the day shift caused by converting to UTC. For example, 01:00 local
                    // at UTC+3 becomes 22:00 UTC on the previous day, giving +1. At UTC-5, 20:00
                    // local becomes 01:00 UTC the next day, giving -1. Each checked box index is
                    // later shifted by minus this value, so the days sent to the service are UTC
                    // days.
                    int nOffsetInDays = (fullSyncTimeLocal.Date - fullSyncTimeUTC.Date).Days;
                    string fullSyncDOWListLocalDisplay = string.Empty;
                    {
                        // subFirst and subLast mark the current run of consecutive checked boxes,
                        // with -1 meaning no run is open. Runs are written as "first-last", or as
                        // a single day when the run has one box, and runs are joined with commas.
                        int subFirst = -1;
                        int subLast = -1;
                        // Box index i becomes ((i + 7) - nOffsetInDays) % 7. With an offset of +1,
                        // box 0 maps to 6; with -1, box 0 maps to 1. Adding 7 keeps the value
                        // non-negative before the modulo.
                        for (int i = 0; i < 7; i++)
                        {
                            if (this.checkBoxDSDow[i].Checked)
                            {
                                if (subLast == -1)
                                {
                                    subFirst = i;
                                }

                                subLast = i;
                            }
                            else
                            {
                                // An unchecked box closes any open run. For example, boxes 1, 2
                                // and 3 checked with box 4 unchecked produce one "first-last"
                                // entry built from the shifted indices of 1 and 3.
                                if (subLast != -1)
                                {
                                    string subDisplay = string.Empty;
                                    if (subFirst != subLast)
                                    {
                                        subDisplay = FullSyncSchedule.GetDisplayDayOfWeek(((subFirst + 7) - nOffsetInDays) % 7) + "-";
                                    }

                                    subDisplay += FullSyncSchedule.GetDisplayDayOfWeek(((subLast + 7) - nOffsetInDays) % 7);

                                    subFirst = subLast = -1;

                                    fullSyncDOWListLocalDisplay += (fullSyncDOWListLocalDisplay.Length == 0 ? subDisplay : "," + subDisplay);
                                }
                            }
                        }

                        // When all seven boxes are checked, the run opened at box 0 is never
                        // closed inside the loop and ends at 6, so the whole list is replaced with
                        // the cron wildcard "*".
                        if (subFirst == 0 && subLast == 6)
                        {
                            fullSyncDOWListLocalDisplay = "*";
                        }
                        else if (subLast != -1)
                        {
                            string subDisplay = string.Empty;
                            // This handles a run that reaches the last box, because the loop only
                            // closes a run when it meets an unchecked day. If no day is checked,
                            // the list stays empty and is reported as an error below.
                            if (subFirst != subLast)
                            {
                                subDisplay = FullSyncSchedule.GetDisplayDayOfWeek(((subFirst + 7) - nOffsetInDays) % 7) + "-";
                            }

                            subDisplay += FullSyncSchedule.GetDisplayDayOfWeek(((subLast + 7) - nOffsetInDays) % 7);

                            subFirst = subLast = -1;

                            fullSyncDOWListLocalDisplay += (fullSyncDOWListLocalDisplay.Length == 0 ? subDisplay : "," + subDisplay);
                        }
                    }

                    // Builds a seven-field cron expression with seconds first and year last:
                    // seconds 0, then the UTC minute and hour, "?" for day of month, "*" for
                    // month, the upper-cased day list, and "*" for year. Invariant culture keeps
                    // the day names' upper-casing independent of the user's locale.
                    string cronIs = "0 " + fullSyncTimeUTC.Minute + " " + fullSyncTimeUTC.Hour + " ? * " + fullSyncDOWListLocalDisplay.ToUpper(System.Globalization.CultureInfo.InvariantCulture) + " *";

                    // With no day checked, an error is reported and the stored schedule is left as
                    // it was, even though FullSyncEnabled may already have been set to true above.
                    if (fullSyncDOWListLocalDisplay.Length == 0)
                    {
                        result.ErrorString = "You cannot enable full sync without selecting at least one day. Please select a day or disable full sync.";
                    }
                    else if (config.FullSyncCronSchedule != cronIs)
                    {
                        config.FullSyncCronSchedule = cronIs;
                        result.CloudConfigChanged = true;
                    }
                }

                // The selected item is cast directly; if nothing is selected, the cast gives null
                // and reading Value throws.
                var logLevel = ((LogLevelItem)this.cboDSLogLevel.SelectedItem).Value;
                if (config.LogLevel != logLevel)
                {
                    config.LogLevel = logLevel;
                    result.CloudConfigChanged = true;
                }

                // A fresh receivers object is built from the notification controls and then
                // compared field by field with the stored one, so the stored object is changed
                // only where the values differ.
                var notificationReceiverConfig = new NotificationReceiversConfig();
                {
                    notificationReceiverConfig.Enabled = this.Chk_EnableNotify.Checked;

                    // The `as` cast gives null when the grid is bound to something other than this
                    // list type; in that case Receivers is not assigned here.
                    BindingList<NotificationReceiver> BDataSource = this.DGV_NotifyMails.DataSource as BindingList<NotificationReceiver>;
                    if (BDataSource != null)
                    {
                        if (BDataSource.Where(r => r.VerifyStatus == NotificationVerifyStatus.Invalid).Any())
                        {
                            //At least one receiver is invalid
                            result.ErrorString = "You cannot apply invalid email addresses. Please correct or remove invalid entries.";
                        }

                        // Invalid addresses are dropped from the saved list even though an error
                        // has just been recorded, so only addresses not marked invalid reach the
                        // configuration.
                        notificationReceiverConfig.Receivers = BDataSource.Where(r => r.VerifyStatus != NotificationVerifyStatus.Invalid).Select(s => s.Mail).ToArray<string>();
                    }

                    if (notificationReceiverConfig.Enabled)
                    {
                        // An empty receiver list is rejected only while notification is enabled;
                        // with notification disabled, an empty list is accepted.
                        if (notificationReceiverConfig.Receivers == null || notificationReceiverConfig.Receivers.Length == 0)
                        {
                            result.ErrorString = "You cannot apply empty email addresses when notification is enabled. Please add entries or disable notification.";
                        }
                    }
                }

                // When nothing is stored yet, the new object is assigned whole and counted as a
                // change, even when notification is disabled and the list is empty.
                if (config.NotificationReceiversConfig == null)
                {
                    config.NotificationReceiversConfig = notificationReceiverConfig;
                    result.CloudConfigChanged = true;
                }
                else
                {
                    if (config.NotificationReceiversConfig.Enabled != notificationReceiverConfig.Enabled)
                    {
                        config.NotificationReceiversConfig.Enabled = notificationReceiverConfig.Enabled;
                        result.CloudConfigChanged = true;
                    }

                    string[] rs = config.NotificationReceiversConfig.Receivers;
                    // Null and empty receiver arrays both compare as an empty string. Because the
                    // addresses are joined in order, reordering the list also counts as a change.
                    string orginalReceivers = rs != null ? string.Join("", rs) : "";
                    string newReceivers = notificationReceiverConfig.Receivers != null ? string.Join("", notificationReceiverConfig.Receivers) : "";

                    if (orginalReceivers != newReceivers)
                    {
                        config.NotificationReceiversConfig.Receivers = notificationReceiverConfig.Receivers;
                        result.CloudConfigChanged = true;
                    }
                }

                if (config.DeleteThresholdEnabled != chkDSDeleteThreshold.Checked)
                {
                    config.DeleteThresholdEnabled = chkDSDeleteThreshold.Checked;
                    result.CloudConfigChanged = true;
                }

                if (config.DeleteThresholdEnabled)
                {
                    uint deleteThresh;
                    // The text must parse as an unsigned integer of at least 1, so "0", "-5" and
                    // "abc" all fail. On failure the error is set, the change flag is raised and
                    // focus moves to the text box so the user can correct it.
                    if (!UInt32.TryParse(txtDSObjectsToDelete.Text, out deleteThresh) || deleteThresh < 1)
                    {
                        result.ErrorString = Resources.DeleteThresholdGreaterThan0;
                        result.CloudConfigChanged = true;
                        txtDSObjectsToDelete.Focus();
                    }

                    if (config.DeleteThreshold != deleteThresh)
                    {
                        config.DeleteThreshold = deleteThresh;
                        result.CloudConfigChanged = true;
                    }
                }

                // Only the first domain is used; the check above has already ensured there is
                // exactly one.
                IDomainSyncPolicy domainSyncPolicy = config.Domains[0].DomainSyncPolicy;

                ListBox.ObjectCollection bases = this.lstDSBaseDN.Items;
                // An empty stored base list means the whole domain is synced, and the list box
                // shows the EntireDomainWillBeSynchronized entry in that case. Because && binds
                // tighter than ||, a dry run is flagged when a non-empty stored list differs in
                // count from the list box, or when the stored list is empty and the first list
                // entry is a specific base. For example, two stored bases against three listed
                // ones flags a dry run.
                if (domainSyncPolicy.Bases.Count != 0 && bases.Count != domainSyncPolicy.Bases.Count || //the bases count changed
                    (domainSyncPolicy.Bases.Count == 0 && bases.Count != 0 && bases[0].ToString() != Resources.EntireDomainWillBeSynchronized)) //changed from entire domain to config context
                {
                    result.DryRunNeeded = true;
                }

                if (bases.Count > 0)
                {
                    // Each listed base is added when it is missing from the stored list. The
                    // whole-domain entry instead clears the stored list, because an empty list is
                    // how the whole domain is represented.
                    foreach (string baseDN in bases)
                    {
                        if (baseDN == Resources.EntireDomainWillBeSynchronized)
                        {
                            if (domainSyncPolicy.Bases != null && domainSyncPolicy.Bases.Count != 0)
                            {
                                domainSyncPolicy.Bases.Clear();
                                result.DryRunNeeded = true;
                            }

                            //no need to add it into bases because the bases now is empty now
                        }
                        else
                        {
                            bool isFound = false;
                            if (domainSyncPolicy.Bases != null)
                            {
                                foreach (string b in domainSyncPolicy.Bases)
                                {
                                    if (b == baseDN)
                                    {
                                        isFound = true;
                                        break;
                                    }
                                }
                            }

                            if (!isFound)
                            {
                                domainSyncPolicy.Bases.Add(baseDN);
                                result.DryRunNeeded = true;
                            }
                        }
                    }

                    //Delete the unavailable bases
                    for (int i = domainSyncPolicy.Bases.Count - 1; i >= 0; i--)
                    {
                        // The stored list is walked from the end so that RemoveAt does not shift
                        // entries that are still to be checked. Removals made here do not set
                        // DryRunNeeded themselves.
                        bool isFound = false;
                        foreach (string baseDN in bases)
                        {
                            if (baseDN == domainSyncPolicy.Bases[i])
                            {
                                isFound = true;
                                break;
                            }
                        }

                        if (!isFound)
                        {
                            domainSyncPolicy.Bases.RemoveAt(i);
                        }
                    }
                }

                // At least one of the three object types must stay selected; otherwise an error is
                // recorded.
                if (chkDSObjectTypeUsers.Checked == false &&
                    chkDSObjectTypeGroups.Checked == false &&
                    chkDSObjectTypeUserProxies.Checked == false)
                {
                    result.ErrorString = Resources.MustEnableSyncOnOneObjectType;
                    result.CloudConfigChanged = true;
                }

                // Each criterion is compared with what IsEnabled returns for its object type. A
                // criterion that is disabled both in the configuration and in the form is skipped,
                // so its stored filter is left as it is.
                foreach (IObjectSelectionCriteria objSelectionCriteria in domainSyncPolicy.ObjectSelectionCriteria)
                {
                    var isEnabled = IsEnabled(objSelectionCriteria.ObjectType);

                    if (objSelectionCriteria.Enabled || isEnabled)
                    {
                        if (isEnabled != objSelectionCriteria.Enabled)
                        {
                            result.DryRunNeeded = true;
                            objSelectionCriteria.Enabled = isEnabled;
                        }

                        if (isEnabled)
                        {
                            string filterString = GetFilter(objSelectionCriteria.ObjectType);
                            // The filter cases are: both the form and stored values empty gives
                            // null with no dry run; the form empty but a stored value present
                            // clears it and flags a dry run; a form value that is new or different
                            // replaces the stored one and flags a dry run. A criterion that has
                            // just been disabled gets its filter cleared, and the enable change
                            // above has already flagged the dry run.
                            if (String.IsNullOrEmpty(filterString) && String.IsNullOrEmpty(objSelectionCriteria.Filter))
                            {
                                objSelectionCriteria.Filter = null;
                            }
                            else if (String.IsNullOrEmpty(filterString))
                            {
                                result.DryRunNeeded = true;
                                objSelectionCriteria.Filter = null;
                            }
                            else if (String.IsNullOrEmpty(objSelectionCriteria.Filter) || !filterString.Equals(objSelectionCriteria.Filter))
                            {
                                result.DryRunNeeded = true;
                                objSelectionCriteria.Filter = filterString;
                            }
                        }
                        else
                        {
                            objSelectionCriteria.Filter = null;
                        }
                    }
                }

                // A room identifier object is created through the factory only when the box is
                // checked and none exists; if the box is unchecked and none is stored, it stays
                // null.
                if (domainSyncPolicy.RoomIdentifier != null)
                {
                    if (this.chkDSIncldRoom.Checked != domainSyncPolicy.RoomIdentifier.Enabled)
                    {
                        result.DryRunNeeded = true;
                        domainSyncPolicy.RoomIdentifier.Enabled = this.chkDSIncldRoom.Checked;
                    }
                }
                else
                {
                    if (this.chkDSIncldRoom.Checked)
                    {
                        result.DryRunNeeded = true;
                        domainSyncPolicy.RoomIdentifier = ConnectorManagerFactory.CreateObject<IRoomIdentifier>();
                        domainSyncPolicy.RoomIdentifier.Enabled = true;
                    }
                }

                ListBox.ObjectCollection hosts = lstDSPreferredDC.Items;
                // The block runs when either the previous preferred hosts or the list box has
                // entries. A new connector configuration is always built from the list. Priorities
                // start at 1 in list order, because the pre-increment happens before assignment,
                // so hosts A and B get priorities 1 and 2.
                if ((preferredHosts != null && preferredHosts.Length > 0) || hosts.Count > 0)
                {
                    // The order counts as changed when the previous array is null or differs in
                    // length from the list. The loop below also flags any position where the host
                    // name differs, so a pure reordering is caught.
                    bool hostOrderChanged = preferredHosts == null || preferredHosts.Length != hosts.Count;
                    IDirSyncConnectorConfiguration connectorConfig =
                        ConnectorManagerFactory.CreateObject<IDirSyncConnectorConfiguration>();
                    connectorConfig.ConnectorId = ConnectorUtil.ConnectorGUID;

                    uint i = 0;
                    foreach (string host in hosts)
                    {
                        if (preferredHosts != null && preferredHosts.Length > i && preferredHosts[i] != host)
                        {
                            hostOrderChanged = true;
                        }

                        IHost h = ConnectorManagerFactory.CreateObject<IHost>();
                        h.Hostname = host;
                        h.Priority = ++i;
                        connectorConfig.Hosts.Add(h);
                    }

                    // The rebuilt object, holding only the connector id and hosts, replaces this
                    // connector's entry at the index i where it was found, or is appended when no
                    // entry exists. Clearing the list box when hosts were stored writes an entry
                    // with no hosts.
                    if (hostOrderChanged)
                    {
                        result.CloudConfigChanged = true;
                        bool found = false;
                        i = 0;
                        foreach (IDirSyncConnectorConfiguration conf in config.DirSyncConnectorConfigurations)
                        {
                            if (Util.IsEqual(conf.ConnectorId, ConnectorUtil.ConnectorGUID))
                            {
                                found = true;
                                break;
                            }

                            ++i;
                        }

                        if (found)
                        {
                            config.DirSyncConnectorConfigurations[(int)i] = connectorConfig;
                        }
                        else
                        {
                            config.DirSyncConnectorConfigurations.Add(connectorConfig);
                        }
                    }
                }

                // Update attribute mappings
                IList<IMapping> mappings = null;
                // Picks the mapping set whose Type equals "user", ignoring case. There is no
                // break, so if several match, the last one wins.
                foreach (IAttributeMapping typeMapping in config.AttributeMappings)
                {
                    if (String.Compare(typeMapping.Type, "user", true) == 0)
                    {
                        mappings = typeMapping.Mappings;
                    }
                }

                if (mappings != null)
                {
                    // For each stored mapping, the first control mapping with the same target but
                    // a different source copies its source and source type over, and that change
                    // requires a full sync. Targets present only in the control are not added, and
                    // mappings whose source already matches are left unchanged.
                    foreach (IMapping configMapping in mappings)
                    {
                        foreach (IMapping m in _mappingCtrl.Mappings)
                        {
                            if (m.From != configMapping.From && m.To == configMapping.To)
                            {
                                configMapping.From = m.From;
                                configMapping.FromType = m.FromType;
                                result.CloudConfigChanged = true;
                                result.FullSyncNeeded = true;
                                break;
                            }
                        }
                    }
                }

                // Update dirsync plugins
                Logger.Instance.Debug("Collecting Plugin Configurations...");
                // Stored plugin configurations are cleared and rebuilt from every dynamic plugin
                // control, keyed by its Id, so two controls with the same Id leave only the later
                // one. The change flag is raised whenever any configuration was stored or any
                // control exists, even if the values are identical.
                var pluginConfigs = config.PluginConfigurations;
                if (pluginConfigs.Any())
                {
                    pluginConfigs.Clear();
                    result.CloudConfigChanged = true;
                }

                foreach (var dsPluginCtrl in _dynamicDirSyncPluginControls)
                {
                    var pluginId = dsPluginCtrl.Id;
                    var pluginCurrentConfig = dsPluginCtrl.GetCurrentConfiguration();
                    pluginConfigs[pluginId] = DirSyncPluginConfigurationUtil.NewConfiguration(pluginId, pluginCurrentConfig);

                    result.CloudConfigChanged = true;
                    Logger.Instance.Debug("Plugin {0}'s configuration = {1}", pluginId, pluginCurrentConfig);
                }
            }

            result.UpdatedConfig = config;

            return result;
        }

        /// <summary>
        /// Loads the current configuration from the service and fills every tab from it. The method
        /// throws unless exactly one domain is configured, and it keeps that domain and its name in
        /// fields. When this connector's entry is missing or has an empty name, it shows an error
        /// and returns before the tabs are filled or the buttons are reset.
        /// </summary>
        private void ReadDirSyncConfiguration()
        {
            IDirSyncConfiguration config = null;

            IDirSyncContext dirSyncContext = Program.ConnectorSession.GetDirSyncContext();
            config = dirSyncContext.GetConfiguration();

            if (config.Domains.Count != 1)
            {
                throw new CloudConnectorException(Resources.UnsupportedDomainConfiguration);
            }

            ISyncDomain domain = config.Domains[0];
            this.domain = config.Domains[0];
            this.domainName = domain.DomainName;

            if (this.domain.IdentityStoreType == IdentityStoreType.ADLDS)
            {
                this.chbSSL.Visible = false;
            }

            IDomainSyncPolicy domainSyncPolicy = domain.DomainSyncPolicy;

            // The name box is cleared first so that a configuration with no matching connector
            // leaves it empty, which the check below detects. Setting a WinForms Text property to
            // null stores an empty string.
            this.txtDSConnectorName.Text = null;
            if (config.Connectors != null)
            {
                foreach (IConnectorType connectorType in config.Connectors)
                {
                    if (Util.IsEqual(connectorType.Guid, ConnectorUtil.ConnectorGUID))
                    {
                        this.txtDSConnectorName.Text = connectorType.Name;
                        this.chbDSAutoUpgrade.Checked = connectorType.AutoUpgrade;
                        break;
                    }
                }
            }

            if (String.IsNullOrEmpty(this.txtDSConnectorName.Text))
            {
                MessageBox.Show(Resources.ThisConnectorHasBeenRemoved, Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            _attrExprMeta = Util.LoadAttrExprMetaData();

            // The tabs are filled only after the attribute expression metadata has been loaded
            // into _attrExprMeta.
            UpdateGeneralTab(config);
            UpdateObjectSelectionTab(config, domainSyncPolicy);
            UpdatePolicyTab(config);
            UpdateScheduleTab(config);
            UpdateAttributeMappingTab(config);
            UpdateNotificationTab(config);

            LoadAndRenderDirSyncPlugins(config);

            // The displayed values now match the stored configuration, so Apply and Cancel start
            // disabled and the tab caption is reset.
            this.btnCancel.Enabled = false;
            this.btnApply.Enabled = false;

            this.miConfigActions.TabPages["tabConfiguration"].Text = Resources.Configuration;

            // This runs last because RecommandAutoUpgrade reads the auto upgrade checkbox, which
            // must already hold the stored value.
            RecommandAutoUpgrade(config);
        }

        /// <summary>
        /// Returns true only when the service accepts the configuration. Any other exception is
        /// shown to the user and gives false. ServiceException is caught before Exception so that
        /// it is shown with its own caption.
        /// </summary>
        private bool SetConfiguration(IDirSyncConfiguration changedConfig)
        {
            IDirSyncContext dirSyncContext = Program.ConnectorSession.GetDirSyncContext();

            try
            {
                dirSyncContext.SetConfiguration(changedConfig);
            }
            catch (SessionExpiredException)
            {
                // The main form is hidden while the logon dialog is open. If the logon is
                // cancelled, the form is closed and the method returns false.
                this.Hide();

                DialogResult result;

                // For federated SSO, a silent login with the stored token and session cookie is
                // tried first. Any failure falls back to the SSO logon dialog marked as expired;
                // other sessions use the ordinary logon dialog.
                if (Program.ConnectorSession.IsFederatedSSO)
                {
                    // try AutoSSOLogin first
                    try
                    {
                        Program.ConnectorSession.SSOLogin(Program.Token, Program.SessionCookie);
                        result = DialogResult.OK;
                    }
                    catch (Exception)
                    {
                        var ssoLogon = new SSOLogon();

                        ssoLogon.SetSessionExpired();
                        result = ssoLogon.ShowDialog();
                    }
                }
                else
                {
                    var logon = new Logon();

                    logon.SetSessionExpired();
                    result = logon.ShowDialog();
                }

                // After a successful logon, the save is retried exactly once. Any failure on the
                // retry, including another expired session, is shown to the user and returns
                // false.
                if (result == DialogResult.OK)
                {
                    isLoggedIn = true;

                    this.Show();

                    try
                    {
                        dirSyncContext.SetConfiguration(changedConfig);
                    }
                    catch (ServiceException ex)
                    {
                        Util.DisplayExceptionToUser(Resources.UnableToSetConfiguration, Resources.ServiceException, ex);

                        return false;
                    }
                    catch (Exception ex)
                    {
                        Util.DisplayExceptionToUser(Resources.UnableToSetConfiguration, Resources.ExceptionMessage, ex);

                        return false;
                    }
                }
                else
                {
                    // A cancelled logon marks the user as logged out and closes the form, so the
                    // caller receives false.
                    isLoggedIn = false;

                    this.Close();

                    return false;
                }
            }
            catch (ServiceException ex)
            {
                Util.DisplayExceptionToUser(Resources.UnableToSetConfiguration, Resources.ServiceException, ex);

                return false;
            }
            catch (Exception ex)
            {
                Util.DisplayExceptionToUser(Resources.UnableToSetConfiguration, Resources.ExceptionMessage, ex);

                return false;
            }

            return true;
        }

        /// <summary>
        /// The prompt appears only when the saved flag asks for a recommendation and auto upgrade
        /// is off; short-circuit evaluation means the message box is not shown otherwise. On Yes,
        /// auto upgrade is set on this connector's entry and the whole passed configuration is
        /// saved through SetConfiguration.
        /// </summary>
        private void RecommandAutoUpgrade(IDirSyncConfiguration dirSyncConfig)
        {
            if (CloudConnector.Common.Config.NeedRecommandAutoUpdate == true && !this.chbDSAutoUpgrade.Checked
                && MessageBox.Show(Resources.RecommandAutoUpgrade, Resources.Configuration, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                bool foundConnectorType = false;
                if (dirSyncConfig.Connectors != null)
                {
                    foreach (IConnectorType connectorType in dirSyncConfig.Connectors)
                    {
                        if (Util.IsEqual(connectorType.Guid, ConnectorUtil.ConnectorGUID))
                        {
                            connectorType.AutoUpgrade = true;
                            foundConnectorType = true;
                            break;
                        }
                    }
                }

                if (foundConnectorType)
                {
                    // The checkbox, buttons and caption are updated only after the service has
                    // accepted the save, so the form keeps matching the stored configuration.
                    if (SetConfiguration(dirSyncConfig))
                    {
                        this.chbDSAutoUpgrade.Checked = true;
                        this.btnApply.Enabled = false;
                        this.btnCancel.Enabled = false;
                        this.miConfigActions.TabPages["tabConfiguration"].Text = Resources.Configuration;
                    }
                }
            }

            // The flag is cleared and saved whether the user answered Yes, answered No or was
            // never asked, so the recommendation does not repeat while the saved flag stays false.
            // A save failure is reported and logged but not rethrown.
            try
            {
                if (CloudConnector.Common.Config.NeedRecommandAutoUpdate == true)
                {
                    CloudConnector.Common.Config.NeedRecommandAutoUpdate = false;
                    CloudConnector.Common.Config.Save();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Resources.FailedToSaveAutoUpgradeStatus, Resources.Configuration, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                Logger.Instance.Warn(MessageId.CloudConnector_AutoUpgradeNotFinshed, "Failed to save the auto upgrade recommendation status. Error: {0}", ex.Message);
            }
        }
    }
}
