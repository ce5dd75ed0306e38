/*
 * Static LDAP lookups against an AD LDS instance named only by host and port, with every path
 * built from BasePath plus a DN or RootDSE. ListAllPartitions and GetAllReplicas both find the
 * partitions container through GetPartitionContainerDn. That helper reads
 * configurationNamingContext from RootDSE and searches one level below it for the
 * crossRefContainer; both methods then search the crossRef objects one level under that container.
 * IsAccessable and CanAccess catch every exception and report false, while the two listing methods
 * let directory errors reach the caller. No state is kept between calls, and each method opens and
 * disposes its own entries.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Linq;

namespace Calranex.GarvaZo.Identity.DirSync.Common
{
    /// <summary>
    /// Lookups on an AD LDS instance at host:port: its application partitions (crossRef objects
    /// under the partitions container of the configuration partition) and the instances that hold
    /// a replica of one partition (msDS-NC-Replica-Locations of its crossRef).
    /// </summary>
    public static class AdLdsUtils
    {
        private const string ConfigurationNameAttr = "configurationNamingContext";
        private const string SchemaNameAttr = "schemaNamingContext";
        private const string ReplicaLocationsAttr = "msDS-NC-Replica-Locations";

        /// <summary>
        /// True when the partition is one of the rootDSE namingContexts of the instance; an
        /// instance that cannot be reached gives false.
        /// </summary>
        public static bool IsAccessable(string host, int port, string partitionDn)
        {
            try
            {
                using (DirectoryEntry de = new DirectoryEntry(BasePath(host, port) + "rootDSE"))
                {
                    // Both sides are upper-cased with the invariant culture, so "dc=a,dc=b"
                    // matches "DC=A,DC=B". The rest of the comparison is exact, so a DN written
                    // with spaces after its commas would not match.
                    string partitionStr = partitionDn.ToUpperInvariant();
                    foreach (string namingContext in de.Properties["namingContexts"])
                    {
                        if (namingContext.ToUpperInvariant().Equals(partitionStr))
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Binds to the partition root; any failure gives false.
        /// </summary>
        public static bool CanAccess(string host, int port, string partitionDn)
        {
            try
            {
                using (DirectoryEntry de = new DirectoryEntry(BasePath(host, port) + partitionDn))
                {
                    // Reading Properties makes the entry bind, so an unreachable instance or an
                    // unknown partition throws here and ends in the catch.
                    return de.Properties["distinguishedName"].Count > 0;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The application partitions of the instance; the configuration and schema partitions are
        /// left out.
        /// </summary>
        public static IEnumerable<string> ListAllPartitions(string host, int port)
        {
            string basePath = BasePath(host, port);
            // The set ignores case so that nCName values match the RootDSE names however either is
            // cased.
            HashSet<string> filterDns = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            using (DirectoryEntry rootDse = new DirectoryEntry(basePath + "RootDSE"))
            {
                filterDns.Add(rootDse.Properties[ConfigurationNameAttr].Value.ToString());
                filterDns.Add(rootDse.Properties[SchemaNameAttr].Value.ToString());
            }

            List<string> partitions = new List<string>();
            using (DirectoryEntry container = new DirectoryEntry(basePath + GetPartitionContainerDn(basePath)))
            using (DirectorySearcher searcher = new DirectorySearcher(container, "(objectClass=crossRef)", new[] { "nCName" }, SearchScope.OneLevel))
            using (SearchResultCollection results = searcher.FindAll())
            {
                foreach (SearchResult result in results)
                {
                    // A crossRef's nCName is the DN of the partition it describes; the
                    // configuration and schema crossRefs are dropped by the set check below.
                    string dn = result.Properties["nCName"][0].ToString();
                    if (!filterDns.Contains(dn))
                    {
                        partitions.Add(dn);
                    }
                }
            }
            return partitions;
        }

        /// <summary>
        /// One replica per NTDS settings object named in the partition's crossRef, with the host
        /// name of its server object and its LDAP port. Servers lacking either are skipped.
        /// </summary>
        public static IEnumerable<AdReplica> GetAllReplicas(string host, int port, string partitionDn)
        {
            string basePath = BasePath(host, port);
            List<AdReplica> allReplicas = new List<AdReplica>();
            List<string> dsas = new List<string>();
            using (DirectoryEntry container = new DirectoryEntry(basePath + GetPartitionContainerDn(basePath)))
            using (DirectorySearcher searcher = new DirectorySearcher(container))
            {
                searcher.SearchScope = SearchScope.OneLevel;
                // The filter selects the crossRef whose nCName equals partitionDn, and FindOne
                // keeps only the first match.
                searcher.Filter = "(&(objectClass=crossRef)(nCName=" + partitionDn + "))";
                searcher.PropertiesToLoad.Add(ReplicaLocationsAttr);
                SearchResult result = searcher.FindOne();
                // An unknown partition, or a crossRef with no replica locations, yields an empty
                // list rather than an error.
                if (result == null || !result.Properties.Contains(ReplicaLocationsAttr))
                {
                    return allReplicas;
                }
                // The values are DNs of NTDS settings objects. They are copied out so the searcher
                // is disposed before each server is bound below.
                dsas.AddRange(result.Properties[ReplicaLocationsAttr].Cast<object>().Select(v => v.ToString()));
            }

            foreach (string dsa in dsas)
            {
                using (DirectoryEntry serverEntry = new DirectoryEntry(basePath + dsa))
                using (DirectoryEntry serverComputer = serverEntry.Parent)
                {
                    if (!serverComputer.Properties.Contains("dNSHostName")
                        || !serverEntry.Properties.Contains("msDS-PortLDAP"))
                    {
                        continue;
                    }
                    allReplicas.Add(new AdReplica
                    {
                        Hostname = serverComputer.Properties["dNSHostName"][0].ToString(),
                        LdapPort = Convert.ToUInt16(serverEntry.Properties["msDS-PortLDAP"][0]),
                        BaseDn = partitionDn,
                        Type = AdReplicaType.ADLDS
                    });
                }
            }
            return allReplicas;
        }

        private static string GetPartitionContainerDn(string basePath)
        {
            using (DirectoryEntry entry = new DirectoryEntry(basePath + "RootDSE"))
            using (DirectoryEntry configuration = new DirectoryEntry(basePath + entry.Properties[ConfigurationNameAttr].Value))
            using (DirectorySearcher searcher = new DirectorySearcher(configuration, "(objectClass=crossRefContainer)", new[] { "distinguishedName" }, SearchScope.OneLevel))
            {
                // If the configuration partition holds no crossRefContainer, FindOne returns null
                // and this line throws, which propagates out of both listing methods.
                return searcher.FindOne().Properties["distinguishedName"][0].ToString();
            }
        }

        private static string BasePath(string host, int port)
        {
            return "LDAP://" + host + ":" + port + "/";
        }
    }
}
