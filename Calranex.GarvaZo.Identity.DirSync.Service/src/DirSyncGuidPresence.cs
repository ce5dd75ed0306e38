/*
 * Keeps, per domain, the set of directory object GUIDs seen during a sync and persists it as a
 * folded text file beside a properties file holding the sync cookie, file size and digest that
 * must match before the cache is reused. Only one instance may be registered at a time through the
 * static curGP. Server batches arrive through the static ProcessGuids, which appends them to that
 * instance's file and, on the last batch, writes the properties file and releases the
 * registration. Files come in a current -0 and a previous -1 generation, which LoadGuids and
 * ResetGuids reload before UpdateGUIDCache checks searched objects against the set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Globalization;
using System.IO;
using Calranex.GarvaZo.Identity.CloudConnector.Common;
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;
 using Calranex.GarvaZo.Identity.DirSync.Common;

namespace Calranex.GarvaZo.Identity.DirSync.Service
{
    sealed class DirSyncGuidPresence : IDisposable
    {
// ReSharper disable InconsistentNaming
        const string CookieLabel = "cookie=";
        /// <summary>
        /// Labels of the properties file written by OutputPropFile; ReadGuidPropFile matches them
        /// case-insensitively, and the cookie value is Base64 while the digest value is hex.
        /// </summary>
        const string DigestLabel = "digest=";
        const string SizeLabel = "size=";
// ReSharper restore InconsistentNaming

        static DirSyncGuidPresence curGP;
        /// <summary>
        /// Set when a server GUID list completes in ProcessGuids and cleared only by ClearGotGuids;
        /// it lets a full sync keep the files that list produced and lets an empty saved cookie
        /// count as a match in CookiesEqual.
        /// </summary>
        static bool gotGuids;
        /// <summary>
        /// Set by SetGuidPresenceInfo; the cookie heads a newly created GUID file and is written to
        /// the properties file when the list completes.
        /// </summary>
        private byte[] curCookie;
        private string curTask;
        /// <summary>
        /// Maps each boxed Guid to its present flag: entries loaded from a cache start false,
        /// entries added during a full sync start true.
        /// </summary>
        private readonly Hashtable guids = new Hashtable();
        /// <summary>
        /// Filled only during an incremental sync, with live objects the loaded cache did not
        /// contain.
        /// </summary>
        private readonly List<Guid> newGuids = new List<Guid>();
        private string domainName;
        private bool isFullSync;

        /// <summary>
        /// Registers this instance as the single active one; constructing a second before Dispose,
        /// ProcessGuids completion or ClearGotGuids throws. On a full sync the current-generation
        /// files are deleted unless a server GUID list has completed since gotGuids was last
        /// cleared, so a completed list survives for LoadGuids.
        /// </summary>
        internal DirSyncGuidPresence(string domainName, bool fullSync)
        {
            if (curGP != null)
            {
                throw new DirSyncException("Already processing Guid");
            }

            isFullSync = fullSync;
            this.domainName = domainName;

            if (fullSync)
            {
                if (!gotGuids)
                {
                    RemoveCurrent();
                }
            }
            curGP = this;
        }

        internal string DomainName
        {
            get { return domainName; }
        }

        internal List<Guid> NewGuids
        {
            get { return newGuids; }
        }

        public void Dispose()
        {
            // Releases the registration only while it still belongs to this instance, so disposing
            // an instance that ProcessGuids or ClearGotGuids already released does not drop a
            // newer one.
            if (curGP == this)
            {
                curGP = null;
            }
        }

        /// <summary>
        /// Forgets any completed server list and drops the registration without disposing the
        /// instance, so the next constructor will not throw.
        /// </summary>
        internal static void ClearGotGuids()
        {
            gotGuids = false;
            curGP = null;
        }

        /// <summary>
        /// Handles one UpdateGUIDMessage batch for the registered instance, whose domain must match
        /// the message. The batch is written to disk before the return code is checked: an existing
        /// GUID file has the GUIDs appended, otherwise a new file is started with the dn and cookie
        /// header. ok finishes the list, moreDataExpected waits for more batches, and any other
        /// code throws after the batch is already on disk.
        /// </summary>
        internal static void ProcessGuids(ServiceMessageType m)
        {
            // The casts throw InvalidCastException if the message carries other item types.
            var dssm = (DirSyncServiceMessageType)m.Item;
            var gm = (UpdateGUIDMessage)dssm.Item;
            if (curGP == null || curGP.domainName != gm.domainName)
            {
                Logger.Instance.Debug("ProcessGuids curGP: {0} domain: {1}", curGP, gm.domainName);
                throw new DirSyncException("Unexpected UpdateGUIDMessage");
            }
            if (m.serviceInformation == null)
            {
                throw new DirSyncException("Service information unexpectedly null");
            }
            var fi = new FileInfo(curGP.GuidFile);
            if (fi.Exists)
            {
                if (gm.guid != null)
                {
                    using (var sw = fi.AppendText())
                    {
                        foreach (var g in gm.guid)
                        {
                            var ss = Convert.ToBase64String(g);
                            sw.WriteLine("guid:: " + ss);
                        }
                    }
                }
            }
            else
            {
                using (var sw = fi.CreateText())
                {
                    sw.WriteLine("dn: GUID");
                    // A null cookie is written as an empty value, the same way OutputPropFile
                    // writes it.
                    string ss = curGP.curCookie == null ? string.Empty : Convert.ToBase64String(curGP.curCookie);
                    sw.WriteLine("cookie:: " + ss);
                    if (gm.guid != null)
                    {
                        foreach (var b in gm.guid)
                        {
                            ss = Convert.ToBase64String(b);
                            sw.WriteLine("guid:: " + ss);
                        }
                    }
                }
            }
            const ReturnCode rcExpected = ReturnCode.ok;
            if (m.serviceInformation.code == rcExpected)
            {
                Logger.Instance.Debug("ProcessGuids complete");
                // The properties file is computed from the finished GUID file; clearing curGP
                // afterwards frees the slot for a new instance, while gotGuids keeps the result
                // usable by a later full sync.
                curGP.OutputPropFile(curGP.curCookie);
                gotGuids = true;
                curGP.curTask = null;
                curGP.curCookie = null;
                curGP = null;
            }
            else if (m.serviceInformation.code == ReturnCode.moreDataExpected)
            {
                Logger.Instance.Debug("ProcessGuids more guids expeced");
            }
            else
            {
                throw new DirSyncException("Unexpected Service information code: " + m.serviceInformation.code);
            }
        }

        /// <summary>
        /// Duplicates are ignored, so the flag from the first add stays until MarkPresent changes
        /// it.
        /// </summary>
        internal void AddGuid(Guid guid, bool present)
        {
            if (!IsPresent(guid))
            {
                guids.Add(guid, present);
            }
        }

        internal IDictionaryEnumerator GetEnumerator()
        {
            return guids.GetEnumerator();
        }

        /// <summary>
        /// An unknown GUID reports false.
        /// </summary>
        internal bool IsMarkedPresent(Guid guid)
        {
            return guids.Contains(guid) && (bool)guids[guid];
        }

        internal bool IsPresent(Guid guid)
        {
            return guids.Contains(guid);
        }

        /// <summary>
        /// Changes the flag only for a GUID already in the set and reports whether it was found; an
        /// unknown GUID is not added.
        /// </summary>
        internal bool MarkPresent(Guid guid)
        {
            if (guids.Contains(guid))
            {
                guids[guid] = true;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Rewrites the current-generation files from the in-memory set, writing every GUID
        /// whatever its flag. The cookie must not be null, since Convert.ToBase64String throws on
        /// null. The using block closes the writer before OutputPropFile runs, so the recorded size
        /// and digest cover the whole file.
        /// </summary>
        internal void OutputGUIDS(byte[] cookie)
        {
            IDictionaryEnumerator ge = GetEnumerator();
            string ss = null;
            RemoveCurrent();
            var fi = new FileInfo(GuidFile);
            using (StreamWriter sw = fi.CreateText())
            {
                sw.WriteLine("dn: GUID");
                ss = Convert.ToBase64String(cookie);
                sw.WriteLine("cookie:: " + ss);
                while (ge.MoveNext())
                {
                    var g = (Guid)ge.Entry.Key;
                    // ToByteArray matches the new Guid(bytes) used in ReadCacheGUIDS, so GUIDs
                    // round-trip through the file.
                    var ba = g.ToByteArray();
                    ss = Convert.ToBase64String(ba);
                    sw.WriteLine("guid:: " + ss);
                }
            }

            OutputPropFile(cookie);
        }

        internal void RemoveGuid(Guid guid)
        {
            guids.Remove(guid);
        }

        internal void RemovePrev()
        {
            Util.RemoveFile(PrevGuidFile);
            Util.RemoveFile(PrevGuidPropFile);
        }

        /// <summary>
        /// Starts or ends the server task whose GUID list ProcessGuids records. A non-null task is
        /// refused while another is still set: after task A, asking for B returns false. A null
        /// task always succeeds, deletes the current-generation files and clears curTask.
        /// </summary>
        internal bool SetGuidPresenceInfo(string task, byte[] cookie)
        {
            if (task != null && curTask != null)
            {
                Logger.Instance.Debug("SetGuidPresenceInfo set for {0} when still processing {1}", task, curTask);
                return false;
            }

            Logger.Instance.Debug("SetGuidPresenceInfo processing: {0}", domainName);
            if (task == null)
            {
                RemoveCurrent();
            }
            curTask = task;
            curCookie = cookie;
            return true;
        }

        /// <summary>
        /// Tries the current generation, then the previous one, and returns whether the set was
        /// filled from a verified cache; loaded GUIDs start with the flag false.
        /// </summary>
        internal bool LoadGuids(byte[] startCookie)
        {
            long size = 0;
            byte[] digest = null;
            byte[] cookie = null;

            var gotCache = false;
            var removed = false;

            if (Util.FileExists(GuidPropFile) && ReadGuidPropFile(GuidPropFile, ref size, ref digest, ref cookie))
            {
                // A match moves the current pair into the previous slot, deleting the old previous
                // pair first, and loads it from there.
                if (CookiesEqual(cookie, startCookie))
                {
                    RemovePrev();
                    Util.RenameFile(GuidFile, PrevGuidFile);
                    Util.RenameFile(GuidPropFile, PrevGuidPropFile);
                    // removed blocks the fallback below, because after the move the previous pair
                    // is the one that just failed to load.
                    removed = true;
                    gotCache = ReadCacheGUIDS(PrevGuidFile, size, digest);
                }
                else
                {
                    Logger.Instance.Debug("Last cookie did not match");
                }

                if (gotCache)
                {
                    Logger.Instance.Debug("Using most recent guid cache.");
                }
                else
                {
                    Logger.Instance.Debug("Ignoring most recent guid cache.");
                }
            }

            // ReadGuidPropFile returns true only when all four entries were found, so size, digest
            // and cookie are fresh even if the first attempt left partial values in them.
            if (!gotCache && !removed && Util.FileExists(PrevGuidPropFile) && ReadGuidPropFile(PrevGuidPropFile, ref size, ref digest, ref cookie))
            {
                // The previous generation needs an exact cookie match; the empty-cookie case of
                // CookiesEqual does not apply here.
                if (ConnectorUtil.IsEqual(cookie, startCookie))
                {
                    RemoveCurrent();
                    removed = true;
                    gotCache = ReadCacheGUIDS(PrevGuidFile, size, digest);
                }

                if (gotCache)
                {
                    Logger.Instance.Debug("Using previous guid cache.");
                }
                else
                {
                    Logger.Instance.Debug("Ignoring previous guid cache.");
                }
            }
            return gotCache;
        }

        /// <summary>
        /// Empties both in-memory sets. A full sync needs no cache and returns true at once; an
        /// incremental sync reloads only from the previous generation, and only on an exact cookie
        /// match, otherwise returning false with the sets empty.
        /// </summary>
        internal bool ResetGuids(byte[] startCookie)
        {
            guids.Clear();
            newGuids.Clear();
            if (!isFullSync)
            {
                long size = 0;
                byte[] digest = null;
                byte[] cookie = null;

                var gotCache = false;
                if (Util.FileExists(PrevGuidPropFile) && ReadGuidPropFile(PrevGuidPropFile, ref size, ref digest, ref cookie) && ConnectorUtil.IsEqual(cookie, startCookie))
                {
                    gotCache = ReadCacheGUIDS(PrevGuidFile, size, digest);
                }

                return gotCache;
            }
            return true;
        }

        /// <summary>
        /// Checks one object found by the directory search against the set. In a full sync each
        /// live object not yet present is added as present, and the result is always true. In an
        /// incremental sync an unknown GUID returns false and, if live, is queued in NewGuids, so
        /// an unknown live object gives false and one NewGuids entry; a known deleted object is
        /// removed and returns true.
        /// </summary>
        internal bool UpdateGUIDCache(Guid guid, ResultPropertyCollection props)
        {
            bool ret = true;

            bool isDeleted = ADUtil.IsObjectDeleted(props);

            if (isFullSync)
            {
                if (!isDeleted && !IsPresent(guid))
                {
                    AddGuid(guid, true);
                }
            }
            else
            {
                if (!IsPresent(guid))
                {
                    ret = false;
                    if (!isDeleted)
                    {
                        newGuids.Add(guid);
                    }
                }
                else if (isDeleted)
                {
                    RemoveGuid(guid);
                }
            }

            return ret;
        }

        private static bool CookiesEqual(byte[] saveCookie, byte[] startCookie)
        {
            // An empty saved cookie, which OutputPropFile writes for a null cookie, matches only
            // after a server GUID list has completed.
            return ConnectorUtil.IsEqual(saveCookie, startCookie) || (saveCookie.Length == 0 && gotGuids);
        }

        /// <summary>
        /// Parses key=value lines: blank lines are skipped, unrecognized lines are logged and
        /// ignored, and a repeated label overwrites the earlier value. Returns true only when the
        /// cookie, size and digest labels and the exact line version=1 were all seen. Invalid
        /// Base64 or a non-numeric size throws FormatException rather than returning false.
        /// </summary>
        private static bool ReadGuidPropFile(string path, ref long size, ref byte[] digest, ref byte[] cookie)
        {
            var gotSize = false;
            var gotDigest = false;
            var gotCookie = false;
            var versionCorrect = false;
            using (var sr = new StreamReader(path))
            {
                string line;
                while ((line = sr.ReadLine()) != null)
                {
                    if (!string.IsNullOrEmpty(line))
                    {
                        if (line.StartsWith(CookieLabel, StringComparison.OrdinalIgnoreCase))
                        {
                            cookie = Convert.FromBase64String(line.Substring(CookieLabel.Length).Trim());
                            gotCookie = true;
                        }
                        else if (line.StartsWith(SizeLabel, StringComparison.OrdinalIgnoreCase))
                        {
                            size = long.Parse(line.Substring(SizeLabel.Length), CultureInfo.InvariantCulture);
                            gotSize = true;
                        }
                        else if (line.StartsWith(DigestLabel, StringComparison.OrdinalIgnoreCase))
                        {
                            digest = Util.ToByteArray(line.Substring(DigestLabel.Length).Trim());
                            gotDigest = true;
                        }
                        else if (line == "version=1")
                        {
                            versionCorrect = true;
                        }
                        else
                        {
                            Logger.Instance.Warn(MessageId.BAD_READ_GUID_PROP, "Bad line while reading guid prop file: {0}", line);
                        }
                    }
                }
            }

            if (gotSize && gotDigest && gotCookie && versionCorrect)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Writes version, cookie, byte length and hex digest of the current GUID file in the form
        /// ReadGuidPropFile expects. The GUID file must already be closed, because File.OpenRead
        /// shares it only for reading.
        /// </summary>
        private void OutputPropFile(byte[] cookie)
        {
            long size;
            byte[] digest;
            var fi = new FileInfo(GuidFile);
            using (var fs = File.OpenRead(GuidFile))
            {
                digest = DirSyncDigest.Compute(fs);
                // Length is the file's size whatever position the digest pass left the stream at.
                size = fs.Length;
                fi = new FileInfo(GuidPropFile);
                using (var sw = fi.CreateText())
                {
                    string ss = cookie == null ? string.Empty : Convert.ToBase64String(cookie);
                    sw.WriteLine("version=1");
                    sw.WriteLine(CookieLabel + ss);
                    sw.WriteLine(SizeLabel + size);
                    ss = ConnectorUtil.HexString(digest);
                    sw.WriteLine(DigestLabel + ss);
                }
            }
        }

        /// <summary>
        /// Replaces the set with the GUIDs in path, each flagged not present, but only once the
        /// file's length and digest match the properties file; either mismatch returns false with
        /// the set empty. Only IOException is caught, so a malformed GUID line throws with the set
        /// partly filled.
        /// </summary>
        private bool ReadCacheGUIDS(string path, long fileSize, byte[] expectedDigest)
        {
            Logger.Instance.Debug("ReadCacheGUIDS: begin");
            var ret = true;
            guids.Clear();
            try
            {
                using (var fs = File.OpenRead(path))
                {
                    if (fs.Length != fileSize)
                    {
                        Logger.Instance.Warn(MessageId.GUID_CACHE_BAD_LENGTH, "File {0} length : {1} does not match {2}", path, fs.Length, fileSize);
                        return false;
                    }
                    var digest = DirSyncDigest.Compute(fs);
                    if (!ConnectorUtil.IsEqual(expectedDigest, digest))
                    {
                        Logger.Instance.Warn(MessageId.GUID_CACHE_BAD_CHECKSUM, "Checksum of {0} is incorrect. Guid cache needs to be regenerated.", path);
                        return false;
                    }
                    // Parsing restarts at offset 0 whatever position the digest pass left the
                    // stream at.
                    fs.Seek(0, SeekOrigin.Begin);
                    var sr = new StreamReader(fs);
                    string line;
                    var soFar = string.Empty;
                    while ((line = sr.ReadLine()) != null)
                    {
                        // A line starting with a space continues the previous one. An entry is
                        // handled only when the next line does not start with a space, so guid::
                        // AAAA followed by a line holding a space and BBBB yields guid:: AAAABBBB.
                        // Peek returns -1 at end of file, so the last entry is handled too.
                        if (line.StartsWith(" ", StringComparison.Ordinal))
                        {
                            soFar = soFar.Insert(soFar.Length, line.Substring(1).Trim());
                        }
                        else
                        {
                            soFar = line;
                        }
                        if (sr.Peek() != ' ')
                        {
                            if (soFar.StartsWith("#", StringComparison.Ordinal))
                            {
                                soFar = string.Empty;
                            }
                            if (soFar.Length != 0)
                            {
                                // The cookie in this file is skipped; matching uses the one in the
                                // properties file.
                                if (soFar.StartsWith("cookie:: ", StringComparison.OrdinalIgnoreCase))
                                {
                                }
                                else if (soFar.StartsWith("guid:: ", StringComparison.OrdinalIgnoreCase))
                                {
                                    // 7 is the length of the guid:: prefix; the decoded bytes must
                                    // form a 16-byte Guid.
                                    var guid = new Guid(Convert.FromBase64String(soFar.Substring(7).Trim()));
                                    AddGuid(guid, false);
                                }
                                else if (soFar.Trim() == "dn: GUID")
                                {
                                    //
                                    // may encounter this but it doesn't match any keyword
                                    //
                                }
                                else
                                {
                                    Logger.Instance.Warn(MessageId.BAD_READ_GUID_PROP, "Unexpected line in {0} : {1}", path, soFar);
                                }
                            }
                        }
                    }
                }
            }
            catch (IOException e)
            {
                ret = false;
                Logger.Instance.Warn(MessageId.ERROR_PROCESSING_GUID_CACHE, "Error processing Guid Cache: {0} : {1}", e.GetType(), e.Message);
            }
            return ret;
        }

        private void RemoveCurrent()
        {
            Util.RemoveFile(GuidFile);
            Util.RemoveFile(GuidPropFile);
        }

        /// <summary>
        /// Current-generation paths; the -1 paths below are the previous generation that LoadGuids
        /// moves these into. Each name is the data directory, domain name and suffix joined by
        /// plain concatenation.
        /// </summary>
        private string GuidFile
        {
            get { return DSConfig.DataDirectory + domainName + "-0.guid"; }
        }

        private string GuidPropFile
        {
            get { return DSConfig.DataDirectory + domainName + "-0.prop"; }
        }

        private string PrevGuidFile
        {
            get { return DSConfig.DataDirectory + domainName + "-1.guid"; }
        }

        private string PrevGuidPropFile
        {
            get { return DSConfig.DataDirectory + domainName + "-1.prop"; }
        }
    }
}
