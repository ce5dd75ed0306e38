/*
 * Exposes the service's current mode and lists of connector status, event information, next
 * scheduled events and statistics, all through getters only.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Calranex.GarvaZo.Identity.ConnectorService.Management
{
    public interface IServiceInformation
    {
        IList<IConnectorStatus> ConnectorStatus { get; }
        IList<IEventInformation> EventInformation { get; }
        IList<INextSchedule> NextScheduledEvent { get; }
        Mode ServiceMode { get; }
        IList<IStatistics> Statistics { get; }
    }
}
