/*
 * Declares a callback that receives a dry-run state and a message.
 */
using Calranex.GarvaZo.Identity.ConnectorService.Management.DryRun;

namespace Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager
{
    internal delegate void DryRunReturn(DryRunState dryRunState, string msg);
}
