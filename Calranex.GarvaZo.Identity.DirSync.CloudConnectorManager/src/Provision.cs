using System;
using Calranex.GarvaZo.Identity.CloudConnector.Common;
using Calranex.GarvaZo.Identity.ConnectorService.Management;

namespace Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager
{
    /// <summary>
    /// Provisions a synchronization service for this connector after sign-in.
    /// </summary>
    internal static class Provision
    {
        /// <summary>
        /// Registers this connector with the cloud for the service, tied to the bound domain (with no
        /// domain, to the organization). A connector already registered is left as it is.
        /// </summary>
        /// <returns>true when the connector is registered, false when it could not be.</returns>
        internal static bool ProvisionService(ServiceType serviceType, ISyncDomain domain)
        {
            // DirSync is the only service type there is, and it is served by the DirSync context.
            IDirSyncContext dirSyncContext = Program.ConnectorSession.GetDirSyncContext();
            try
            {
                Logger.Instance.Debug("Provisioning service {0}...", serviceType);
                dirSyncContext.RegisterConnector(domain);
            }
            catch (NoSuchOrganizationException noSuchOrgEx)
            {
                Util.DisplayExceptionToUser(Properties.Resources.UnableToRegisterTheConnector, Properties.Resources.NoSuchOrganizationException, noSuchOrgEx);
                return false;
            }
            catch (SessionExpiredException sessionEx)
            {
                Util.DisplayExceptionToUser(Properties.Resources.UnableToRegisterTheConnector, Properties.Resources.SessionExpiredException, sessionEx);
                return false;
            }
            catch (ServiceException serviceEx)
            {
                Util.DisplayExceptionToUser(Properties.Resources.UnableToRegisterTheConnector, Properties.Resources.ServiceException, serviceEx);
                return false;
            }
            catch (Exception e)
            {
                Util.DisplayExceptionToUser(Properties.Resources.UnableToRegisterTheConnector, Properties.Resources.ExceptionMessage, e);
                return false;
            }

            return true;
        }
    }
}
