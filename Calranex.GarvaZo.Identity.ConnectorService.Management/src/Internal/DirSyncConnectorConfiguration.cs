/*
 * Wraps one connector entry of the directory-sync configuration. Its connector id is read and
 * written directly on the record, and its hosts are exposed as a mutable list of Host wrappers.
 * Edits to that list stay in the wrapper until ToWebService writes them back into the record.
 */
using System.Collections.Generic;
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;
using ConnectorWebServiceV1 = Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;

namespace Calranex.GarvaZo.Identity.ConnectorService.Management.Internal
{
    internal class DirSyncConnectorConfiguration : IDirSyncConnectorConfiguration
    {
        private ConnectorWebServiceV1.DirSyncConnectorConfiguration connectorConfig;
        private IList<IHost> hostCollection;

        /// <summary>
        /// The parameterless form starts from an empty record and is used to build a new connector
        /// entry.
        /// </summary>
        internal DirSyncConnectorConfiguration() : this(new ConnectorWebServiceV1.DirSyncConnectorConfiguration()) { }

        internal DirSyncConnectorConfiguration(ConnectorWebServiceV1.DirSyncConnectorConfiguration connectorConfig)
        {
            this.connectorConfig = connectorConfig;
            List<IHost> list = new List<IHost>();
            // A null host array yields an empty list, so Hosts never returns null.
            if (this.connectorConfig.host != null)
            {
                foreach (ConnectorWebServiceV1.Host host in this.connectorConfig.host)
                {
                    list.Add(new Host(host));
                }
            }
            this.hostCollection = list;
        }

        public byte[] ConnectorId
        {
            get
            {
                return connectorConfig.connectorId;
            }

            set
            {
                connectorConfig.connectorId = value;
            }
        }

        public IList<IHost> Hosts
        {
            get
            {
                return this.hostCollection;
            }
        }

        internal ConnectorWebServiceV1.DirSyncConnectorConfiguration ToWebService()
        {
            // Rebuilds the host array from the current list, replacing the array that was read at
            // construction.
            this.connectorConfig.host = ObjectConverter.ToWebService<ConnectorWebServiceV1.Host, IHost>(this.hostCollection);

            return this.connectorConfig;
        }
    }
}
