using System;
using System.Xml.Serialization;

namespace Calranex.GarvaZo.Identity.ConnectorService.Management
{
    /// <summary>
    /// Binds a domain to a connector; LdsHost and LdsPort go with the ADLDS store type.
    /// </summary>
    public interface ISyncDomain
    {
        string DomainName { get; set; }
        IdentityStoreType IdentityStoreType { get; set; }
        IDomainSyncPolicy DomainSyncPolicy { get; set; }
        string LdsHost { get; set; }
        Int32 LdsPort { get; set; }
        Int32 Priority { get; set; }
    }
}
