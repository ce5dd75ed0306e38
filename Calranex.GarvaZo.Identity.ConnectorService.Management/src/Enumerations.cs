/*
 * Declares the sync command and event kinds (full or incremental), the two ways a mapping's source
 * can be given (a name or an expression), and the service code string for a reached delete
 * threshold.
 */
using System.ServiceModel;
using System.Web.Services.Protocols;
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;

namespace Calranex.GarvaZo.Identity.ConnectorService.Management
{
    public enum Command
    {
        FullSync,
        IncrementalSync,
    }

    public static class DirSyncServiceCodeConstants
    {
        public const string DeleteThresholdReached = "http://identity.garvazo.calranex.com/ConnectorService/DirSyncServiceTypes/returnCode/deleteThresholdReached";
    }

    public enum EventType
    {
        FullSync,
        IncrementalSync,
    }

    public enum FromType
    {
        from,
        fromExpr,
    }
}
