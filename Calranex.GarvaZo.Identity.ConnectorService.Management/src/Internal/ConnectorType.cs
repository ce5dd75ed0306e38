/*
 * Adapts the web-service connector record to the management API. Name and the auto-upgrade flag
 * are read and written directly on the wrapped record, so setter changes are what ToWebService
 * later hands back. The service type is mapped to the API enum on each read, and the guid array is
 * returned as stored, not copied.
 */
using System;
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;
using ConnectorWebServiceV1 = Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;

namespace Calranex.GarvaZo.Identity.ConnectorService.Management.Internal
{
    internal class ConnectorType : IConnectorType
    {
        private ConnectorWebServiceV1.ConnectorType webConnector;

        internal ConnectorType(ConnectorWebServiceV1.ConnectorType webConnector)
        {
            this.webConnector = webConnector;
        }

        public string Name
        {
            get
            {
                return webConnector.name;
            }

            set
            {
                webConnector.name = value;
            }
        }

        public bool AutoUpgrade
        {
            get
            {
                return webConnector.autoUpgrade;
            }

            set
            {
                webConnector.autoUpgrade = value;
            }
        }

        public byte[] Guid
        {
            get
            {
                return webConnector.guid;
            }
        }

        public ServiceType ServiceType
        {
            get
            {
                return EnumConverter.ToApi(webConnector.serviceType);
            }
        }

        /// <summary>
        /// Returns the same wrapped record, carrying any Name and AutoUpgrade changes made through
        /// this wrapper.
        /// </summary>
        internal ConnectorWebServiceV1.ConnectorType ToWebService()
        {
            return webConnector;
        }
    }
}
