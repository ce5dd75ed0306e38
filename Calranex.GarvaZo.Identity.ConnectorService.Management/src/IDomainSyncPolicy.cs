/*
 * Per-domain sync policy: the base paths, one selection criterion per object type, and the room
 * identifier switch. Both lists are get-only, so callers edit them in place.
 */
using System.Collections.Generic;
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;
using Calranex.GarvaZo.Identity.ConnectorService.Management.Internal;

namespace Calranex.GarvaZo.Identity.ConnectorService.Management
{
    public interface IDomainSyncPolicy
    {
        IList<string> Bases { get; }

        /// <summary>_
        /// ObjectSelectionCriteria
        /// </summary>
        IList<IObjectSelectionCriteria> ObjectSelectionCriteria { get; }

        IRoomIdentifier RoomIdentifier { get; set; }
    }
}
