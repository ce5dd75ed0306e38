using Calranex.GarvaZo.Identity.ConnectorService.Management;

namespace Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager
{
    /// <summary>
    /// What comparing the form with the stored configuration found.
    /// </summary>
    internal class ConfigurationCheck
    {
        /// <summary>
        /// True when anything differs: a cloud setting, the sync scope or the mappings.
        /// </summary>
        public bool ConfigChanged
        {
            get { return CloudConfigChanged || DryRunNeeded || FullSyncNeeded; }
        }

        public bool CloudConfigChanged { get; set; }

        public bool DryRunNeeded { get; set; }

        public bool FullSyncNeeded { get; set; }

        public string ErrorString { get; set; }

        public IDirSyncConfiguration UpdatedConfig { get; set; }
    }
}
