/*
 * Exposes a ConfigurationType through the IServiceConfiguration API. Identity fields are
 * read-only, while sync and log settings can be read and set, with EnumConverter translating enum
 * values in both directions. Connector wrappers are built once in the constructor. ToWebService
 * hands back the same wrapped object, so it carries every setter change made before or after the
 * call.
 */
using System;
using System.Collections.Generic;
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;

namespace Calranex.GarvaZo.Identity.ConnectorService.Management.Internal
{
    /// <summary>
    /// Wraps a ConfigurationType; scalar setters write through to it, and ToWebService returns it
    /// as it stands.
    /// </summary>
    internal class ServiceConfiguration : IServiceConfiguration
    {
        /// <summary>
        /// Set once in the constructor and never replaced; ToWebService exposes this same instance.
        /// </summary>
        private ConfigurationType configuration;
        /// <summary>
        /// Built once from the connector array at construction, so later changes to
        /// configuration.connector are not reflected here.
        /// </summary>
        private IList<IConnectorType> connectorList;

        internal ServiceConfiguration(ConfigurationType configuration)
        {
            // A null configuration throws at the connector check below; two connector entries give
            // two ConnectorType wrappers in array order.
            this.configuration = configuration;
            List<IConnectorType> list = new List<IConnectorType>();
            // A null connector array gives an empty list rather than a null one.
            if (this.configuration.connector != null)
            {
                foreach (ConnectorConfigurationType connectorConfig in this.configuration.connector)
                {
                    list.Add(new ConnectorType(connectorConfig));
                }
            }
            // The list is read-only, so connectors cannot be added or removed through Connectors.
            this.connectorList = list.AsReadOnly();
        }

        public string Version
        {
            get
            {
                return configuration.configurationVersion;
            }
        }

        public Mode ServiceMode
        {
            get
            {
                // Read-only; the web-service mode is converted to the API Mode on each read.
                return EnumConverter.ToApi(configuration.serviceMode);
            }
        }

        public IOrganization Organization
        {
            get
            {
                // Each read builds a new Organization from the id and name, and there is no
                // setter.
                return new Organization(configuration.organizationId, configuration.organizationName);
            }
        }

        public bool FullSyncEnabled
        {
            get
            {
                return configuration.fullSyncEnabled;
            }

            set
            {
                configuration.fullSyncEnabled = value;
            }
        }

        public string FullSyncCronSchedule
        {
            get
            {
                return configuration.fullSyncCronSchedule;
            }

            set
            {
                // The cron string is stored exactly as given; no format check happens here.
                configuration.fullSyncCronSchedule = value;
            }
        }

        public uint IncrementalSyncInterval
        {
            get
            {
                return configuration.incrementalSyncInterval;
            }

            set
            {
                // Values are not range-checked here; zero is stored as given, and negatives are
                // excluded by the uint type.
                configuration.incrementalSyncInterval = value;
            }
        }

        /// <summary>
        /// Maps to incrementalSyncReportPerTimes; the API name and the wire name differ.
        /// </summary>
        public uint IncrementalSyncReportInterval
        {
            get
            {
                return configuration.incrementalSyncReportPerTimes;
            }

            set
            {
                configuration.incrementalSyncReportPerTimes = value;
            }
        }

        public uint FailoverInterval
        {
            get
            {
                return configuration.failoverInterval;
            }

            set
            {
                configuration.failoverInterval = value;
            }
        }

        public LogLevel LogLevel
        {
            get
            {
                return EnumConverter.ToApi(configuration.logLevel);
            }

            set
            {
                // Unlike LogLevelToCloud, this field has no Specified flag to set.
                configuration.logLevel = EnumConverter.ToWebService(value);
            }
        }

        public LogLevel LogLevelToCloud
        {
            get
            {
                // When the server sent no value, Debug is reported as the default.
                if (!configuration.logLevelToCloudSpecified)
                {
                    return LogLevel.Debug;
                }
                return EnumConverter.ToApi(configuration.logLevelToCloud);
            }

            // The setter also sets logLevelToCloudSpecified, so the value is serialized.
            set
            {
                configuration.logLevelToCloud = EnumConverter.ToWebService(value);
                configuration.logLevelToCloudSpecified = true;
            }
        }

        public IList<IConnectorType> Connectors
        {
            get
            {
                // Returns the same read-only list instance on every call.
                return this.connectorList;
            }
        }

        public int AttrExprMetaVersion
        {
            // Read-only; it comes straight from the server payload.
            get { return configuration.attrExprMetaVersion; }
        }

        internal ConfigurationType ToWebService()
        {
            // Returns the wrapped object itself rather than a copy, so setter calls made later
            // still change what the caller holds.
            return this.configuration;
        }
    }
}
