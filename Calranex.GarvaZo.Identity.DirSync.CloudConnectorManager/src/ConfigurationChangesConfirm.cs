using Calranex.GarvaZo.Identity.ConnectorService.Management;
using Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager.Properties;

namespace Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager
{
    /// <summary>
    /// Shown when a configuration change alters the sync scope: the changes are saved only after a dry
    /// run of the changed domain. It runs as DryRunConfirm does, on the domain it is given: OK once the
    /// dry run has completed; Cancel aborts the save, and Message then holds why the dry run failed.
    /// </summary>
    public class ConfigurationChangesConfirm : DryRunConfirm
    {
        private readonly ISyncDomain _domain;

        /// <param name="domain">The domain of the changed configuration.</param>
        public ConfigurationChangesConfirm(ISyncDomain domain)
            : base(null)
        {
            _domain = domain;
            Name = "ConfigurationChangesConfirm";
            Text = Resources.DialogTitleConfirmConfigChanges;
            lblTitle.Text = Resources.DialogTitleConfirmConfigChanges;
            lblMessage.Text = Resources.ConfirmDryRunQuestion + "\r\n" + Resources.DryRunCanTakeALongTime;
        }

        protected override ISyncDomain DomainToRun()
        {
            return _domain;
        }
    }
}
