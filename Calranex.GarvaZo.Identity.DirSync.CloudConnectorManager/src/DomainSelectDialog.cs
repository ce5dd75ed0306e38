/*
 * Lets the user confirm which sync domain to bind for an organization, either an existing domain
 * or a new one. On load it shows a single domain as a label or fills a combo box with the domains
 * sorted by priority, and UpdateContent enables controls from the existing-domain radio choice.
 * For an existing domain, Next checks LDAPS reach or domain validity, records BoundDomain, then
 * runs ConfirmDomain's chain of steps and closes with OK only if each step succeeds. For a new
 * domain, Next opens NewDomainBindDialog and, on OK, adopts its domain and sets NeedDryrun.
 * Callers read SelectedDomain and NeedDryrun after the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Calranex.GarvaZo.Identity.ConnectorService.Management;
using Calranex.GarvaZo.Identity.CloudConnector.Common;
using Calranex.GarvaZo.Identity.ConnectorService.Configuration;
using Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager.Properties;
using System.Globalization;

namespace Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager
{
    public partial class DomainSelectDialog : Form
    {
        private IOrganization _organization;
        private IList<ISyncDomain> _domainList = new List<ISyncDomain>();
        private ISyncDomain _selectedDomain;
        /// <summary>
        /// True when the combo box lists the domains; btnNext then takes the selection from the
        /// combo, otherwise it keeps the domain set on load.
        /// </summary>
        private bool _isDomainList;
        /// <summary>
        /// Set only on the new-domain path, after NewDomainBindDialog returns OK.
        /// </summary>
        private bool _needDryrun;

        public ISyncDomain SelectedDomain
        {
            get { return _selectedDomain; }
            private set { _selectedDomain = value; }
        }
        
        public bool NeedDryrun
        {
            get { return _needDryrun; }
        }

        internal DomainSelectDialog(IOrganization organization, IList<ISyncDomain> domains)
        {
            InitializeComponent();
            _organization = organization;
            _domainList = domains;

            // EnableLDAPS is a nullable bool; the box is pre-checked only when it is explicitly
            // true, so null or false leaves it unchecked.
            var enableLDAPS = Config.EnableLDAPS;
            if (enableLDAPS == true && enableLDAPS.HasValue)
            {
                chBldaps.Checked = true;
            }
        }

        /// <summary>
        /// Comparison for Array.Sort in ascending Priority order, e.g. priorities 3, 1, 2 end up
        /// ordered 1, 2, 3.
        /// </summary>
        private static int SortByPriority(ISyncDomain domain1, ISyncDomain domain2)
        {
            return domain1.Priority.CompareTo(domain2.Priority);
        }

        private void SingleDomainSelectDialog_Load(object sender, EventArgs e)
        {
            labOrgName.Text = Util.StringToLabel(_organization.Name);

            // Exactly one domain gives the label view; any other count takes the combo-box branch.
            int domainCount = _domainList.Count;
            if (domainCount == 1)
            {
                _isDomainList = false;
                SelectedDomain = _domainList[0];

                if (SelectedDomain != null)
                {
                    // Active Directory and AD DS domains show their name. Any
                    // other store type is treated as an LDS partition: it shows host:port,
                    // disables binding a new domain and hides the LDAPS option.
                    if (SelectedDomain.IdentityStoreType == IdentityStoreType.ActiveDirectory || SelectedDomain.IdentityStoreType == IdentityStoreType.ADDS)
                    {
                        labDomain.Text = Resources.Domain;
                        labDomainName.Text = Util.StringToLabel(SelectedDomain.DomainName);                      
                    }
                    else
                    {
                        labDomain.Text = Resources.LDSPartition;
                        newDomainRadBtn.Enabled = false;
                        // Two-line text, e.g. host "srv" and port 389 give "srv:389" with the
                        // domain name on the next line; the label is 32 pixels tall to fit both
                        // lines.
                        labDomainName.Text = SelectedDomain.LdsHost + ":" + SelectedDomain.LdsPort + "\n" + Util.StringToLabel(SelectedDomain.DomainName);
                        chBldaps.Visible = false;
                    }
                }
            }
            else
            {
                labDomainName.Visible = false;
                cmbDomains.Visible = true; 
                ISyncDomain[] domains = _domainList.ToArray();
                if(domains!=null)
                {
                    Array.Sort(domains, SortByPriority);
                }
                   
                // The combo shows each item's DomainName but keeps the ISyncDomain objects, so
                // btnNext can cast SelectedItem back.
                cmbDomains.DisplayMember = "DomainName";
                foreach (ISyncDomain domain in domains)
                {
                    cmbDomains.Items.Add(domain);
                }
               
                // Preselects the first item, which after sorting has the lowest Priority value.
                cmbDomains.SelectedIndex = 0;
                _isDomainList = true;
            }

            // Needed because InitializeComponent sets Checked before attaching CheckedChanged, so
            // the handler never ran for the initial state.
            UpdateContent();
        }

        private void btnNext_Click(object sender, System.EventArgs e)
        {
            if (existDomainRadBtn.Checked)
            {
                if (_isDomainList && cmbDomains.SelectedItem != null)
                {

                    SelectedDomain = cmbDomains.SelectedItem as ISyncDomain;
                }
                if (SelectedDomain != null)
                {
                    // Becomes true only after a successful LDAPS check, and then the IsValidDomain
                    // check below is skipped; stores other than AD and AD DS never set it.
                    bool ldapsVerified = false;
                    if (SelectedDomain.IdentityStoreType == IdentityStoreType.ActiveDirectory || SelectedDomain.IdentityStoreType == IdentityStoreType.ADDS)
                    {
                        if (chBldaps.Checked)
                        {
                            if (!ConnectorUtil.CanAccessDomainwithLDAPS(SelectedDomain.DomainName))
                            {
                                string message = string.Format("Can't connector to domain {0} with LDAP SSL enabled", SelectedDomain.DomainName);
                                MessageBox.Show(message, Resources.ConfirmOrganization, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                            else
                            {
                                // When LDAPS is requested, the flag is saved only after the
                                // domain answered over LDAPS.
                                Util.SaveLDAPSFLag(true);
                                ldapsVerified = true;
                            }
                        }
                        else
                        {
                            // Unchecked saves false; for LDS partitions the box is hidden and no
                            // flag is saved.
                            Util.SaveLDAPSFLag(false);
                        }
                    }

                    if (!ldapsVerified && !Util.IsValidDomain(SelectedDomain))
                    {
                        string message = string.Format(CultureInfo.CurrentCulture, Resources.NoSuchADDomain, SelectedDomain.DomainName);
                        MessageBox.Show(message, Resources.ConfirmOrganization, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    // Set before ConfirmDomain runs, so it stays set even if a later step fails.
                    ConnectorCommonConfig.BoundDomain = SelectedDomain.DomainName;
                    ConfirmDomain(SelectedDomain);    
                }
                else
                {
                    MessageBox.Show(Resources.DomainNotBeNull, Resources.ConfirmOrganization, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                
            }
            else
            {
                NewDomainBindDialog newDomainBindDialog = new NewDomainBindDialog(_organization, true);
                if (newDomainBindDialog.ShowDialog() == DialogResult.OK)
                {
                    SelectedDomain = newDomainBindDialog.NewDomain;
                    // Marks that a new domain was bound, which callers read through NeedDryrun.
                    _needDryrun = true;
                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void UpdateContent()
        {
            // The combo and LDAPS box are usable only when binding an existing domain; in
            // single-domain mode the combo is hidden anyway.
            cmbDomains.Enabled = existDomainRadBtn.Checked;
            chBldaps.Enabled = existDomainRadBtn.Checked;
            if (existDomainRadBtn.Checked)
            {
                // Confirm finishes the binding in this dialog, while Next leads on to
                // NewDomainBindDialog.
                btnNext.Text = Resources.Confirm;
            }
            else
            {
                btnNext.Text = Resources.Next;
            }
        }

        /// <summary>
        /// Both radio handlers recompute from existDomainRadBtn alone, so running both on one
        /// switch gives the same result.
        /// </summary>
        private void existDomainRadBtn_CheckedChanged(object sender, System.EventArgs e)
        {
            UpdateContent();
        }

        private void newDomainRadBtn_CheckedChanged(object sender, System.EventArgs e)
        {
            UpdateContent();
        }

        /// <summary>
        /// Runs unregister, bind, init binding and reregister in that order; the first false result
        /// stops the chain and leaves the dialog open without a DialogResult.
        /// </summary>
        private void ConfirmDomain(ISyncDomain domain)
        {
            if (!Util.MDUnregisterConnector())
            {
                return;
            }

            if (!Util.Bind(domain, true))
            {
                return;
            }

            if (!Util.InitBinding(_organization, domain))
            {
                return;
            }

            if (!Util.ReregisterConnector(domain))
            {
                return;
            }
            // Reached only when all four steps returned true.
            DialogResult = DialogResult.OK;
            Close();
           
        }

    }
}
