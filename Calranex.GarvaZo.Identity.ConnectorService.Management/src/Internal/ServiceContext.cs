/*
 * Carries out service-level operations for one service type over a connector session, combining
 * remote calls with local configuration and stored credentials. Registration first binds the local
 * configuration to the session's organization. It then registers the local connector guid with a
 * domain guid only when it is not already listed, and stores the returned credentials. Secret
 * reset and unregistration also pair a remote call with a local credential update.
 */
using System;
using System.Linq;
using Calranex.GarvaZo.Identity.CloudConnector.Common;
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;
using Calranex.GarvaZo.Identity.DirSync.Common;
using ConnectorWebServiceV1 = Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;

namespace Calranex.GarvaZo.Identity.ConnectorService.Management.Internal
{
    internal abstract class ServiceContext : IServiceContext
    {
        protected ConnectorSession session;
        protected ConnectorWebServiceV1.ServiceType serviceType;

        internal ServiceContext(ConnectorWebServiceV1.ServiceType serviceType, ConnectorSession session)
        {
            this.serviceType = serviceType;
            this.session = session;
        }

        public void SendServiceCommand(Command command)
        {
            session.SendServiceCommand(serviceType, EnumConverter.ToWebService(command), System.Reflection.MethodBase.GetCurrentMethod().Name);
            // After the command is sent, CheckWork is invoked on a new
            // DirSyncWindowsServiceCommand; SetServiceMode does not do this.
            new DirSyncWindowsServiceCommand().CheckWork();
        }

        public void SetServiceMode(Mode mode)
        {
            session.SendServiceCommand(serviceType, EnumConverter.ToWebService(mode), System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        public void RegisterConnector(ISyncDomain boundDomain)
        {
            // An existing binding to another organization stops registration before anything is
            // changed; a matching binding falls through.
            if (Config.OrganizationIdentifier != null && !Config.OrganizationIdentifier.SequenceEqual(session.OrgId))
            {
                throw new ServiceException("This Connector is already bound to a different organization");
            }

            // On first binding, the stored credentials are overwritten with an empty user and
            // secret before the organization id is saved.
            if (Config.OrganizationIdentifier == null)
            {
                DSConfig.SaveCreds(string.Empty, new byte[0]);
                Config.OrganizationIdentifier = session.OrgId;
                Config.Save();
            }

            if (!IsConnectorRegistered())
            {
                string ldapPath = string.Empty;
                if (boundDomain != null)
                {
                    if (boundDomain.IdentityStoreType == IdentityStoreType.ADLDS)
                    {
                        ldapPath = "LDAP://" + boundDomain.LdsHost + ":" + boundDomain.LdsPort + "/" + ConnectorUtil.EscapeDN(boundDomain.DomainName);
                    }
                    else
                    {
                        ldapPath = ConnectorUtil.DnLDAPPath(ConnectorUtil.Domain2DN(boundDomain.DomainName), null);
                    }
                }

                byte[] connectorGuid = ConnectorUtil.ConnectorGUID;
                string machineName = Environment.MachineName;
                // With no bound domain, the path stays empty and the root guid is used instead of
                // a domain guid.
                byte[] domainGuid = string.IsNullOrEmpty(ldapPath) ? ConnectorUtil.GetRootGUID() : ConnectorUtil.GetDomainGUID(ldapPath);
                RegisterConnectorResponseType response = session.RegisterConnector(serviceType, connectorGuid, machineName, domainGuid);
                SaveCredentials(response.user, response.sharedSecret);
            }
        }

        public bool IsConnectorRegistered()
        {
            bool registered = false;
            // Missing or empty stored credentials count as unregistered without any call to the
            // service.
            if (DSConfig.Credentials == null || string.IsNullOrEmpty(DSConfig.Credentials.Name) || string.IsNullOrEmpty(DSConfig.Credentials.Secret))
            {
                return false;
            }

            byte[] connectorGuid = ConnectorUtil.ConnectorGUID;
            ConfigurationResponseType response = session.GetConfiguration(serviceType);
            ServiceConfiguration configuration = new ServiceConfiguration(response.configuration);
            // The connector counts as registered when any configured connector's guid matches
            // ConnectorUtil.ConnectorGUID byte for byte.
            foreach (IConnectorType connector in configuration.Connectors)
            {
                if (connector.Guid.SequenceEqual(connectorGuid))
                {
                    registered = true;
                    break;
                }
            }
            return registered;
        }

        public void UnregisterConnector()
        {
            byte[] connectorGuid = ConnectorUtil.ConnectorGUID;
            UnregisterConnector(connectorGuid);
            // Local credentials are cleared only after the remote call succeeds, and failures
            // while clearing them are swallowed.
            try
            {
                DSConfig.SaveCreds(string.Empty, new byte[0]);
            }
            catch (Exception)
            {
            }
        }

        public void UnregisterConnector(byte[] connectorGuid)
        {
            session.UnregisterConnector(serviceType, connectorGuid);
        }

        public void ResetConnectorSecret()
        {
            // Both a missing binding and a binding to another organization are rejected before the
            // remote reset is requested.
            if (Config.OrganizationIdentifier == null)
            {
                throw new ServiceException("No Connector has been registered");
            }

            if (Config.OrganizationIdentifier != null && !Config.OrganizationIdentifier.SequenceEqual(session.OrgId))
            {
                throw new ServiceException("This Connector is already bound to a different organization");
            }

            ResetPasswordMessageResponseType response = session.ResetConnectorSecret(serviceType);
            SaveCredentials(response.credentials.user, response.credentials.sharedSecret);
        }

        private void SaveCredentials(string userid, byte[] secret)
        {
            DSConfig.SaveCreds(userid, secret);
            new DirSyncWindowsServiceCommand().ConfigChanged();
        }

        public IServiceInformation GetServiceInformation()
        {
            ServiceInformationResponseType response = session.GetServiceInformation(serviceType);
            return new ServiceInformation(response.serviceInfo);
        }

        public void SaveConnectorServiceUri(string uri)
        {
            // Surrounding whitespace is trimmed before parsing; a null or malformed uri throws
            // before anything is saved.
            Config.ConnectorServiceUri = new Uri(uri.Trim());
            Config.Save();
        }
    }
}
