/*
 * Builds Active Directory ADsPath strings whose scheme, server and port depend on
 * Config.EnableLDAPS and Config.BoundDomain, and reads rootDSE to find the root, schema and
 * configuration naming contexts. Most lookups start from LDAPPath, append a naming context read
 * from rootDSE, then open an entry or a searcher on the result. The machine account's objectGUID
 * is found through a chain of LDAPS, global catalog, StartTLS and plain LDAP attempts, and is
 * cached. So is a list of container classes read from the schema. Schema class definitions are
 * also walked to collect the attribute names a user object can carry.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.DirectoryServices.ActiveDirectory;
using System.Globalization;
using System.Linq;
using System.Net.NetworkInformation;
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;

namespace Calranex.GarvaZo.Identity.CloudConnector.Common
{
    public static class ConnectorUtil
    {
        public const string DnsHostNameAttr = "dnsHostName";
        /// <summary>
        /// Default filter for base-scope searches when the caller passes a null filter; with Base
        /// scope it matches the search root itself.
        /// </summary>
        private const string AllFilter = "(objectClass=*)";
        /// <summary>
        /// rootDSE attribute read on every access to ForestFunctionalLevel; its value is a decimal
        /// string.
        /// </summary>
        private const string ForestFunctionAttr = "forestFunctionality";
        private const string NamingContextAttr = "namingContexts";
        private const string ObjectGuidAttr = "objectGUID";
        /// <summary>
        /// rootDSE attribute holding the DN of the forest root domain, read both over LDAP and over
        /// the global catalog.
        /// </summary>
        private const string RootDomainNameAttr = "rootDomainNamingContext";
        private const string ServerReferenceAttr = "serverReference";
        private const string SchemaNameAttr = "schemaNamingContext";
        private const string DistinguishedNameAttr = "distinguishedName";
        private const string ConfigurationNameAttr = "configurationNamingContext";

        #region Static Properties

        /// <summary>
        /// The objectGUID of this machine's computer account, looked up on first access and then
        /// kept in connectorGUID. If the lookup throws, nothing is stored and the next access tries
        /// again.
        /// </summary>
        public static byte[] ConnectorGUID
        {
            get
            {
                if (connectorGUID == null)
                {
                    //hard code to $ to avoid user change user name will failed.
                    String samAccountName = Environment.MachineName + "$";
                    connectorGUID = ConnectorUtil.GetComputerGUID(samAccountName);
                }
                return connectorGUID;
            }
        }

        /// <summary>
        /// Lower-case lDAPDisplayName values of classes treated as containers, read from the schema
        /// on first access and cached in containerClasses.
        /// </summary>
        public static IList<string> ContainerClasses
        {
            get
            {
                if (containerClasses == null)
                {
                    containerClasses = GetContainerClassLst();
                }
                return containerClasses;
            }
        }

        /// <summary>
        /// Not cached: each read queries the default server's rootDSE again. Returns -1 when the
        /// attribute is absent or not numeric.
        /// </summary>
        public static int ForestFunctionalLevel
        {
            get
            {
                String levelStr = GetRootDSEAttr(ForestFunctionAttr);
                int forestFunctionalLevel = -1;
                if (!Int32.TryParse(levelStr, out forestFunctionalLevel))
                {
                    // TryParse writes 0 to its out value on failure, so the -1 sentinel has to be
                    // set again here; otherwise a missing value would look like level 0.
                    forestFunctionalLevel = -1;
                }

                return forestFunctionalLevel;
            }
        }

        internal static string Locale
        {
            get
            {
                // IETF tag of the UI culture, for example "en-US"; it follows the thread's current
                // UI culture at the time of the call.
                return CultureInfo.CurrentUICulture.IetfLanguageTag;
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Can connect domain controller and the domain is inside DC's forest
        /// </summary>
        /// <param name="dc"></param>
        /// <param name="domain"></param>
        /// <returns></returns>
        public static Boolean CanConnectDomain(String dc, String domain)
        {
            // A null domain or controller counts as "cannot connect" and returns false without
            // touching the network.
            if (domain == null || dc == null)
            {
                return false;
            }

            string rootPath = LDAPPath(dc) + "rootDSE";
            try
            {
                using (DirectoryEntry ce = new DirSyncEntry(rootPath))
                {
                    // namingContexts lists DNs such as "DC=a,DC=b", so the domain argument has to
                    // be a DN in that form, not a dotted name. The comparison ignores case.
                    var nameContext = ce.Properties[NamingContextAttr];
                    String upperDomain = domain.ToUpperInvariant();
                    foreach (String nc in nameContext)
                    {
                        if (nc.ToUpperInvariant().Equals(upperDomain))
                        {
                            return true;
                        }
                    }
                    return false;
                }
            }
            catch (System.Exception ex)
            {
                // Bind or read failures are logged as warnings and reported as false, so callers
                // can move on to the next controller.
                Logger.Instance.Warn(MessageId.DomainControllerConnectionError,
                    "Could not connect to: {0}. Skipping... ({1})",
                    dc, ex.Message);
            }
            return false;
        }

        public static string Dn2Path(string dn)
        {
            return Dn2Path(dn, null);
        }

        /// <summary>
        /// With dc null the path has no server part, or uses BoundDomain when LDAPS is on; see
        /// LDAPPath. Slashes in the DN are escaped so they are not read as path separators.
        /// </summary>
        public static string Dn2Path(string dn, string dc)
        {
            String connectStr = LDAPPath(dc);
            return connectStr + EscapeDN(dn);
        }

        public static string Domain2DN(String domain)
        {
            if (domain == null)
            {
                return null;
            }
            // Each dot becomes a new DC component: "a.b.c" gives "DC=a,DC=b,DC=c". DNtoDomainName
            // reverses this.
            return "DC=" + domain.Replace(".", ",DC=");
        }

        public static byte[] GetGuidFromPath(string path)
        {
            using (DirectoryEntry de = new DirSyncEntry(path))
            {
                // Reading Guid binds to the object, so a path that cannot be reached throws here
                // rather than returning null.
                return de.Guid.ToByteArray();
            }
        }

        /// <summary>
        /// Returns the first value of the attribute. It returns null when the base object is not
        /// found or does not carry the attribute, because the overload below only returns a
        /// collection when the attribute is present.
        /// </summary>
        public static Object GetObjectAttr(String path, String filter, String attr)
        {
            ResultPropertyValueCollection col = ConnectorUtil.GetObjectAttr(path, filter, attr, false);
            if (col != null)
            {
                return col[0];
            }
            return null;
        }

        /// <summary>
        /// Base-scope search on the object at path itself. With checkDeleted set, Tombstone lets
        /// deleted objects match. The result is null when nothing matches or the attribute is
        /// missing.
        /// </summary>
        public static ResultPropertyValueCollection GetObjectAttr(String path, String filter, String attr, Boolean checkDeleted)
        {
            using (DirSyncSearcher ds = new DirSyncSearcher())
            {
                using (ds.SearchRoot = new DirSyncEntry(path))
                {
                    ds.Filter = filter == null ? AllFilter : filter;
                    ds.SearchScope = SearchScope.Base;
                    ds.Tombstone = checkDeleted;
                    ds.PropertiesToLoad.AddRange(new[] { attr });
                    SearchResult sr = ds.FindOne();
                    ResultPropertyValueCollection col = null;
                    if (sr != null)
                    {
                        ResultPropertyCollection prop = sr.Properties;
                        if (prop.Contains(attr))
                        {
                            col = prop[attr];

                        }
                    }
                    return col;
                }
            }
        }

        /// <summary>
        /// Opens rootPath with a plain DirectoryEntry and returns the first value of attr as a
        /// string, or null when attr is null or the entry has no such property.
        /// </summary>
        public static String GetRootDSEAttr(String rootPath, String attr)
        {
            if (attr == null)
            {
                return null;
            }

            using (DirectoryEntry root = new DirectoryEntry(rootPath))
            {
                PropertyCollection pc = root.Properties;
                String attrValue = null;
                if (pc != null && pc.Contains(attr))
                {
                    attrValue = (String)pc[attr][0];
                }
                return attrValue;
            }
        }

        public static string Guid2GcPath(byte[] guid)
        {
            return "GC://" + Guid2Dn(guid);
        }

        public static string LDAPPath(String dc = null)
        {
            var adp = string.Empty;
            if (dc != null && Config.EnableLDAPS == true)
            {
                adp = "LDAP://" + dc + ":636/";
            }
            else if (Config.EnableLDAPS == true)
            {
                if (Config.BoundDomain != null)
                {
                    adp = "LDAP://" + Config.BoundDomain + ":636/";
                }
                else
                {
                    adp = "LDAP://";
                }
            }
            else
            {
                if (dc == null)
                {
                    adp = "LDAP://";
                }
                else
                {
                    adp = "LDAP://" + dc + "/";
                }
            }
            return adp;
        }

        /// <summary>
        /// Same choice of server and port as LDAPPath, followed by the escaped DN, so the result
        /// equals LDAPPath(dc) + EscapeDN(dn). dn must not be null because EscapeDN calls Contains
        /// on it.
        /// </summary>
        public static string DnLDAPPath(String dn, String dc = null)
        {
            var adp = string.Empty;
            if (dc != null && Config.EnableLDAPS == true)
            {
                adp = "LDAP://" + dc + ":636/" + EscapeDN(dn);
            }
            else if (Config.EnableLDAPS == true)
            {
                if (Config.BoundDomain != null)
                {
                    adp = "LDAP://" + Config.BoundDomain + ":636/" + EscapeDN(dn);
                }
                else
                {
                    adp = "LDAP://" + EscapeDN(dn);
                }
            }
            else
            {
                if (dc == null)
                {
                    adp = "LDAP://" + EscapeDN(dn);
                }
                else
                {
                    adp = "LDAP://" + dc + "/" + EscapeDN(dn);
                }
            }
            return adp;
        }

        public static string Guid2Dn(byte[] guid)
        {
            // Byte-by-byte hex in array order: a 16-byte objectGUID gives 32 hex digits inside
            // "<GUID=...>", the form AD accepts as a DN.
            return "<GUID=" + HexString(guid) + ">";
        }

        public static string Guid2Path(byte[] guid, String selectedDC)
        {
            return ConnectorUtil.LDAPPath(selectedDC) + ConnectorUtil.Guid2Dn(guid);
        }

        /// <summary>
        /// Each byte is written as two lower-case hex digits, so { 0x0A, 0xFF } gives "0aff". A
        /// null array gives the empty string.
        /// </summary>
        public static string HexString(byte[] guid)
        {
            String str = String.Empty;
            if (guid != null)
            {
                foreach (byte b in guid)
                {
                    str += b.ToString("x2", CultureInfo.InvariantCulture);
                }
            }
            return str;
        }

        /// <summary>
        /// Two nulls are equal and one null is not. Otherwise the arrays must have the same length
        /// and the same bytes; the loop stops at the first byte that differs.
        /// </summary>
        public static bool IsEqual(byte[] b1, byte[] b2)
        {
            Boolean same = true;

            if (b1 == null && b2 == null)
            {
                same = true;
            }
            else if (b1 == null && b2 != null || b1 != null && b2 == null)
            {
                same = false;
            }
            else if (b1.Length != b2.Length)
            {
                same = false;
            }
            else
            {
                for (int i = 0; i < b1.Length; i++)
                {
                    if (b1[i] != b2[i])
                    {
                        same = false;
                        break;
                    }
                }
            }
            return same;
        }

        public static Boolean LoginOK(ReturnInformationType returnInfo)
        {
            // A deprecated code still counts as a successful login, so callers go on working.
            // returnInfo must not be null.
            return ((returnInfo.code == ReturnCode.success) || (returnInfo.code == ReturnCode.deprecated));
        }

        public static Boolean LoginVersionUnsupported(ReturnInformationType ri)
        {
            return (ri.code == ReturnCode.notSupported);
        }

        public static ReturnInformationWithLocalizableLogsType MakeResultReturn(ReturnCode code)
        {
            return new ReturnInformationWithLocalizableLogsType { code = code };
        }        
        #endregion

        #region Other Public Methods
        public static byte[] GetDomainGUID(String domainPath)
        {
            using (DirectoryEntry root = new DirSyncEntry(domainPath))
            {
                // Referral chasing lets a path naming an object in another domain be followed to a
                // server that holds it.
                root.Options.Referral = ReferralChasingOption.All;
                return root.Guid.ToByteArray();
            }
        }

        public static byte[] GetRootGUID()
        {
            // Root naming context from the default server's rootDSE, for example "DC=a,DC=b",
            // appended to the LDAPPath prefix.
            String path = LDAPPath() + GetRootNamingContext();
            using (DirectoryEntry root = new DirSyncEntry(path))
            {
                root.Options.Referral = ReferralChasingOption.All;
                return root.Guid.ToByteArray();
            }
        }

         /// <summary>
         /// Subtree search of the global catalog from the forest root for every domain object. Each
         /// DN is turned into a dotted name, such as "DC=a,DC=b" into "a.b". Results without a
         /// distinguishedName are skipped.
         /// </summary>
         public static IList<String> GetDomainsByGC()
        {
            IList<String> domainList = new List<string>();
            try
            {
                String path = "GC://" + GetRootNamingContextbyGC();
                using (DirectorySearcher ds = new DirectorySearcher())
                {
                    using (ds.SearchRoot = new DirectoryEntry(path))
                    {
                        ds.Filter = "(objectClass=domain)";
                        ds.SearchScope = SearchScope.Subtree;
                        ds.PropertiesToLoad.AddRange(new[] {
                            DistinguishedNameAttr
                     });
                        using (SearchResultCollection src = ds.FindAll())
                        {
                                               if (src != null)
                        {
                            foreach (SearchResult sr in src)
                            {
                                ResultPropertyCollection prop = sr.Properties;
                                if (prop != null && prop.Contains(DistinguishedNameAttr))
                                {
                                    String domainName = DNtoDomainName((String)prop[DistinguishedNameAttr][0]);
                                    domainList.Add(domainName);
                                }
                            }
                        }
                        }
                    }
                }

            }
            catch (Exception)
            {
                // Failures are not handled here; they propagate to the caller unchanged.
                throw;
            }
            return domainList;
        }

        public static Boolean CanAccessDomainwithLDAPS(String domainName)
        {
            string domainLDAPPath = "LDAP://" + domainName + ":636/" + Domain2DN(domainName);
            try
            {
                using (System.DirectoryServices.DirectoryEntry domainobj = new System.DirectoryServices.DirectoryEntry(domainLDAPPath))
                {
                    // Reading a property forces the bind, so any TLS, connection or access failure
                    // surfaces here and leads to the false return below.
                    var checkdomain = domainobj.Properties[DistinguishedNameAttr][0];
                    return true;
                }
            }
            catch (Exception e)
            {
                Logger.Instance.Error(MessageId.DsAdNoAccess,
                        "Can't connector to {0}. Error: {1}\r\nTrace: {2}",
                        domainName, e.Message, e.StackTrace);
            }
            return false;
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Starts with five standard container classes. It then adds every schema class whose
        /// possibleInferiors include "user" or "group", meaning it can hold users or groups. All
        /// names are stored lower case, so lookups against the list must use lower-case names.
        /// </summary>
        private static IList<String> GetContainerClassLst()
        {
            List<String> containers = new List<string>();
            //Add hardcode classes
            containers.Add("container");
            containers.Add("organizationalunit");
            containers.Add("country");
            containers.Add("locality");
            containers.Add("organization");
            
            String schemaPath = GetSchemaContextPath();
            using (DirectorySearcher ds = new DirectorySearcher())
            {
                using (ds.SearchRoot = new DirSyncEntry(schemaPath))
                {
                    ds.Filter = "(objectClass=classSchema)";
                    ds.SearchScope = SearchScope.Subtree;
                    // PageSize makes FindAll page through all classSchema objects instead of
                    // stopping at the server's size limit.
                    ds.PageSize = 1000; //1000 is the default server page size for AD. We need to set it explicitly for pagination
                    ds.PropertiesToLoad.AddRange(new[] {
                         "lDAPDisplayName",
                         "possibleInferiors"
                 });
                    using (SearchResultCollection sRCol = ds.FindAll())
                    {
                        foreach (SearchResult sr in sRCol)
                        {
                            if (sr.Properties.Contains("ldapDisplayName"))
                            {
                                String ldapDisplayName = ((String)sr.Properties["ldapDisplayName"][0]).ToLower();
                                //exclude copy existing containers
                                if (!containers.Contains(ldapDisplayName))
                                {
                                    if (sr.Properties.Contains("possibleInferiors"))
                                    {
                                        ResultPropertyValueCollection possibleInferiors = sr.Properties["possibleInferiors"];

                                        foreach (String inferior in possibleInferiors)
                                        {
                                            String inferiorDispaly = inferior.ToLower();
                                            // Once the class has been added for one matching
                                            // inferior, later inferiors do not add it again, which
                                            // keeps the list free of duplicates.
                                            if (!containers.Contains(ldapDisplayName))
                                            {
                                                if (inferiorDispaly.Equals("user") || inferiorDispaly.Equals("group"))
                                                {
                                                    containers.Add(ldapDisplayName);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return containers;
        }

        /// <summary>
        /// These three helpers join the LDAPPath prefix with a naming context read from the default
        /// server's rootDSE. A failed rootDSE read propagates as an exception.
        /// </summary>
        public static String GetRootNamingContextPath()
        {
            return LDAPPath() + GetRootNamingContext();
        }

        public static String GetSchemaContextPath()
        {
            return LDAPPath() + GetSchemaContext();
        }

        public static String GetConfigurationContextPath()
        {
            return LDAPPath() + GetConfigurationContext();
        }

        /// <summary>
        /// Takes everything after the first "DC=" and turns ",DC=" into dots: "CN=x,DC=a,DC=b"
        /// gives "a.b". A DN without "DC=" gives the empty string.
        /// </summary>
        private static String DNtoDomainName(String dn)
        {
            String domainName = String.Empty;
            int index = dn.IndexOf("DC=");
            if (index >= 0)
            {
                String dnPath = dn.Substring(index + 3);
                domainName = dnPath.Replace(",DC=", ".");
            }
            return domainName;
        }

        /// <summary>
        /// Milliseconds since 1970-01-01 UTC, cut down to a whole number. A time of Unspecified
        /// kind is treated as local by ToUniversalTime. Example: 1970-01-01 00:00:01 UTC gives
        /// 1000.
        /// </summary>
        public static long ConvertDateTimeToUtcTime(DateTime time)
        {
            return (long)(time.ToUniversalTime() - jan1970).TotalMilliseconds;
        }

        /// <summary>
        /// "/" separates the parts of an ADsPath, so a "/" inside a DN is written as "\/": "CN=a/b"
        /// becomes "CN=a\/b". Other characters pass through unchanged.
        /// </summary>
        public static string EscapeDN(string dn)
        {
            if (dn.Contains("/"))
            {
                dn = dn.Replace("/", "\\/");
            }
            return dn;
        }
        #endregion

        #region Services methods
        /// <summary>
        /// Tries sources in a fixed order and returns the first GUID found. With LDAPS and a
        /// BoundDomain set, it first tries BoundDomain:636 on the IP domain suffix and then on the
        /// root naming context. Next come the global catalog for the IP suffix domain, the global
        /// catalog at the forest root, an encrypted bind to the IP suffix domain, and StartTLS at
        /// the root. Last are the computer's domain from Domain.GetComputerDomain and then the root
        /// naming context, and it throws CloudConnectorException if all of these fail.
        /// </summary>
        private static Byte[] GetComputerGUID(String samAccountName)
        {

            Byte[] guid = null;
            // firstly, we try to use current machine ip(v4/v6) domain name.
            String ipDoaminName = string.Empty;
            try
            {
                //ipDoaminName is the suffix of domain name. Not include NetBIOS name.
                ipDoaminName = IPGlobalProperties.GetIPGlobalProperties().DomainName;
            }
            catch (System.Exception e)
            {
                Logger.Instance.Info(MessageId.Base,
                   "Failed to get cumputer domain from IP. Error: {0}\r\nTrace: {1}",
                   e.Message, e.StackTrace);
            }
            // Under LDAPS these first two attempts go to BoundDomain on port 636.
            // GetRootNamingContextPath is not inside a try, so a rootDSE failure there ends the
            // whole lookup with an exception.
            if (Config.EnableLDAPS == true && Config.BoundDomain != null)
            {
                if (!String.IsNullOrEmpty(ipDoaminName))
                {
                    var path = "LDAP://" + Config.BoundDomain + ":636/" + Domain2DN(ipDoaminName);
                    guid = GetComputerFromAD(path, samAccountName); //for TLS simple bind
                    if (guid != null)
                    {
                        return guid;
                    }
                }
                var path1 = GetRootNamingContextPath();
                guid = GetComputerFromAD(path1, samAccountName); // for TLS simple bind
                if (guid != null)
                {
                     return guid;
                }

            }
            if (!String.IsNullOrEmpty(ipDoaminName))
            {
                guid = GetComputerGUIDByGC(Domain2DN(ipDoaminName), samAccountName);
                if (guid != null)
                {
                    return guid;
                }
            }

            guid = GetComputerGUIDbyGCinRoot(samAccountName);
            if (guid != null)
            {
                return guid;
            }

            if (!String.IsNullOrEmpty(ipDoaminName))
            {
                var fullName = "LDAP://" + Domain2DN(ipDoaminName);
                // Serverless path with Encryption authentication, so the bind is attempted over an
                // encrypted channel.
                guid = GetComputerFromAD(fullName, samAccountName, true); // for LDAPS connection
                if (guid != null)
                {
                    return guid;
                }
            }

            guid = GetComputerGUIDbyStartTLSinRoot(samAccountName);
            if (guid != null)
            {
                return guid;
            }

            // Try to use default domain name.
            Domain domain = null;
            try
            {
                domain = Domain.GetComputerDomain();
            }
            catch (Exception ex)
            {
                Logger.Instance.Info(MessageId.DsAdNoAccess,
                        "Failed to get the computer domain.\r\nError: {0}\r\nTrace: {1}",
                        ex.Message, ex.StackTrace);
            }
            if (domain != null)
            {
                // When the domain can be resolved, its name replaces the IP-derived suffix for the
                // final two attempts. Otherwise the suffix from IPGlobalProperties is tried again
                // through LDAPPath.
                ipDoaminName = domain.Name;
            }
            if (!String.IsNullOrEmpty(ipDoaminName))
            {
                String path = LDAPPath() + Domain2DN(ipDoaminName);
                guid = GetComputerFromAD(path, samAccountName);
                if (guid != null)
                {
                    return guid;
                }
            }

            string rootPath = GetRootNamingContextPath();
            // Last attempt. It uses the default rootDSE and, like the earlier ones, returns null
            // rather than throwing on a failed search, which leads to the exception below.
            guid = GetComputerFromAD(rootPath, samAccountName);
            if (guid == null)
            {
                throw new CloudConnectorException("Could not get current computer's GUID");
            }
            return guid;
        }

        /// <summary>
        /// Subtree search for a computer object with the given sAMAccountName. Returns its
        /// objectGUID bytes, or null when nothing matches, the GUID is absent or the search throws;
        /// exceptions are logged at Info level so the caller's fallback chain can go on.
        /// </summary>
        private static Byte[] GetComputerFromAD(String path, String samAccountName, Boolean ssl = false)
        {
            String filter = "(&(objectCategory=computer)(samAccountName=" + samAccountName + "))";

            try
            {
                using (DirSyncSearcher ds = new DirSyncSearcher())
                {
                    using (ds.SearchRoot = new DirectoryEntry(path))
                    {
                        if (ssl)
                        {
                            ds.SearchRoot.AuthenticationType = AuthenticationTypes.Encryption;
                        }

                        byte[] guid = null;
                        ds.Filter = filter;
                        ds.SearchScope = SearchScope.Subtree;
                        ds.PropertiesToLoad.AddRange(new[] { ObjectGuidAttr });
                        // Referrals are chased so a match held by another domain in the forest can
                        // still be returned.
                        ds.ReferralChasing = ReferralChasingOption.All;

                        SearchResult sr = ds.FindOne();
                        if (sr != null)
                        {
                            ResultPropertyCollection prop = sr.Properties;
                            if (prop.Contains(ObjectGuidAttr))
                            {
                                guid = (byte[])prop[ObjectGuidAttr][0];
                            }
                            return guid;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                Logger.Instance.Info(MessageId.DsAdNoAccess,
                    "Failed to get computer GUID from {0}.\r\nError: {1}\r\nTrace: {2}",
                    path, ex.Message, ex.StackTrace);
            }
            return null;
        }

        private static Byte[] GetComputerGUIDByGC(String domainPath, String samAccountName)
        {
            String path = "GC://" + domainPath;
            return GetComputerFromAD(path, samAccountName);
        }

        /// <summary>
        /// Reads the root domain DN from the global catalog's rootDSE and searches it over GC.
        /// Failures in either step are logged and give null.
        /// </summary>
        private static Byte[] GetComputerGUIDbyGCinRoot(String samAccountName)
        {
            try
            {
                String rootDomainNamingContext = GetRootNamingContextbyGC();
                return GetComputerGUIDByGC(rootDomainNamingContext, samAccountName);
            }
            catch (Exception ex)
            {
                Logger.Instance.Info(MessageId.DsAdNoAccess,
                        "Failed to get computer GUID from root domain by global catalog.\r\nError: {0}\r\nTrace: {1}",
                        ex.Message, ex.StackTrace);
            }
            return null;
        }

        /// <summary>
        /// Returns null when no root domain DN could be read. Exceptions from the rootDSE read or
        /// the search are logged as warnings and also give null.
        /// </summary>
        private static Byte[] GetComputerGUIDbyStartTLSinRoot(String samAccountName)
        {
            try
            {
                var rootDomainPath = GetRootDomainPathByStartTLS();

                if (String.IsNullOrEmpty(rootDomainPath))
                {
                    return null;
                }

                var path = "LDAP://" + rootDomainPath;

                return GetComputerFromAD(path, samAccountName, true);
            }catch (Exception ex) {
                Logger.Instance.Warn(MessageId.DsAdNoAccess,
                        "Failed to get computer GUID from root domain by StartTLS LDAP.\r\nError: {0}\r\nTrace: {1}",
                        ex.Message, ex.StackTrace);
            }
            return null;
        }

        /// <summary>
        /// Reads rootDomainNamingContext from the serverless rootDSE with Encryption
        /// authentication. It returns the empty string when the attribute is absent and lets
        /// exceptions reach the caller.
        /// </summary>
        private static String GetRootDomainPathByStartTLS() {
            string domainPath = string.Empty;
            using (DirectoryEntry rootEntry = new DirectoryEntry("LDAP://RootDSE"))
            {
                rootEntry.AuthenticationType = AuthenticationTypes.Encryption;

                PropertyCollection pc = rootEntry.Properties;
                if (pc != null && pc.Contains(ConnectorUtil.RootDomainNameAttr))
                {
                    domainPath = (String)pc[ConnectorUtil.RootDomainNameAttr][0];
                }
            }

            return domainPath;

        }

        private static String GetRootDSEAttr(String attr)
        {
            String rootPath = LDAPPath() + "RootDSE";
            return GetRootDSEAttr(rootPath, attr);
        }

        /// <summary>
        /// Global catalog rootDSE; used to find the forest root DN when only GC access is assumed.
        /// </summary>
        private static String GetRootDSEbyGC(String attr)
        {
            return GetRootDSEAttr("GC://RootDSE", attr);
        }

        private static String GetRootNamingContext()
        {
            return GetRootDSEAttr(RootDomainNameAttr);
        }

        private static String GetRootNamingContextbyGC()
        {
            return GetRootDSEbyGC(RootDomainNameAttr);
        }

        private static String GetSchemaContext()
        {
            return GetRootDSEAttr(SchemaNameAttr);
        }

        private static String GetConfigurationContext()
        {
            return GetRootDSEAttr(ConfigurationNameAttr);
        }


        /// <summary>
        /// Attributes of a user object: the user class, its superclasses and, one level deep, their
        /// auxiliary classes.
        /// </summary>
        public static List<String> GetSourceAttributesForUser()
        {
            List<String> classList = new List<String>() { "user", "organizationalPerson", "person", "securityPrincipal", "top" };
            return GetAttributesList(classList, true);
        }

        /// <summary>
        /// Searches classSchema for the given classes and collects their mustContain, mayContain,
        /// systemMayContain and systemMustContain values, without duplicates and sorted. When
        /// includeAuxiliary is true, the auxiliary class names found are resolved by one recursive
        /// call with includeAuxiliary false, so auxiliaries of auxiliaries are not followed. A null
        /// or empty class list returns an empty list before any directory access.
        /// </summary>
        private static List<String> GetAttributesList(List<String> classNames, Boolean includeAuxiliary)
        {

            List<string> attrNames = new List<string>() { "mustcontain", "maycontain", "systemmaycontain", "systemmustcontain" };
            List<string> auxNames = new List<string>() { "auxiliaryclass", "systemauxiliaryclass" };
            var attrKeys = new List<string>();
            if (classNames == null || classNames.Count == 0) { return attrKeys; }
            int i = 0;
            int attributeNameLength = attrNames.Count + auxNames.Count;
            string[] attributeNames = new String[attributeNameLength];
            foreach (string a in attrNames)
            {
                attributeNames[i] = a;
                i++;
            }
            foreach (string b in auxNames)
            {
                attributeNames[i] = b;
                i++;
            }


            // This is the schema DN only; the LDAPPath prefix is added when the search root is
            // opened below.
            String schemaPath = GetSchemaContext();
            String schemafilter = GenerateSchemaFilter(classNames);
            List<string> auxiliaryclass = new List<String>();
            using (DirectorySearcher ds = new DirectorySearcher())
            {
                using (ds.SearchRoot = new DirSyncEntry(ConnectorUtil.LDAPPath() + schemaPath))
                {

                    ds.Filter = schemafilter;
                    ds.SearchScope = SearchScope.Subtree;
                    ds.PageSize = 1000; //1000 is the default server page size for AD. We need to set it explicitly for pagination
                    ds.PropertiesToLoad.AddRange(attributeNames);


                    using (SearchResultCollection sRCol = ds.FindAll())
                    {
                        foreach (SearchResult sr in sRCol)
                        {
                            var pro = sr.Properties;
                            // Property names from the result are compared against the lower-case
                            // name lists above. Auxiliary class names are gathered only when
                            // includeAuxiliary is set; otherwise those properties are ignored.
                            foreach (string attribute in pro.PropertyNames)
                            {
                                if (includeAuxiliary && auxNames.Contains(attribute))
                                {
                                    foreach (String c in pro[attribute])
                                    {
                                        if (!auxiliaryclass.Contains(c))
                                        {
                                            auxiliaryclass.Add(c);
                                        }
                                    }
                                }
                                else if (!attribute.Contains("adspath") && attrNames.Contains(attribute))
                                {
                                    foreach (string attrKey in pro[attribute])
                                    {
                                        if (!attrKeys.Contains(attrKey))
                                        {
                                            attrKeys.Add(attrKey);
                                        }
                                    }
                                }
                            }
                        }


                        {
                            // An empty auxiliary list returns at the guard near the top of
                            // GetAttributesList, so this call costs no search when no auxiliary
                            // classes were found.
                            var addAttr = GetAttributesList(auxiliaryclass, false);
                            foreach (string attr in addAttr)
                            {
                                if (!attrKeys.Contains(attr))
                                {
                                    attrKeys.Add(attr);
                                }
                            }
                            attrKeys.Sort();
                            return attrKeys;

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a classSchema filter on lDAPDisplayName, ORing the names when there are several:
        /// ["a","b"] gives
        /// "(&amp;(objectClass=classSchema)(|(ldapDisplayName=a)(ldapDisplayName=b)))". An empty
        /// list gives the empty string.
        /// </summary>
        private static string GenerateSchemaFilter(List<string> aClasses)
        {
            var classNameFilter = String.Empty;
            var filter = String.Empty;
            int size = aClasses.Count;
            if (size > 1)
            {
                filter = "|";
            }
            foreach (string className in aClasses)
            {
                filter = filter + "(ldapDisplayName=" + className + ")";
            }
            if (!String.IsNullOrEmpty(filter))
            {
                classNameFilter = "(&(objectClass=classSchema)(" + filter + "))";
            }
            return classNameFilter;
        }
        #endregion

        #region Static variables
        /// <summary>
        /// Caches for ConnectorGUID and ContainerClasses; null means not loaded yet.
        /// </summary>
        static Byte[] connectorGUID = null;
        static IList<String> containerClasses = null;
        /// <summary>
        /// Unix epoch in UTC, subtracted by ConvertDateTimeToUtcTime.
        /// </summary>
        static DateTime jan1970 = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        #endregion

    }
}
