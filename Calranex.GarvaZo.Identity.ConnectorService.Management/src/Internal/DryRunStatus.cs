/*
 * Holds a dry-run state and its message; both are set at construction and cannot be changed
 * afterwards.
 */
using Calranex.GarvaZo.Identity.ConnectorService.Management.DryRun;

namespace Calranex.GarvaZo.Identity.ConnectorService.Management.Internal {
  internal class DryRunStatus : IDryRunStatus {
    private string message;
    private DryRunState state;

    public DryRunStatus(DryRunState state)
      : this(state, string.Empty) { }

    public DryRunStatus(DryRunState state, string message) {
      this.message = message;
      this.state = state;
    }

    public string Message {
      get {
        return this.message;
      }
    }

    public DryRunState State {
      get {
        return this.state;
      }
    }
  } // end of class: DryRunStatus
} // end of namespace: Calranex.GarvaZo.Identity.ConnectorService.Management.Internal
