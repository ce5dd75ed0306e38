using System.Collections.Generic;
using System.DirectoryServices;
using Calranex.GarvaZo.Identity.DirSync.Common.Plugins;

namespace Calranex.GarvaZo.Identity.DirSync.Service
{
    /// <summary>
    /// AD-side plugin. LdifWriter calls FetchDatas once per entry and only when Enabled is true. A
    /// null result means no extra attributes.
    /// </summary>
    public interface IDirSyncPlugin4Ad : IDirSyncPlugin
    {
        /// <param name="dn">The distinguished name in AD, used to identify the SearchResult</param>
        /// <param name="result">search result of the entry</param>
        /// <returns>A set of data objects to report as extra attributes with entries in ldif</returns>
        IEnumerable<ExtraAttribute> FetchDatas(string dn, SearchResult result);

        /// <returns>true if there is any pending during current sync</returns>
        bool HasPendingDatas();

        IEnumerable<string> ExtraAttributesInAd { get; }
    }
}
