/*
 * Builds a directory-sync configuration view from a web-service ConfigurationType whose Item holds
 * the directory-sync payload. Each child array becomes a list of wrapper objects, plugin entries
 * become a dictionary keyed by plugin id, and the notification settings become a wrapper. Scalar
 * settings such as the delete threshold are read and written straight through on the wrapped
 * record. ToWebService must be called to push the wrapper collections back into the record, after
 * which the base class produces the outgoing ConfigurationType.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;
using ConnectorWebServiceV1 = Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;

namespace Calranex.GarvaZo.Identity.ConnectorService.Management.Internal
{
    internal class DirSyncConfiguration : ServiceConfiguration, IDirSyncConfiguration
    {
        private ConnectorWebServiceV1.DirSyncConfiguration dsConfiguration;
        private IList<IDirSyncConnectorConfiguration> connectorConfigCollection;
        private INotificationReceiversConfig notificationReceiversConfig;
        private IList<ISyncDomain> domainCollection;
        private IList<IAttributeMapping> attributeMapping;

        internal DirSyncConfiguration(ConfigurationType configuration) : base(configuration)
        {
            // The cast assumes the configuration's Item is the directory-sync payload; any other
            // item type throws InvalidCastException here.
            dsConfiguration = (ConnectorWebServiceV1.DirSyncConfiguration)configuration.Item;
            List<IDirSyncConnectorConfiguration> list = new List<IDirSyncConnectorConfiguration>();
            // Null arrays from the service become empty lists, so these collection properties
            // return an empty list rather than null.
            if (dsConfiguration.dirSyncConnectorConfiguration != null)
            {
                foreach (ConnectorWebServiceV1.DirSyncConnectorConfiguration dsConnectorConfigType in dsConfiguration.dirSyncConnectorConfiguration)
                {
                    list.Add(new DirSyncConnectorConfiguration(dsConnectorConfigType));
                }
            }
            connectorConfigCollection = list;

            IDictionary<string, IDirSyncPluginConfiguration> conf = new Dictionary<string, IDirSyncPluginConfiguration>();
            if (dsConfiguration.pluginConfigurations != null)
            {
                foreach (PluginConfiguration pl in dsConfiguration.pluginConfigurations)
                {
                    // Indexer assignment means a repeated plugin id keeps the last entry instead
                    // of throwing, as Add would.
                    conf[pl.id] = new DirSyncPluginConfiguration(pl);
                }
            }
            this.PluginConfigurations = conf;
            List<ISyncDomain> domainList = new List<ISyncDomain>();
            if (dsConfiguration.domain != null)
            {
                foreach (ConnectorWebServiceV1.SyncDomain domain in dsConfiguration.domain)
                {
                    domainList.Add(new SyncDomain(domain));
                }
            }
            this.domainCollection = domainList;

            var attrMappingLst = new List<IAttributeMapping>();
            if (dsConfiguration.attributeMapping != null)
            {
                foreach (ConnectorWebServiceV1.AttributeMapping attrMapping in dsConfiguration.attributeMapping)
                {
                    attrMappingLst.Add(new AttributeMapping(attrMapping));
                }
            }

            // Unlike the other lists, attribute mappings are wrapped read-only, so callers cannot
            // add or remove mappings through AttributeMappings.
            this.attributeMapping = attrMappingLst.AsReadOnly();

            // The record's notification settings are passed to the wrapper as they are, including
            // when they are null.
            this.NotificationReceiversConfig = new NotificationReceiversConfig(dsConfiguration.notificationReceiversConfig);
        }

        public bool DeleteThresholdEnabled
        {
            get
            {
                return dsConfiguration.deleteEnabled;
            }

            set
            {
                dsConfiguration.deleteEnabled = value;
            }
        }

        public uint DeleteThreshold
        {
            get
            {
                return dsConfiguration.deleteThreshold;
            }

            set
            {
                dsConfiguration.deleteThreshold = value;
                // Marking the value as specified makes the XML serializer include it; reading
                // DeleteThreshold does not check this flag.
                dsConfiguration.deleteThresholdSpecified = true;
            }
        }

        public IList<IDirSyncConnectorConfiguration> DirSyncConnectorConfigurations
        {
            get
            {
                return this.connectorConfigCollection;
            }
        }

        public IList<ISyncDomain> Domains
        {
            get
            {
                return this.domainCollection;
            }
        }

        public IList<IAttributeMapping> AttributeMappings
        {
            get
            {
                return this.attributeMapping;
            }
        }

        public INotificationReceiversConfig NotificationReceiversConfig
        {
            get
            {
                return this.notificationReceiversConfig;
            }
            set
            {
                this.notificationReceiversConfig = value;
            }
        }

        public IDictionary<string, IDirSyncPluginConfiguration> PluginConfigurations { get; private set; }

        /// <summary>
        /// Hides the base ToWebService, so the collections are copied back only when it is called
        /// through a DirSyncConfiguration reference; a call through ServiceConfiguration skips this
        /// step.
        /// </summary>
        internal new ConfigurationType ToWebService()
        {
            this.dsConfiguration.domain = ObjectConverter.ToWebService<ConnectorWebServiceV1.SyncDomain, ISyncDomain>(this.domainCollection);

            this.dsConfiguration.dirSyncConnectorConfiguration = ObjectConverter.ToWebService<ConnectorWebServiceV1.DirSyncConnectorConfiguration, IDirSyncConnectorConfiguration>(this.connectorConfigCollection);

            this.dsConfiguration.attributeMapping = ObjectConverter.ToWebService<ConnectorWebServiceV1.AttributeMapping, IAttributeMapping>(this.attributeMapping);

            // Only the dictionary values are sent; each plugin carries its own Id, so the
            // dictionary keys themselves are not written.
            this.dsConfiguration.pluginConfigurations = ObjectConverter.ToWebService<PluginConfiguration, IDirSyncPluginConfiguration>(this.PluginConfigurations.Values);

            // When the notification wrapper has been set to null, the record keeps whatever
            // notification settings it already had.
            if (this.notificationReceiversConfig != null)
            {
                this.dsConfiguration.notificationReceiversConfig = new ConnectorWebServiceV1.NotificationReceiversConfig { enabled = this.notificationReceiversConfig.Enabled };
                // A null receiver list leaves the newly created record with no receivers assigned.
                if (this.notificationReceiversConfig.Receivers != null)
                {
                    this.dsConfiguration.notificationReceiversConfig.notificationReceivers = this.notificationReceiversConfig.Receivers;
                }
            }

            return base.ToWebService();
        }
    }
}
