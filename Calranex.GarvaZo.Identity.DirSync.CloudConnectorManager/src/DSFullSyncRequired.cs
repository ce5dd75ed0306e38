using System.Windows.Forms;

namespace Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager
{
    /// <summary>
    /// Tells the user a configuration change needs a full synchronization: Yes saves and starts one,
    /// No saves and leaves it to the next cycle, Cancel does not save.
    /// </summary>
    public partial class DSFullSyncRequired : Form
    {
        public DSFullSyncRequired()
        {
            InitializeComponent();
        }
    }
}
