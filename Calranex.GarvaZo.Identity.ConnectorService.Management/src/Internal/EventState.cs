/*
 * Presents a web-service event state as a read-only phase name plus four progress counters, for
 * main and plugin upload and processing. Each property reads the wrapped object on every access,
 * so it shows whatever that object holds at the time.
 */
using WebEventState = Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1.EventStateType;

namespace Calranex.GarvaZo.Identity.ConnectorService.Management.Internal {
  internal class EventState : IEventState {
    private WebEventState eventState;

    internal EventState(WebEventState eventState) {
      this.eventState = eventState;
    }

    public string Phase {
      get {
        return eventState.phase;
      }
    }

    public int MainUploadProgress {
      get {
        return eventState.mainUploadProgress;
      }
    }

    public int MainProcessProgress {
      get {
        return eventState.mainProcessProgress;
      }
    }

    public int PluginUploadProgress {
      get {
        return eventState.pluginUploadProgress;
      }
    }

    public int PluginProcessProgress {
      get {
        return eventState.pluginProcessProgress;
      }
    }
  } // end of class: EventState
} // end of namespace: Calranex.GarvaZo.Identity.ConnectorService.Management.Internal
