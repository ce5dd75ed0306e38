/*
 * Wraps a web-service connector status record for the management API and converts each field when
 * it is read. The connector becomes a new ConnectorType wrapper, the Unix timestamp becomes a
 * DateTime, and the status value is mapped to the API enum.
 */
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;

namespace Calranex.GarvaZo.Identity.ConnectorService.Management.Internal
{
    internal class ConnectorStatus : IConnectorStatus
    {
        private ConnectorStatusType connectorStatus;

        internal ConnectorStatus(ConnectorStatusType connectorStatusType)
        {
            this.connectorStatus = connectorStatusType;
        }

        public IConnectorType ConnectorType
        {
            get
            {
                // A new wrapper is built on each read, so repeated reads return distinct objects
                // that share the same underlying record.
                return new ConnectorType(connectorStatus.connector);
            }
        }

        public System.DateTime? LastConnectionTime
        {
            get
            {
                // The time is returned only when the record marks it as specified; otherwise the
                // raw lastConnectionTime value is ignored and null is returned.
                if (connectorStatus.lastConnectionTimeSpecified)
                {
                    return DateTimeUtils.UnixTimeToDateTime(connectorStatus.lastConnectionTime);
                }
                else
                {
                    return null;
                }
            }
        }

        public string AppVersion
        {
            get
            {
                return connectorStatus.appVersion;
            }
        }

        public Status Status
        {
            get
            {
                return EnumConverter.ToApi(connectorStatus.status);
            }
        }
    }
}
