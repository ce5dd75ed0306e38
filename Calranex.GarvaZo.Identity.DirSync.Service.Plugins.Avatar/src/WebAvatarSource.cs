/*
 * Avatar source that builds an image URL per directory entry from an AvatarPattern and downloads
 * it over HTTP with the avatar credential. GetAvatarLink supplies the link the plugin keeps per
 * DN, and LoadImage later fetches from it. ExtraAttributesInAd names the one attribute the pattern
 * reads so that it can be requested.
 */
using System;
using System.DirectoryServices;
using Calranex.GarvaZo.Identity.CloudConnector.Common;

namespace Calranex.GarvaZo.Identity.DirSync.Service.Plugins.Avatar
{
    internal class WebAvatarSource : IAvatarSource
    {
        public string BasePath { get; set; }
        
        public string Pattern { get; set; }

        private readonly static string CNAttr = "CN";

        private AvatarPattern _pattern;

        public System.Collections.Generic.IEnumerable<string> ExtraAttributesInAd 
        {
            get
            {
                // _pattern is null when the constructor caught an invalid pattern, and this
                // property then returns no attributes.
                if (_pattern == null || string.IsNullOrEmpty(_pattern.Attr))
                {
                    return new string[0];
                }

                return new [] { _pattern.Attr };
            }
        }

        /// <summary>
        /// Any exception from parsing the pattern, such as an invalid regular expression, is logged
        /// and leaves _pattern null; GetAvatarLink then returns null for every entry.
        /// </summary>
        public WebAvatarSource(string pattern, string basePath)
        {
            Pattern = pattern;
            BasePath = basePath;
            try
            {
                _pattern = new AvatarPattern(pattern);
            }
            catch (Exception e)
            {
                Logger.Instance.Error(MessageId.CannotFindCredential, "Invalid avatar url pattern.\n\tMessage: {0}\n\tStackTrace: {1}", e.Message, e.StackTrace);
            }
        }

        public string GetAvatarLink(SearchResult result) 
        {
            if (_pattern == null)
            {
                return null;
            }

            // A pattern without braces gives the same fixed URL for every user.
            if (!_pattern.IsReg)
            {
                return _pattern.OriginalPattern;
            }

            var resPropsDict = result.Properties;
            if (!resPropsDict.Contains(_pattern.Attr))
            {
                // CN is matched ignoring case; when it is absent from the properties, it is taken
                // from ADUtil.GetCN instead.
                if (_pattern.Attr.Equals(CNAttr, StringComparison.CurrentCultureIgnoreCase))
                {
                    var cn = ADUtil.GetCN(result);
                    if (!string.IsNullOrEmpty(cn))
                    {
                        return _pattern.ConstructUri(cn);
                    }
                }

                return null;
            }

            // Only the first non-blank value is used, trimmed. ConstructUri returns null when the
            // regex does not match it, and the entry then gets no link.
            var enumerator = resPropsDict[_pattern.Attr].GetEnumerator();
            while (enumerator.MoveNext())
            {
                var val = enumerator.Current.ToString().Trim();
                if (!string.IsNullOrEmpty(val))
                {
                    return _pattern.ConstructUri(val);
                }
            }

            return null;
        }

        public byte[] LoadImage(string sourceLink) 
        {
            var cred = NetworkUtil.GetAvatarCredential();
            // Retry count 3 allows up to four requests when the server times out.
            return AvatarUtils.LoadAvatar(sourceLink, cred, 3);
        }
    }
}
