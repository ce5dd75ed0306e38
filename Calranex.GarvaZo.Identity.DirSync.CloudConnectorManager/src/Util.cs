/*
 * Static helpers for the connector manager UI, grouped in three kinds. The first wraps calls on
 * the cloud directory-sync context: domains, binding, connector registration, sync control and
 * attribute expressions. Each wrapper maps the cloud's exception types to an error box, and on a
 * missing organization it logs out and asks the application to exit. The second reads Active
 * Directory or AD LDS to list replicas, check domains and test LDAP filters. The third holds text
 * and time formatters. Every wrapper reads the shared Program.ConnectorSession; Exit and
 * SessionLogout dispose it and set it to null, and only GetSyncControl checks for that.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.DirectoryServices;
using System.DirectoryServices.ActiveDirectory;
using System.Linq;
using System.ServiceProcess;
using System.Windows.Forms;
using System.Net.Mail;

using Calranex.GarvaZo.Identity.CloudConnector.Common;
using Calranex.GarvaZo.Identity.ConnectorService.Management;
using Calranex.GarvaZo.Identity.DirSync.Common;

namespace Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager
{
    /// <summary>
    /// This class contains static utility methods
    /// </summary>
    public static class Util
    {
        #region Constants
        /// <summary>
        /// Milliseconds per second. UnixTimeToDateTime divides its millisecond input by this before
        /// treating the value as seconds.
        /// </summary>
        private const int OneSecond = 1000;
        private const string ConfigurationNameAttr = "configurationNamingContext";
        /// <summary>
        /// LDAP attribute that holds a machine's DNS host name. GetDomainControllers reads it from
        /// server objects in the configuration partition.
        /// </summary>
        private const string DnsHostNameAttr = "dnsHostName";
        private const string ObjectGuidAttr = "objectGUID";
        private const string RootDomainNameAttr = "rootDomainNamingContext";
        private const string SchemaNameAttr = "schemaNamingContext";
        /// <summary>
        /// Attribute on a site server object that holds the distinguished name of the matching
        /// computer object. GetDomainControllers follows it when the server object itself carries
        /// no dnsHostName.
        /// </summary>
        private const string ServerReferenceAttr = "serverReference";
        private const string ForestFunctionAttr = "forestFunctionality";
        #endregion

        #region Fields
        /// <summary>
        /// Unix epoch in UTC. UnixTimeToDateTime adds seconds to it.
        /// </summary>
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        private static byte[] connectorGUID = null;

        /// <summary>
        /// Enable DirSync flag
        /// </summary>
        private static bool enableDirSync = false;
        #endregion

        /// <summary>
        /// Turns a dotted DNS domain name into an LDAP distinguished name by making each label a DC
        /// component. For example, "corp.example.com" becomes "DC=corp,DC=example,DC=com". A null
        /// input gives null, which GetDomainControllers also checks for.
        /// </summary>
        internal static string Domain2DN(string domain)
        {
            return domain == null ? null : "DC=" + domain.Replace(".", ",DC=");
        }

        /// <summary>
        /// Chooses the replica source by store type. Only ADLDS goes to the LDS host and port
        /// lookup; every other store type is treated as AD DS and resolved through domain
        /// controller discovery.
        /// </summary>
        internal static IEnumerable<AdReplica> GetAllReplicas(ISyncDomain domain)
        {
            if (domain.IdentityStoreType == IdentityStoreType.ADLDS)
            {
                return GetAllReplica4Lds(domain);
            }
            else
            {
                return GetAllReplica4Ds(domain);
            }
        }

        private static IEnumerable<AdReplica> GetAllReplica4Lds(ISyncDomain domain)
        {
            // The whole lookup is delegated to AdLdsUtils, using the host, port and partition name
            // stored on the sync domain.
            return AdLdsUtils.GetAllReplicas(domain.LdsHost, domain.LdsPort, domain.DomainName);
        }

        private static IEnumerable<AdReplica> GetAllReplica4Ds(ISyncDomain domain)
        {
            var hosts = new List<AdReplica>();
            // A null or empty result from controller discovery gives an empty list, never null.
            // Callers can therefore enumerate the result without a null check.
            var hostNames = GetDomainControllers(domain.DomainName);
            if (hostNames == null || !hostNames.Any())
            {
                return hosts;
            }

            //
            // Insert AD auto discovered replicas
            //
            foreach (var host in hostNames)
            {
                // Each discovered controller becomes one replica entry on the plain LDAP port 389.
                // The entry uses the domain's DN as its base, so every entry in the list shares
                // the same BaseDn.
                hosts.Add(new AdReplica
                              {
                                  BaseDn = Domain2DN(domain.DomainName),
                                  Hostname = host,
                                  LdapPort = 389,
                                  Type = AdReplicaType.ADDS
                              });
            }

            return hosts;
        }

        private static List<string> GetDomainControllers(string domain)
        {
            if (domain == null)
            {
                return null;
            }

            var hostNames = new List<string>();
            var domainDn = Domain2DN(domain);
            // Domain controllers are found through the forest configuration partition, not by DNS.
            // Each controller has an NTDS Settings (nTDSDSA) object there that lists the domain
            // naming contexts it holds.
            var configPath = ConnectorUtil.GetConfigurationContextPath();

            using (var searcher = new DirectorySearcher())
            using (searcher.SearchRoot = new DirSyncEntry(configPath))
            {
                // Matches the NTDS Settings objects whose msDS-HasDomainNCs contains this domain's
                // DN. For "corp.example.com", that is the objects holding
                // "DC=corp,DC=example,DC=com". The search runs as a subtree search under the
                // configuration path.
                var filter = "(&(objectClass=ntdsdsa)(msDS-HasDomainNCs=" + domainDn + "))";
                searcher.Filter = filter;
                searcher.SearchScope = SearchScope.Subtree;
                searcher.PropertiesToLoad.AddRange(new string[0]);
                using(var results = searcher.FindAll())
                {
                    foreach (SearchResult result in results)
                    {
                        // An NTDS Settings object sits directly under its server object, so the
                        // entry's parent is the server. That server object carries dnsHostName and
                        // serverReference.
                        var ntdsEntry = new DirSyncEntry(result.Path);
                        var serverEntry = new DirSyncEntry(ntdsEntry.Parent.Path);
                        var hostName = (string)serverEntry.Properties[DnsHostNameAttr].Value;
                        var serverReference = (string)serverEntry.Properties[ServerReferenceAttr].Value;
                        // Fallback lookup: when the server object has no DNS name, the computer
                        // object that serverReference points to is opened through its DN-to-path
                        // conversion, and its dnsHostName is read instead.
                        if (hostName == null && serverReference != null)
                        {
                            var serverObject = new DirSyncEntry(ConnectorUtil.Dn2Path(serverReference));
                            hostName = (string)serverObject.Properties[DnsHostNameAttr].Value;
                        }

                        // A controller whose host name cannot be found on either object is
                        // dropped, so the list can be shorter than the number of matching NTDS
                        // objects.
                        if (hostName != null)
                        {
                            hostNames.Add(hostName);
                        }
                    }
                }
            }

            return hostNames;
        }

        /// <summary>
        /// Check whether specified domain is current domain in the Active Directory Forest
        /// </summary>
        /// <param name="domain">Domain name</param>
        /// <returns>Success: true, Fail: false</returns>
        internal static bool IsAdDomain(string domain)
        {
            if (domain == null)
            {
                return false;
            }

            // LDAPS is in use only when the stored nullable flag holds true; null and false both
            // fall through to the forest lookup. When it is on, reachability over LDAPS replaces
            // the forest membership test completely.
            bool? tryLDAPS = Config.EnableLDAPS;
            if (tryLDAPS.GetValueOrDefault() && tryLDAPS.HasValue)
            {
                return ConnectorUtil.CanAccessDomainwithLDAPS(domain);
            }

            try
            {
                // Lists every domain in the forest of the current machine or user context. A
                // failure here, such as having no forest to contact, goes to the catch block and
                // gives false after an error log entry.
                var forest = Forest.GetCurrentForest();
                var domains = forest.Domains;

                foreach (System.DirectoryServices.ActiveDirectory.Domain d in domains)
                {
                    // The name is matched case-insensitively against each forest domain's DNS
                    // name. "CORP.example.com" and "corp.example.com" are therefore treated as the
                    // same domain.
                    if (d.Name.Equals(domain, StringComparison.OrdinalIgnoreCase))
                    {
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                //Cannot verify AD domain {0}. Failed to get the domain list
                Logger.Instance.Error(MessageId.CannotGetADDomain, "Cannot verify AD domain {0}. Failed to get the domain list.\r\nError: {1}\r\nTrace: {2}", domain, e.Message, e.StackTrace);
                return false;
            }

            Logger.Instance.Debug("AD domain {0} is not existing in current forest", domain);
            return false;
        }

        /// <summary>
        /// Check whether specified domain is current domain in the Forest
        /// </summary>
        /// <param name="domain">Domain name</param>
        /// <returns>Success: true, Fail: false</returns>
        internal static bool IsValidDomain(ISyncDomain domain)
        {
            if (domain == null)
            {
                return false;
            }

            // Only the ActiveDirectory and ADDS store types are checked against the forest. Every
            // other type, ADLDS included, is checked by trying to reach the configured LDS host,
            // port and partition.
            if ((domain.IdentityStoreType == IdentityStoreType.ActiveDirectory) || (domain.IdentityStoreType == IdentityStoreType.ADDS))
            {
                return IsAdDomain(domain.DomainName);
            }
            else
            {
                return AdLdsUtils.CanAccess(domain.LdsHost, domain.LdsPort, domain.DomainName);
            }
        }

        internal static bool IsADUser()
        {
            // Domain.GetCurrentDomain throws ActiveDirectoryOperationException when there is no
            // domain context. In that case the exception reaches the caller rather than turning
            // into false.
            var domain = Domain.GetCurrentDomain();
            return domain != null;
        }

        /// <summary>
        /// Check whether specified LDAP filter is valid
        /// </summary>
        /// <param name="filter">LDAP filter</param>
        /// <returns>Success: true, Fail: false</returns>
        internal static bool ValidateLdapFilter(string filter)
        {
            // A null or empty filter is accepted without touching the directory.
            if (string.IsNullOrEmpty(filter))
            {
                //When filter is null or empty means no need to validate. 
                return true;
            }
            // The filter is split on backslashes so that each escape sequence can be checked. Each
            // piece after the first began right after a backslash, and every escape is replaced
            // with the placeholder "x". This keeps escaped parentheses or equals signs from
            // confusing the structural check.
            string[] filters = filter.Split('\\');

            var normalizedFilter = new System.Text.StringBuilder(filters[0]);
            bool escapedBackslashPending = false;
            // Trace for "(cn=a\2ab)": the pieces are "(cn=a" and "2ab)". The hex pair "2a" parses,
            // and the rebuilt string is "(cn=axb)". For "(cn=a\\b)", the pieces are "(cn=a", ""
            // and "b)". The empty piece marks an escaped backslash, and the rebuilt string is
            // again "(cn=axb)".
            for (int i = 1; i < filters.Length; ++i)
            {
                // An empty piece means two backslashes stood next to each other. It is remembered
                // as pending so that the next piece is taken as literal text after that escaped
                // backslash.
                if (!escapedBackslashPending && filters[i].Length == 0)
                {
                    escapedBackslashPending = true;
                    continue;
                }

                // This piece follows an escaped backslash, so none of its characters are an escape
                // code. The whole piece is kept behind the placeholder.
                if (escapedBackslashPending)
                {
                    normalizedFilter.Append("x");
                    normalizedFilter.Append(filters[i]);
                    escapedBackslashPending = false;
                    continue;
                }

                // A backslash directly before "(", ")" or "=" is accepted as an escape of that
                // character. The character is dropped along with the backslash, so it cannot count
                // as structure in ValidateFilterForm.
                if (filters[i].StartsWith("(", StringComparison.Ordinal) ||
                    filters[i].StartsWith(")", StringComparison.Ordinal) ||
                    filters[i].StartsWith("=", StringComparison.Ordinal))
                {
                    // Valid character follows "\" directly, no need to convert
                    normalizedFilter.Append("x" + filters[i].Substring(1));
                }
                else
                {
                    //Convert next two digit to byte
                    if (filters[i].Length >= 2)
                    {
                        try
                        {
                            // Any other escape must start with two hex digits, such as "\2a". The
                            // parsed value is discarded; only a parse failure matters, and it is
                            // logged and rejects the filter.
                            Convert.ToByte(filters[i].Substring(0, 2), 16);
                        }
                        catch (Exception e)
                        {
                            //Convert from hexadecimal to byte failed
                            Logger.Instance.Error(MessageId.FailedToConvertLdapFilter2, "Failed to convert ldap filter. Error: {0}\r\nTrace: {1}", e.Message, e.StackTrace);
                            return false;
                        }
                        // Both hex digits are removed, and the rest of the piece stays literal.
                        // For example, "2ab)" becomes "xb)".
                        normalizedFilter.Append("x" + filters[i].Substring(2));
                    }
                    else
                    {
                        // A backslash followed by fewer than two characters, for example a piece
                        // "a" at the end, cannot be a hex escape, so the filter is rejected.
                        return false;//No two digit follows "\"
                    }
                }
            }

            // A pending escaped backslash at the end means the split produced a trailing empty
            // piece, which happens when the filter ends with a backslash. Such a filter is
            // rejected.
            if (escapedBackslashPending)
            {
                //Filter must not end with "\"
                return false;
            }

            // The structural check runs on the rebuilt string, with escapes replaced. The
            // directory check below runs on the original, unaltered filter.
            if (!ValidateFilterForm(normalizedFilter.ToString()))
            {
                return false;
            }

            //Check whether is valid with ldap
            //API list is refer to http://msdn.microsoft.com/en-us/library/aa366102(VS.85).aspx
            try
            {
                // Structure alone is not enough, so the filter is also sent to the directory. A
                // base-scope search on the root naming context object asks the server to parse it,
                // and an unsupported attribute or malformed value shows up as an exception.
                var root = ConnectorUtil.GetRootNamingContextPath();
                using (var searcher = new DirectorySearcher())
                using (searcher.SearchRoot = new DirSyncEntry(root))
                {
                    searcher.SearchRoot.UsePropertyCache = false;
                    // "1.1" is the LDAP request for no attributes, so the search returns at most
                    // the DN of the base object. Caching is off so that the query really reaches
                    // the server.
                    searcher.PropertiesToLoad.Add("1.1");
                    searcher.CacheResults = false;
                    searcher.SearchScope = SearchScope.Base;
                    searcher.Filter = filter;
                    // Whether an entry matches does not matter; reaching this line means the
                    // server accepted the filter syntax.
                    searcher.FindOne();
                    return true;
                }
            }
            catch (Exception e)
            {
                Logger.Instance.Error(MessageId.FailedToVerifyLdapFilter, "Failed to verify ldap filter. Error: {0}\r\nTrace: {1}", e.Message, e.StackTrace);
            }

            return false;
        }

        /// <summary>
        /// Get domains from DirSync context
        /// </summary>
        /// <exception cref="NoSuchOrganizationException">Organization not exist</exception>
        /// <exception cref="SessionExpiredException">Session has expired</exception>
        /// <exception cref="ServiceException">Cloud service internal error</exception>
        /// <returns>List of domains</returns>
        internal static IList<ISyncDomain> GetDomains()
        {
            IDirSyncContext dirSyncContext = Program.ConnectorSession.GetDirSyncContext();

            // After the no-organization case calls Exit, execution continues here, because
            // Application.Exit only asks the message loops to close. The caller then gets this
            // empty list rather than null. Session, service and other failures return null
            // instead.
            IList<ISyncDomain> domains = new List<ISyncDomain>(); 
            try
            {
                domains = dirSyncContext.GetDomains();
            }
            catch (NoSuchOrganizationException noSuchOrgEx)
            {
                DisplayExceptionToUser(Properties.Resources.CouldNotGetDomainsError, Properties.Resources.NoSuchOrganizationException, noSuchOrgEx);
                // The organization is gone, so the session is logged out and the application is
                // told to exit. There is no return, so execution continues past the catch blocks.
                Exit();
            }
            catch (SessionExpiredException sessionEx)
            {
                DisplayExceptionToUser(Properties.Resources.CouldNotGetDomainsError, Properties.Resources.SessionExpiredException, sessionEx);
                //Session Expired
                return null;
            }
            catch (ServiceException serviceEx)
            {
                DisplayExceptionToUser(Properties.Resources.CouldNotGetDomainsError, Properties.Resources.ServiceException, serviceEx);
                return null;
            }
            catch (Exception e)
            {
                DisplayExceptionToUser(Properties.Resources.CouldNotGetDomainsError, Properties.Resources.ExceptionMessage, e);
                Logger.Instance.Error(MessageId.GeneralErrorGettingDomains, "Could not get domains. A general exception occurred. Error: {0}", e.Message);
                return null;
            }
            return domains;
        }

        /// <summary>
        /// Bind domain to connector
        /// </summary>
        /// <param name="domain">AD domain</param>
        /// <param name="newBinding">whether is new binding</param>
        /// <exception cref="NoSuchOrganizationException">Organization not exist</exception>
        /// <exception cref="NoSuchDomainException">Domain not exist</exception>
        /// <exception cref="SessionExpiredException">Session has expired</exception>
        /// <exception cref="ServiceException">Cloud service internal error</exception>
        internal static bool Bind(ISyncDomain domain, bool newBinding)
        {
            var dirSyncContext = Program.ConnectorSession.GetDirSyncContext();
            try
            {
                // The newBinding flag is passed unchanged to the cloud context. Each failure shows
                // a message built from BindDomainError plus a reason tied to its exception type;
                // only general exceptions are also written to the log.
                dirSyncContext.Bind(domain, newBinding);
            }
            catch (NoSuchOrganizationException noSuchOrgEx)
            {
                DisplayExceptionToUser(Properties.Resources.BindDomainError, Properties.Resources.NoSuchOrganizationException, noSuchOrgEx);
                Exit();
            }
            catch (NoSuchDomainException noSuchDomainEx)
            {
                DisplayExceptionToUser(Properties.Resources.BindDomainError, Properties.Resources.NoSuchDomainException, noSuchDomainEx);
                return false;
            }
            catch (SessionExpiredException sessionEx)
            {
                DisplayExceptionToUser(Properties.Resources.BindDomainError, Properties.Resources.SessionExpiredException, sessionEx);
                //Session Expired
                return false;
            }
            catch (ServiceException serviceEx)
            {
                DisplayExceptionToUser(Properties.Resources.BindDomainError, Properties.Resources.ServiceException, serviceEx);
                return false;
            }
            catch (Exception e)
            {
                DisplayExceptionToUser(Properties.Resources.BindDomainError, Properties.Resources.ExceptionMessage, e);
                Logger.Instance.Error(MessageId.GeneralErrorBindingDomains, "Bind domain failed. A general exception occurred. Error: {0}", e.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Set the domains list order based on their priority
        /// </summary>
        /// <exception cref="NoSuchOrganizationException">Organization not exist</exception>
        /// <exception cref="NoSuchDomainException">Domain not exist</exception>
        /// <exception cref="SessionExpiredException">Session has expired</exception>
        /// <exception cref="ServiceException">Cloud service internal error</exception>
        internal static bool SetDomainPriority(ISyncDomain[] domains)
        {
            var dirSyncContext = Program.ConnectorSession.GetDirSyncContext();
            try
            {
                // The cloud service receives the array in the caller's order, and that order is
                // taken as the domain priority.
                dirSyncContext.SetDomainPriority(domains);
            }
            catch (NoSuchOrganizationException noSuchOrgEx)
            {
                DisplayExceptionToUser(Properties.Resources.UnableToSetDomainPriority, Properties.Resources.NoSuchOrganizationException, noSuchOrgEx);
                Exit();
            }
            catch (NoSuchDomainException noSuchDomainEx)
            {
                DisplayExceptionToUser(Properties.Resources.UnableToSetDomainPriority, Properties.Resources.NoSuchDomainException, noSuchDomainEx);
                return false;
            }
            catch (SessionExpiredException sessionEx)
            {
                DisplayExceptionToUser(Properties.Resources.UnableToSetDomainPriority, Properties.Resources.SessionExpiredException, sessionEx);
                //Session Expired
                return false;
            }
            catch (ServiceException serviceEx)
            {
                DisplayExceptionToUser(Properties.Resources.UnableToSetDomainPriority, Properties.Resources.ServiceException, serviceEx);
                return false;
            }
            catch (Exception e)
            {
                DisplayExceptionToUser(Properties.Resources.UnableToSetDomainPriority, Properties.Resources.ExceptionMessage, e);
                return false;
            }
            return true;
        }

        internal static ISyncDomain GetDomain(IOrganization organization, bool retry)
        {
            // Stays null unless the cloud configuration holds exactly one domain. Every other
            // outcome returns null, whether the user cancels, there are too many domains or a call
            // fails.
            ISyncDomain domain = null;
            IDirSyncContext dirSyncContext = Program.ConnectorSession.GetDirSyncContext();

            IDirSyncConfiguration dirSyncConfiguration = null;

            do
            {
                try
                {
                    // The session's organization id is set before the configuration request, so
                    // the request targets this organization. The id stays changed after the method
                    // returns, even on failure.
                    Program.ConnectorSession.OrgId = organization.Id;
                    dirSyncConfiguration = dirSyncContext.GetConfiguration();
                }
                catch (NoSuchOrganizationException noSuchOrgEx)
                {
                    DisplayExceptionToUser(Properties.Resources.CouldNotGetDomainsError, Properties.Resources.NoSuchOrganizationException, noSuchOrgEx);
                    Exit();
                    return null;
                }
                catch (SessionExpiredException sessionEx)
                {
                    DisplayExceptionToUser(Properties.Resources.CouldNotGetDomainsError, Properties.Resources.SessionExpiredException, sessionEx);
                    //Session Expired
                    return null;
                }
                catch (ServiceException serviceEx)
                {
                    DisplayExceptionToUser(Properties.Resources.CouldNotGetDomainsError, Properties.Resources.ServiceException, serviceEx);
                    return null;
                }
                catch (Exception e)
                {
                    DisplayExceptionToUser(Properties.Resources.CouldNotGetDomainsError, Properties.Resources.ExceptionMessage, e);
                    return null;
                }

                // Exactly one configured domain is the only accepted case. With more than one, an
                // error box is shown and null is returned, since this connector handles a single
                // domain.
                if (dirSyncConfiguration.Domains != null && dirSyncConfiguration.Domains.Count == 1)
                {
                    domain = dirSyncConfiguration.Domains[0];
                    break;
                }
                else if (dirSyncConfiguration.Domains != null && dirSyncConfiguration.Domains.Count > 1)
                {
                    MessageBox.Show(Properties.Resources.MultipleDomainsNotSupported, Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return null;
                }
                else if ((dirSyncConfiguration.Domains == null || dirSyncConfiguration.Domains.Count == 0) && retry)
                {
                    // With no domains and retry enabled, the user is asked to configure a domain
                    // in the cloud console. Choosing Retry loops back and fetches the
                    // configuration again; any other choice breaks out with null.
                    if (MessageBox.Show(string.Format(CultureInfo.CurrentCulture, Properties.Resources.NoDomainsConfiguredPleaseConfigure,
                        organization.Name, Properties.Resources.CloudAdminConsole, Program.ProductName),
                        Program.ProductName, MessageBoxButtons.RetryCancel, MessageBoxIcon.Exclamation) != DialogResult.Retry)
                    {
                        break;
                    }
                }
                else
                {
                    // No domains and retry off: the method gives up at once and returns null
                    // without showing a message.
                    break;
                }
            } while (true);

            return domain;
        }

        public static bool UnregisterConnector()
        {
            IDirSyncContext dirSyncContext = Program.ConnectorSession.GetDirSyncContext();
            bool registered = false;
            try
            {
                // The registration state is read first, so that a connector that is not registered
                // does not cause an unregister call to fail.
                registered = dirSyncContext.IsConnectorRegistered();
            }
            catch (NoSuchOrganizationException noSuchOrgEx)
            {
                DisplayExceptionToUser(Properties.Resources.FailedToCheckIsConnectorRegistered, Properties.Resources.NoSuchOrganizationException, noSuchOrgEx);
                Exit();
            }
            catch (SessionExpiredException sessionEx)
            {
                DisplayExceptionToUser(Properties.Resources.FailedToCheckIsConnectorRegistered, Properties.Resources.SessionExpiredException, sessionEx);
                //Session Expired
                return false;
            }
            catch (ServiceException serviceEx)
            {
                DisplayExceptionToUser(Properties.Resources.FailedToCheckIsConnectorRegistered, Properties.Resources.ServiceException, serviceEx);
                return false;
            }
            catch (Exception e)
            {
                DisplayExceptionToUser(Properties.Resources.FailedToCheckIsConnectorRegistered, Properties.Resources.ExceptionMessage, e);
                Logger.Instance.Error(MessageId.FailedToUnregisterConnector2, "Failed to check whether connector is registered.\n\rMessage: " + e.Message + "\n\rStackTrace: " + e.StackTrace);
                return false;
            }

             // Nothing is registered, so there is nothing to undo; this counts as success.
             if (!registered)
             {
                 return true;
             }

            try
            {
                dirSyncContext.UnregisterConnector();
            }
            catch (NoSuchOrganizationException noSuchOrgEx)
            {
                DisplayExceptionToUser(Properties.Resources.UnableToUnregisterTheConnector, Properties.Resources.NoSuchOrganizationException, noSuchOrgEx);
                Exit();
            }
            catch (SessionExpiredException sessionEx)
            {
                DisplayExceptionToUser(Properties.Resources.UnableToUnregisterTheConnector, Properties.Resources.SessionExpiredException, sessionEx);
                //Session Expired
                return false;
            }
            catch (ServiceException serviceEx)
            {
                DisplayExceptionToUser(Properties.Resources.UnableToUnregisterTheConnector, Properties.Resources.ServiceException, serviceEx);
                return false;
            }
            catch (Exception e)
            {
                DisplayExceptionToUser(Properties.Resources.UnableToUnregisterTheConnector, Properties.Resources.ExceptionMessage, e);
                Logger.Instance.Error(MessageId.FailedToUnregisterConnector2, "Unable to unregister the connector.\n\rMessage: " + e.Message + "\n\rStackTrace: " + e.StackTrace);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Register connector when cloud service support multiple domains.
        /// </summary>
        /// <param name="boundDomain">
        /// Domain configured with this connector.
        /// </param>
        /// <returns>
        /// Success: <value>true</value>,
        /// Fail: <value>false</value>.
        /// </returns>
        /// <exception cref="NoSuchOrganizationException">
        /// When no matched organization id is found in cloud service.
        /// </exception>
        /// <exception cref="SessionExpiredException">
        /// When no matched session id is found in cloud service.
        /// </exception>
        /// <exception cref="ServiceException">
        /// When internal error occurs in cloud service.
        /// </exception>
        internal static bool ReregisterConnector(ISyncDomain boundDomain)
        {
            var dirSyncContext = Program.ConnectorSession.GetDirSyncContext();
            Logger.Instance.Debug("Starting unreister connector...");
            // Re-registering is unregister followed by register. If the unregister step fails, the
            // method stops before registering, because that step has already shown its own
            // message.
            if (!UnregisterConnector())
            {
                return false;
            }
            Logger.Instance.Debug("Unregistered connector.");
            try
            {
                Logger.Instance.Debug("Starting register connector...");
                // Registers this connector for the given domain.
                dirSyncContext.RegisterConnector(boundDomain);
                Logger.Instance.Debug("Registered connector.");
            }
            catch (NoSuchOrganizationException noSuchOrgEx)
            {
                DisplayExceptionToUser(Properties.Resources.UnableToRegisterTheConnector, Properties.Resources.NoSuchOrganizationException, noSuchOrgEx);
                Exit();
            }
            catch (SessionExpiredException sessionEx)
            {
                DisplayExceptionToUser(Properties.Resources.UnableToRegisterTheConnector, Properties.Resources.SessionExpiredException, sessionEx);
                //Session Expired
                return false;
            }
            catch (ServiceException serviceEx)
            {
                DisplayExceptionToUser(Properties.Resources.UnableToRegisterTheConnector, Properties.Resources.ServiceException, serviceEx);
                return false;
            }
            catch (Exception e)
            {
                DisplayExceptionToUser(Properties.Resources.UnableToRegisterTheConnector, Properties.Resources.ExceptionMessage, e);
                Logger.Instance.Error(MessageId.FailedToUnregisterConnector2, "Unable to register the connector.\n\rMessage: " + e.Message + "\n\rStackTrace: " + e.StackTrace);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Register connector when cloud service only support one domain.
        /// </summary>
        /// <param name="boundDomain">
        /// Domain configured with this connector.
        /// </param>
        /// <returns>
        /// Success: <value>true</value>,
        /// Fail: <value>false</value>.
        /// </returns>
        /// <exception cref="NoSuchOrganizationException">
        /// When no matched organization id is found in cloud service.
        /// </exception>
        /// <exception cref="SessionExpiredException">
        /// When no matched session id is found in cloud service.
        /// </exception>
        /// <exception cref="ServiceException">
        /// When internal error occurs in cloud service.
        /// </exception>
        internal static bool MDregisterConnector(ISyncDomain boundDomain)
        {
            var dirSyncContext = Program.ConnectorSession.GetDirSyncContext();
            Logger.Instance.Info(default(MessageId), "Starting unreister connector...");
            // This path unregisters without first checking registration. MDUnregisterConnector
            // instead treats a missing connector as already unregistered.
            if (!MDUnregisterConnector())
            {
                return false;
            }
            Logger.Instance.Info(default(MessageId), "Unregistered connector.");
            try
            {
                Logger.Instance.Info(default(MessageId), "Starting register connector...");
                dirSyncContext.RegisterConnector(boundDomain);
                Logger.Instance.Info(default(MessageId), "Registered connector.");
            }
            catch (NoSuchOrganizationException noSuchOrgEx)
            {
                DisplayExceptionToUser(Properties.Resources.UnableToRegisterTheConnector, Properties.Resources.NoSuchOrganizationException, noSuchOrgEx);
                Exit();
            }
            catch (SessionExpiredException sessionEx)
            {
                DisplayExceptionToUser(Properties.Resources.UnableToRegisterTheConnector, Properties.Resources.SessionExpiredException, sessionEx);
                //Session Expired
                return false;
            }
            catch (ServiceException serviceEx)
            {
                DisplayExceptionToUser(Properties.Resources.UnableToRegisterTheConnector, Properties.Resources.ServiceException, serviceEx);
                return false;
            }
            catch (Exception e)
            {
                DisplayExceptionToUser(Properties.Resources.UnableToRegisterTheConnector, Properties.Resources.ExceptionMessage, e);
                Logger.Instance.Error(MessageId.FailedToUnregisterConnector2, "Unable to register the connector.\n\rMessage: " + e.Message + "\n\rStackTrace: " + e.StackTrace);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Unregister connector when cloud service only support one domain.
        /// </summary>
        /// <returns>
        /// Success: <value>true</value>,
        /// Fail: <value>false</value>.
        /// </returns>
        /// <exception cref="NoSuchOrganizationException">
        /// When no matched organization id is found in cloud service.
        /// </exception>
        /// <exception cref="SessionExpiredException">
        /// When no matched session id is found in cloud service.
        /// </exception>
        /// <exception cref="ServiceException">
        /// When internal error occurs in cloud service.
        /// </exception>
        public static bool MDUnregisterConnector()
        {
            var dirSyncContext = Program.ConnectorSession.GetDirSyncContext();

            try
            {
                // The unregister call is sent directly, with no prior IsConnectorRegistered check.
                dirSyncContext.UnregisterConnector();
            }
            catch (NoSuchOrganizationException noSuchOrgEx)
            {
                DisplayExceptionToUser(Properties.Resources.UnableToUnregisterTheConnector, Properties.Resources.NoSuchOrganizationException, noSuchOrgEx);
                Exit();
            }
            catch (SessionExpiredException sessionEx)
            {
                DisplayExceptionToUser(Properties.Resources.UnableToUnregisterTheConnector, Properties.Resources.SessionExpiredException, sessionEx);
                //Session Expired
                return false;
            }
            catch (NoSuchConnectorException)
            {
                // The service reports that no connector exists, which is the desired end state, so
                // success is returned and no message is shown.
                return true;
            }
            catch (ServiceException serviceEx)
            {
                DisplayExceptionToUser(Properties.Resources.UnableToUnregisterTheConnector, Properties.Resources.ServiceException, serviceEx);
                return false;
            }
            catch (Exception e)
            {
                DisplayExceptionToUser(Properties.Resources.UnableToUnregisterTheConnector, Properties.Resources.ExceptionMessage, e);
                Logger.Instance.Error(MessageId.FailedToUnregisterConnector2, "Unable to unregister the connector.\n\rMessage: " + e.Message + "\n\rStackTrace: " + e.StackTrace);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Get sync control for the current connector instance
        /// </summary>
        /// <exception cref="NoSuchOrganizationException">Organization not exist</exception>
        /// <exception cref="SessionExpiredException">Session has expired</exception>
        /// <exception cref="ServiceException">Cloud service internal error</exception>
        internal static ISyncControl GetSyncControl()
        {
            // Before the connector manager has a session, and after SessionLogout, the session is
            // null. In both cases this returns null quietly instead of failing.
            if (Program.ConnectorSession == null)
            {
                // when connector manager is not initialized
                return null;
            }
            IDirSyncContext dirSyncContext = Program.ConnectorSession.GetDirSyncContext();

            ISyncControl syncControl = null;
            try
            {
                // All failure paths leave or return null, so callers must treat null as "no sync
                // control available".
                syncControl = dirSyncContext.GetSyncControl();
            }
            catch (NoSuchOrganizationException noSuchOrgEx)
            {
                DisplayExceptionToUser(Properties.Resources.UnableToGetSyncControl, Properties.Resources.NoSuchOrganizationException, noSuchOrgEx);
                Exit();
            }
            catch (SessionExpiredException sessionEx)
            {
                DisplayExceptionToUser(Properties.Resources.UnableToGetSyncControl, Properties.Resources.SessionExpiredException, sessionEx);
                //Session Expired
                return null;
            }
            catch (ServiceException serviceEx)
            {
                DisplayExceptionToUser(Properties.Resources.UnableToGetSyncControl, Properties.Resources.ServiceException, serviceEx);
                return null;
            }
            catch (Exception e)
            {
                DisplayExceptionToUser(Properties.Resources.UnableToGetSyncControl, Properties.Resources.ExceptionMessage, e);
                return null;
            }
            return syncControl;
        }

        /// <summary>
        /// Set sync control
        /// </summary>
        /// <exception cref="NoSuchOrganizationException">Organization not exist</exception>
        /// <exception cref="SessionExpiredException">Session has expired</exception>
        /// <exception cref="ServiceException">Cloud service internal error</exception>
        internal static bool SetSyncControl(ISyncControl syncControl)
        {
            IDirSyncContext dirSyncContext = Program.ConnectorSession.GetDirSyncContext();

            try
            {
                // The sync control object is sent to the cloud unchanged; true means the service
                // accepted it. Failure messages reuse the text for getting sync control.
                dirSyncContext.SetSyncControl(syncControl);
            }
            catch (NoSuchOrganizationException noSuchOrgEx)
            {
                DisplayExceptionToUser(Properties.Resources.UnableToGetSyncControl, Properties.Resources.NoSuchOrganizationException, noSuchOrgEx);
                Exit();
            }
            catch (SessionExpiredException sessionEx)
            {
                DisplayExceptionToUser(Properties.Resources.UnableToGetSyncControl, Properties.Resources.SessionExpiredException, sessionEx);
                //Session Expired
                return false;
            }
            catch (ServiceException serviceEx)
            {
                DisplayExceptionToUser(Properties.Resources.UnableToGetSyncControl, Properties.Resources.ServiceException, serviceEx);
                return false;
            }
            catch (Exception e)
            {
                DisplayExceptionToUser(Properties.Resources.UnableToGetSyncControl, Properties.Resources.ExceptionMessage, e);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Load attribute expression meta data.
        /// </summary>
        /// <exception cref="NoSuchOrganizationException">Organization not exist</exception>
        /// <exception cref="SessionExpiredException">Session has expired</exception>
        /// <exception cref="ServiceException">Cloud service internal error</exception>
        /// <returns>the attribute expression meta data</returns>
        internal static IAttributeExprMetaData LoadAttrExprMetaData()
        {
            IAttributeExprMetaData meta = null;
            IDirSyncContext dirSyncContext = Program.ConnectorSession.GetDirSyncContext();

            try
            {
                // No catch returns early: every failure shows a message and leaves meta null. The
                // caller therefore gets null and the application keeps running, except in the
                // no-organization case, where Exit has also been called.
                meta = dirSyncContext.GetAttrExprMeta();
            }
            catch (NoSuchOrganizationException noSuchOrgEx)
            {
                DisplayExceptionToUser(Properties.Resources.FailedToGetAttrExprInfo, Properties.Resources.NoSuchOrganizationException, noSuchOrgEx);
                Exit();
            }
            catch (SessionExpiredException sessionEx)
            {
                DisplayExceptionToUser(Properties.Resources.FailedToGetAttrExprInfo, Properties.Resources.SessionExpiredException, sessionEx);
                //Session Expired
            }
            catch (ServiceException serviceEx)
            {
                DisplayExceptionToUser(Properties.Resources.FailedToGetAttrExprInfo, Properties.Resources.ServiceException, serviceEx);
            }
            catch (Exception e)
            {
                // should output warning without stop the app.
                DisplayExceptionToUser(Properties.Resources.FailedToGetAttrExprInfo, Properties.Resources.ExceptionMessage, e);
            }

            return meta;
        }

        /// <summary>
        /// Verify the syntax of the specified attribute expression
        /// Note: invalid expression and valid expression will both be viewed as successful VerifyAttrExpr operation
        /// whereas, null response and exceptions will be viewed as failed operation
        /// </summary>
        /// <param name="expr">Attribute Expression</param>
        /// <exception cref="NoSuchOrganizationException">Organization not exist</exception>
        /// <exception cref="SessionExpiredException">Session has expired</exception>
        /// <exception cref="ServiceException">Cloud service internal error</exception>
        /// <returns>The result of Attribute expression verification result</returns>
        internal static IAttrExprVerificationResult VerifyAttriExpr(string expr)
        {
            IDirSyncContext dirSyncContext = Program.ConnectorSession.GetDirSyncContext();

            IAttrExprVerificationResult result = null;

            try
            {
                // The result object carries the verdict on the expression. Null means the call
                // itself failed and a message has already been shown.
                result = dirSyncContext.VerifyAttrExpr(expr);
            }
            catch (NoSuchOrganizationException noSuchOrgEx)
            {
                DisplayExceptionToUser(Properties.Resources.VerifyAttriExprFailed, Properties.Resources.NoSuchOrganizationException, noSuchOrgEx);
                Exit();
            }
            catch (SessionExpiredException sessionEx)
            {
                DisplayExceptionToUser(Properties.Resources.VerifyAttriExprFailed, Properties.Resources.SessionExpiredException, sessionEx);
                //Session Expired
                return null;
            }
            catch (ServiceException serviceEx)
            {
                DisplayExceptionToUser(Properties.Resources.VerifyAttriExprFailed, Properties.Resources.ServiceException, serviceEx);
                return null;
            }
            catch (Exception e)
            {
                DisplayExceptionToUser(Properties.Resources.VerifyAttriExprFailed, Properties.Resources.ExceptionMessage, e);
                return null;
            }

            return result;
        }

        /// <summary>
        /// Get sample attribute expression results for sample attributes
        /// </summary>
        /// <param name="expression">expression to be evaluated</param>
        /// <param name="props">sample attribute values</param>
        /// <exception cref="NoSuchOrganizationException">Organization not exist</exception>
        /// <exception cref="SessionExpiredException">Session has expired</exception>
        /// <exception cref="ServiceException">Cloud service internal error</exception>
        /// <returns>The result of sampling Attribute expression</returns>
        internal static IAttrExprSampleResult SamplingAttriExpr(string expression, IDictionary<string, string> props)
        {
            IDirSyncContext dirSyncContext = Program.ConnectorSession.GetDirSyncContext();

            IAttrExprSampleResult result = null;

            try
            {
                // The sample attribute values are evaluated by the cloud service, not locally.
                // Null means the request failed, and the user has already been told.
                result = dirSyncContext.SamplingAttrExpr(expression, props);
            }
            catch (NoSuchOrganizationException noSuchOrgEx)
            {
                DisplayExceptionToUser(Properties.Resources.SamplingAttriExprFailed, Properties.Resources.NoSuchOrganizationException, noSuchOrgEx);
                Exit();
            }
            catch (SessionExpiredException sessionEx)
            {
                DisplayExceptionToUser(Properties.Resources.SamplingAttriExprFailed, Properties.Resources.SessionExpiredException, sessionEx);
                //Session Expired
                return null;
            }
            catch (ServiceException serviceEx)
            {
                DisplayExceptionToUser(Properties.Resources.SamplingAttriExprFailed, Properties.Resources.ServiceException, serviceEx);
                return null;
            }
            catch (Exception e)
            {
                DisplayExceptionToUser(Properties.Resources.SamplingAttriExprFailed, Properties.Resources.ExceptionMessage, e);
                return null;
            }

            return result;
        }

        internal static bool InitBinding(IOrganization org, ISyncDomain domain)
        {
            IDirSyncContext dirSyncContext = Program.ConnectorSession.GetDirSyncContext();

            IDirSyncConfiguration dirSyncConfiguration = null;
            try
            {
                // The current cloud configuration is read first so that the new domain can be
                // merged into it rather than overwriting other settings.
                dirSyncConfiguration = dirSyncContext.GetConfiguration();
            }
            catch (NoSuchOrganizationException noSuchOrgEx)
            {
                DisplayExceptionToUser(Properties.Resources.UnableToGetConfiguration, Properties.Resources.NoSuchOrganizationException, noSuchOrgEx);
                Exit();
                return false;
            }
            catch (SessionExpiredException sessionEx)
            {
                DisplayExceptionToUser(Properties.Resources.UnableToGetConfiguration, Properties.Resources.SessionExpiredException, sessionEx);
                //Session Expired
                return false;
            }
            catch (ServiceException serviceEx)
            {
                DisplayExceptionToUser(Properties.Resources.UnableToGetConfiguration, Properties.Resources.ServiceException, serviceEx);
                return false;
            }
            catch (Exception e)
            {
                DisplayExceptionToUser(Properties.Resources.UnableToGetConfiguration, Properties.Resources.ExceptionMessage, e);
                return false;
            }

            // With exactly one domain configured, the list is emptied first, so the new domain
            // replaces it. With zero domains, the new one is simply added. With two or more, it is
            // appended to the existing list.
            if (dirSyncConfiguration.Domains != null && dirSyncConfiguration.Domains.Count == 1)
            {
                //Can only configure 1 domain
                dirSyncConfiguration.Domains.Clear();
            }

            // The change exists only in this local object until SetConfiguration below succeeds.
            dirSyncConfiguration.Domains.Add(domain);

            try
            {
                // Saving adds two failure kinds not seen in the read: permission denied and
                // service failure. Each gets its own message resource.
                dirSyncContext.SetConfiguration(dirSyncConfiguration);
            }
            catch (PermissionDeniedException permEx)
            {
                DisplayExceptionToUser(Properties.Resources.UnableToSetConfiguration, Properties.Resources.PermissionDeniedException, permEx);
                return false;
            }
            catch (ServiceFailureException serviceFailureEx)
            {
                DisplayExceptionToUser(Properties.Resources.UnableToSetConfiguration, Properties.Resources.ServiceFailureException, serviceFailureEx);
                return false;
            }
            catch (NoSuchOrganizationException noSuchOrgEx)
            {
                DisplayExceptionToUser(Properties.Resources.UnableToSetConfiguration, Properties.Resources.NoSuchOrganizationException, noSuchOrgEx);
                Exit();
            }
            catch (SessionExpiredException sessionEx)
            {
                DisplayExceptionToUser(Properties.Resources.UnableToSetConfiguration, Properties.Resources.SessionExpiredException, sessionEx);
                //Session Expired
                return false;
            }
            catch (ServiceException serviceEx)
            {
                DisplayExceptionToUser(Properties.Resources.UnableToSetConfiguration, Properties.Resources.ServiceException, serviceEx);
                return false;
            }
            catch (Exception e)
            {
                DisplayExceptionToUser(Properties.Resources.UnableToSetConfiguration, Properties.Resources.ExceptionMessage, e);
                return false;
            }

            return true;
        }

        internal static bool BindLds(IOrganization org, string host, int port, string partition)
        {
            // A new sync domain object is created with the LDS store type. The partition name is
            // stored as the domain name, which is how GetAllReplicas and IsValidDomain later
            // locate the LDS instance.
            ISyncDomain domain = ConnectorManagerFactory.CreateObject<ISyncDomain>();
            domain.IdentityStoreType = IdentityStoreType.ADLDS;
            domain.DomainName = partition;
            domain.LdsHost = host;
            domain.LdsPort = port;

            return InitBinding(org, domain);
        }

        internal static bool BindDomain(IOrganization org, string domainName)
        {
            ISyncDomain domain = ConnectorManagerFactory.CreateObject<ISyncDomain>();
            // Domains bound through this path are always stored as ADDS.
            domain.IdentityStoreType = IdentityStoreType.ADDS;
            domain.DomainName = domainName;

            return InitBinding(org, domain);
        }
        /// <summary>
        /// save try secure flag to xml config file
        /// </summary>
        internal static bool SaveLDAPSFLag(bool? enabled)
        {
            try
            {
                // The in-memory setting changes before Save runs. If Save throws, the method
                // returns false, but EnableLDAPS keeps the new value for the rest of this run.
                Config.EnableLDAPS = enabled;
                Config.Save();
                // Sending the change log cannot fail this method, because
                // SetLDAPSFalgChangeLogToCloud catches and logs its own errors. The method returns
                // true as soon as Save succeeds.
                SetLDAPSFalgChangeLogToCloud(enabled);
                return true;
            }
            catch (Exception e)
            {
                DisplayExceptionToUser(Properties.Resources.CouldNotSaveLDAPS, Properties.Resources.ExceptionMessage, e);
            }
            return false;
        }
        /// <summary>
        /// set the ldaps changed flag log to cloud
        /// </summary>
        private static void SetLDAPSFalgChangeLogToCloud(bool? enabled)
        {
            string sLdaps;
            // Only a stored true counts as enabled; null is reported as False, matching how
            // IsAdDomain reads the same flag.
            if (enabled.GetValueOrDefault() && enabled.HasValue)
            {
                sLdaps = "Set LDAP over SSL: True";
            }
            else
            {
                sLdaps = "Set LDAP over SSL: False";
            }
            try
            {
                var LogList = new HashSet<String>();
                LogList.Add(sLdaps);
                var dirSyncContext = Program.ConnectorSession.GetDirSyncContext();
                // Sends one informational log line to the cloud. The set holds just the single
                // setting text.
                dirSyncContext.SetInfoLogsToCloud(LogList);
            }
            catch (Exception e)
            {
                // A failed upload is logged at info level only. Since the setting is already saved
                // locally, the user is not interrupted.
                Logger.Instance.Info(MessageId.SendLogToCloudFail, "Failed to send the logs to cloud. Error: {0}\r\nTrace: {1}", e.Message, e.StackTrace);
            }
        }
        internal static void Exit()
        {
            // Logout errors are swallowed so that the application exit below is still requested
            // even if the cloud call fails.
            try
            {
                SessionLogout();
            }
            catch (Exception)
            {
                //ignore logout failure
            }

            // This asks all message loops to close and returns. Code after a call to Exit keeps
            // running, which is why several wrappers follow it with an explicit return.
            System.Windows.Forms.Application.Exit();
        }

        internal static void SessionLogout()
        {
            if (Program.ConnectorSession != null)
            {
                // The stored credentials are cleared before contacting the service. If Logout then
                // throws, the session object stays set, but the token, code and cookie are already
                // empty.
                Program.Token = string.Empty;
                Program.Code = string.Empty;
                Program.SessionCookie = string.Empty;
                // Logout runs while the session is still usable, then it is disposed. It is set to
                // null last, so GetSyncControl and this method see that no session exists.
                Program.ConnectorSession.Logout();
                Program.ConnectorSession.Dispose();
                Program.ConnectorSession = null;
            }
        }

        internal static bool DirSyncInstalled
        {
            // Looks for the directory sync Windows service by name among all installed services.
            // Its presence alone counts as installed, whatever state the service is in.
            get { return GetService(DirSyncWindowsServiceCommand.ServiceName) != null; }
        }

        /// <summary>
        /// Gets or sets enable dir sync
        /// </summary>
        internal static bool EnableDirSync
        {
            // A process-wide flag held only in memory. It is not saved to config, so it starts
            // false on every launch.
            get { return enableDirSync; }
            set { enableDirSync = value; }
        }

        internal static string ExceptionToString(Exception e)
        {
            // Only the message is shown to users; the stack trace is left out of message boxes.
            return e.Message;
        }

        internal static string FormatDateTime(long milliSeconds)
        {
            // Converts epoch milliseconds to local time, then formats it with the current
            // culture's general short date and time pattern ("g").
            return UnixTimeToDateTime(milliSeconds).ToString("g", CultureInfo.CurrentCulture.DateTimeFormat);
        }

        internal static string FullScheduleToString(string sched)
        {
            // Parses the schedule text with FullSyncSchedule and returns its readable form.
            return new FullSyncSchedule(sched).PrettySchedule;
        }
        /// <summary>
        /// Get IncrementalSyncInterval String from an interval.
        /// value should be sec
        /// </summary>
        internal static string GetIncrementalSyncIntervalString(uint incrInterval)
        {
            // Splits the interval in seconds into whole minutes and leftover seconds. For example,
            // 125 gives m = 2 and s = 5, and 60 gives m = 1 and s = 0.
            uint s = incrInterval % 60;
            uint m = incrInterval / 60;
            // The joining "and" is added only when both minutes and seconds are non-zero.
            bool hasDivison = s > 0 && m != 0;
            // Since the value is unsigned, only zero reaches this branch.
            if (incrInterval <= 0)
            {
                return "Invalid";
            }
            string ret = "Every";
            if (m > 1)
            {
                ret += " " + m + " minutes";
            }
            else if (m == 1)
            {
                ret += " " + m + " minute";
            }

            // Worked results: 60 gives "Every 1 minute", 45 gives "Every 45 seconds" and 1 gives
            // "Every 1 second". Zero seconds or zero minutes leave out that part and the "and".
            if (hasDivison)
            {
                ret += " and ";
            }
            if (s > 1)
            {
                ret += " " + s + " seconds";
            }
            else if (s == 1)
            {
                ret += " " + s + " second";
            }
            return ret;
        }
        internal static bool IsEqual(byte[] b1, byte[] b2)
        {
            // Two nulls are equal, one null is not, and arrays of different lengths are not.
            // Otherwise the arrays are compared byte by byte, stopping at the first difference.
            var ret = true;
            if (b1 == null && b2 == null)
            {
                ret = true;
            }
            else if ((b1 == null && b2 != null) || (b1 != null && b2 == null))
            {
                ret = false;
            }
            else if (b1.Length != b2.Length)
            {
                ret = false;
            }
            else
            {
                for (var i = 0; i < b1.Length; i++)
                {
                    if (b1[i] != b2[i])
                    {
                        ret = false;
                        break;
                    }
                }
            }
            return ret;
        }

        internal static Uri MakeUri(string url)
        {
            string mUrl = url;
            if (!Uri.IsWellFormedUriString(mUrl, UriKind.Absolute))
            {
                if (Uri.IsWellFormedUriString(mUrl, UriKind.Relative))
                {
                    mUrl = "https://" + mUrl;
                }
                else
                {
                    return null;
                }
            }

            // Only HTTP and HTTPS are accepted. An absolute URI with another scheme, such as ftp,
            // gives null.
            if (!(mUrl.StartsWith("http://", StringComparison.OrdinalIgnoreCase) ||
                  mUrl.StartsWith("https://", StringComparison.OrdinalIgnoreCase)))
            {
                return null;
            }

            try
            {
                // A trailing slash is forced before the path is examined. A host-only address then
                // has exactly one segment, "/", while an address with a path has more.
                var uri = new Uri(mUrl + (mUrl.EndsWith("/", StringComparison.Ordinal) ? string.Empty : "/"));
                // If a path was given, the URI is returned as entered, plus the trailing slash. A
                // host-only address instead gets the default SynchronizationService-v1_0/ path
                // added after the slash.
                if (uri.Segments.Length > 1)
                {
                    //input URL has path in it
                    return uri;
                }

                //append default path
                return
                    new Uri(mUrl + (mUrl.EndsWith("/", StringComparison.Ordinal) ? string.Empty : "/") +
                            "SynchronizationService-v1_0/");
            }
            catch (Exception)
            {
                // Any URI construction error is reported as null, the same result as a rejected
                // format.
                return null;
            }            
        }

        internal static string StringToLabel(string s)
        {
            if (s == null) s = string.Empty;
            // Windows Forms labels read a single ampersand as a mnemonic marker, so each "&" is
            // doubled to show it literally. Null becomes an empty label.
            return s.Replace("&", "&&");
        }

        internal static DateTime UnixTimeToDateTime(long milliSeconds)
        {
            // The local UTC offset is measured as the difference between the current local and UTC
            // clocks.
            var now = DateTime.Now;
            // The tick difference is reduced to whole seconds by integer division, so it is added
            // to the epoch in seconds.
            var nowDiffUtc = now.Ticks - DateTime.UtcNow.Ticks;
            var second = nowDiffUtc / TimeSpan.TicksPerSecond;
            // Milliseconds are cut to whole seconds before the offset is added. For example, 90500
            // ms with an offset of +7200 s gives 90 + 7200 = 7290 seconds, which is the epoch plus
            // 2 hours 1 minute 30 seconds.
            return Epoch.AddSeconds((double)(milliSeconds / OneSecond + second));
        }

        internal static void DisplayExceptionToUser(string apiFunctionMessage, string exceptionMessage, Exception ex)
        {
            // While the program is shutting down, for example after a no-organization error has
            // started an exit, later errors show no message box.
            if (Program.Exiting)
            {
                //Program is exiting so don't display an error.
                return;
            }
            string message = apiFunctionMessage + " ";
            // The reason text is a format string whose {0} receives the exception message. It is
            // appended after the operation's own message and a space.
            message += string.Format(CultureInfo.CurrentCulture, exceptionMessage, ExceptionToString(ex));
            MessageBox.Show(message, Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private static ServiceController GetService(string serviceName)
        {
            // All installed services are listed and compared by name case-insensitively. The first
            // match is returned, and null means the service is not installed.
            var services = System.ServiceProcess.ServiceController.GetServices();
            foreach (var service in services)
            {
                if (service.ServiceName.Equals(serviceName, StringComparison.OrdinalIgnoreCase))
                {
                    return service;
                }
            }
            return null;
        }

        private static bool ValidateFilterForm(string filter)
        {
            // A filter must be one parenthesized expression. Its first and last characters must be
            // "(" and ")", which are stripped before the inner part is checked.
            if (!filter.StartsWith("(", StringComparison.Ordinal))
            {
                return false;
            }

            if (!filter.EndsWith(")", StringComparison.Ordinal))
            {
                return false;
            }

            // For "(&(a=1)(b=2))", the inner text is "&(a=1)(b=2)". For "()", it is empty, which
            // fails the key-value check below.
            filter = filter.Substring(1, filter.Length - 2);

            // A NOT filter must hold exactly one parenthesized filter after "!", and it is checked
            // recursively.
            if (filter.StartsWith("!", StringComparison.Ordinal))
            {
                return ValidateFilterForm(filter.Substring(1));
            }

            // AND and OR filters are followed by a run of parenthesized subfilters with nothing in
            // between. Each balanced group is cut out and checked recursively; an empty run, as in
            // "(&)", passes.
            if (filter.StartsWith("&", StringComparison.Ordinal) || filter.StartsWith("|", StringComparison.Ordinal))
            {
                var filters = new System.Text.StringBuilder(filter.Substring(1));
                // The loop index moves forward inside the inner loop, so there is no increment
                // here. Each pass starts at the opening parenthesis of the next subfilter.
                for (var i = 0; i < filters.Length; )
                {
                    var start = i;
                    if (filters[start] != '(')
                    {
                        return false;
                    }

                    // Nesting depth within the current subfilter. When it returns to zero, the
                    // group from start to i is one complete subfilter.
                    var brackets = 0;
                    for (; i < filters.Length; ++i)
                    {
                        if (filters[i] == '(') brackets++;
                        if (filters[i] == ')') brackets--;

                        // Trace for "(a=1)(b=2)": depth returns to zero at i = 4, and "(a=1)" is
                        // checked. The next character is "(", so i moves to 5 and the next group
                        // starts. Any other character after a group, such as a stray letter,
                        // rejects the filter.
                        if (brackets == 0)
                        {
                            if (!ValidateFilterForm(filters.ToString().Substring(start, i - start + 1)))
                            {
                                return false;
                            }
                            // At the last group there is nothing after the closing parenthesis, so
                            // the inner loop simply ends. A leftover depth above zero below means
                            // an opening parenthesis was never closed.
                            if ((i + 1) < filters.Length)
                            {
                                if (filters[++i] == '(')
                                {
                                    break;
                                }
                                return false;
                            }
                        }
                    }

                    if (brackets != 0)
                    {
                        return false;
                    }
                }
            }
            else
            {
                // A simple item is split at the first "=" only, so operators such as ">=" or "~="
                // leave their leading character in the key. For example, "age>=5" splits into
                // "age>" and "5".
                var kv = filter.Split(new[] { '=' }, 2);
                if (kv.Length != 2)
                {
                    return false;
                }

                // Neither side of a simple item may contain a parenthesis. Escaped parentheses
                // were already replaced with the placeholder by ValidateLdapFilter, so any that
                // remain here are structural.
                if (kv[0].IndexOfAny(new[] { '(', ')' }) != -1)
                {
                    return false;
                }

                if (kv[1].IndexOfAny(new[] { '(', ')' }) != -1)
                {
                    return false;
                }
            }

            return true;
        }
        /// <summary>
        /// Check whether the email address is valid
        /// </summary>
        internal static bool VerifyEmail(string emailaddress)
        {
            try
            {
                // The address counts as valid if the MailAddress constructor accepts it,
                // display-name forms included. Null, empty or badly formed input throws and is
                // reported as false.
                new MailAddress(emailaddress);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
