using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.IO;
using System.Text;
using System.Linq;
using Calranex.GarvaZo.Identity.CloudConnector.Common;
using Calranex.GarvaZo.Identity.DirSync.Common.Plugins;

namespace Calranex.GarvaZo.Identity.DirSync.Service.Plugins.Avatar
{
    /// <summary>
    /// Avatar plugin for CAC, which can synchronize user's avatar from cloud to AD attribute.
    /// </summary>
    public class AvatarPlugin : IDirSyncPlugin4Ad
    {
        /// <summary>
        /// Avatar name. Must be unique
        /// </summary>
        private const string NAME = "Avatar";

        /// <summary>
        /// Cache file name.
        /// </summary>
        internal const string CACHE_FILE = "DirSyncPluginAvatar.dll-cache.bin";
        /// <summary>
        /// File to save the failure entries during past synchronization
        /// </summary>
        internal const string FAILURE_ENTRIES_FILE = "DirSyncPluginAvatar.dll-failure.bin";

        /// <summary>
        /// Marker written at the start of the cache and failure files.
        /// </summary>
        private const string FILE_FORMAT = "AvatarPlugin-1";

        /// <summary>
        /// Key name for the avatar binary data. 
        /// </summary>
        private const string KEY_AVATAR = "___avatar___";
        /// <summary>
        /// Key name for the avatar binary hash. For bulk injection we should avoid injecting binary when it was there.
        /// </summary>
        private const string KEY_AVATAR_HASH = "___avatarHash___";
        /// <summary>
        /// GUID to indicate that this plugin is registered.
        /// </summary>
        private const string GUID = "DirSync-Avatar-14BCBA80-8359-480A-AB4F-3F7E62E034CC";

        /// <summary>
        /// Log prefix fixed for this plugin. Used for log searching.
        /// </summary>
        private const string LOG_PREFIX = "Avatar Plugin: ";
        /// <summary>
        /// Flag indicate whether this plugin get ready for fetching avatar. 
        /// Set to 'true' after at least one successful 'Init' operation.
        /// </summary>
        private bool _ready;
        /// <summary>
        /// Source type of avatar. Being decided during Init()
        /// </summary>
        private AvatarSourceType _type;

        /// <summary>
        /// DN to avatar source link, collected before the images are fetched.
        /// </summary>
        private Dictionary<string, string> _pendingLinks = new Dictionary<string, string>();
        /// <summary>
        /// Hash code cache for DN, also used for determine whether avatar had to be synchronized for a particular user
        /// </summary>
        private AvatarPluginCache _cache;
        /// <summary>
        /// Records of failure entries
        /// </summary>
        private Dictionary<string, string> _failures;

        private IAvatarSource _avatarSource;
        /// <summary>
        /// Lock of this plugin, any public methods which may change the instance status should have an lock protection.
        /// </summary>
        private readonly object _locker = new object();

        /// <summary>
        /// Cache a fixed size of dn and its avatar hash code, making sure that avatar will only be synchronized when necessary or just memory leak.
        /// </summary>
        [Serializable]
        private sealed class AvatarPluginCache 
        {
            /// <summary>
            /// Both maps start with room for 5000 entries so a typical run adds entries without
            /// repeated resizing; they still grow past that, as nothing caps their size.
            /// </summary>
            internal AvatarPluginCache() 
            {
                DnHashes = new Dictionary<string, int>(5000);
                GuidDns = new Dictionary<string, string>(5000);
            }

            /// <summary>
            /// Key is the full DN string as passed to FetchDatas, value is the truncated SHA1 of
            /// the last image handed on for it.
            /// </summary>
            internal Dictionary<string, int> DnHashes { get; private set; }

            /// <summary>
            /// Key is the lower-case GUID text taken from the DN; used to turn the binary GUIDs of
            /// failed entries back into a DN.
            /// </summary>
            internal Dictionary<string, string> GuidDns { get; private set; }
        }
    

        /// <summary>
        /// Constructor interface for DirSync deserialization.
        /// </summary>
        public AvatarPlugin() 
        {
            UiControl = new AvatarControl{Id = GUID};

        } 

        /// <summary>
        /// Constructor for test
        /// </summary>
        internal AvatarPlugin(bool ready)
        {
            _ready = ready;
            // Reads the cache and failure files from the plugin folder, so a test instance starts
            // with whatever state is on disk.
            LoadCache();

            _pendingLinks = new Dictionary<string, string>();
        }

        /// <summary>
        /// Get and format avatar data.
        /// </summary>
        public IEnumerable<ExtraAttribute> FetchDatas(string dn, System.DirectoryServices.SearchResult result)
        {
            // This overload only collects links; the image itself is loaded later by
            // FetchDatas(string dn), so it always returns null.
            if (!_ready || !IsUser(result))
            {
                // Not ready or no changes exported for this entry.
                return null;
            }

            var sourceLink = GetSourceLink(result);
            if (string.IsNullOrEmpty(sourceLink))
            {
                // No avatar for this user.
                return null;
            }

            lock (_locker)
            {
                // A later search result for the same DN replaces the earlier link, so only the
                // newest link is fetched.
                _pendingLinks[dn] = sourceLink;
            }

            return null;
        }

        /// <summary>
        /// Fetch datas for those modified entries.
        /// </summary>
        public IEnumerable<ExtraAttribute> FetchDatas(string dn)
        {
            // _avatarSource is only set by Init when the configuration is enabled, so the test
            // constructor alone never reaches a fetch.
            if (!_ready || _avatarSource == null)
            {
                // Not ready or no changes exported for this entry.
                return null;
            }

            string sourceLink;

            lock (_locker)
            {
                if (!_pendingLinks.TryGetValue(dn, out sourceLink))
                {
                    Logger.Instance.Debug(LOG_PREFIX + "Can't get source link for {0}", dn);
                    return null;
                }
                // Will be add again(if needed) when communicate with target AD.
                _pendingLinks.Remove(dn);
            }
            byte[] image;

            try
            {
                image = _avatarSource.LoadImage(sourceLink);
            }
            catch (Exception e)
            {
                Logger.Instance.Warn(MessageId.CannotConvertDirSyncAttr, LOG_PREFIX + "Get Avatar failed. \r\nuri: {0}\r\nMessage: {1}\r\nStackTrace: {2}", sourceLink, e.Message, e.StackTrace);
                // A thrown load, including a non-timeout WebException, is kept as a failure so the
                // entry is retried on a later run.
                RecordFailure(dn);
                return null;
            }

            // LoadAvatar returns null once retries run out or on a non-OK status; both count as
            // failures, not as 'no avatar'.
            if (image == null || image.Length == 0)
            {
                Logger.Instance.Debug(LOG_PREFIX + "No image data for AD entry '{0}' from uri '{1}'", dn, sourceLink);
                RecordFailure(dn);
                return null;
            }

            var hashCode = CalcHashCode(image);

            lock (_locker)
            {
                var guid = AvatarUtils.ExtractGuid(dn);
                if (guid != null)
                {
                    // Record this mapping, used when failure entries found, while the guid maybe changed. 
                    _cache.GuidDns[guid.ToLowerInvariant()] = dn;

                    // Removed with the GUID as extracted and lower-cased, so it clears a failure
                    // recorded under either spelling.
                    _failures.Remove(guid);
                    _failures.Remove(guid.ToLowerInvariant());
                }

                if (_cache.DnHashes.ContainsKey(dn))
                {
                    var previousCode = _cache.DnHashes[dn];
                    // An unchanged hash means the target already holds this image, so nothing is
                    // returned and the cache stays as it is.
                    if (previousCode == hashCode)
                    {
                        // No changes found, skip this one.
                        return null;
                    }
                }
                // The hash is stored before the target confirms the write;
                // HandleResultFailedEntries and HandleResultWholeFailure undo this when the write
                // fails.
                _cache.DnHashes[dn] = hashCode;
            }

            var data = new ExtraAttribute(KEY_AVATAR, new List<object> { image });

            var hashAttr = new ExtraAttribute(KEY_AVATAR_HASH, new List<int> { hashCode });

            // The hash attribute comes first, ahead of the image bytes.
            return new List<ExtraAttribute> { hashAttr, data };
        }

        public bool HasPendingDatas()
        {
            // Read without the lock, so the answer may lag a concurrent FetchDatas.
            return _pendingLinks.Any();
        }

        /// <summary>
        /// Check whether a SearchResult belongs to user or not.
        /// </summary>
        internal virtual bool IsUser(SearchResult result)
        {
            var resPropsDict = result.Properties;
            if (!resPropsDict.Contains("objectClass"))
            {
                return false;
            }

            // An entry counts as a user if any one of its objectClass values matches, in any
            // letter case.
            foreach (string s in resPropsDict["objectClass"])
            {
                if (s.Equals("user", StringComparison.OrdinalIgnoreCase)
                    || s.Equals("userProxy", StringComparison.OrdinalIgnoreCase)
                    || s.Equals("userProxyFull", StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }

        private int CalcHashCode(byte[] bs)
        {
            return AvatarUtils.ComputeHash(bs);
        }

        /// <summary>
        /// Extra attributes in AD for avatar sync.
        /// </summary>
        public IEnumerable<string> ExtraAttributesInAd 
        {
            get
            {
                if (_avatarSource == null)
                {
                    return new string[0];
                }

                return _avatarSource.ExtraAttributesInAd;
            }
        }

        /// <summary>
        /// Record failure entries which had failed to be deleted in the past synchronization.
        /// </summary>
        public void HandleResultFailedEntries(IEnumerable<byte[]> guids)
        {
            var removedCount = 0;
            lock (_locker)
            {
                foreach (var bytes in guids)
                {
                    // Hex of the raw bytes, lower case with no dashes, matching the keys GuidDns
                    // is filled with.
                    var guid = AvatarUtils.ToString4Guid(bytes);
                    string dn;
                    if (_cache.GuidDns.TryGetValue(guid, out dn) && dn != null)
                    {
                        // A GUID already in _failures, for example when it was recorded twice in
                        // a run, is overwritten with the current DN.
                        _failures[guid] = dn;
                        _cache.GuidDns.Remove(guid);
                        // Dropping the hash forces the next run to send the image again even when
                        // it has not changed.
                        if (_cache.DnHashes.Remove(dn))
                        {
                            removedCount++;
                        }
                    }
                    else
                    {
                        Logger.Instance.Warn(MessageId.CannotConvertDirSyncAttr, LOG_PREFIX + "No matched dn found for failure entry[guid={0}]", guid);
                    }
                }

                Logger.Instance.Info(MessageId.CannotConvertDirSyncAttr, LOG_PREFIX + "Remove {0} cached avatar images.", removedCount);
            }
        }

        private void RecordFailure(string dn)
        {
            // Returns null when the DN holds no '<GUID=' part; such a DN cannot be keyed and is
            // not recorded.
            var guid = AvatarUtils.ExtractGuid(dn);
            if (guid == null)
            {
                return;
            }
            lock (_locker)
            {
                _failures[guid] = dn;
            }
        }

        /// <summary>
        /// Reload cached values when whole failure.
        /// </summary>
        public void HandleResultWholeFailure()
        {
            lock (_locker)
            {
                // Discards the in-memory changes of this run by reloading the last saved files, so
                // every image sent this run is sent again.
                LoadCache();
            }
        }

        /// <summary>
        /// Remove all cache file.
        /// </summary>
        public void RemoveAllCaches()
        {
            lock (_locker)
            {
                _cache = new AvatarPluginCache();
                // Writes the empty cache to disk at once, so a restart also starts with no hashes.
                Complete();
            }
        }

        public IDictionary<byte[], string> GetFailureEntries()
        {
            Dictionary<byte[], string> res;
            lock (_locker)
            {
                res = new Dictionary<byte[], string>(_failures.Count);
                foreach (var pair in _failures)
                {
                    // Turns the hex key back into bytes, two hex digits per byte; "0a1b" gives {
                    // 0x0A, 0x1B }.
                    res[AvatarUtils.ToArray4Guid(pair.Key)] = pair.Value;
                }
            }

            return res;
        }

        public void RemoveAllFailureEntries()
        {
            _failures.Clear();
        }

        internal int CachedSize
        {
            get { return _cache == null || _cache.DnHashes == null ? 0 : _cache.DnHashes.Count; }
        }

        internal int FailureCount
        {
            get { return _failures == null ? 0 : _failures.Count; }
        }

        internal virtual string GetSourceLink(SearchResult result)
        {
            if (_avatarSource == null)
            {
                return string.Empty;
            }
            return _avatarSource.GetAvatarLink(result);
        }

        #region Properties

        public string Name { get { return NAME; } }

        public string Id { get { return GUID; } }

        /// <summary>
        /// Whether this plugin would be executed.
        /// </summary>
        public bool Enabled { get { return _ready; } }

        #endregion

        /// <remarks>Setting required admin right.</remarks>
        public void Init(IDictionary<string, string> configurations, bool fullSync, string basePath)
        {
            lock (_locker)
            {
                Logger.Instance.Info(MessageId.Downloading, LOG_PREFIX + "Initialize Avatar plugin...");

                string pattern;

                // Sets _ready, _type and pattern from the configuration; when not enabled the old
                // source and cache are left as they were.
                AvatarUtils.ParseDefinition(configurations, out _ready, out _type, out pattern);

                if (!_ready)
                {
                    Logger.Instance.Info(MessageId.CannotConvertDirSyncAttr, LOG_PREFIX + "Avatar had not been installed/configured/enabled");
                    return;
                }
                
                if (_type == AvatarSourceType.AD) 
                {
                    _avatarSource = new ADAvatarSource(pattern, basePath);
                }
                else
                {
                    _avatarSource = new WebAvatarSource(pattern, basePath);
                }

                _pendingLinks = new Dictionary<string, string>();
                // Reloads both files, which also replaces _failures from disk.
                LoadCache();

                if (fullSync)
                {
                    // A full sync resends every entry, so earlier failures are dropped instead of
                    // being carried forward.
                    _failures = new Dictionary<string, string>();
                }

                Logger.Instance.Info(MessageId.Downloading, LOG_PREFIX + "Refreshed Avatar plugin successfully. Cached {0} images, {1} failure records. Pattern: '{2}'",
                    CachedSize, FailureCount, pattern);
            }
        }

        public void Refresh()
        {
            lock (this)
            {
                LoadCache();
            }
        }

        internal void LoadCache()
        {
            lock (_locker)
            {
                // Set to null first so a missing, unreadable or wrong-format file always ends in
                // an empty cache, never in the old one.
                _cache = null;
                var path = GetCacheFileFullPath();
                if (File.Exists(path))
                {
                    using (var fo = File.OpenRead(path))
                    {
                        _cache = ReadCache(fo);
                    }
                }
                if (_cache == null)
                {
                    _cache = new AvatarPluginCache();
                }

                _failures = null;
                path = GetFailureFileFullPath();
                if (File.Exists(path))
                {
                    using (var fo = File.OpenRead(path))
                    {
                        _failures = ReadFailures(fo);
                    }
                }
                if (_failures == null)
                {
                    _failures = new Dictionary<string, string>();
                }
            }
        }

        /// <summary>
        /// Save caches.
        /// </summary>
        public void Complete()
        {
            lock (_locker)
            {
                SaveCaches();
                SaveFailures();
            }
        }

        private void SaveFailures()
        {
            var path = GetFailureFileFullPath();
            // The old file is deleted before writing, so a crash during the write leaves no cache
            // file and the next load starts empty.
            if (File.Exists(path))
            {
                File.Delete(path);
            }

            lock (_locker)
            {
                if (_failures != null)
                {
                    using (var fo = File.Create(path))
                    {
                        using (var writer = new BinaryWriter(fo, Encoding.UTF8))
                        {
                            writer.Write(FILE_FORMAT);
                            WriteStrings(writer, _failures);
                        }
                        Logger.Instance.Info(MessageId.CannotConvertDirSyncAttr, LOG_PREFIX + "Avatar Plugin recorded {0} failed entries", FailureCount);
                    }
                }
            }
        }

        private void SaveCaches()
        {
            var path = GetCacheFileFullPath();
            if (File.Exists(path))
            {
                File.Delete(path);
            }

            lock (_locker)
            {
                if (_cache != null)
                {
                    using (var fo = File.Create(path))
                    {
                        using (var writer = new BinaryWriter(fo, Encoding.UTF8))
                        {
                            writer.Write(FILE_FORMAT);
                            // Layout: format marker, entry count, then DN and hash pairs, then the
                            // GUID to DN map in WriteStrings form.
                            writer.Write(_cache.DnHashes.Count);
                            foreach (var pair in _cache.DnHashes)
                            {
                                writer.Write(pair.Key);
                                writer.Write(pair.Value);
                            }
                            WriteStrings(writer, _cache.GuidDns);
                        }
                        Logger.Instance.Info(MessageId.CannotConvertDirSyncAttr, LOG_PREFIX + "Avatar Plugin cached {0} images", CachedSize);
                    }
                }
            }
        }

        private static AvatarPluginCache ReadCache(Stream stream)
        {
            try
            {
                // leaveOpen is true because the caller's using block owns and closes the stream.
                using (var reader = new BinaryReader(stream, Encoding.UTF8, true))
                {
                    // Files without the current marker are ignored, so a changed layout is never
                    // read as data.
                    if (reader.ReadString() != FILE_FORMAT)
                    {
                        return null;
                    }

                    var cache = new AvatarPluginCache();
                    // A truncated file throws EndOfStreamException, an IOException, and yields
                    // null rather than a partial cache.
                    var count = reader.ReadInt32();
                    for (var n = 0; n < count; n++)
                    {
                        var dn = reader.ReadString();
                        cache.DnHashes[dn] = reader.ReadInt32();
                    }
                    ReadStrings(reader, cache.GuidDns);
                    return cache;
                }
            }
            catch (IOException)
            {
                return null;
            }
            catch (FormatException)
            {
                return null;
            }
        }

        private static Dictionary<string, string> ReadFailures(Stream stream)
        {
            try
            {
                using (var reader = new BinaryReader(stream, Encoding.UTF8, true))
                {
                    if (reader.ReadString() != FILE_FORMAT)
                    {
                        return null;
                    }

                    var failures = new Dictionary<string, string>();
                    ReadStrings(reader, failures);
                    return failures;
                }
            }
            catch (IOException)
            {
                return null;
            }
            catch (FormatException)
            {
                return null;
            }
        }

        private static void ReadStrings(BinaryReader reader, IDictionary<string, string> target)
        {
            var count = reader.ReadInt32();
            for (var n = 0; n < count; n++)
            {
                var key = reader.ReadString();
                target[key] = reader.ReadString();
            }
        }

        private static void WriteStrings(BinaryWriter writer, IDictionary<string, string> source)
        {
            writer.Write(source.Count);
            foreach (var pair in source)
            {
                writer.Write(pair.Key);
                // Null values are written as empty strings, because BinaryWriter.Write(string)
                // does not accept null.
                writer.Write(pair.Value ?? string.Empty);
            }
        }

        // resolve path for cache file
        private string GetCacheFileFullPath()
        {
            // The folder is created on demand so the later File.Create does not fail for a missing
            // directory.
            var pluginFolder = DynamicLoader.GetPluginFolder();
            if (!Directory.Exists(pluginFolder))
            {
                Directory.CreateDirectory(pluginFolder);
            }
            return Path.Combine(pluginFolder, CACHE_FILE);
        }

        private string GetFailureFileFullPath()
        {
            var pluginFolder = DynamicLoader.GetPluginFolder();
            if (!Directory.Exists(pluginFolder))
            {
                Directory.CreateDirectory(pluginFolder);
            }
            return Path.Combine(pluginFolder, FAILURE_ENTRIES_FILE);
        }

        #region IDirSyncPlugin Members

        public DirSyncPluginControl UiControl { get; private set; }

        #endregion
    }
}
