/*
 * Static helpers for the avatar plugin: reading and saving its settings, either in a registry
 * subkey named avatar or in a string dictionary, downloading an image over HTTP with retries on
 * timeout, and converting GUID forms. The plugin keys failure records by GUID text, taken from a
 * DN by ExtractGuid or from bytes by ToString4Guid, and turns them back into bytes with
 * ToArray4Guid. ComputeHash gives the int it stores per DN to tell whether an image changed.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Security.Cryptography;
using System.Threading;
using Calranex.GarvaZo.Identity.CloudConnector.Common;
using Microsoft.Win32;

namespace Calranex.GarvaZo.Identity.DirSync.Service.Plugins.Avatar
{
    internal static class AvatarUtils
    {
        #region Registration Methods

        #region Configuration Keys

        /// <summary>
        /// 'enabled' used as key in registry, from which we get the value to indicate the enabled status.
        /// </summary>
        private const string KEY_ENABLED = "enabled";

        /// <summary>
        /// 'pattern' used as key in registry, from which we get the value to indicate the setting for avatars in directory.
        /// </summary>
        private const string KEY_PATTERN = "pattern";

        /// <summary>
        /// 'type' used as key to indicate avatar source in different kind of way.
        /// </summary>
        private const string KEY_TYPE = "type";

        #endregion

        /// <summary>
        /// 'YES' in string for true.
        /// </summary>
        private const string TRUE = "YES";

        /// <summary>
        /// 'NO' in string for false. 
        /// </summary>
        private const string FALSE = "NO";

        /// <summary>
        /// Single attempt: a retry count of zero means a timeout ends the download with null.
        /// </summary>
        public static byte[] LoadAvatar(string uri)
        {
            return LoadAvatar(uri, 0);
        }

        public static byte[] LoadAvatar(string uri, int retryCount4timeout)
        {
            return LoadAvatar(uri, null, retryCount4timeout, 0);
        }

        public static byte[] LoadAvatar(string uri, ICredentials avatarCredential, int retryCount4timeout)
        {
            return LoadAvatar(uri, avatarCredential, retryCount4timeout, 0);
        }

        /// <summary>
        /// Recursive worker: each timeout calls it again with triedCount one higher. With
        /// retryCount4timeout 3, the calls with triedCount 0 to 3 send requests and the call with 4
        /// returns null, so at most four requests are made. Non-timeout web errors are rethrown,
        /// and any HTTP status other than 200 or 408 yields null.
        /// </summary>
        private static byte[] LoadAvatar(string uri, ICredentials avatarCredential, int retryCount4timeout, int triedCount)
        {
            var request = (HttpWebRequest)WebRequest.Create(uri);
            if (avatarCredential != null)
            {
                request.Credentials = avatarCredential;
            }
            request.Proxy = NetworkUtil.GetSystemProxy();
            // Timeout is in milliseconds, so each request waits up to 30 seconds; the same value
            // sets the pause between retries.
            request.Timeout = 30000;

            if (triedCount > retryCount4timeout)
            {
                Logger.Instance.Info(MessageId.ExposeSensitiveInfo,
                    "Reach retry count '{0}' for uri '{1}'", retryCount4timeout, uri);
                return null;
            }

            // Only on retries: the pause is Timeout/10, 30000/10 = 3000 ms, before the request is
            // sent again.
            if (triedCount > 0)
            {
                Logger.Instance.Debug("Retry '#{0}' for uri: {1}", triedCount, uri);
                Thread.Sleep(request.Timeout/10);
            }

            try
            {
                using (var response = (HttpWebResponse) request.GetResponse())
                {
                    switch (response.StatusCode)
                    {
                        case HttpStatusCode.OK:
                            // Copies the body into memory in 8192-byte chunks and returns it
                            // whole; an empty body gives an empty array, which the plugin treats
                            // as no image.
                            var bs = new byte[BUFFER_SIZE];
                            using (var res = response.GetResponseStream())
                            {
                                using (var bufStream = new System.IO.BufferedStream(res))
                                {
                                    int bytesRead;
                                    using (var imageStream = new System.IO.MemoryStream())
                                    {
                                        while ((bytesRead = bufStream.Read(bs, 0, BUFFER_SIZE)) > 0)
                                        {
                                            imageStream.Write(bs, 0, bytesRead);
                                        }

                                        return imageStream.ToArray();
                                    }
                                }
                            }
                        // A 408 status is retried like a timeout.
                        case HttpStatusCode.RequestTimeout:
                            return LoadAvatar(uri, avatarCredential, retryCount4timeout, triedCount + 1);
                        default:
                            //Invalid status code
                            return null;
                    }
                }
            }
            catch (TimeoutException)
            {
                return LoadAvatar(uri, avatarCredential, retryCount4timeout, triedCount + 1);
            }
            catch (WebException e)
            {
                // GetResponse throws WebException for non-success statuses, so a 408 arrives here
                // through e.Response; code starts as OK so that an exception without a response is
                // retried only when its status is Timeout.
                var status = e.Status;
                var response = (HttpWebResponse) e.Response;
                var code = HttpStatusCode.OK;
                if (response != null)
                {
                    code = response.StatusCode;
                }
                if (status == WebExceptionStatus.Timeout || code == HttpStatusCode.RequestTimeout)
                {
                    return LoadAvatar(uri, avatarCredential, retryCount4timeout, triedCount + 1);
                }
                // Other failures propagate; the plugin's FetchDatas logs them and records the
                // entry as failed.
                throw;
            }
        }

        private const int BUFFER_SIZE = 8192;

        /// <summary>
        /// Calculate the SHA1 hash code.
        /// </summary>
        public static int ComputeHash(byte[] bs)
        {
            // SHA1 of the image, cut to its first four bytes read as an int in machine byte order.
            // Equal images always give equal values; different images only rarely collide, so it
            // serves as a change marker.
            var cryptoTransformSha1 =
                new SHA1CryptoServiceProvider();
            var hash = cryptoTransformSha1.ComputeHash(bs);
            
            return BitConverter.ToInt32(hash, 0);
        }

        private const string PREFIX_GUID = "<GUID=";

        /// <summary>
        /// Splits an extended DN on ';' and returns the first part starting with '&lt;GUID=', minus
        /// that prefix and its last character: '&lt;GUID=ab12&gt;;CN=x' gives 'ab12'. Returns null
        /// when no part has the prefix; the prefix match is case-sensitive and the result keeps its
        /// case.
        /// </summary>
        public static string ExtractGuid(string dn)
        {
            var split = dn.Split(';');
            foreach (var s in split)
            {
                if (s.StartsWith(PREFIX_GUID))
                {
                    return s.Substring(PREFIX_GUID.Length, s.Length - PREFIX_GUID.Length - 1);
                }
            }
            return null;
        }

        /// <summary>
        /// Hex text without dashes, lowercased: bytes 0A FF become '0aff'. FetchDatas also
        /// lowercases the GUIDs it maps, so lookups by this text can match.
        /// </summary>
        public static string ToString4Guid(byte[] bs)
        {
            return BitConverter.ToString(bs).Replace("-", "").ToLowerInvariant();
        }

        /// <summary>
        /// Inverse of ToString4Guid: reads two hex digits at each even index, so '0aff' gives 0A
        /// FF; the text must have even length.
        /// </summary>
        public static byte[] ToArray4Guid(string sguid)
        {
            return System.Linq.Enumerable.ToArray(
                System.Linq.Enumerable.Select(
                    System.Linq.Enumerable.Where(
                        System.Linq.Enumerable.Range(0, sguid.Length), x => x % 2 == 0), x => Convert.ToByte(sguid.Substring(x, 2), 16)));
        }

        /// <summary>
        /// Get whether the configurations has been defined.
        /// </summary>
        public static void ParseDefinition(out bool enabled, out string pattern)
        {
            // When the avatar subkey cannot be opened, both values count as empty and the result
            // is disabled. Unlike the dictionary overloads, this one does not trim the pattern.
            var key = GetKey4Avatar(false);

            var s = (key != null) ? (string)key.GetValue(KEY_ENABLED) : string.Empty;

            pattern = (key != null) ? (string)key.GetValue(KEY_PATTERN) : string.Empty;

            enabled = !string.IsNullOrEmpty(s) && s.Trim().ToUpper().Equals(TRUE) && !string.IsNullOrEmpty(pattern);
        }

        /// <summary>
        /// Stores the enum name as type and a trimmed pattern, with null becoming empty. No enabled
        /// entry is written, so parsing this dictionary alone reports disabled.
        /// </summary>
        public static IDictionary<string, string> ConstructConfiguration(AvatarSourceType type, string pattern)
        {
            pattern = pattern ?? string.Empty;
            pattern = pattern.Trim();

            var dic = new Dictionary<string, string>();
            dic[KEY_TYPE] = type.ToString();
            dic[KEY_PATTERN] = pattern;
            return dic;
        }

        /// <summary>
        /// A null dictionary counts as empty; TryGetValue sets pattern to null when the key is
        /// missing, which the IsNullOrEmpty checks cover.
        /// </summary>
        public static void ParseDefinition(IDictionary<string, string> configurations, out bool enabled, out string pattern)
        {
            configurations = configurations ?? new Dictionary<string, string>();
            
            pattern = string.Empty;

            configurations.TryGetValue(KEY_PATTERN, out pattern);

            if (!string.IsNullOrEmpty(pattern))
            {
                pattern = pattern.Trim();
            }

            string v = null;
            enabled = configurations.TryGetValue(KEY_ENABLED, out v) && v.Trim().ToUpperInvariant().Equals(TRUE)
                          && !string.IsNullOrEmpty(pattern);
        }

        /// <summary>
        /// Type falls back to Web when unset. A set type must be an exact enum name after trimming,
        /// such as 'AD', because this Enum.Parse call is case-sensitive and throws on any other
        /// text.
        /// </summary>
        public static void ParseDefinition(IDictionary<string, string> configurations, 
            out bool enabled, out AvatarSourceType type, out string pattern) 
        {
            configurations = configurations ?? new Dictionary<string, string>();

            type = AvatarSourceType.Web;

            pattern = string.Empty;

            var v4t = string.Empty; 
            configurations.TryGetValue(KEY_TYPE, out v4t);

            if (!string.IsNullOrEmpty(v4t))
            {
                type = (AvatarSourceType)Enum.Parse(typeof(AvatarSourceType), v4t.Trim());
            }

            configurations.TryGetValue(KEY_PATTERN, out pattern);

            if (!string.IsNullOrEmpty(pattern))
            {
                pattern = pattern.Trim();
            }

            string v4e;
            enabled = configurations.TryGetValue(KEY_ENABLED, out v4e) && v4e.Trim().ToUpperInvariant().Equals(TRUE)
                          && !string.IsNullOrEmpty(pattern);
        }

        /// <summary>
        /// Save config for avatar.
        /// </summary>
        public static void SaveDefinition(bool enabled, string pattern)
        {
            // Creates the avatar subkey if absent; when the service key is unavailable, nothing is
            // saved and no error is raised. Only enabled, written as YES or NO, and pattern are
            // stored.
            var key = GetKey4Avatar(true);
            if (key == null)
            {
                return;
            }

            key.SetValue(KEY_ENABLED, enabled ? TRUE : FALSE);
            key.SetValue(KEY_PATTERN, pattern);
        }

        /// <summary>
        /// Text for user chioce: sync avatar from AD
        /// </summary>
        private const string AD_ATTRIBUTE = "AD attribute";
        /// <summary>
        /// Text for user choice: sync avatar from resource server.
        /// </summary>
        private const string RESOURCE_SERVER = "Resource server";

        /// <summary>
        /// Maps a source type to the text shown to the user. ToAvatarSourceType maps that text
        /// back, turning any unknown text into Web, the same default ParseDefinition uses.
        /// </summary>
        public static string ToAvatarSoureChoice(AvatarSourceType type) 
        {
            switch (type)
            {
                case AvatarSourceType.AD:
                    return AD_ATTRIBUTE;
                case AvatarSourceType.Web:
                    return RESOURCE_SERVER;
                default:
                    return String.Empty;
            }
        }

        public static AvatarSourceType ToAvatarSourceType(string choice) 
        {
            switch (choice)
            {
                case AD_ATTRIBUTE:
                    return AvatarSourceType.AD;
                case RESOURCE_SERVER:
                    return AvatarSourceType.Web;
                default:
                    return AvatarSourceType.Web;
            }
        }

        /// <summary>
        /// Opens the avatar subkey with write access; returns null when the service key is missing,
        /// or when the subkey is missing and createIfAbsent is false.
        /// </summary>
        private static RegistryKey GetKey4Avatar(bool createIfAbsent) 
        {
            var key = Config.RegKey4DirSyncService;
            if (key == null)
            {
                return null;
            }
            var def = key.OpenSubKey("avatar", true);
            if (def == null)
            {
                if (createIfAbsent)
                {
                    def = key.CreateSubKey("avatar", RegistryKeyPermissionCheck.ReadWriteSubTree);
                }
            }
            return def;
        }

        #endregion
    }
}
