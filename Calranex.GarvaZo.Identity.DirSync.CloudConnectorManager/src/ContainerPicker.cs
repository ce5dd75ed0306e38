using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Windows.Forms;
using Calranex.GarvaZo.Identity.DirSync.Common;

namespace Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager
{
    /// <summary>
    /// Lists the containers of a replica (its base DN, organizational units and containers) for the
    /// user to tick. The list is read when the dialog is created, so a directory that cannot be read
    /// throws to the caller.
    /// </summary>
    public partial class ContainerPicker : Form
    {
        private const string ContainerFilter = "(|(objectClass=domainDNS)(objectClass=organizationalUnit)(objectClass=container))";

        public ContainerPicker(AdReplica replica, List<string> preselected)
        {
            InitializeComponent();

            List<string> containers = new List<string>();
            using (DirectoryEntry root = new DirectoryEntry(replica.LdapRootPath))
            using (DirectorySearcher searcher = new DirectorySearcher(root, ContainerFilter, new[] { "distinguishedName" }, SearchScope.Subtree))
            {
                searcher.PageSize = 1000;
                using (SearchResultCollection results = searcher.FindAll())
                {
                    foreach (SearchResult result in results)
                    {
                        if (result.Properties["distinguishedName"].Count > 0)
                        {
                            containers.Add((string)result.Properties["distinguishedName"][0]);
                        }
                    }
                }
            }
            if (!containers.Exists(dn => string.Equals(dn, replica.BaseDn, StringComparison.OrdinalIgnoreCase)))
            {
                containers.Insert(0, replica.BaseDn);
            }

            foreach (string dn in containers)
            {
                bool check = preselected != null && preselected.Exists(s => string.Equals(s, dn, StringComparison.OrdinalIgnoreCase));
                lstContainers.Items.Add(dn, check);
            }
        }

        /// <summary>
        /// The DNs ticked when the dialog was closed with OK.
        /// </summary>
        public List<string> Selected { get; private set; }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Selected = new List<string>();
            foreach (object item in lstContainers.CheckedItems)
            {
                Selected.Add((string)item);
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
