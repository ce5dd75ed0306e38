/*
 * Event data carrying one IDryRunStatus, which only this assembly can replace after construction.
 */
using System;

namespace Calranex.GarvaZo.Identity.ConnectorService.Management.DryRun
{
    public class DryRunEventArgs : EventArgs
    {
        public DryRunEventArgs(IDryRunStatus dryRunStatus)
        {
            this.Status = dryRunStatus;
        }

        public IDryRunStatus Status { get; internal set; }
    }
}
