/*
 * Base settings panel for a plugin; subclasses override the virtual no-op hooks to load, report
 * and save their string key-value configuration.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Calranex.GarvaZo.Identity.DirSync.Common.Plugins
{
	public class DirSyncPluginControl : UserControl
	{
		public ConfigChanged ConfigChanged { get; set; }

		public virtual void Save()
		{
		}

		public virtual void Init(IDictionary<string, string> configurations, AdReplica replica = null)
		{
		}

		/// <summary>
		/// The default returns null rather than an empty dictionary.
		/// </summary>
		public virtual IDictionary<string, string> GetCurrentConfiguration()
		{
			return null;
		}

		public virtual string Id { get; set; }
	}
}
