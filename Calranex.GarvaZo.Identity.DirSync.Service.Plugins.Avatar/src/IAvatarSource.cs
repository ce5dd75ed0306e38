using System.Collections.Generic;
using System.DirectoryServices;

namespace Calranex.GarvaZo.Identity.DirSync.Service.Plugins.Avatar
{
    /// <summary>
    /// A source of avatar images: the link is taken from the search result of an entry, and the
    /// image is loaded from the link later.
    /// </summary>
    internal interface IAvatarSource
    {
        /// <summary>
        /// AD attributes the search must return for GetAvatarLink.
        /// </summary>
        IEnumerable<string> ExtraAttributesInAd { get; }

        /// <returns>The link of the entry's avatar, or null when it has none</returns>
        string GetAvatarLink(SearchResult result);

        byte[] LoadImage(string link);
    }
}
