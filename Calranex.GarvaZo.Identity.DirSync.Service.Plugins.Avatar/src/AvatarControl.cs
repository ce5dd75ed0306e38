using System;
using System.Collections.Generic;
using Calranex.GarvaZo.Identity.DirSync.Common;
using Calranex.GarvaZo.Identity.DirSync.Common.Plugins;

namespace Calranex.GarvaZo.Identity.DirSync.Service.Plugins.Avatar
{
    /// <summary>
    /// Settings page of the avatar plugin in the manager: whether avatars are synchronized, where
    /// they come from and the pattern. Its configuration carries the keys the plugin reads in Init.
    /// </summary>
    public partial class AvatarControl : DirSyncPluginControl
    {
        /// <summary>
        /// Set while Init fills the controls, so loading a configuration is not reported as a change.
        /// </summary>
        private bool _loading;

        public AvatarControl()
        {
            InitializeComponent();
            cbbType.Items.Add(AvatarUtils.ToAvatarSoureChoice(AvatarSourceType.Web));
            cbbType.Items.Add(AvatarUtils.ToAvatarSoureChoice(AvatarSourceType.AD));
        }

        public override void Init(IDictionary<string, string> configurations, AdReplica replica = null)
        {
            bool enabled;
            AvatarSourceType type;
            string pattern;
            AvatarUtils.ParseDefinition(configurations, out enabled, out type, out pattern);

            _loading = true;
            string v;
            cbEnabled.Checked = configurations != null && configurations.TryGetValue("enabled", out v)
                && v != null && v.Trim().ToUpperInvariant().Equals("YES");
            cbbType.SelectedItem = AvatarUtils.ToAvatarSoureChoice(type);
            tbPattern.Text = pattern ?? string.Empty;
            _loading = false;
        }

        public override IDictionary<string, string> GetCurrentConfiguration()
        {
            var configurations = AvatarUtils.ConstructConfiguration(
                AvatarUtils.ToAvatarSourceType(cbbType.SelectedItem as string), tbPattern.Text);
            configurations["enabled"] = cbEnabled.Checked ? "YES" : "NO";
            return configurations;
        }

        private void Setting_Changed(object sender, EventArgs e)
        {
            tbPattern.Enabled = cbbType.Enabled = cbEnabled.Checked;
            if (!_loading && ConfigChanged != null)
            {
                ConfigChanged();
            }
        }
    }
}
