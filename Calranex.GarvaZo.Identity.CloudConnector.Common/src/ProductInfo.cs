/*
 * Holds fixed product names and version strings and derives two display strings from them.
 */
using System;

namespace Calranex.GarvaZo.Identity.CloudConnector.Common
{
    /// <summary>
    /// Utility class used to manage product info.
    /// </summary>
    public static class ProductInfo
    {
        public const string CompanyName = "Calranex Systems, Inc.";
        public const string ProductName = "Calranex Directory Connector";
        public const string Copyright = "Copyright (c) 2011 Calranex Systems, Inc.";
        public const string EventLogName = "Calranex Directory Connector";
        public const string EventLogNameV2 = "Calranex Cloud Connector";
        public const string APIVersion = "1.0.0.0";

        public const string AssemblyVersion = "0.1.0.0";
        public const string Rev = "@svnVersion@";
        /// <summary>
        /// Gives "(unknown)" whenever Rev ends in "@", and Rev itself otherwise.
        /// </summary>
        public static string Revision {
            get {
                if (Rev.EndsWith("@", StringComparison.Ordinal))
                    return "(unknown)";
                else
                    return Rev;
            }
        }
        public const string FileVersion = "0.1.0.0";
        public const string AssemblyInformationalVersion = "0.1.0.0";

        public const string CloudAdminConsole = "Calranex Administration Console";
        public static string FullVersion
        {
            get
            {
                string officialVersion = "0.1.0.0";
                if (officialVersion.EndsWith(".0", StringComparison.Ordinal))
                    officialVersion = officialVersion.Substring(0, officialVersion.Length - 2);

                return officialVersion + " b" + Revision;
            }
        }
    }
}
