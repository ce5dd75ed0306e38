using System;
using System.Windows.Forms;
using Calranex.GarvaZo.Identity.CloudConnector.Common;

namespace Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager
{
    /// <summary>
    /// Asks for the credentials of an authenticating proxy and stores them, encrypted, where the
    /// common configuration keeps them; NetworkUtil.GetSystemProxy reads them for later requests.
    /// </summary>
    public partial class UserCredentiaDialog : Form
    {
        public UserCredentiaDialog()
        {
            InitializeComponent();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Config.WebProxyUserName = EncryptionTool.Encrypt(txtUserName.Text);
            Config.WebProxyUserPassword = EncryptionTool.Encrypt(txtPassword.Text);
            Config.Save();
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
