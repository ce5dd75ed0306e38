using System;
using System.Xml.Serialization;
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;
using Calranex.GarvaZo.Identity.ConnectorService.Management.Internal;

namespace Calranex.GarvaZo.Identity.ConnectorService.Management
{
    /// <summary>
    /// Binds a domain to a connector; LdsHost and LdsPort go with the ADLDS store type.
    /// Setting IdentityStoreType or LdsPort marks the field as sent. DomainSyncPolicy must be a
    /// factory-made instance or null.
    /// </summary>
    public interface ISyncDomain
    {
        /// <summary>_
        /// DomainName
        /// </summary>
        string DomainName { get; set; }

        /// <summary>_
        /// Identity Store Type
        /// </summary>
        IdentityStoreType IdentityStoreType { get; set; }

        /// <summary>_
        /// LDSHost
        /// </summary>
        string LdsHost { get; set; }

        /// <summary>_
        /// LDSPort
        /// </summary>
        Int32 LdsPort { get; set; }

        /// <summary>_
        /// Priority
        /// </summary>
        Int32 Priority { get; set; }

        /// <summary>_
        /// Domain specific sync policy
        /// </summary>
        IDomainSyncPolicy DomainSyncPolicy { get; set; }
    }
}
