/*
 * Implements the directory-sync configuration tab of the main form. Any edit to a control calls
 * ConfigChanged, which enables Apply and Cancel and puts an asterisk on the tab title. Apply
 * validates the user mapping when user sync is on, checks the time, and writes the configuration;
 * on success it clears the marker and refreshes the summary. Cancel and form closing both go
 * through UnsavedChanges, which compares the stored configuration with the form by way of
 * CheckConfiguration. Preferred domain controllers move between a combo box and an ordered list,
 * base DNs come from a container picker, and the full-sync day boxes stay in step with an All box
 * through the shared dirSyncSettingAllCheck flag.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.Globalization;
using System.Security.Principal;
using Microsoft.Win32;
using Calranex.GarvaZo.Identity.ConnectorService.Management;
using Calranex.GarvaZo.Identity.CloudConnector.Common;
using Calranex.GarvaZo.Identity.DirSync.Common;
using Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager.Properties;

namespace Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager
{
    public partial class Main : System.Windows.Forms.Form
    {
        private void BtnApply_Click(object sender, EventArgs e)
        {
            // Stays false when the write throws, so the else branch below turns Apply and Cancel
            // back on.
            bool ret = false;

            if (IsEnabled("User"))
            {
                List<string> baseDNs = new List<string>();
                
                // The list may hold only the placeholder text; it is swapped for the base DN of
                // the whole domain, so the mapping validation always receives real DNs.
                foreach(object o in lstDSBaseDN.Items)
                {
                    string dn = (o as string);
                    if(dn == Resources.EntireDomainWillBeSynchronized)
                    {
                        dn = DomainToReplica(domain).BaseDn;
                    }
                    baseDNs.Add(dn);
                }

                Logger.Instance.Debug("Start to validate arribute value of uid mapping.");
                _mappingCtrl.Validate(GetFilter("User"), baseDNs);
            }
            else
            {
                Logger.Instance.Debug("User sync option is unchecked.");
            }

            // Apply is turned off before the time check and the write; the outcome of the write
            // decides below whether it comes back on.
            btnApply.Enabled = false;

            if (!VerifyTime())
            {
                return;
            }

            try
            {
                ret = WriteDirSyncConfiguration();
            }
            catch (Exception ex)
            {
                // While the program is shutting down, the error dialog is skipped and the buttons
                // are left as they are.
                if (Program.Exiting)
                {
                    return;
                }

                MessageBox.Show(
                    string.Format(CultureInfo.CurrentCulture, Resources.UnableToWriteConfigurationError, Util.ExceptionToString(ex)),
                    Resources.Error,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }

            if (ret)
            {
                btnApply.Enabled = false;
                btnCancel.Enabled = false;

                // A successful write removes the asterisk that ConfigChanged put on the tab title.
                miConfigActions.TabPages["tabConfiguration"].Text = Resources.Configuration;

                RefreshInfo(ServiceType.DirSync);
                InitDsConfigSummaryPanel();
            }
            else
            {
                btnApply.Enabled = true;
                btnCancel.Enabled = true;
            }
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            // The stored configuration is reloaded only when UnsavedChanges returns false: no
            // change was found, the user answered Yes, or the check itself failed.
            if (!UnsavedChanges())
            {
                ReadDirSyncConfiguration();
            }
        }

        /// <summary>
        /// Reads the stored configuration and hands it to GetUpdatedDirSyncConfiguration, whose
        /// result carries ConfigChanged for UnsavedChanges.
        /// </summary>
        private ConfigurationCheck CheckConfiguration()
        {
            IDirSyncConfiguration currentConfig = null;
            IDirSyncContext context;
            try
            {
                context = Program.ConnectorSession.GetDirSyncContext();
                currentConfig = context.GetConfiguration();
            }
            catch (SessionExpiredException)
            {
                // After an expired session, the session is reset and the read is retried once; an
                // exception on the retry reaches the caller, and UnsavedChanges catches it.
                ResetSession(Resources.SessionExpiredSignBackIn);

                context = Program.ConnectorSession.GetDirSyncContext();
                currentConfig = context.GetConfiguration();
            }

            return this.GetUpdatedDirSyncConfiguration(currentConfig);
        }

        private void Form_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Closing is cancelled only when UnsavedChanges returns true. In every other case,
            // including an error while checking, the close goes ahead.
            e.Cancel = UnsavedChanges();
        }

        /// <summary>
        /// The common target of every change handler. Both buttons are enabled and the tab title
        /// gets the asterisk form, so the edit counts as unsaved.
        /// </summary>
        private void ConfigChanged()
        {
            if (!btnApply.Enabled)
            {
                btnApply.Enabled = true;
            }
            if (!btnCancel.Enabled)
            {
                btnCancel.Enabled = true;
            }
            miConfigActions.TabPages["tabConfiguration"].Text = Resources.ConfigurationAsterix;
        }

        /// <summary>
        /// This method checks for unsaved changes to dir sync configuration, and asks the user
        /// whether the changes should be saved.
        /// </summary>
        /// <returns>True if the configuration was changed and the user answered No, false otherwise</returns>
        private bool UnsavedChanges()
        {
            try
            {
                ConfigurationCheck configCheck = CheckConfiguration();
                if (configCheck.ConfigChanged)
                {
                    // The dialog defaults to its second button, so pressing Enter answers No and
                    // makes the method return true.
                    if (
                        MessageBox.Show(
                            Resources.ConfigurationChangeSaveNeeded,
                            Resources.ConfigurationChanged,
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Warning,
                            MessageBoxDefaultButton.Button2) == DialogResult.No
                        )
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including one from CheckConfiguration, is reported unless the
                // program is exiting, and then falls through to return false.
                if (!Program.Exiting)
                {
                    MessageBox.Show(Util.ExceptionToString(ex), Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            return false;
        }

        private void BtnDSDCAdd_Click(object sender, EventArgs e)
        {
            // The change marker is set even when nothing ends up being added.
            this.ConfigChanged();
            // The Contains check keeps a controller from appearing twice in the preferred list. An
            // added entry leaves the combo box, so each controller sits in exactly one of the two
            // controls.
            if (this.cboDSDCSelect.SelectedItem != null
                && !this.lstDSPreferredDC.Items.Contains(this.cboDSDCSelect.SelectedItem))
            {
                string dc = (string)this.cboDSDCSelect.SelectedItem;
                this.lstDSPreferredDC.Items.Add(dc);
                this.cboDSDCSelect.Items.Remove(dc);
                this.cboDSDCSelect.Text = string.Empty;
            }
        }

        private void BtnDSDown_Click(object sender, EventArgs e)
        {
            this.ConfigChanged();
            // The same helper serves both directions; only the offset differs, 1 here and -1 in
            // BtnDSUp_Click.
            MoveListboxItem(1, this.lstDSPreferredDC);
        }

        private void BtnDSRemove_Click(object sender, EventArgs e)
        {
            this.ConfigChanged();
            if (this.lstDSPreferredDC.Items.Count > 0 &&
                this.lstDSPreferredDC.SelectedIndex > -1)
            {
                // The removed controller goes back to the combo box, appended at the end, so it
                // can be selected again.
                this.cboDSDCSelect.Items.Add(
                    (string)this.lstDSPreferredDC.SelectedItem);
                this.lstDSPreferredDC.Items.RemoveAt(
                    this.lstDSPreferredDC.SelectedIndex);
            }
        }

        private void BtnDSUp_Click(object sender, EventArgs e)
        {
            this.ConfigChanged();
            MoveListboxItem(-1, this.lstDSPreferredDC);
        }

        /// <summary>
        /// Example with three preferred controllers: selecting index 0 disables Up and enables
        /// Down, while index 2 enables Up and disables Down. With no selection, Remove, Up and Down
        /// are all off.
        /// </summary>
        private void DSUpdatePreferredDCButtons()
        {
            int cbxIndex = this.cboDSDCSelect.SelectedIndex;
            this.btnDSDCAdd.Enabled = (cbxIndex != -1);

            int lbxIndex = this.lstDSPreferredDC.SelectedIndex;
            this.btnDSRemove.Enabled = (lbxIndex != -1);
            this.btnDSUp.Enabled = lbxIndex > 0;
            this.btnDSDown.Enabled = (lbxIndex != -1)
                && lbxIndex < (this.lstDSPreferredDC.Items.Count - 1);
        }

        /// <summary>
        /// Change the save button state
        /// </summary>
        private void DSLogLevel_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.ConfigChanged();
        }

        /// <summary>
        /// Update the Preferred Domain Controller Buttons.
        /// </summary>
        private void DSUpdatePreferredDCButtons(object sender, EventArgs e)
        {
            this.DSUpdatePreferredDCButtons();
        }

        /// <summary>
        /// Enable the button used to save configuration information.
        /// </summary>
        private void ChbDSAutoUpgrade_CheckedChanged(object sender, EventArgs e)
        {
            this.ConfigChanged();
        }

        private void ChbSSL_CheckedChanged(object sender, EventArgs e)
        {
            this.ConfigChanged();
        }

        private void ChbEnableNotify_CheckedChanged(object sender, EventArgs e)
        {
            this.ConfigChanged();
        }

        private void BtnDSSelectBaseDns_Click(object sender, EventArgs e)
        {
            // The button is off while the picker is open. It is turned back on both after the
            // dialog closes and in the catch block.
            btnDSSelectBaseDns.Enabled = false;

            List<string> s = new List<string>();
            // The placeholder is not a DN, so it is kept out of the picker's initial selection.
            foreach(string item in this.lstDSBaseDN.Items)
            {
                if(item != Resources.EntireDomainWillBeSynchronized)
                {
                    s.Add(item);
                }
            }

            string msg = string.Empty;

            try
            {
                ContainerPicker picker = new ContainerPicker(this.DomainToReplica(this.domain), s);
                DialogResult result = picker.ShowDialog(this);
                btnDSSelectBaseDns.Enabled = true;

                if (result == DialogResult.OK)
                {
                    this.ConfigChanged();

                    List<string> baseDNs = picker.Selected;
                    string domainDN = Util.Domain2DN(this.domainName);
                    // Picking the domain root is treated as no restriction: it is dropped, and an
                    // empty result shows the placeholder meaning the entire domain.
                    if(baseDNs.Contains(domainDN))
                    {
                        baseDNs.Remove(domainDN);
                    }
                    baseDNs.Sort(CompareDNs);
                    this.lstDSBaseDN.Items.Clear();
                    if (baseDNs.Count == 0)
                    {
                        this.lstDSBaseDN.Items.Add(Resources.EntireDomainWillBeSynchronized);
                    }
                    else
                    {
                        foreach (string dn in baseDNs)
                        {
                            this.lstDSBaseDN.Items.Add(dn);
                        }
                           
                    }
                }
            }
            catch (Exception ex)
            {
                msg = string.Format(CultureInfo.CurrentCulture, Resources.LoadContainerWindowFailed, ex.Message);
                Logger.Instance.Error(MessageId.Unknown, "Failed to load container window.\r\nMessage: {0}\r\nTrace: {1}", ex.Message, ex.StackTrace);
                btnDSSelectBaseDns.Enabled = true;
                MessageBox.Show(msg, Program.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Returns null for a null domain. Callers that read BaseDn from the result need a non-null
        /// domain.
        /// </summary>
        private AdReplica DomainToReplica(ISyncDomain domain)
        {
            if(domain == null)
            {
                return null;
            }

            // For AD LDS, the LDS host and port are used, and the domain name itself serves as
            // the base DN.
            if(domain.IdentityStoreType == IdentityStoreType.ADLDS)
            {
                return new AdReplica() {
                    Hostname = domain.LdsHost,
                    Type = AdReplicaType.ADLDS,
                    BaseDn = domain.DomainName,
                    LdapPort = (ushort)domain.LdsPort
                };
            }

            // For AD DS, the DNS domain name serves as the host, the base DN is derived from it,
            // and the standard LDAP port 389 is used.
            return new AdReplica() {
                Hostname = domain.DomainName,
                Type = AdReplicaType.ADDS,
                BaseDn = Util.Domain2DN(domain.DomainName),
                LdapPort = 389
            };
        }

        private void ChkDSObjectTypeContacts_CheckedChanged(object sender, EventArgs e)
        {
            this.ConfigChanged();

            // The contacts check box enables the user-proxies filter box, not a contacts box.
            this.txtDSFilterUserProxies.Enabled = ((CheckBox)sender).Checked;
        }

        private void ChkDSObjectTypeGroups_CheckedChanged(object sender, EventArgs e)
        {
            this.ConfigChanged();

            this.txtDSFilterGroups.Enabled = ((CheckBox)sender).Checked;
        }

        private void ChkDSObjectTypeUsers_CheckedChanged(object sender, EventArgs e)
        {
            this.ConfigChanged();

            this.txtDSFilterUsers.Enabled = ((CheckBox)sender).Checked;
        }

        private void ChkDSIncldRoom_CheckedChanged(object sender, EventArgs e)
        {
            this.ConfigChanged();
        }

        private void TxtDSFilterContacts_TextChanged(object sender, EventArgs e)
        {
            this.ConfigChanged();
        }

        private void TxtDSFilterUsers_TextChanged(object sender, EventArgs e)
        {
            this.ConfigChanged();
        }

        private void TxtDSFilterGroups_TextChanged(object sender, EventArgs e)
        {
            this.ConfigChanged();
        }

        private void ChkDSDeleteThreshold_CheckedChanged(object sender, EventArgs e)
        {
            this.ConfigChanged();

            // The threshold group and its text box are enabled together only while the check box
            // is checked.
            this.gbxDSDeleteThreshold.Enabled = ((CheckBox)sender).Checked;
            this.txtDSObjectsToDelete.Enabled = gbxDSDeleteThreshold.Enabled;
        }

        private void DSObjectsToDelete_TextChanged(object sender, EventArgs e)
        {
            this.ConfigChanged();
        }
        /// <summary>
        /// After a single day changes, SetAllCheckBox(false) recomputes the All box from the seven
        /// days.
        /// </summary>
        private void CbDay_CheckedChanged(object sender, EventArgs e)
        {
            ConfigChanged();
            CheckBox c = sender as CheckBox;
            SetCheckBox(c, c.Checked);
            SetAllCheckBox(false);
        }

        private void CboDSFullSync_SelectedIndexChanged(object sender, EventArgs e)
        {
            ConfigChanged();
        }

        private void CbDSAll_CheckedChanged(object sender, EventArgs e)
        {
            ConfigChanged();
            // The dirSyncSettingAllCheck flag is true while SetAllCheckBox is running. In that
            // case a change to All only calls SetCheckBox, rather than pushing its state back onto
            // every day.
            if (dirSyncSettingAllCheck == false)
            {
                SetAllCheckBox(true);
                return;
            }
            SetCheckBox(cbDSAll, cbDSAll.Checked);
        }

        private void CbDSEnableFullSync_CheckedChanged(object sender, EventArgs e)
        {
            ConfigChanged();
            // Apply is allowed when full sync is off, or when it is on and at least one day is
            // picked. Example: enabling full sync with no day checked disables Apply.
            bool isAnyDayChecked = cbDSSun.Checked || cbDSMon.Checked || cbDSTue.Checked ||
                                    cbDSWed.Checked || cbDSThu.Checked || cbDSFri.Checked || cbDSSat.Checked;
            gbDSFullSync.Enabled = cbDSEnableFullSync.Checked;
            btnApply.Enabled = isAnyDayChecked || !cbDSEnableFullSync.Checked;
        }


        /// <summary>
        /// With setAll true, copies the All box's state onto each day. With setAll false, checks
        /// All only when all seven days are checked. The CheckState comparisons skip assignments
        /// that would change nothing, since each real change raises that box's handler.
        /// </summary>
        private void SetAllCheckBox(bool setAll)
        {
            dirSyncSettingAllCheck = true;
            if (setAll)
            {
                SetCheckBox(cbDSAll, cbDSAll.Checked);
                CheckState all = cbDSAll.CheckState;
                if (cbDSSun.CheckState != all)
                {
                    cbDSSun.CheckState = all;
                }
                if (cbDSMon.CheckState != all)
                {
                    cbDSMon.CheckState = all;
                }
                if (cbDSTue.CheckState != all)
                {
                    cbDSTue.CheckState = all;
                }
                if (cbDSWed.CheckState != all)
                {
                    cbDSWed.CheckState = all;
                }
                if (cbDSThu.CheckState != all)
                {
                    cbDSThu.CheckState = all;
                }
                if (cbDSFri.CheckState != all)
                {
                    cbDSFri.CheckState = all;
                }
                if (cbDSSat.CheckState != all)
                {
                    cbDSSat.CheckState = all;
                }
            }
            else
            {
                // Example: six days checked and Saturday unchecked makes All unchecked.
                bool allDayChecked = cbDSSun.Checked && cbDSMon.Checked && cbDSTue.Checked &&
                    cbDSWed.Checked && cbDSThu.Checked && cbDSFri.Checked && cbDSSat.Checked;
                cbDSAll.CheckState = allDayChecked ? CheckState.Checked : CheckState.Unchecked;
            }
            bool isAnyDayChecked = cbDSSun.Checked || cbDSMon.Checked || cbDSTue.Checked ||
                                    cbDSWed.Checked || cbDSThu.Checked || cbDSFri.Checked || cbDSSat.Checked;
            // This overrides the Apply state set by ConfigChanged: with no day checked, Apply is
            // off and the asterisk is not reapplied here.
            btnApply.Enabled = isAnyDayChecked;
            if (isAnyDayChecked)
            {
                miConfigActions.TabPages["tabConfiguration"].Text = Resources.ConfigurationAsterix;
            }
            // The flag is cleared on the way out so that the next direct click on All reaches
            // SetAllCheckBox(true).
            dirSyncSettingAllCheck = false;
        }

        private void DSIncrementalSyncInterval_ValueChanged(object sender, EventArgs e)
        {
            this.ConfigChanged();
        }

        private void DSIncrementalSyncReportInterval_ValueChanged(object sender, EventArgs e)
        {
            this.ConfigChanged();
        }

        private void DSFailoverInterval_ValueChanged(object sender, EventArgs e)
        {
            this.ConfigChanged();
        }



        private void ConnectorNameValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            TextBox s = (TextBox)sender;

            // A blank name triggers an error, then the text is selected and the box refocused so
            // the user can retype.
            if (s.Text.Length == 0)
            {
                MessageBox.Show(Resources.ConnectorNameCannotBeBlank, Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);

                s.Select(0, s.Text.Length);
                s.Focus();
            }
        }

        private void TxtDSConnectorName_TextChanged(object sender, EventArgs e)
        {
            this.ConfigChanged();
        }

        /// <summary>
        /// This methods validates the LDAP filter in DirSync and LDAP configurations.
        /// </summary>
        private void FilterValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            TextBox s = (TextBox)sender;

            // Validate the specified LDAP filter.
            if (!Util.ValidateLdapFilter(s.Text))
            {
                MessageBox.Show(
                    string.Format(CultureInfo.CurrentCulture, Resources.InvalidLDAPFilter, s.Text),
                    Resources.Error,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);

                s.Select(0, s.Text.Length);
                s.Focus();
                return;
            }

            this.ConfigChanged();
        }
    }
}
