/*
 * Runs a dry (test) sync of one domain on a BackgroundWorker and turns the worker's events into
 * dry-run status updates. Start resets the status, builds a TestRun from the domain's service form
 * and hands it to the worker as its argument. Progress reports carrying a message become
 * InProgress statuses and raise ProgressChanged. Completion maps the worker's outcome to a final
 * state and raises Completed. After completion, any late progress reports are ignored.
 */
using System.ComponentModel;
using System.IO;
using Calranex.GarvaZo.Identity.ConnectorService.Management.DryRun;
using Calranex.GarvaZo.Identity.DirSync.Common;

namespace Calranex.GarvaZo.Identity.ConnectorService.Management.Internal {
  internal class DryRunManager : IDryRunManager {
    /// <summary>
    /// Set once completion is handled, so a progress report that arrives afterwards cannot
    /// overwrite the final status.
    /// </summary>
    private bool handledCompleted;
    private SyncDomain syncDomain;
    private BackgroundWorker bw;
    private TestRun testRun;

    public event DryRunProgressChangedHandler ProgressChanged;
    public event DryRunCompletedHandler Completed;

    internal DryRunManager(ISyncDomain syncDomain) {
      this.syncDomain = (SyncDomain)syncDomain;
      this.Initialize();
    }

    public bool IsRunning {
      get {
        // Also counts as running while a cancellation is pending but the worker has not yet
        // finished.
        return bw != null && (bw.IsBusy || bw.CancellationPending);
      }
    }

    public IDryRunStatus Status {
      get;
      private set;
    }

    public TextReader ResultOutput {
      get {
        if (File.Exists(TestRun.TestRunResultFile)) {
          // A new reader is opened on each access, and the caller owns and must dispose it.
          return new StreamReader(TestRun.TestRunResultFile);
        } else {
          return null;
        }
      }
    }

    public void Dispose() {
      if (testRun != null) {
        testRun.Dispose();
        testRun = null;
      }
    }

    public void Start() {
      Initialize();

      testRun = new TestRun(this.syncDomain.ToWebService());

      bw = new BackgroundWorker();
      bw.WorkerReportsProgress = true;
      bw.WorkerSupportsCancellation = true;
      // StartTestRun is referenced through the type, so the TestRun to work on arrives as the
      // argument passed to RunWorkerAsync.
      bw.DoWork += TestRun.StartTestRun;
      bw.ProgressChanged += HandleProgressChangedEvent;
      bw.RunWorkerCompleted += HandleWorkerCompletedEvent;

      bw.RunWorkerAsync(testRun);
    }

    public void Cancel() {
      testRun.Cancel();
    }

    private void Initialize() {
      this.Status = new DryRunStatus(DryRunState.Initialized);
      this.handledCompleted = false;
    }

    private void HandleProgressChangedEvent(object sender, ProgressChangedEventArgs args) {
      // Reports without a user state are skipped, because the state string becomes the status
      // message.
      if (args.UserState != null && !this.handledCompleted) {
        DryRunStatus status = new DryRunStatus(DryRunState.InProgress, (string)args.UserState);
        this.Status = status;
        if (this.ProgressChanged != null) {
          DryRunEventArgs eventArgs = new DryRunEventArgs(status);
          this.ProgressChanged(sender, eventArgs);
        }
      }
    }

    private void HandleWorkerCompletedEvent(object sender, RunWorkerCompletedEventArgs args) {
      this.handledCompleted = true;
      DryRunStatus status = null;
      // Cancellation and errors are checked before reading Result, since
      // RunWorkerCompletedEventArgs.Result throws when the work was cancelled or failed.
      if (args.Cancelled) {
        status = new DryRunStatus(DryRunState.Cancelled);
      } else if (args.Error != null) {
        status = new DryRunStatus(DryRunState.Error, args.Error.Message);
      } else {
        TestRunResult webStatus = (TestRunResult)args.Result;
        if (webStatus == TestRunResult.ServiceNotRunning) {
          status = new DryRunStatus(DryRunState.ServiceNotRunning);
        } else if (webStatus == TestRunResult.Success) {
          status = new DryRunStatus(DryRunState.Success);
        } else if (webStatus == TestRunResult.Canceled) {
          status = new DryRunStatus(DryRunState.Cancelled);
        } else {
          status = new DryRunStatus(DryRunState.Error, "Unknown state encountered.");
        }
      }
      
      this.Status = status;
      if (this.Completed != null) {
        DryRunEventArgs eventArgs = new DryRunEventArgs(status);
        this.Completed(sender, eventArgs);
      }
    }
  } // end of class: DryRunManager
} // end of namespace: Calranex.GarvaZo.Identity.ConnectorService.Management.Internal
