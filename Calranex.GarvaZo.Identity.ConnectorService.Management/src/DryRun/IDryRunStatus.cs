/*
 * Describes a dry run's state, one of six phases or outcomes, together with a text message.
 */
using System;

namespace Calranex.GarvaZo.Identity.ConnectorService.Management.DryRun
{
    public interface IDryRunStatus
    {
        String Message { get; }
        DryRunState State { get; }
    }

    public enum DryRunState
    {
        Initialized,
        InProgress,
        Success,
        Cancelled,
        ServiceNotRunning,
        Error
    }
}
