using System;
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;
using Calranex.GarvaZo.Identity.ConnectorService.Management.Internal;

namespace Calranex.GarvaZo.Identity.ConnectorService.Management
{
    /// <summary>
    /// Setting IdentityStoreType or LdsPort marks the field as sent. DomainSyncPolicy must be a
    /// factory-made instance or null.
    /// </summary>
    public interface ISyncDomain
    {
        /// <summary>_
        /// DomainName
        /// </summary>
        String DomainName { get; set; }

        /// <summary>_
        /// Identity Store Type
        /// </summary>
        IdentityStoreType IdentityStoreType { get; set; }

        /// <summary>_
        /// LDSHost
        /// </summary>
        String LdsHost { get; set; }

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
