using System.Windows.Controls;

namespace Calranex.GarvaZo.Identity.DirSync.CloudConnectorControls
{
	/// <summary>
	/// Busy indicator shown while an expression is being verified.
	/// </summary>
	public class InProgress : UserControl
	{
		public InProgress()
		{
			Content = new ProgressBar { IsIndeterminate = true };
		}
	}
}
