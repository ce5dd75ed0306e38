/*
 * Read-only view of one object type and its count from domain statistics. It reads the wrapped web
 * record on each access.
 */
namespace Calranex.GarvaZo.Identity.ConnectorService.Management.Internal
{
    using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;

    class ObjectCount : IObjectCount
    {
        private Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1.ObjectCount objectCount;

        internal ObjectCount(Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1.ObjectCount objectCount)
        {
            this.objectCount = objectCount;    
        }

        public string ObjectType 
        {
            get { return objectCount.objectType; }
        }

        public uint Count 
        {
            get
            {
                // A count below zero is reported as 0, so the unsigned property never receives a
                // negative value.
                if (objectCount.count >= 0)
                {
                    return objectCount.count;
                }
                else
                {
                    return 0;
                }
            }
        }
    }
}
