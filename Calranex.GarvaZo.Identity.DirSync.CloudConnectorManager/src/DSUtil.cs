using System;
using System.Collections.Generic;
using Calranex.GarvaZo.Identity.ConnectorService.Management;
using Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager.Properties;

namespace Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager
{
    /// <summary>
    /// Reads of a domain's sync policy and of its statistics for the dashboard and the object
    /// selection tab; object types ("User", "Group", "UserProxy") are compared without regard to
    /// case. These take the management library's types, which DirSync.Common (referenced by that
    /// library) cannot name; in this namespace the simple name DSUtil finds this class.
    /// </summary>
    internal static class DSUtil
    {
        /// <summary>
        /// Null when the policy has no criteria for the object type.
        /// </summary>
        internal static IObjectSelectionCriteria GetObjectSelectionCriteria(IDomainSyncPolicy domainSyncPolicy, string objectType)
        {
            foreach (IObjectSelectionCriteria criteria in domainSyncPolicy.ObjectSelectionCriteria)
            {
                if (string.Equals(criteria.ObjectType, objectType, StringComparison.OrdinalIgnoreCase))
                {
                    return criteria;
                }
            }
            return null;
        }

        /// <summary>
        /// Null when the object type is not synchronized; an enabled type without a filter gives an
        /// empty string.
        /// </summary>
        internal static string GetFilter(IDomainSyncPolicy domainSyncPolicy, string objectType)
        {
            IObjectSelectionCriteria criteria = GetObjectSelectionCriteria(domainSyncPolicy, objectType);
            if (criteria == null || !criteria.Enabled)
            {
                return null;
            }
            return criteria.Filter ?? string.Empty;
        }

        /// <summary>
        /// The display name of an object type, for example "Users" for "User"; other types are
        /// shown as they are named.
        /// </summary>
        internal static string ObjectsDisplay(string objectType)
        {
            if (string.Equals(objectType, "User", StringComparison.OrdinalIgnoreCase))
            {
                return Resources.Users;
            }
            if (string.Equals(objectType, "Group", StringComparison.OrdinalIgnoreCase))
            {
                return Resources.Groups;
            }
            if (string.Equals(objectType, "UserProxy", StringComparison.OrdinalIgnoreCase))
            {
                return Resources.UserProxies;
            }
            return objectType;
        }

        /// <summary>
        /// Null when the statistics hold no count for the object type.
        /// </summary>
        internal static uint? GetObjectCount(IList<IObjectCount> objectCounts, string objectType)
        {
            foreach (IObjectCount objectCount in objectCounts)
            {
                if (string.Equals(objectCount.ObjectType, objectType, StringComparison.OrdinalIgnoreCase))
                {
                    return objectCount.Count;
                }
            }
            return null;
        }
    }
}
