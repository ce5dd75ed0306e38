using System;
using System.Windows.Forms;
using Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager.Properties;

namespace Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager
{
    /// <summary>
    /// Asks for the address of the cloud service when none is known, and saves it as the manager's
    /// service address, then opens the sign-in window that creates the session at that address.
    /// Cancel leaves it unset.
    /// </summary>
    public partial class Discovery : Form
    {
        public Discovery()
        {
            InitializeComponent();
            if (Program.Manager.ServiceUri != null)
            {
                txtUrl.Text = Program.Manager.ServiceUri.ToString();
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Uri uri = Util.MakeUri(txtUrl.Text.Trim());
            if (uri == null)
            {
                MessageBox.Show(Resources.InvalidCloudURL, Program.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            Program.Manager.RestConfigServiceUri(uri);
            FLSClusterGuideWnd clusterGuide = new FLSClusterGuideWnd();
            DialogResult = clusterGuide.ShowDialog();
            Close();
        }
    }
}
