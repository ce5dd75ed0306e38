using System.Windows.Controls;

namespace Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager
{
    /// <summary>
    /// The e-mail input box of the cluster guide panel.
    /// </summary>
    public class EmailTextbox : TextBox
    {
    }
}
