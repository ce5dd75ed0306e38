using System;
using System.Windows.Forms;
using Calranex.GarvaZo.Identity.CloudConnector.Common;
using Calranex.GarvaZo.Identity.ConnectorService.Management;

namespace Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager
{
    /// <summary>
    /// Lets the user pick one of several organizations. On OK the chosen organization becomes the
    /// session's and is saved as the configured organization identifier, which the caller reads back.
    /// </summary>
    public partial class ConfirmOrgMultiple : Form
    {
        private readonly IOrganization[] _organizations;

        public ConfirmOrgMultiple(IOrganization[] organizations)
        {
            InitializeComponent();
            _organizations = organizations;
            foreach (IOrganization org in organizations)
            {
                lstOrganizations.Items.Add(org.Name);
            }
            btnOK.Enabled = false;
        }

        private void lstOrganizations_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnOK.Enabled = lstOrganizations.SelectedIndex >= 0;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            IOrganization org = _organizations[lstOrganizations.SelectedIndex];
            Program.ConnectorSession.OrgId = org.Id;
            Config.OrganizationIdentifier = org.Id;
            Config.Save();
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
