/*
 * Declares the operations for controlling the connector service, managing connector registration
 * and secret, and reading service information; one UnregisterConnector overload takes the
 * connector GUID as bytes.
 */
using System;
using System.Xml.Serialization;

namespace Calranex.GarvaZo.Identity.ConnectorService.Management
{
    public interface IServiceContext
    {
        void SendServiceCommand(Command command);
        void SetServiceMode(Mode mode);
        void RegisterConnector(ISyncDomain boundDomain);
        bool IsConnectorRegistered();
        void UnregisterConnector();
        void UnregisterConnector(byte[] connectorGuid);
        void ResetConnectorSecret();
        IServiceInformation GetServiceInformation();
        void SaveConnectorServiceUri(String uri);
    }
}
