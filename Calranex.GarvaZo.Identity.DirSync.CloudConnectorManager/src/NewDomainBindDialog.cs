/*
 * Lets the user choose a new directory for the organization's connector: either an AD DS domain,
 * loaded from the current forest or, with LDAPS on, from the global catalog, or an AD LDS
 * partition given by host, port and partition name. Confirm runs BindDomain, which builds
 * NewDomain through the create method that matches the checked radio button. It then records the
 * domain name and runs the unregister, bind, init and reregister steps in that order, stopping at
 * the first that returns false. The dialog closes with DialogResult.OK only when every step
 * succeeds, so callers should read NewDomain only after an OK result.
 */
namespace Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager
{
    using System;
    using System.Collections.Generic;
    using System.Configuration.Install;
    using System.DirectoryServices;
    using System.DirectoryServices.ActiveDirectory;
    using System.Net.NetworkInformation;
    using System.Windows.Forms;
    using System.Windows.Forms.Integration;

    using Calranex.GarvaZo.Identity.ConnectorService.Configuration;
    using Calranex.GarvaZo.Identity.ConnectorService.Management;
    using Calranex.GarvaZo.Identity.DirSync.Common;
using Calranex.GarvaZo.Identity.CloudConnector.Common;

    public partial class NewDomainBindDialog : Form
    {
        /// <summary>
        /// The organization whose name fills the header label and which is passed to
        /// Util.InitBinding.
        /// </summary>
        private IOrganization _organization;
        private ISyncDomain _newDomain;
        /// <summary>
        /// When true, the AD LDS option is disabled on load, so only AD DS can be chosen.
        /// </summary>
        private bool _isADDS;
        
        /// <summary>
        /// Set by the create methods only after all their checks pass; BindDomain resets it to null
        /// at the start of each attempt, so it is non-null only for a domain that passed
        /// validation.
        /// </summary>
        public ISyncDomain NewDomain
        {
            get { return this._newDomain; }
            private set { this._newDomain = value; }
        }

        public NewDomainBindDialog(IOrganization organization, bool isADDS)
        {
            this.InitializeComponent();
            this._organization = organization;
            this._isADDS = isADDS;

            // Only pre-checks the box; the user can clear it, and CreateADdsDomain saves whatever
            // state is chosen at Confirm time.
            if (Calranex.GarvaZo.Identity.CloudConnector.Common.Config.EnableLDAPS == true)
            {
                this.chBldaps.Checked = true;
            }
        } 

        /// <summary>
        /// Reads the combo's Text rather than its selected item, so a typed domain name is accepted
        /// as well as one loaded by btnLoad.
        /// </summary>
        private void CreateADdsDomain()
        {
            string domain = cbbDomain.Text;
            if (string.IsNullOrEmpty(domain))
            {
                MessageBox.Show(Properties.Resources.EmptyDomain, Properties.Resources.Warnings, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // When LDAPS is requested, the flag is saved only after the domain answers over
            // LDAPS. A failed check returns before anything is persisted.
            if (this.chBldaps.Checked == true)
            {
                if (!Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorUtil.CanAccessDomainwithLDAPS(domain))
                {
                    string mesg = string.Format("Can't connector to domain {0} with LDAP SSL enabled", domain);
                    MessageBox.Show(mesg, Properties.Resources.Warnings, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                Util.SaveLDAPSFLag(true);
            }
            else
            {
                Util.SaveLDAPSFLag(false);
            }

            // Assigning NewDomain is the success signal that BindDomain tests for; every earlier
            // return leaves it null.
            NewDomain = ConnectorManagerFactory.CreateObject<ISyncDomain>();
            NewDomain.IdentityStoreType = IdentityStoreType.ADDS;
            NewDomain.DomainName = domain;                
        }

        /// <summary>
        /// Needs host, port and partition to be non-empty, then passes CheckInput4Lds, then a
        /// reachability test, then a replica lookup. Each failure shows a warning and returns with
        /// NewDomain still null.
        /// </summary>
        private void CreateADLdsDomain()
        {
            if (string.IsNullOrEmpty(tbLdsIp.Text) || string.IsNullOrEmpty(tbLdsPort.Text) || string.IsNullOrEmpty(cbbLdsPartitions.Text))
            {
                MessageBox.Show(Properties.Resources.MissedLDSInfo, Properties.Resources.Warnings, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (!this.CheckInput4Lds())
            {
                return;
            }

            // Connectivity test against the chosen partition; a false result stops before the
            // replica lookup runs.
            if (!AdLdsUtils.IsAccessable(tbLdsIp.Text, Convert.ToInt32(tbLdsPort.Text), cbbLdsPartitions.Text))
            {
                string error = string.Format(System.Globalization.CultureInfo.CurrentCulture, Properties.Resources.TestPartitionFailed);
                MessageBox.Show(error, Properties.Resources.Warnings, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            try
            {
                // The returned replicas are not kept; the call works only as a probe, and any
                // exception it throws is reported and logged as the target not being AD LDS.
                AdLdsUtils.GetAllReplicas(tbLdsIp.Text, Convert.ToInt32(tbLdsPort.Text), cbbLdsPartitions.Text);
            }
            catch (Exception ex)
            {
                string error = string.Format(System.Globalization.CultureInfo.CurrentCulture, Properties.Resources.IsNotADLDS, ex.Message);
                Logger.Instance.Error(MessageId.NW_LDAP_CONNECT_FAILURE, "It's ADDS, not ADLDS.\r\nMessage: {0}\r\nTrace: {1}", ex.Message, ex.StackTrace);
                MessageBox.Show(error, Properties.Resources.Warnings, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            NewDomain = ConnectorManagerFactory.CreateObject<ISyncDomain>();
            NewDomain.IdentityStoreType = IdentityStoreType.ADLDS;
            // The partition name is stored as DomainName, which BindDomain then writes to
            // ConnectorCommonConfig.BoundDomain.
            NewDomain.DomainName = cbbLdsPartitions.Text;
            NewDomain.LdsHost = tbLdsIp.Text;
            NewDomain.LdsPort = Convert.ToInt32(tbLdsPort.Text);
        }

        /// <summary>
        /// On failure the dialog stays open, so the user can correct the input and press Confirm
        /// again.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            if (!this.BindDomain())
            {
                return;
            }

            DialogResult = DialogResult.OK;
            this.Close();
        }

        private bool BindDomain()
        {
            // Cleared first so that a domain left by an earlier attempt cannot pass the null check
            // below.
            NewDomain = null;

            if (rbtnAdDs.Checked)
            {
                this.CreateADdsDomain();
            }

            if (rbtnAdLds.Checked)
            {
                this.CreateADLdsDomain();
            }

            // Null here means validation failed in the chosen create method or no radio button was
            // checked.
            if (NewDomain == null)
            {
                return false;
            }

            // Written to configuration before the connector is unregistered, so it stays set even
            // if a later step fails.
            ConnectorCommonConfig.BoundDomain = NewDomain.DomainName;

            // No earlier step is undone when a later one returns false, so a failure partway
            // leaves the steps before it applied.
            if (!Util.MDUnregisterConnector())
            {
                return false;
            }

            if (!Util.Bind(NewDomain, true))
            {
                return false;
            }

            if (!Util.InitBinding(this._organization, NewDomain))
            {
                return false;
            }

            if (!Util.ReregisterConnector(NewDomain))
            {
                return false;
            }

            return true;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// The designer checks AD DS by default, so EnableAdDsAndLds starts with the AD DS controls
        /// enabled and the AD LDS panel disabled.
        /// </summary>
        private void NewDomainBindDialog_Load(object sender, EventArgs e)
        {
            labOrgName.Text = Util.StringToLabel(_organization.Name);
            EnableAdDsAndLds();

            // When the computer is not joined with a domain, we should enable AD LDS
            if (_isADDS)
            {
                rbtnAdLds.Enabled = false;
            }
        }

        /// <summary>
        /// Toggling the radio buttons changes both of them, so each CheckedChanged handler calls
        /// this to re-derive every control's enabled state from the current selection.
        /// </summary>
        private void EnableAdDsAndLds()
        {
            cbbDomain.Enabled = rbtnAdDs.Checked;
            this.chBldaps.Enabled = rbtnAdDs.Checked;
            btnLoad.Enabled = rbtnAdDs.Checked;
            pnlAdLds.Enabled = rbtnAdLds.Checked;
        }

        private void rbtnAdDs_CheckedChanged(object sender, EventArgs e)
        {
            EnableAdDsAndLds();
        }

        private void rbtnAdLds_CheckedChanged(object sender, EventArgs e)
        {
            EnableAdDsAndLds();
        }

        /// <summary>
        /// Validates host and port first, so the port parse in LoadLdsPartitions gets a positive
        /// integer.
        /// </summary>
        private void btnRefreshLds_Click(object sender, EventArgs e)
        {
            if (!CheckInput4Lds())
            {
                return;
            }

            LoadLdsPartitions();
        }

        /// <summary>
        /// Old entries are cleared before the query, so on error the list may be left empty and the
        /// failure is logged and shown.
        /// </summary>
        private void LoadLdsPartitions()
        {
            string ip = tbLdsIp.Text.Trim();
            int port = Convert.ToInt32(tbLdsPort.Text.Trim());

            IEnumerable<string> partitions;
            try
            {
                cbbLdsPartitions.Items.Clear();
                partitions = AdLdsUtils.ListAllPartitions(ip, port);
                foreach (string p in partitions)
                {
                    cbbLdsPartitions.Items.Add(p);
                }
            }
            catch (Exception ex)
            {
                string error = string.Format(Properties.Resources.GetPartitionFailed, ex.Message);
                Logger.Instance.Error(MessageId.NW_LDAP_CONNECT_FAILURE, "Get application partitions failed. \r\nMessage: {0} \r\nTrace: {1}", ex.Message, ex.StackTrace);
                MessageBox.Show(error, Properties.Resources.ActionFailure);
                return;
            }
            
            // Blanks the text after a successful load so the user must pick a partition;
            // CreateADLdsDomain rejects an empty partition.
            cbbLdsPartitions.Text = string.Empty;
        }

        /// <summary>
        /// Returns true only for a non-blank host and a trimmed port that parses as a positive
        /// Int32. For example, "389" passes, while "0", "-5", "abc" or a value too large for Int32
        /// fail, and focus moves to the port box with its text selected.
        /// </summary>
        private bool CheckInput4Lds()
        {
            string ip = tbLdsIp.Text.Trim();
            string port = tbLdsPort.Text.Trim();

            if (string.IsNullOrEmpty(ip))
            {
                MessageBox.Show(Properties.Resources.LDSIpEmpty, Properties.Resources.InputError);
                this.tbLdsIp.SelectAll();
                this.tbLdsIp.Focus();
                return false;
            }

            if (string.IsNullOrEmpty(port))
            {
                MessageBox.Show(Properties.Resources.LDSPortEmpty, Properties.Resources.InputError);
                this.tbLdsPort.SelectAll();
                this.tbLdsPort.Focus();
                return false;
            }

            int portNumber = -1;
            try
            {
                portNumber = Convert.ToInt32(port);
            }
            catch (Exception)
            {
                MessageBox.Show(Properties.Resources.LDSPortInvalid, Properties.Resources.InputError);
                this.tbLdsPort.SelectAll();
                this.tbLdsPort.Focus();
                return false;
            }


            if (portNumber <= 0)
            {
                MessageBox.Show(Properties.Resources.LDSPortInvalid, Properties.Resources.InputError);
                this.tbLdsPort.SelectAll();
                this.tbLdsPort.Focus();
                return false;
            }

            return true;
        }

        /// <summary>
        /// With LDAPS checked, domain names come from the global catalog and are bound as
        /// DataSource. Otherwise the current forest's domains are added as items. On a lookup error
        /// the error is logged and shown, and the combo is left as it was.
        /// </summary>
        private void btnLoad_Click(object sender, EventArgs e)
        {
            if (this.chBldaps.Checked)
            {
                IList<string> domains = null;
                try
                {
                    domains = Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorUtil.GetDomainsByGC();
                    if (domains != null)
                    {
                        // Setting DataSource to null before assigning it forces the combo to
                        // rebind to the new list.
                        this.cbbDomain.DataSource = null;
                        this.cbbDomain.DataSource = domains;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Instance.Error(MessageId.NW_LDAP_CONNECT_FAILURE, "Failed to get the domain list by global catalog. Error: {0}\r\nTrace: {1}",
                        ex.Message, ex.StackTrace);

                    string mesg = string.Format("Failed to get the domain list by global catalog. We recommand you to disable the LDAP SSL and have a try again.Error: {0}", ex.Message);
                    MessageBox.Show(mesg, Properties.Resources.Warnings, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            else
            {
                DomainCollection ds;
                try
                {
                    Forest currentForest = Forest.GetCurrentForest();

                    // List all domains of the current forest.
                    ds = currentForest.Domains;
                }
                catch (Exception ex)
                {
                    Logger.Instance.Error(MessageId.NW_LDAP_CONNECT_FAILURE, "Failed to get the domain list of the current forest. Error: {0}\r\nTrace: {1}",
                        ex.Message, ex.StackTrace);
                    MessageBox.Show(ex.Message, Properties.Resources.Warnings, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (ds != null)
                {
                    // DataSource must be null before Items can be changed; a list bound by the
                    // LDAPS branch would otherwise make Clear throw.
                    cbbDomain.DataSource = null;
                    cbbDomain.Items.Clear();

                    foreach (Domain d in ds)
                    {
                        cbbDomain.Items.Add(d.Name);
                    }
                }
            }

            // Leaves no entry selected after loading, so the user must choose a domain explicitly.
            cbbDomain.SelectedIndex = -1;
        }
    }
}
