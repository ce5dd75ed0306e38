using System;
using System.DirectoryServices;
using Calranex.GarvaZo.Identity.CloudConnector.Common;

namespace Calranex.GarvaZo.Identity.DirSync.Service.Plugins.Avatar
{
    /// <summary>
    /// Avatar images held in an AD attribute, for example thumbnailPhoto; the pattern is the
    /// attribute name. The link is the LDAP path of the entry, and the image is read from it.
    /// </summary>
    internal class ADAvatarSource : IAvatarSource
    {
        public string BasePath { get; set; }

        public string Pattern { get; set; }

        public System.Collections.Generic.IEnumerable<string> ExtraAttributesInAd
        {
            get
            {
                return new[] { Pattern };
            }
        }

        public ADAvatarSource(string pattern, string basePath)
        {
            Pattern = pattern;
            BasePath = basePath;
        }

        public string GetAvatarLink(SearchResult result)
        {
            // Only entries whose search result carries the attribute have an image to load.
            if (!result.Properties.Contains(Pattern) || result.Properties[Pattern].Count == 0)
            {
                return null;
            }
            return result.Path;
        }

        public byte[] LoadImage(string sourceLink)
        {
            using (var entry = new DirSyncEntry(sourceLink))
            {
                return entry.Properties[Pattern].Value as byte[];
            }
        }
    }
}
