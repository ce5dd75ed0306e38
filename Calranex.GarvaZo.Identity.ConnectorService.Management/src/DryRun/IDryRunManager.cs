/*
 * Declares a disposable dry run that callers start or cancel, follow through progress and
 * completion events and a status, and whose results they read as text.
 */
using System;
using System.IO;

namespace Calranex.GarvaZo.Identity.ConnectorService.Management.DryRun
{
    public interface IDryRunManager : IDisposable
    {
        event DryRunProgressChangedHandler ProgressChanged;
        event DryRunCompletedHandler Completed;

        bool IsRunning { get; }
        IDryRunStatus Status { get; }
        TextReader ResultOutput { get; }
        void Cancel();
        void Start();
    }

    public delegate void DryRunCompletedHandler(object sender, DryRunEventArgs args);
    public delegate void DryRunProgressChangedHandler(object sender, DryRunEventArgs args);
}
