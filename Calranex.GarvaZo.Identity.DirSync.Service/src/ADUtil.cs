/*
 * Supports directory synchronization against Active Directory and AD LDS with stateless static
 * helpers that hold nothing but attribute-name constants. One group turns search results and
 * ADsPath strings into distinguished names and common names, reads objectGUID, distinguishedName
 * and highestCommittedUSN through ConnectorUtil, and decides whether a search result is a
 * container or a deleted object. Another group reads the schema to find the partner of each
 * requested linked attribute. The replica group takes a domain, an optional last-used host and
 * prioritized candidate hosts, then sorts and parses them and probes which ones answer. It returns
 * an ordered queue of replicas, and the single-replica overloads just take the head of that queue.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.DirectoryServices;
using Calranex.GarvaZo.Identity.CloudConnector.Common;
using Domain = Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1.SyncDomain;
using Calranex.GarvaZo.Identity.DirSync.Common;
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;

namespace Calranex.GarvaZo.Identity.DirSync.Service
{
    public static class ADUtil
    {
        /// <summary>
        /// Suffixes appended to a linked attribute name, as in "member;range=1-1"; in DirSync
        /// incremental-value results the 1-1 range carries values added to the link and DelAttr's
        /// 0-0 range carries values removed from it.
        /// </summary>
        internal const string AddAttr = ";range=1-1";
        /// <summary>
        /// Matches every object, since every entry has at least one objectClass value.
        /// </summary>
        internal const string AllFilter = "(objectClass=*)";
        internal const string DelAttr = ";range=0-0";
        internal const string DnAttr = "distinguishedName";
        internal const string HighestCommittedUSNAttr = "highestCommittedUSN";
        internal const string IsDeletedAttr = "isDeleted";
        internal const string LdapDisplayNameAttr = "ldapDisplayName";
        internal const string LinkIDAttr = "linkId";
        internal const string MemberAttr = "member";
        internal const string ObjectGuidAttr = "objectGUID";
        internal const string RootDSE = "RootDSE";
        internal const string WhenCreatedAttr = "whenCreated";
        internal const string ObjectClassAttr = "objectClass";

        /// <summary>
        /// Get DN from searchResult
        /// </summary>
        /// <param name="res">The result of directory searcher</param>
        /// <returns>DN of object abut searchResult</returns>
        public static string GetDN(SearchResult res)
        {
            if (res == null)
            {
                throw new DirSyncException("Cannnot get CN vaule from DN. Result is null!");
            }

            // A loaded distinguishedName value always wins, so the ADsPath parsing below only runs
            // when the searcher did not load that property.
            string dn = res.Path;
            if (res.Properties.Contains(ADUtil.DnAttr))
            {
                dn = res.Properties[ADUtil.DnAttr][0].ToString();
            }
            else
            {
                // The provider prefix is removed by cutting after the first "://", whatever scheme
                // precedes it; a path without "://" is rejected.
                int idx = dn.IndexOf("://", StringComparison.CurrentCultureIgnoreCase);

                if (idx == (-1))
                {
                    throw new DirSyncException("Invalid Path: " + res.Path);
                }

                dn = dn.Substring(idx + 3);

                // Finds the first slash not preceded by a backslash, which separates an optional
                // server name from the DN, while an escaped "\/" belongs to the DN itself; the
                // character after any backslash is skipped whatever it is.
                bool escapered = false;

                idx = -1;
                int i = -1;
                foreach (char c in dn)
                {
                    i++;
                    if (escapered)
                    {
                        escapered = false;
                        continue;
                    }
                    else if (c == '\\')
                    {
                        escapered = true;
                        continue;
                    }
                    else if (c == '/')
                    {
                        idx = i;
                        break;
                    }
                }

                if (idx != (-1))
                {
                    dn = dn.Substring(idx + 1);
                }

                // ADsPath escapes slashes inside the DN but a DN itself does not, so
                // "CN=a\/b,DC=x" is returned as "CN=a/b,DC=x".
                dn = dn.Replace(@"\/", "/");
            }

            return dn;
        }

        /// <summary>
        /// Throws DirSyncException when res is null, when its path cannot be parsed, or when the DN
        /// has no "CN=" at all.
        /// </summary>
        public static string GetCN(SearchResult res)
        {
            return ADUtil.GetCNFromDN(ADUtil.GetDN(res));
        }

        internal static string GetCNFromDN(string dn)
        {
            if (String.IsNullOrEmpty(dn))
            {
                throw new DirSyncException("Cannnot get CN vaule from DN. Invalid DN value!");
            }

            string cn = String.Empty;

            string[] dns = dn.Split(',');
            string firstElement = String.Empty;

            if (dns.Length < 0)
            {
                throw new DirSyncException("Cannnot get CN vaule from DN. Failed to split DN value!");
            }

            // Only the first RDN, trimmed, is considered; when it is empty, as with a DN that
            // starts with a comma, String.Empty is returned without looking for "CN=". The "CN="
            // search ignores case and throws when no CN appears anywhere in the DN.
            firstElement = dns[0].Trim();

            if (!String.IsNullOrEmpty(firstElement))
            {
                int idx = dn.IndexOf("CN=", StringComparison.CurrentCultureIgnoreCase);

                if (idx == (-1))
                {
                    throw new DirSyncException("Cannnot get CN vaule from DN. Missing CN value in DN.");
                }

                cn = firstElement.Substring(idx + 3);
            }

            return cn;
        }

        /// <summary>
        /// Get DN of object via serverless GC bindpath
        /// </summary>
        /// <param name="guid">GUID of objected</param>
        /// <returns>DN of object</returns>
        internal static string GetGCObjectDN(Guid guid)
        {
            // The object is found by GUID through the global catalog path built by
            // ConnectorUtil.Guid2GcPath, so no domain or server has to be known; the cast expects
            // distinguishedName to come back as a string.
            return (string)ConnectorUtil.GetObjectAttr(ConnectorUtil.Guid2GcPath(guid.ToByteArray()), null, ADUtil.DnAttr);
        }

        /// <summary>
        /// Get GUID of object
        /// </summary>
        /// <param name="replica">The location of object</param>
        /// <returns>GUID of object</returns>
        internal static Guid GetObjectGuid(AdReplica replica)
        {
            // The Guid constructor needs the 16-byte array that objectGUID holds and throws
            // ArgumentException on any other length.
            return new Guid((byte[])ConnectorUtil.GetObjectAttr(replica.LdapRootPath, null, ADUtil.ObjectGuidAttr));
        }

        /// <summary>
        /// Get GUID of object
        /// </summary>
        /// <param name="replica">The location of object</param>
        /// <param name="dn">The DN of object</param>
        /// <returns>GUID of object</returns>
        internal static Guid GetObjectGuid(AdReplica replica, string dn)
        {
            // objectGUID bytes use the same order as Guid.ToByteArray, so a value read here
            // round-trips through Guid2Path and GetGCObjectDN.
            return new Guid((byte[])ConnectorUtil.GetObjectAttr(replica.LdapPath(dn), null, ADUtil.ObjectGuidAttr));
        }

        /// <summary>
        /// Get GUID of object via dn and domain controller
        /// </summary>
        /// <param name="dn">The DN of object</param>
        /// <param name="dc">The domain controller</param>
        /// <returns>GUID about object</returns>
        internal static Guid GetObjectGUID(string dn, string dc)
        {
            // Same read as the replica overloads, but addressed to a named domain controller
            // through ConnectorUtil.Dn2Path.
            return new Guid((byte[])ConnectorUtil.GetObjectAttr(ConnectorUtil.Dn2Path(dn, dc), null, ADUtil.ObjectGuidAttr));
        }

        /// <summary>
        /// Get Link attribute list from Schema
        /// </summary>
        /// <param name="requestedAttrs">The attrs we want</param>
        /// <returns>List of link attributes</returns>
        internal static List<string> GetLinkedAttributes(Hashtable requestedAttrs)
        {
            // Returns only the partners missing from the request, not the requested linked
            // attributes themselves. requestedAttrs must be keyed by lowercase attribute names,
            // because each schema name is lowercased with the invariant culture before the lookup.
            using (DirSyncSearcher dsr = new DirSyncSearcher())
            {
                List<int> linkIDs = new List<int>();
                Hashtable allLinkIDs = new Hashtable();
                List<string> partnerAttrs = new List<string>();

                String schemaDn = ConnectorUtil.GetSchemaContextPath();

                DirectoryEntry schemaEntry = null;

                dsr.SearchRoot = (schemaEntry = new DirSyncEntry(schemaDn));

                using (schemaEntry)
                {
                    // Searching the schema naming context for any linkID value selects every
                    // linked attribute definition, forward and back links alike.
                    dsr.Filter = "(linkID=*)";
                    dsr.SearchScope = SearchScope.Subtree;
                    dsr.PropertiesToLoad.AddRange(new string[] { ADUtil.LinkIDAttr, ADUtil.LdapDisplayNameAttr });

                    using (SearchResultCollection allEntries = dsr.FindAll())
                    {
                        foreach (SearchResult entry in allEntries)
                        {
                            ResultPropertyCollection props = entry.Properties;

                            // Entries whose linkID or ldapDisplayName is missing or has more than
                            // one value are skipped.
                            if (props.Contains(ADUtil.LinkIDAttr) &&
                                props[ADUtil.LinkIDAttr].Count == 1 &&
                                props.Contains(ADUtil.LdapDisplayNameAttr) &&
                                props[ADUtil.LdapDisplayNameAttr].Count == 1)
                            {
                                int linkID = (int)props[ADUtil.LinkIDAttr][0];
                                string ldapDisplayName = (string)(props[ADUtil.LdapDisplayNameAttr][0]);

                                if (requestedAttrs.Contains(ldapDisplayName.ToLower(CultureInfo.InvariantCulture)))
                                {
                                    linkIDs.Add(linkID);
                                    Logger.Instance.Debug("Link Attribute: " + ldapDisplayName);
                                }
                                // Every linked attribute in the schema is recorded by link ID,
                                // requested or not, so the partner of a requested one can be
                                // looked up after the search.
                                allLinkIDs[linkID] = ldapDisplayName;
                            }
                        }
                    }

                    // Get all attrs which is no in the request list but request others attr.
                    foreach (int linkID in linkIDs)
                    {
                        // Forward links have even link IDs and their back links the next odd ID,
                        // so the partner is +1 for even and -1 for odd; member has 2 and memberOf
                        // 3, so requesting only member adds memberOf.
                        int partnerLinkID = (linkID % 2 == 0 ? linkID + 1 : linkID - 1);

                        // A link with no partner in the schema, or whose partner is already
                        // requested, adds nothing.
                        if (allLinkIDs.Contains(partnerLinkID))
                        {
                            if (!requestedAttrs.Contains(((string)allLinkIDs[partnerLinkID]).ToLower(CultureInfo.InvariantCulture)))
                            {
                                partnerAttrs.Add((string)allLinkIDs[partnerLinkID]);
                                Logger.Instance.Debug("Add link attribute partner: " + (string)allLinkIDs[partnerLinkID]);
                            }
                        }
                    }

                    return partnerAttrs;
                }
            }
        }

        /// <summary>
        /// Get Highest Committed USN from Root DSE object
        /// </summary>
        /// <param name="replica">The whole ldap bind path</param>
        /// <returns>The highestCommittedUSN atrr</returns>
        internal static string GetHighestCommittedUSN(AdReplica replica)
        {
            // highestCommittedUSN is kept per server, so it is read from this replica's RootDSE
            // and only means something for that same server.
            string rootDSEPath = replica.LdapRootDSEPath;
            return ConnectorUtil.GetRootDSEAttr(rootDSEPath, ADUtil.HighestCommittedUSNAttr);
        }

        private static string[] ConvertToHostname(Host[] hosts)
        {
            // Null and empty arrays both give an empty name list.
            if (hosts == null || !hosts.Any())
            {
                return new string[] { };
            }

            string[] names = new string[hosts.Length];

            int i = 0;
            // Sorts the caller's array in place by ascending priority, so lower numbers come
            // first: priorities 20 and 10 put the host with 10 first. Array.Sort is not stable, so
            // hosts with equal priority have no fixed order.
            Array.Sort(hosts, (Host h1, Host h2) => { return (int)(h1.priority - h2.priority); });
            foreach (Host host in hosts)
            {
                names[i++] = host.host;
            }

            return names;
        }

        internal static AdReplica GetPreferredReplica(DirSyncConfiguration config)
        {
            // Uses only the first configured domain and no last or candidate host, so AD DS yields
            // the server ADSI locates for the domain, and AD LDS yields the configured LDS host
            // when it is reachable.
            SyncDomain domain = config.domain[0];
            return GetPreferredReplica(domain, null, null);
        }

        internal static AdReplica GetPreferredReplica(RunSynchronizationQueryMessage message, bool fullSync)
        {
            // For a full sync lastHost is dropped, so the queue starts with the preferred hosts
            // instead of the server used by the previous run.
            return GetPreferredReplica(message.domain, !fullSync ? message.lastHost : null, message.preferredHost);
        }

        internal static AdReplica GetPreferredReplica(Domain domain, string lastHost, Host[] hosts)
        {
            Queue<AdReplica> queue = GetPreferredReplicas(domain, lastHost, hosts);

            // Null means nothing answered; this can happen for AD LDS, while the AD DS builder
            // enqueues a located server when no host answered.
            if (queue.Any())
            {
                return queue.Dequeue();
            }

            return null;
        }

        internal static Queue<AdReplica> GetPreferredReplicas(RunSynchronizationQueryMessage message, bool fullSync)
        {
            return GetPreferredReplicas(message.domain, fullSync ? null : message.lastHost, message.preferredHost);
        }

        internal static Queue<AdReplica> GetPreferredReplicas(Domain domain, string lastHost, Host[] hosts)
        {
            string[] candidateHosts = ConvertToHostname(hosts);

            // Any store type other than ADLDS is handled as AD DS.
            if (domain.identityStoreType == IdentityStoreType.ADLDS)
            {
                return GetADLDSPreferredReplicas(domain, lastHost, candidateHosts);
            }
            else
            {
                return GetADDSPreferredReplicas(domain, lastHost, candidateHosts);
            }
        }

        internal static Queue<AdReplica> GetADLDSPreferredReplicas(Domain domain, string lastHost, string[] hosts)
        {
            // Queue order is last host, then candidates in the order given, then the configured
            // ldsHost, each added only when confirmed; nothing removes duplicates, so one host and
            // port can appear more than once.
            Queue<AdReplica> allReplicas = new Queue<AdReplica>();

            ushort lastHostLdapPort;
            // Host strings may carry ":port"; without it the domain's ldsPort applies, so
            // "lds1:50001" gives lds1 and 50001 while "lds1" gives lds1 and ldsPort. A null or
            // empty lastHost comes back as null.
            SplitNamePort(lastHost, out lastHost, out lastHostLdapPort, (ushort)domain.ldsPort);

            ushort[] tempCandidateHostLdapPorts;
            string[] tempCandidateHosts;
            SplitNamePort(hosts, out tempCandidateHosts, out tempCandidateHostLdapPorts, (ushort)domain.ldsPort);

            // hosts now holds bare names aligned by index with tempCandidateHostLdapPorts; both
            // are null only when hosts was null.
            hosts = tempCandidateHosts;

            string partitionDn = domain.domainName;

            string initedHost = domain.ldsHost;
            ushort initedHostLdapPort = (ushort)domain.ldsPort;

            AdReplica tempReplica = new AdReplica();
            tempReplica.BaseDn = partitionDn;
            tempReplica.Type = AdReplicaType.ADLDS;

            IEnumerable<AdReplica> replicas = null;
            // The replica list is read from the configured host; if that host is unreachable or
            // the read throws, replicas stays null and each host below is probed directly with
            // IsAccessable instead of being matched against the list.
            if (AdLdsUtils.IsAccessable(initedHost, (int)initedHostLdapPort, partitionDn))
            {
                try
                {
                    replicas = AdLdsUtils.GetAllReplicas(initedHost, (int)initedHostLdapPort, partitionDn);
                }
                catch (Exception ex)
                {
                    Logger.Instance.Warn(MessageId.UnknownException,
                        "get replicas failed.\r\nMessage: {0}\r\nStackTrace: {1}",
                        ex.Message, ex.StackTrace);
                }
            }

            // if has last host, put it into queue first.
            if (lastHost != null && lastHost.Length > 0)
            {
                // With a replica list, a host counts when its name and port match a listed
                // replica, without contacting the host itself.
                if ((replicas != null && IsHostInReplicas(lastHost, lastHostLdapPort, replicas)) ||
                    (replicas == null && AdLdsUtils.IsAccessable(lastHost, (int)lastHostLdapPort, partitionDn)))
                {
                    allReplicas.Enqueue(new AdReplica()
                    {
                        BaseDn = partitionDn,
                        Type = AdReplicaType.ADLDS,
                        Hostname = lastHost,
                        LdapPort = lastHostLdapPort
                    });
                }
            }

            // put candidate hosts into queue first, the priority depends on the order of candidate hosts.
            if (hosts != null)
            {
                for (int i = 0; i < hosts.Length; i++)
                {
                    string host = hosts[i];
                    ushort port = tempCandidateHostLdapPorts[i];
                    if ((replicas != null && IsHostInReplicas(host, port, replicas)) ||
                        (replicas == null && AdLdsUtils.IsAccessable(host, (int)port, partitionDn)))
                    {
                        allReplicas.Enqueue(new AdReplica()
                        {
                            BaseDn = partitionDn,
                            Type = AdReplicaType.ADLDS,
                            Hostname = host,
                            LdapPort = port
                        });
                    }
                }
            }

            // finally put inited host into queue, it should be in candidate hosts list.
            if (AdLdsUtils.IsAccessable(initedHost, (int)initedHostLdapPort, partitionDn))
            {
                allReplicas.Enqueue(new AdReplica()
                {
                    BaseDn = partitionDn,
                    Type = AdReplicaType.ADLDS,
                    Hostname = initedHost,
                    LdapPort = initedHostLdapPort
                });
            }

            return allReplicas;
        }

        internal static Queue<AdReplica> GetADDSPreferredReplicas(Domain domain, string lastHost, string[] hosts)
        {
            Queue<AdReplica> allReplicas = new Queue<AdReplica>();
            // AD DS replicas always use port 389 with the domain partition as base; the last host
            // and then each candidate are kept only if CanConnectDomain succeeds for them.
            string partitionDn = DomainNameToBaseDn(domain.domainName);

            if (lastHost != null && lastHost.Length > 0 &&
                ConnectorUtil.CanConnectDomain(lastHost, partitionDn))
            {
                allReplicas.Enqueue(new AdReplica()
                {
                    Hostname = lastHost,
                    Type = AdReplicaType.ADDS,
                    LdapPort = 389,
                    BaseDn = partitionDn
                });
            }

            if (hosts != null)
            {
                foreach (var host in hosts)
                {
                    if (ConnectorUtil.CanConnectDomain(host, partitionDn))
                    {
                        allReplicas.Enqueue(new AdReplica()
                        {
                            Hostname = host,
                            Type = AdReplicaType.ADDS,
                            LdapPort = 389,
                            BaseDn = partitionDn
                        });
                    }
                }
            }

            // When no host answered, a serverless bind to the partition lets ADSI locate a domain
            // controller, and its name is enqueued without another reachability check, so this
            // path returns at least one replica whenever it completes.
            if (!allReplicas.Any())
            {
                using (DirectoryEntry tempEntry = new DirSyncEntry(ConnectorUtil.Dn2Path(partitionDn)))
                {
                    allReplicas.Enqueue(new AdReplica()
                    {
                        Hostname = tempEntry.Options.GetCurrentServerName(),
                        Type = AdReplicaType.ADDS,
                        LdapPort = 389,
                        BaseDn = partitionDn
                    });
                }
            }

            return allReplicas;
        }

        private static void SplitNamePort(string[] exprs, out string[] names, out ushort[] ports, ushort defaultPort)
        {
            if (exprs == null)
            {
                names = null;
                ports = null;
                return;
            }

            names = new string[exprs.Length];
            ports = new ushort[exprs.Length];

            for (int i = 0; i < exprs.Length; i++)
            {
                // Only a single colon marks a port; with none, or with several as in an IPv6
                // literal, the default port is used and the name is the text before the first
                // colon. Convert.ToUInt16 throws FormatException or OverflowException for a
                // non-numeric port or one above 65535.
                string[] splits = exprs[i].Split(':');
                names[i] = splits[0];
                ports[i] = (splits.Length == 2) ? Convert.ToUInt16(splits[1]) : defaultPort;
            }
        }

        private static void SplitNamePort(string expr, out string name, out ushort port, ushort defaultPort)
        {
            name = null;
            port = defaultPort;

            // A null or empty expression yields a null name and the default port, which the
            // callers read as having no last host.
            if (string.IsNullOrEmpty(expr))
            {
                return;
            }

            string[] srcExprs = new string[] { expr };
            string[] names;
            ushort[] ports;

            // Wrapping the single value in a one-element array lets both overloads share one
            // parsing rule.
            SplitNamePort(srcExprs, out names, out ports, defaultPort);
            name = names[0];
            port = ports[0];
        }

        private static string DomainNameToBaseDn(string domainName)
        {
            // Turns a DNS domain name into its naming context, so "corp.example.com" becomes
            // "DC=corp,DC=example,DC=com".
            return ("DC=" + domainName.Replace(".", ",DC="));
        }

        private static AdReplica GetPreferredPartitionHost(string partitionDn, string initedHost,
            ushort initedHostLdapPort, string lastHost, ushort lastHostLdapPort, string[] candidateHosts,
            ushort[] candidateHostPorts)
        {
            AdReplica tempReplica = new AdReplica() { BaseDn = partitionDn, Type = AdReplicaType.ADLDS };
            IEnumerable<AdReplica> replicas = null;

            if (AdLdsUtils.IsAccessable(initedHost, (int)initedHostLdapPort, partitionDn))
            {
                try
                {
                    replicas = AdLdsUtils.GetAllReplicas(initedHost, (int)initedHostLdapPort, partitionDn);
                }
                catch (Exception ex)
                {
                    Logger.Instance.Warn(MessageId.UnknownException,
                        "get replicas failed.\r\nMessage: {0}\r\nStackTrace: {1}",
                        ex.Message, ex.StackTrace);
                }
            }

            if (lastHost != null && lastHost.Length > 0)
            {
                if ((replicas != null && IsHostInReplicas(lastHost, lastHostLdapPort, replicas)) ||
                    (replicas == null && AdLdsUtils.IsAccessable(lastHost, (int)lastHostLdapPort, partitionDn)))
                {
                    tempReplica.Hostname = lastHost;
                    tempReplica.LdapPort = lastHostLdapPort;
                    return tempReplica;
                }
            }

            if (candidateHosts != null)
            {
                for (int i = 0; i < candidateHosts.Length; i++)
                {
                    string host = candidateHosts[i];
                    ushort port = candidateHostPorts[i];
                    if ((replicas != null && IsHostInReplicas(host, port, replicas)) ||
                        (replicas == null && AdLdsUtils.IsAccessable(host, (int)port, partitionDn)))
                    {
                        tempReplica.Hostname = host;
                        tempReplica.LdapPort = port;
                        return tempReplica;
                    }
                }
            }

            if (AdLdsUtils.IsAccessable(initedHost, (int)initedHostLdapPort, partitionDn))
            {
                tempReplica.Hostname = initedHost;
                tempReplica.LdapPort = initedHostLdapPort;
                return tempReplica;
            }

            return null;
        }

        private static bool IsHostInReplicas(string host, int port, IEnumerable<AdReplica> replicas)
        {
            foreach (var replica in replicas)
            {
                // Names compare without regard to case, but the port must match exactly: "LDS1" on
                // 50000 matches a replica "lds1" on 50000 but not "lds1" on 50001.
                if (replica.Hostname.ToLowerInvariant().Equals(host.ToLowerInvariant()) && replica.LdapPort == port)
                {
                    return true;
                }
            }

            return false;
        }

        private static string GetPreferredDC(string baseDn, string lastDC, string[] hosts)
        {
            // if lastDC is accessable, just return it.
            if (lastDC != null && lastDC.Length > 0 &&
                ConnectorUtil.CanConnectDomain(lastDC, baseDn))
            {
                return lastDC;
            }

            // if any of candidate dc is accessable, just return it.
            if (hosts != null)
            {
                foreach (var host in hosts)
                {
                    if (ConnectorUtil.CanConnectDomain(host, baseDn))
                    {
                        return host;
                    }
                }
            }

            // if none candidate dc is accessalbe, just return closest dc using ad api.
            using (DirectoryEntry tempEntry = new DirSyncEntry(ConnectorUtil.Dn2Path(baseDn)))
            {
                return tempEntry.Options.GetCurrentServerName();
            }
        }

        /// <summary>
        /// Get bind path
        /// </summary>
        /// <param name="guid">guid of object</param>
        /// <param name="replica">the root dn of object</param>
        /// <returns>The bind path of object</returns>
        internal static string Guid2Path(Guid guid, AdReplica replica)
        {
            // ConnectorUtil.Guid2Dn turns the GUID bytes into a DN form, and replica.LdapPath
            // binds that form against the replica's server.
            return replica.LdapPath(ConnectorUtil.Guid2Dn(guid.ToByteArray()));
        }

        /// <summary>
        /// Judge whether container
        /// </summary>
        /// <param name="props">The props result from search</param>
        /// <returns>Whether Container </returns>
        internal static bool IsContainer(ResultPropertyCollection props)
        {
            IList<string> containerClasses = null;
            try
            {
                // The container class list comes from the schema; when reading it throws, the
                // error is logged and five common container classes are used so that
                // classification can go on.
                containerClasses = ConnectorUtil.ContainerClasses;
            }
            catch (Exception e)
            {
                Logger.Instance.Error(MessageId.GetContainerClassesFailed, "Failed to get container class list from schema. " +
                    "Error: {0}\r\nTrace: {1}", e.Message, e.StackTrace);
                containerClasses = new List<string>();
                containerClasses.Add("container");
                containerClasses.Add("organizationalunit");
                containerClasses.Add("country");
                containerClasses.Add("locality");
                containerClasses.Add("organization");
            }

            // Check Object Class
            if (props.Contains(ADUtil.ObjectClassAttr))
            {
                // objectClass holds several values, and a case-insensitive match on any one of
                // them makes the object a container; without objectClass in the results the answer
                // is false.
                foreach (object val in props[ADUtil.ObjectClassAttr])
                {
                    string objClass = (string)val;
                    foreach (string name in containerClasses)
                    {
                        if (objClass.Equals(name, StringComparison.OrdinalIgnoreCase))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Judge whether deleted
        /// </summary>
        /// <param name="props">The props result from search</param>
        /// <returns>Whether is deleted</returns>
        internal static bool IsObjectDeleted(ResultPropertyCollection props)
        {
            bool isDeleted = false;

            // A missing isDeleted attribute means a live object, hence the false default; only the
            // first value is read, and it must be a Boolean for the cast.
            if (props.Contains(ADUtil.IsDeletedAttr))
            {
                foreach (object val in props[ADUtil.IsDeletedAttr])
                {
                    isDeleted = (bool)val;
                    break;
                }
            }

            return isDeleted;
        }

        /// <summary>
        /// Get DN of Path
        /// </summary>
        /// <param name="path">The whole ldap path about object</param>
        /// <returns>The DN about object</returns>
        internal static string Path2DN(string path)
        {
            int i = path.IndexOf("//", StringComparison.CurrentCultureIgnoreCase);
            if (i >= 0)
            {
                path = path.Substring(i + 2);
            }

            string dn = path;

            bool find = false;
            bool escaped = false;

            // After an unescaped slash is seen, the next pass cuts the DN from the character after
            // it; with no such slash the whole remainder is the DN, as for "CN=x,DC=y".
            for (int idx = 0; idx < path.Length; idx++)
            {
                string s = path[idx].ToString();
                if (find)
                {
                    dn = path.Substring(idx);
                    break;
                }
                else if (escaped)
                {
                    escaped = false;
                    continue;
                }
                else if (s == "\\")
                {
                    escaped = true;
                    continue;
                }
                else
                {
                    find = (s == "/");
                }

            }

            // As in GetDN, escaped slashes become plain slashes in the returned DN.
            dn = dn.Replace(@"\/", "/");
            return dn;
        }
    }
}
