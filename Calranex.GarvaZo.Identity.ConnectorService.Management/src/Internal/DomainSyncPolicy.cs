/*
 * Wraps a web-service domain sync policy in editable collections and converts it back. The
 * constructor copies the service's base names into a string list, wraps each selection criterion
 * in an ObjectSelectionCriteria, and wraps the room identifier if one is present. Callers edit the
 * lists and the room identifier through the properties. ToWebService then writes them back into
 * the same service object the instance was built around and returns that object.
 */
using System.Collections.Generic;

namespace Calranex.GarvaZo.Identity.ConnectorService.Management.Internal {
  internal class DomainSyncPolicy : IDomainSyncPolicy {
    /// <summary>
    /// The service object held from construction on; ToWebService overwrites its three fields and
    /// returns this same instance.
    /// </summary>
    private CloudConnector.Common.ConnectorWebServiceV1.DomainSyncPolicy domainSyncPolicy;
    private List<string> baseCollection;
    private IList<IObjectSelectionCriteria> criteriaCollection;
    private IRoomIdentifier roomIdentifier;

    internal DomainSyncPolicy()
      : this(new CloudConnector.Common.ConnectorWebServiceV1.DomainSyncPolicy()) { }

    internal DomainSyncPolicy(CloudConnector.Common.ConnectorWebServiceV1.DomainSyncPolicy domainSyncPolicy) {
      this.domainSyncPolicy = domainSyncPolicy;
      List<string> baseCol = new List<string>();
      // A null base array yields an empty list, so a later ToWebService sends an empty array
      // rather than null.
      if (this.domainSyncPolicy.@base != null) {
        foreach (string dn in this.domainSyncPolicy.@base) {
          baseCol.Add(dn);
        }
      }
      this.baseCollection = baseCol;
      List<IObjectSelectionCriteria> crCol = new List<IObjectSelectionCriteria>();
      if (this.domainSyncPolicy.objectSelectionCriteria != null) {
        foreach (CloudConnector.Common.ConnectorWebServiceV1.ObjectSelectionCriteria criteria in this.domainSyncPolicy.objectSelectionCriteria) {
          crCol.Add(new ObjectSelectionCriteria(criteria));
        }
      }
      this.criteriaCollection = crCol;
      if (this.domainSyncPolicy.roomIdentifier != null) {
        this.roomIdentifier = new RoomIdentifier(this.domainSyncPolicy.roomIdentifier);
      }
    }

    public IList<string> Bases {
      get {
        // Returns the live list, so additions and removals by callers are exactly what
        // ToWebService sends.
        return this.baseCollection;
      }
    }

    public IList<IObjectSelectionCriteria> ObjectSelectionCriteria {
      get {
        return this.criteriaCollection;
      }
    }

    public IRoomIdentifier RoomIdentifier {
      get {
        return this.roomIdentifier;
      }
      set {
        // Any assigned value must be a RoomIdentifier instance, because ToWebService casts to that
        // class before converting.
        this.roomIdentifier = value;
      }
    }

    internal CloudConnector.Common.ConnectorWebServiceV1.DomainSyncPolicy ToWebService() {
      domainSyncPolicy.@base = baseCollection.ToArray();
      domainSyncPolicy.objectSelectionCriteria = ObjectConverter.ToWebService<
        CloudConnector.Common.ConnectorWebServiceV1.ObjectSelectionCriteria, IObjectSelectionCriteria>(
        criteriaCollection);
      if (roomIdentifier == null) {
        // Clearing the room identifier on the wrapper clears it on the service object as well.
        domainSyncPolicy.roomIdentifier = null;
      } else {
        domainSyncPolicy.roomIdentifier = ((RoomIdentifier)roomIdentifier).ToWebService();
      }
      return domainSyncPolicy;
    }
  } // end of class: DomainSyncPolicy
} // end of namespace: Calranex.GarvaZo.Identity.ConnectorService.Management.Internal
