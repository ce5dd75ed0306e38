/*
 * Empty IStatistics implementation that holds no data of its own.
 */
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;

namespace Calranex.GarvaZo.Identity.ConnectorService.Management.Internal
{
    class Statistics : IStatistics
    {
        public Statistics()
        {
        }
    }
}
