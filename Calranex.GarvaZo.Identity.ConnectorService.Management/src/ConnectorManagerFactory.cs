/*
 * Public entry points into the internal types: Create builds a new ConnectorManager on each call,
 * and CreateObject passes interface creation to ObjectFactory.
 */
using Calranex.GarvaZo.Identity.ConnectorService.Management.Internal;


namespace Calranex.GarvaZo.Identity.ConnectorService.Management
{
    public static class ConnectorManagerFactory
    {
        public static IConnectorManager Create()
        {
            return new ConnectorManager();
        }

        public static TInterface CreateObject<TInterface>() where TInterface : class
        {
            return ObjectFactory.Create<TInterface>();
        }
    }
}
