using Calranex.GarvaZo.Identity.ConnectorService.Management.Internal;
using System.Collections.Generic;
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;

namespace Calranex.GarvaZo.Identity.ConnectorService.Management
{
    public interface IDirSyncConnectorConfiguration
    {
        /// <summary>
        /// Connector id as raw bytes.
        /// </summary>
        byte[] ConnectorId { get; set; }

        /// <summary>_
        /// Hosts
        /// </summary>
        IList<IHost> Hosts { get; }
    }

    /// <summary>
    /// Obtain instances from ObjectFactory.
    /// </summary>
    public interface IHost
    {
        /// <summary>_
        /// Hostname, read write
        /// </summary>
        string Hostname { get; set; }
 
        /// <summary>_
        /// Host priority, read write
        /// </summary>
        uint Priority { get; set; }
    }
}
