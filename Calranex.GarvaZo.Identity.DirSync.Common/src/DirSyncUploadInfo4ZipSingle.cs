/*
 * Builds upload payloads from an LDIF source one entry at a time, adding attributes from plugins
 * before compression. Subclasses supply line reading, setup, an end-of-input test and the plugin
 * runner, and Init runs on the first NextPayloadInfo. For each payload a producer thread reads
 * entries, registers them by DN and passes each DN to the runner. A consumer thread matches
 * results back to entries and appends their text until the estimated compressed size reaches
 * ChunkSize. Both threads share _entryLocker as lock and monitor, and stop on a shared done flag
 * or on a recorded error.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Calranex.GarvaZo.Identity.CloudConnector.Common;
using ConnectorWebServiceV1 = Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;
using Calranex.GarvaZo.Identity.DirSync.Common.Plugins;


namespace Calranex.GarvaZo.Identity.DirSync.Common
{
    [Serializable]
    public abstract class DirSyncUploadInfo4ZipSingle: DirSyncUploadInfo
    {
        //Wait max N seconds to generate one payload
        private const int PAYLOAD_TIMEOUT = 30;
        /// <summary>
        /// Longest single monitor wait, in seconds; Wake can end a wait sooner.
        /// </summary>
        private const int SLEEP_TIME = 1;
        
        /// <summary>
        /// The producer tops the in-progress map up toward MAX_POOL_SIZE and starts another top-up
        /// only once fewer than MIN_POOL_SIZE entries are still waiting for plugin results.
        /// </summary>
        private const int MIN_POOL_SIZE = 20;
        private const int MAX_POOL_SIZE = 50;
        
        private static readonly Encoding ENCODING = Encoding.UTF8;
        private static readonly byte[] NEWLINE = ENCODING.GetBytes(Environment.NewLine);
        private static readonly string S_NEWLINE = Environment.NewLine;
        
        private const string DN_PREFIX = "dn: ";
        private const string DN_PREFIX_ENCODED = "dn:: ";
        private const string VERSION_PREFIX = "version:";

        /// <summary>
        /// Used until OpenLdif replaces it with the source's real first line; it is prepended to
        /// every non-empty payload.
        /// </summary>
        private string _versionLine = "version: 1";
        private string _file;
        private DirSyncPayloadInfo _currPayloadInfo;
        private long _uploadedUnCompressedSize;
        private long _uploadedCompressedSize;

        private readonly object _entryLocker = new object();
        /// <summary>
        /// Entries passed to the plugin runner and not yet matched to a result, keyed by DN;
        /// guarded by _entryLocker, which is also the monitor used by Wait, Wake and
        /// DelayGetOneRetryEntry.
        /// </summary>
        private IDictionary<string, ReadedAdEntry> _inProgressEntries = new Dictionary<string, ReadedAdEntry>();
        private static readonly object _retryEntryLocker = new object();
        /// <summary>
        /// Entries whose DN was already in progress when they were read; they are pushed again
        /// later, so two entries with the same DN are never outstanding together.
        /// </summary>
        private Queue<ReadedAdEntry> _retryEntries = new Queue<ReadedAdEntry>();
        /// <summary>
        /// Set by the consumer when a payload is full or ends, and by the producer on error; the
        /// producer loop stops once it is true.
        /// </summary>
        private bool _doneForOnePayloadInfo;
        /// <summary>
        /// Entries written into the current payload; reset per payload and copied into EntryCount.
        /// </summary>
        private int _entryCount;

        private bool _errored;
        private bool _doneCompletely;

        private MemoryMonitor _memoryMonitor;

        private bool _inited;

        private int _createdEntryCounter;
        private int _pickupedEntryCounter;

        private int _waitLogCounter;
        private DateTime? _waitSince;
        private int _retryLogCounter;

        internal abstract DirSyncPluginRunner PluginRunner { get; }
        protected abstract string DoReadLine();
        protected abstract void Init();
        protected abstract bool HasRemaining();

        public DirSyncUploadInfo4ZipSingle(string file, string digestAlgorithm, byte[] digestKey)
            : base(digestAlgorithm, digestKey)
        {
            this.SourceSize = new FileInfo(file).Length;
            _file = file;
            this.ReadedContentLength = 0;
        }

        public IEnumerable<IDirSyncPlugin> Plugins
        {
            protected get;
            set;
        }

        protected long ReadedContentLength
        {
            get;
            set;
        }

        public override bool HasNextPayloadInfo()
        {
            // An empty source yields no payload at all, and a recorded error ends the sequence.
            if (SourceSize == 0 || IsFailed())
            {
                return false;
            }

            lock (_entryLocker)
            {
                // Before Init nothing is known about the source, so true lets the first
                // NextPayloadInfo initialise it; afterwards work remains while entries await
                // results, the source reports more input or retries are queued.
                return !_inited || InProgress || HasRemaining() || HasRetryEntry;
            }
        }

        protected bool InProgress
        {
            get
            {
                lock (_entryLocker)
                {
                    return _inProgressEntries.Any();
                }
            }
        }

        protected bool HasRetryEntry
        {
            get
            {
                lock (_retryEntryLocker)
                {
                    return _retryEntries.Any();
                }
            }
        }

        public override DirSyncPayloadInfo NextPayloadInfo()
        {
            if (!HasNextPayloadInfo())
            {
                throw new InvalidOperationException("No next payload exists!");
            }
            // Init runs here, before the worker threads start, so the reader and plugin runner
            // exist when RunQuery and PickResults first use them.
            if (!_inited)
            {
                this.InitSourceAndGetFirstVersionLine();
            }

            Logger.Instance.Debug("Generate next payload");
            DirSyncPayloadInfo payloadInfo = GenNextPayloadInfo();
            _currPayloadInfo = payloadInfo;
            // Running totals that Dispose reports.
            _uploadedCompressedSize += payloadInfo.CompressedSize;
            _uploadedUnCompressedSize += payloadInfo.SourceSize;

            Logger.Instance.Debug("Next payload is ready");
            this.LogEntryLifecycle();
            return payloadInfo;
        }

        public override bool IsFailed()
        {
            return _errored;
        }

        internal void SetFailed()
        {
            _errored = true;
        }

        internal AttributeMatcher MyAttributeMatcher
        {
            private get;
            set;
        }

        private string ReadLine()
        {
            string line = DoReadLine();
            if (line != null)
            {
                // Counts characters, not bytes, plus the platform newline length; e.g. "dn: cn=a"
                // adds 8 + 2 on Windows.
                ReadedContentLength += line.Length + S_NEWLINE.Length;
            }
            return line;
        }

        protected virtual void PostHandle(DirSyncPayloadInfo pi)
        {
        }

        protected StreamReader OpenLdif(string file)
        {
            var ret = new StreamReader(File.OpenRead(file), Encoding.UTF8, false, 8192);
            // The first line is consumed here, so it never reaches ReadOneAdEntry; an empty file
            // reads as an empty string and fails the check.
            string line = ret.ReadLine() ?? string.Empty;
            if (!line.StartsWith(VERSION_PREFIX))
            {
                throw new DataException("First line must begin with 'version:'. Currline is " + line);
            }
            _versionLine = line;
            return ret;
        }

        private DirSyncPayloadInfo GenNextPayloadInfo()
        {
            StringBuilder rawContent = new StringBuilder(ChunkSize * 3);
            // Per-payload state is reset before the threads start, because both threads read it.
            _doneForOnePayloadInfo = false;
            _waitLogCounter = 0;
            _waitSince = null;
            _retryLogCounter = 0;

            _entryCount = 0;

            Thread runQueryThread = new Thread(() => this.RunQuery());
            runQueryThread.Name = "DirSync-RunQuery";

            Thread pickResultThread = new Thread(() => this.PickResults(rawContent));
            pickResultThread.Name = "DirSync-PickResult";

            // The producer fills the pool while the consumer drains results; joining both
            // guarantees neither thread still touches rawContent when the payload is built.
            runQueryThread.Start();
            pickResultThread.Start();

            pickResultThread.Join();
            runQueryThread.Join();
                        
            string payload = rawContent.ToString();
            // Empty text while work remains means no entry was appended in this round; it is sent
            // as an empty payload unless the runner's CheckLastProcessTime check fails.
            if (payload.Length == 0 && this.HasNextPayloadInfo())
            {
                if (!this.PluginRunner.CheckLastProcessTime())
                {
                    throw new TimeoutException("Continually get empty payload over 30 minutes");
                }
                Logger.Instance.Debug("Upload Empty payload");
            }
            return this.MakeUploadInfo(payload);
        }

        private void StartIncreasePool(out bool increasingPool, out int poolDelta, out int counter)
        {
            lock (_entryLocker)
            {
                // The top-up size is the gap to MAX_POOL_SIZE; e.g. 12 entries in progress give a
                // poolDelta of 38, and a full pool gives 0 with increasingPool false.
                increasingPool = _inProgressEntries.Count < MAX_POOL_SIZE;
                poolDelta = increasingPool ? MAX_POOL_SIZE - _inProgressEntries.Count : 0;
                counter = 0;            
            }
        }

        private void StopIncreasePool(out bool increasingPool, out int poolDelta, out int counter)
        {
            increasingPool = false;
            poolDelta = 0;
            counter = 0;
        }

        private void RunQuery()
        {
            ReadedAdEntry adEntry;
            bool increasingPool;
            int poolDelta, counter;
            this.StartIncreasePool(out increasingPool, out poolDelta, out counter);
            try
            {
                while (!IsFailed() && !_doneForOnePayloadInfo)
                {
                    if (!increasingPool)
                    {
                        // With at least MIN_POOL_SIZE entries outstanding the producer waits on
                        // the monitor; below that it starts another top-up.
                        if (HasMinimalBackgroundJobs())
                        {
                            Wait();
                        }
                        else
                        {
                            this.StartIncreasePool(out increasingPool, out poolDelta, out counter);
                        }
                        continue;
                    }

                    // The top-up ends once counter passes poolDelta, which hands control back to
                    // the pool-size check.
                    if (counter > poolDelta)
                    {
                        this.StopIncreasePool(out increasingPool, out poolDelta, out counter);
                        continue;
                    }
                    string dn;
                    lock (_entryLocker)
                    {
                        // New input is read first, and retries are taken only once the source
                        // yields no entry; null from both means nothing is left to queue, so the
                        // thread ends.
                        adEntry = this.ReadOneAdEntry() ?? this.DelayGetOneRetryEntry();
                        if (adEntry == null)
                        {
                            return;
                        }
                        // A duplicate DN was diverted to the retry queue and is not counted toward
                        // the top-up.
                        if (!this.PushToInProgressList(adEntry))
                        {
                            continue;
                        }
                        counter++;
                    }
                    dn = adEntry.Dn;
                    // The runner is called outside the lock, so the consumer can pop entries
                    // meanwhile.
                    PluginRunner.AddDn(dn);
                }
            }
            catch (Exception ex)
            {
                // Marking the payload done stops this loop, and the recorded error makes the
                // consumer's IsFailed check end its loop too.
                _doneForOnePayloadInfo = true;
                RecordException(ex);
            }
        }

        private ReadedAdEntry DelayGetOneRetryEntry()
        {
            if (!this.HasRetryEntry)
            {
                return null;
            }
            ReadedAdEntry ret = null;
            lock (_retryEntryLocker)
            {
                ret = _retryEntries.Dequeue();              
            }
            if (_retryLogCounter % 5 == 0)
            {
                Logger.Instance.Debug("Add retry entry to list. Entry DN: {0}", ret.Dn);                
            }

            _retryLogCounter++;
            // Monitor.Wait needs _entryLocker held, which RunQuery does around this call; waiting
            // releases it for up to SLEEP_TIME so the consumer can pop the earlier entry with the
            // same DN before this one is pushed.
            Monitor.Wait(_entryLocker, TimeSpan.FromSeconds(SLEEP_TIME));
            return ret;
        }

        private bool HasMinimalBackgroundJobs()
        {
            lock (_entryLocker)
            {
                return _inProgressEntries.Count >= MIN_POOL_SIZE;
            }
        }

        protected void PickResults(StringBuilder rawContent)
        {
            var compressedSize = 0L;
            var lastGzipCountNum = 0L;
            try
            {
                DirSyncPluginRunnerResult result;
                var beginTime = DateTime.Now;
                // The loop ends when an error is recorded, the compressed estimate reaches
                // ChunkSize, the elapsed-time check against PAYLOAD_TIMEOUT fails, or no work
                // remains.
                while (!IsFailed() && compressedSize < ChunkSize
                       && DateTime.Now.Subtract(beginTime).Seconds < PAYLOAD_TIMEOUT && HasNextPayloadInfo())
                {
                    result = PluginRunner.NextResult();
                    if (result == null)
                    {
                        continue;

                    }
                    string dn = result.Dn;

                    // Popping frees a slot in the pool; a result whose DN is not in progress is
                    // logged and dropped.
                    ReadedAdEntry matchedEntry = PopFromInProgressList(dn);
                    if (matchedEntry == null)
                    {
                        Logger.Instance.Warn(MessageId.InfoDefault, "No matched ad entry with Plugin result. DN: {0}", dn);
                        continue;
                    }
                    matchedEntry.AddExtraAttributes(result.Attributes);
                    // Entries that still have nothing beyond their dn and changetype lines after
                    // enrichment are left out of the payload, unless they are deletes.
                    if (matchedEntry.HasOtherAttributes || matchedEntry.DeleteChangeType)
                    {
                        AppendLine(rawContent, matchedEntry.RawContent);
                        _entryCount++;
                    }
                    matchedEntry.Dispose();
                    // Wakes the producer, which may be waiting for the pool to drop below
                    // MIN_POOL_SIZE.
                    Wake();

                    // Compressing is costly, so the estimate is refreshed only when the text
                    // crosses another multiple of ChunkSize characters; with ChunkSize 1000 it
                    // runs at lengths 1000, 2000, 3000 and so on.
                    int gzipCount = rawContent.Length / ChunkSize;
                    if (gzipCount > lastGzipCountNum)
                    {
                        compressedSize = this.CalcCompressedSize(rawContent);
                        lastGzipCountNum = gzipCount;
                    }
                }
            }
            catch (Exception ex)
            {
                RecordException(ex);
            }
            // Set even after an error so the producer leaves its loop; Wake ends any wait it is
            // in.
            _doneForOnePayloadInfo = true;
            Wake();
        }

        private long CalcCompressedSize(StringBuilder rawContent)
        {
            long compressedSize = 0L;
            // Compresses a UTF-8 copy of the whole text only to measure its size; the compressed
            // bytes are then discarded.
            using (var ms = new MemoryStream(Encoding.UTF8.GetBytes(rawContent.ToString())))
            using (var mc = new MemoryStream(ChunkSize))
            {
                DirSyncUploadInfo.Compress(ms, mc, true);
                compressedSize = mc.Length;
            }
            return compressedSize;
        } 

        private void RecordException(Exception e)
        {
            // This flag is what IsFailed reports, so both loops and HasNextPayloadInfo stop after
            // any recorded exception.
            _errored = true;
            Logger.Instance.Error(MessageId.DestinationApiFailed, true,
                "Read LDIF for fetching plugin data failed. \n\tMessage: {0}\n\tStackTrack: {1}", e.Message, e.StackTrace);
        }

        private void Wake()
        {
            lock (_entryLocker)
            {
                Monitor.PulseAll(_entryLocker);
            }
        }

        private void Wait()
        {
            lock (_entryLocker)
            {
                _waitLogCounter++;
                if (_waitSince == null)
                {
                    _waitSince = DateTime.Now;
                }

                // Logs once per 50 waits within a payload, with the time since the first of them.
                if (_waitLogCounter % 50 == 0)
                {
                    Logger.Instance.Debug("Slow down 50 times for past {0} milliseconds", (long)DateTime.Now.Subtract(_waitSince??DateTime.Now).TotalMilliseconds);                   
                    this.LogEntryLifecycle();
                }
                // Waiting releases _entryLocker so the consumer can pop entries; it returns on
                // Wake or after SLEEP_TIME.
                Monitor.Wait(_entryLocker, TimeSpan.FromSeconds(SLEEP_TIME));
            }
        }

        private bool PushToInProgressList(ReadedAdEntry entry)
        {
            string errorMessage;
            try
            {
                lock (_entryLocker)
                {
                    // Results are matched back by DN alone, so a second entry with the same DN
                    // cannot wait alongside the first and goes to the retry queue instead.
                    if (_inProgressEntries.ContainsKey(entry.Dn))
                    {
                        AddToRetryEntries(entry);
                        return false;
                    }
                    _inProgressEntries.Add(entry.Dn, entry);
                    _createdEntryCounter++;
                    if (_createdEntryCounter % 100 == 0)
                    {
                        LogEntryLifecycle();
                    }
                    return true;
                }
            }
            catch (Exception e)
            {
                errorMessage = string.Format("Can't add entry: {0}. Error: {1}", entry.Dn, e.Message);
                Logger.Instance.Error(MessageId.AdReadError, errorMessage);
                // Rethrown after logging, so RunQuery's handler records the failure and ends the
                // round.
                throw;
            }
        }

        private void AddToRetryEntries(ReadedAdEntry entry)
        {
            lock (_retryEntryLocker)
            {
                _retryEntries.Enqueue(entry);
            }
        }

        private void LogEntryLifecycle()
        {
            if (Logger.Instance.IsDebugEnabled())
            {
                Logger.Instance.Debug("Self: Created Entries: {0}, Pick up Entries: {1}, In-progress: {2}\n" +
                              "MemoryMonitor: isGreen: {3}, isYellow: {4}", _createdEntryCounter, _pickupedEntryCounter,
                              _inProgressEntries.Count, _memoryMonitor.IsGreen, _memoryMonitor.IsYellow);                
            }
        }

        private ReadedAdEntry PopFromInProgressList(string dn)
        {
            ReadedAdEntry entry;
            lock (_entryLocker)
            {
                if (_inProgressEntries.TryGetValue(dn, out entry))
                {
                    _inProgressEntries.Remove(dn);
                    _pickupedEntryCounter++;
                    if (_pickupedEntryCounter % 100 == 0)
                    {
                        LogEntryLifecycle();
                    }
                }
            }
            return entry;
        }

        internal static void AppendLine(StringBuilder sb, string content)
        {
            sb.Append(content).Append(S_NEWLINE);
        }

        internal static void AppendLine(Stream stream, string content)
        {
            var bytes = ENCODING.GetBytes(content);
            stream.Write(bytes, 0, bytes.Length);
            stream.Write(NEWLINE, 0, NEWLINE.Length);
        }

        private void InitSourceAndGetFirstVersionLine()
        {            
            Init();
            _inited = true;
            _memoryMonitor = new MemoryMonitor(200 * 1024 * 1024, 1000);
            var memoryMonitorThread = new Thread(_memoryMonitor.StartMonitor) { Name = "DirSync-MemoryMonitor" };
            memoryMonitorThread.IsBackground = true;
            memoryMonitorThread.Start();     
        }

        protected DirSyncPayloadInfo MakeUploadInfo(string rawContent)
        {
            // The version line is added only to non-empty text, so an empty payload stays zero
            // bytes.
            rawContent = rawContent.Length == 0 ? rawContent : (_versionLine + S_NEWLINE + rawContent);
            var rawContentBytes = Encoding.UTF8.GetBytes(rawContent);
            var payloadInfo = new DirSyncPayloadInfo();

            payloadInfo.RawContent = rawContent;
            payloadInfo.DigestKey = DigestKey;
            payloadInfo.DigestAlgorithm = DigestAlgorithm;
            // The digest covers the uncompressed UTF-8 bytes, version line included.
            payloadInfo.Digest = DirSyncDigest.Compute(rawContentBytes, DigestAlgorithm, DigestKey);
            payloadInfo.EntryCount = _entryCount;
            if (rawContent.Length > 0)
            {
                payloadInfo.CompressionAlgorithm = ConnectorWebServiceV1.CompressionType.gzip;
                using (var ms = new MemoryStream(rawContentBytes))
                using (var mc = new MemoryStream())
                {
                    DirSyncUploadInfo.Compress(ms, mc);
                    payloadInfo.Datas = mc.ToArray();
                }
                payloadInfo.CompressedSize = payloadInfo.Datas.Length;
            }
            else
            {
                // Empty content is sent uncompressed, and CompressedSize keeps its default.
                payloadInfo.CompressionAlgorithm = ConnectorWebServiceV1.CompressionType.none;
                payloadInfo.Datas = rawContentBytes;
            }

            // Every payload, empty ones included, takes the next package number.
            payloadInfo.PackageNo = ++PackageNo;
            payloadInfo.SourceSize = rawContentBytes.Length;

            PostHandle(payloadInfo);
            return payloadInfo;
        }

        private ReadedAdEntry ReadOneAdEntry()
        {
            string line;
            // Blank lines between entries are skipped; null means end of input.
            do
            {
                line = this.ReadLine();
            } while (line != null && line == string.Empty);
            if (line == null)
            {
                return null;
            }

            string dn = this.ExtractDn(line);
            if (dn == null)
            {
                throw new DataException("The first line of AD entry must begin with dn: . Current line is " + line);
            }
            var ret = new ReadedAdEntry(this.ChunkSize);
            ret.AddContentLine(line);
            ret.Dn = dn;

            ret.HasOtherAttributes = false;
            // An entry ends at the next blank line or at end of input.
            while (!String.IsNullOrEmpty(line = ReadLine()))
            {
                if (line.Equals("changetype: modify"))
                    ret.ModifiedChangeType = true;
                if (line.Equals("changetype: delete"))
                    ret.DeleteChangeType = true;
                // Changetype lines are always kept and do not count as other attributes; modify
                // and delete also set the flags that AddExtraAttributes and PickResults use.
                if (line.StartsWith("changetype:"))
                {
                    ret.AddContentLine(line);
                    continue;
                }
                // Without a matcher every remaining line is kept; with one, rejected lines are
                // left out of the entry text.
                if (MyAttributeMatcher == null || MyAttributeMatcher(line))
                {
                    ret.HasOtherAttributes = true;
                    ret.AddContentLine(line);
                }
            }
            return ret;
        }

        private string ExtractDn(string value)
        {
            if (value.StartsWith(DN_PREFIX))
            {
                return value.Substring(DN_PREFIX.Length);
            }
            //base64 encoding start with dn:: 
            if (value.StartsWith(DN_PREFIX_ENCODED))
            {
                // A dn:: line holds a base64 value, decoded here as UTF-8 to give the DN used as
                // the map key.
                return ENCODING.GetString(Convert.FromBase64String(value.Substring(DN_PREFIX_ENCODED.Length)));
            }
            return null;
        }

        public override DirSyncPayloadInfo CurrentPayloadInfo => _currPayloadInfo;

        public override void Dispose()
        {
            base.Dispose();
            if (_memoryMonitor != null)
            {
                _memoryMonitor.Dispose();
            }

            // Deletes the LDIF source file itself, unless the configuration keeps temp files.
            if (!DSConfig.SaveTempFiles)
            {
                if (File.Exists(_file))
                {
                    File.Delete(_file);
                }
            }
            Logger.Instance.Info(MessageId.InfoDefault, "Uploaded package info: package count={0}, compressed size={1}, uncompressed size={2}", this.PackageNo, _uploadedCompressedSize, _uploadedUnCompressedSize);
        }

        internal string SourceFile
        {
            get
            {
                return _file;
            }
        }
    }

    /// <summary>
    /// Holds one LDIF entry's text as it is read and later enriched; its flags are set by
    /// ReadOneAdEntry and AddExtraAttributes.
    /// </summary>
    internal class ReadedAdEntry : IDisposable
    {
        private StringBuilder _sb;

        internal ReadedAdEntry(int chunkSize)
        {
            ModifiedChangeType = false;
            DeleteChangeType = false;
            _sb = new StringBuilder(chunkSize);
        }

        internal bool DeleteChangeType
        {
            get;
            set;
        }

        internal string Dn { get; set; }

        internal bool HasOtherAttributes { get; set; }

        internal bool ModifiedChangeType { get; set; }

        internal void AddContentLine(string content)
        {
            DirSyncUploadInfo4ZipSingle.AppendLine(_sb, content);
        }

        internal void AddExtraAttributes(IEnumerable<ExtraAttribute> attributes)
        {
            if (attributes == null || !attributes.Any())
            {
                return;
            }
            string key, val;
            foreach (var at in attributes)
            {
                key = at.Key;
                // An attribute with no value collection adds nothing, not even the modify lines.
                if (at.Values == null)
                {
                    continue;
                }
                // For modify entries each attribute is written as a replace operation closed by a
                // "-" line; the pair is written even when no value follows.
                if (ModifiedChangeType)
                {
                    val = LdifUtils.GenLdifAttribute("replace", key, false);
                    AddContentLine(val);
                }
                var valueEnumerator = at.Values.GetEnumerator();
                if (valueEnumerator.MoveNext())
                {
                    //只要第一个值，忽略剩余值
                    val = LdifUtils.GenLdifAttribute(key, valueEnumerator.Current, false);
                    AddContentLine(val);
                    // Writing a value marks the entry as worth sending, even if the matcher kept
                    // none of its own lines.
                    HasOtherAttributes = true;
                }

                if (ModifiedChangeType)
                {
                    AddContentLine("-");
                }
            }
        }

        internal long RawLength
        {
            get
            {
                return _sb.Length;
            }
        }

        internal string RawContent
        {
            get
            {
                return _sb.ToString();
            }
        }

        public void Dispose()
        {
        }
    }
}
