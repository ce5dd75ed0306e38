/*
 * Shows the About dialog and fills in its version label at run time.
 */
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager.Properties;

namespace Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager
{
    /// <summary>
    /// Shows the product name and version.
    /// </summary>
    public partial class About : Form
    {
        public About()
        {
            InitializeComponent();
            // Replaces the designer's plain Version text with that text plus the ProductVersion
            // read from this assembly's file.
            lblVersion.Text = Resources.Version + " " + FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).ProductVersion;
        }
    }
}
