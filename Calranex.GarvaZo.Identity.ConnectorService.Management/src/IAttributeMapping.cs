using System.Collections.Generic;

namespace Calranex.GarvaZo.Identity.ConnectorService.Management
{
    /// <summary>
    /// Mappings come from the service, and Type is read-only.
    /// </summary>
    public interface IAttributeMapping
    {
        /// <summary>_
        /// List of attribute mapping from and to component
        /// </summary>
        IList<IMapping> Mappings { get; }

        /// <summary>_
        /// Type 
        /// </summary>
        string Type { get; }
    }
}
