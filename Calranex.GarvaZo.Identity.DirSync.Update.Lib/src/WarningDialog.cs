using System.Windows.Forms;
using Calranex.GarvaZo.Identity.DirSync.Update.Lib.Properties;

namespace Calranex.GarvaZo.Identity.DirSync.Update.Lib
{
    /// <summary>
    /// Tells the user that the Connector Manager will be closed for the update. OK goes on with the
    /// update, Cancel stops it.
    /// </summary>
    public partial class WarningDialog : Form
    {
        public WarningDialog()
        {
            InitializeComponent();
            lblWarning.Text = string.Format("{0} will be closed to install the update.\r\n\r\nClick OK to close it and continue, or Cancel to stop the update.",
                Resources.CloudConnectorManagerName);
        }
    }
}
