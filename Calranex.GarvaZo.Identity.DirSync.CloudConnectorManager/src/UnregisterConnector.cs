using System;
using System.Windows.Forms;
using Calranex.GarvaZo.Identity.CloudConnector.Common;
using Calranex.GarvaZo.Identity.ConnectorService.Configuration;
using Calranex.GarvaZo.Identity.ConnectorService.Management;
using Calranex.GarvaZo.Identity.DirSync.Common;
using Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager.Properties;

namespace Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager
{
    /// <summary>
    /// Shown on uninstall: signs in with the administrator's credentials and unregisters this
    /// connector from the cloud.
    /// </summary>
    public partial class UnregisterConnector : Form
    {
        public UnregisterConnector()
        {
            InitializeComponent();
        }

        /// <summary>
        /// True when this machine holds connector credentials and an organization, that is, when it
        /// was registered and not unregistered since.
        /// </summary>
        public bool IsConnectorRegistered()
        {
            try
            {
                return Config.OrganizationIdentifier != null && DSConfig.Credentials != null
                    && !string.IsNullOrEmpty(DSConfig.Credentials.Name);
            }
            catch (Exception)
            {
                return false;
            }
        }

        private void btnUnregister_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                IConnectorManager manager = ConnectorManagerFactory.Create();
                using (IConnectorSession session = manager.CreateSession(txtUserName.Text))
                {
                    session.Login(txtUserName.Text, txtPassword.Text);
                    session.OrgId = Config.OrganizationIdentifier;
                    session.GetDirSyncContext().UnregisterConnector();
                    session.Logout();
                }
                ConnectorCommonConfig.BoundDomain = string.Empty;
            }
            catch (Exception ex)
            {
                Cursor.Current = Cursors.Default;
                MessageBox.Show(Resources.UnableToUnregisterTheConnectorErrorIs + " " + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            Cursor.Current = Cursors.Default;
            MessageBox.Show(Resources.ConnectorHasBeenUnregistered, Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            MessageBox.Show(Resources.ConnectorRemainsRegistered, Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
