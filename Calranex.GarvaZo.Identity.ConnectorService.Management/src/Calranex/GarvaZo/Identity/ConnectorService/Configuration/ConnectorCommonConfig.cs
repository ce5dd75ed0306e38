/*
 * Static wrapper over the shared Config store. Each setter assigns one Config value and then calls
 * Config.Save(), so every assignment is saved separately. Getters read straight from Config with
 * no caching. IsServiceInstalled is separate and only queries the local service list.
 */
using System;

using Calranex.GarvaZo.Identity.CloudConnector.Common;
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;

using System.ServiceProcess;


namespace Calranex.GarvaZo.Identity.ConnectorService.Configuration
{
    public class ConnectorCommonConfig
    {
        public static byte[] OrganizationIdentifier
        {
            get
            {
                return Config.OrganizationIdentifier;
            }
            // Internal, so only this assembly can change the identifier.
            internal set
            {
                Config.OrganizationIdentifier = value;
                Config.Save();
            }
        }

        public static String BoundDomain
        {
            get
            {
                return Config.BoundDomain;
            }
            set
            {
                Config.BoundDomain = value;
                Config.Save();
            }
        }

        public static String ConnectorServiceUri
        {
            get
            {
                if (null != Config.ConnectorServiceUri)
                {
                    return (Config.ConnectorServiceUri.AbsoluteUri);
                }
                else
                {
                    return null;
                }
            }
            // new Uri(value) throws for null or for a string that is not an absolute URI, before
            // Config is touched, so a bad value leaves the stored URI unchanged.
            set
            {
                Uri uri = new Uri(value);
                Config.ConnectorServiceUri = uri;
                Config.Save();
            }
        }

        /// <summary>
        /// Compares names with ==, an exact case-sensitive match, and returns on the first hit, so
        /// a name that differs only in case gives false.
        /// </summary>
        public static bool IsServiceInstalled(string serviceName)
        {
            ServiceController[] services = ServiceController.GetServices();
            foreach (ServiceController controller in services)
            {
                if (controller.ServiceName == serviceName)
                    return true;
            }

            return false;
        }

    }

}
