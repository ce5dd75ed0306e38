/*
 * Holds the client-side state for the connector service and creates ConnectorSession objects, each
 * given this manager. The constructor sets Locale, Version and ServiceUri once, reading the URI
 * from Config, and ConnectorId is loaded only when first read. NeedGlobalLogin inspects the orgId
 * query value of ServiceUri. RestConfigServiceUri and ResetConfig write the service URI back to
 * Config and save it.
 */
using System;
using System.Text;
using System.Reflection;
using System.Diagnostics;

using Calranex.GarvaZo.Identity.CloudConnector.Common;
using Calranex.GarvaZo.Identity.DirSync.Common;

namespace Calranex.GarvaZo.Identity.ConnectorService.Management.Internal
{
    class ConnectorManager : IConnectorManager
    {
        private const String ApiVersion = "C.1.1";
        private byte[] _connectorId;

        internal ConnectorManager()
        {
            Locale = System.Globalization.CultureInfo.CurrentCulture.IetfLanguageTag;

            FileVersionInfo fi = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
            // The result has the form ProtocolVersion:C.1.1:ProductVersion, with the product
            // version read from the file that holds this assembly.
            Version = ConnectorWS.ProtocolVersion + ":" + ApiVersion + ":" + fi.ProductVersion;


            ServiceUri = Config.ConnectorServiceUri;
        }

        

        public String UserEmail
        {
            get;
            set;
        }

        public Uri ServiceUri
        {
            get;
            set;
        }

        public byte[] ConnectorId
        {
            get
            {
                // Any exception from ConnectorUtil is swallowed and null is returned; because the
                // field stays null, the next get tries again.
                if (_connectorId == null)
                {
                    try
                    {
                        _connectorId = ConnectorUtil.ConnectorGUID;

                    }
                    catch (Exception)
                    {
                    }
                }
                return _connectorId;
            }
            internal set
            {
                _connectorId = value;
            }
        }


        internal string Locale
        {
            get;
            set;
        }

        internal string Version
        {
            get;
            set;
        }

        public IConnectorSession Login(String userid, String password)
        {
            // The password reaches the byte overload as its UTF-8 encoding.
            return Login(userid, Encoding.UTF8.GetBytes(password));
        }

        /// <summary>
        /// User login 
        /// </summary>
        public IConnectorSession Login(String userid, byte[] secret)
        {
            return new ConnectorSession(this, userid, secret);
        }


        public IConnectorSession CreateSession(string email)
        {
            // UserEmail lives on the shared manager, so each call overwrites the value set by any
            // earlier call.
            UserEmail = email;
            return new ConnectorSession(this);
        }

        public bool NeedGlobalLogin()
        {
            bool ret = false;
            if (this.ServiceUri == null)
            {
                return ret;
            }

            String url = this.ServiceUri.AbsoluteUri;
            // Example: a URI ending in ?orgId=GLOBAL splits at '?' into the part before it and
            // orgId=GLOBAL; that piece ends with GLOBAL, so the result is true. Only the first
            // piece starting with ORGID counts, and a URI without one gives false.
            if (url.EndsWith("/"))
            {
                url = url.Substring(0, url.Length - 1);
            }
            char[] separators = { '?', '&' };
            string[] strings = url.Split(separators);
            foreach (string str in strings)
            {
                if (str.ToUpperInvariant().StartsWith("ORGID", StringComparison.Ordinal))
                {
                    ret = str.ToUpper().EndsWith("GLOBAL");
                    break;
                }
            }


            return ret;
        }

        public void RestConfigServiceUri(Uri uri)
        {
            this.ServiceUri = uri;
            Config.ConnectorServiceUri = uri;
            Config.Save();
        }

        public void ResetConfig()
        {
            DSConfig.SaveCreds(string.Empty, new byte[0]);
            if (Calranex.GarvaZo.Identity.CloudConnector.Common.Config.ConnectorServiceUri != null)
            {
                String serviceUri = Calranex.GarvaZo.Identity.CloudConnector.Common.Config.ConnectorServiceUri.AbsoluteUri;
                int index = serviceUri.IndexOf("?orgId=");
                // Example: a stored URI ending in ?orgId=abc&x=1 becomes one ending in
                // ?orgId=GLOBAL, since everything from ?orgId= onward is dropped. If that text is
                // absent, the URI is kept as it is.
                if (index > 0)
                {
                    serviceUri = serviceUri.Substring(0, index) + "?orgId=GLOBAL";
                    Calranex.GarvaZo.Identity.CloudConnector.Common.Config.ConnectorServiceUri = new Uri(serviceUri);
                }
            }

            Calranex.GarvaZo.Identity.CloudConnector.Common.Config.OrganizationIdentifier = null;
            Calranex.GarvaZo.Identity.CloudConnector.Common.Config.Save();
        }
    }
}
