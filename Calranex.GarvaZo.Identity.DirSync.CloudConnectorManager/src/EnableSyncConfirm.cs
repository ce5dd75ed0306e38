using System.Windows.Forms;
using Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager.Properties;

namespace Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager
{
    /// <summary>
    /// Asks the user to confirm enabling synchronization; Cancel means No.
    /// </summary>
    public partial class EnableSyncConfirm : Form
    {
        public EnableSyncConfirm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Worded for enabling manual synchronization, used when mismatched objects are kept.
        /// </summary>
        public void EnableManualSync()
        {
            lblMessage.Text = Resources.ConfirmEnableManualSync;
        }
    }
}
