/*
 * Wraps a web-service host entry. Every setter writes straight into the wrapped object, and
 * ToWebService returns that same object. Changes made through the wrapper after conversion
 * therefore still show up in it.
 */
using WebHost = Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1.Host;

namespace Calranex.GarvaZo.Identity.ConnectorService.Management.Internal {
  internal class Host : IHost {
    private WebHost host;

    internal Host()
      : this(new WebHost()) { }

    internal Host(WebHost host) {
      this.host = host;
    }

    public string Hostname {
      get {
        return this.host.host;
      }
      set {
        this.host.host = value;
      }
    }

    /// <summary>
    /// Internal, so the port is settable only inside this assembly and is not part of IHost.
    /// </summary>
    internal ushort Port {
      get {
        return this.host.port;
      }
      set {
        this.host.port = value;
      }
    }

    public uint Priority {
      get {
        return this.host.priority;
      }
      set {
        this.host.priority = value;
      }
    }

    internal WebHost ToWebService() {
      return this.host;
    }
  } // end of class: Host
} // end of namespace: Calranex.GarvaZo.Identity.ConnectorService.Management.Internal
