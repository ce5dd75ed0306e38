/*
 * Lets callers outside the library get new instances of the internal adapters behind the settable
 * configuration interfaces, each wrapping an empty web service record. SyncDomain.DomainSyncPolicy
 * accepts a policy only if it is exactly a DomainSyncPolicy, and this factory is one way to get
 * one.
 */
using System;

namespace Calranex.GarvaZo.Identity.ConnectorService.Management.Internal
{
    static class ObjectFactory
    {
        public static I Create<I>() where I : class
        {
            Type interfaceType = typeof(I);
            if (interfaceType == typeof(IHost))
            {
                return new Host() as I;
            }
            else if (interfaceType == typeof(IDirSyncConnectorConfiguration))
            {
                return new DirSyncConnectorConfiguration() as I;
            }
            else if (interfaceType == typeof(IObjectSelectionCriteria))
            {
                return new ObjectSelectionCriteria() as I;
            }
            else if (interfaceType == typeof(ISyncDomain))
            {
                return new SyncDomain() as I;
            }
            else if (interfaceType == typeof(IDomainSyncPolicy))
            {
                return new DomainSyncPolicy() as I;
            }
            else if (interfaceType == typeof(IMapping))
            {
                return new Mapping() as I;
            }
            else if (interfaceType == typeof(IAttributeMapping))
            {
                return new AttributeMapping() as I;
            }
            else if (interfaceType == typeof(IRoomIdentifier))
            {
                return new RoomIdentifier() as I;
            }
            
            // Any interface not listed above ends here with a ServiceException that names the
            // requested type. This includes read-only ones such as IOrganization, and also
            // ISyncControl.
            throw new ServiceException("Cannot create object of type " + typeof(I));
        }
    }
}
