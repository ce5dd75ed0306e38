/*
 * Drives a directory-sync dry run from a UI BackgroundWorker. TestRun works with the local Windows
 * service through files in the data directory and service commands, while TestRunWS exchanges
 * messages with the cloud connector. StartTestRun runs Start on the worker thread, which checks
 * the service and then lets TestRunWS.Run loop over message exchanges until the session ends or
 * the run is cancelled. A query message from the cloud is written to the request file and the
 * service is signalled. Progress is then read from the status file, and once it reads done, the
 * data described by the meta file is uploaded in chunks and the returned report is downloaded in
 * chunks into the result file. Cancel and Dispose are called from outside the worker to stop the
 * run and delete the exchange files.
 */
using System;
using System.IO;
using System.Threading;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Runtime.Serialization.Formatters.Binary;
using Calranex.GarvaZo.Identity.CloudConnector.Common;
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;

namespace Calranex.GarvaZo.Identity.DirSync.Common
{
    /// <summary>
    /// Start returns this value through the BackgroundWorker result; Canceled comes only from the
    /// exception path in Start, and ServiceNotRunning comes from a service status other than
    /// Running.
    /// </summary>
    public enum TestRunResult
    {
        Success,
        Canceled,
        ServiceNotRunning,
        Error
    }

    [System.Diagnostics.DebuggerNonUserCode]
    public sealed class TestRun : IDisposable
    {
        /// <summary>
        /// DoneString is matched exactly, while CanceledString and ErrorString are matched as
        /// prefixes, so the text after the error colon may vary.
        /// </summary>
        public const string CanceledString = @"status=Canceled";
        public const string DoneString = @"status=Done";
        public const string ErrorString = @"status=Error:";

        /// <summary>
        /// Milliseconds WaitForWindowsService sleeps between polls; Cancel can cut the wait short.
        /// </summary>
        private const int PollInterval = 1000;
        private const MessageId DirSyncErrorMessageId = MessageId.DirSyncError;
        /// <summary>
        /// Static, so the running check is serialized across all TestRun instances in the process.
        /// </summary>
        private static object locker = new object();
        /// <summary>
        /// Used with Monitor.Wait and Pulse as an interruptible sleep: WaitForWindowsService waits
        /// on it and Cancel pulses it to wake the loop at once.
        /// </summary>
        private static object sleepLocker = new object();

        private BackgroundWorker bw;
        private SyncDomain domain;
        /// <summary>
        /// Once IsComplete sees the done marker this stays true, and WaitForWindowsService then
        /// skips the file and service checks and only sleeps.
        /// </summary>
        private bool queryComplete;
        /// <summary>
        /// Stays at its default Success unless WaitForWindowsService finds the service stopped;
        /// Start returns it when the message loop ends normally.
        /// </summary>
        private TestRunResult result;
        /// <summary>
        /// Set by Start after its checks pass and cleared by Cancel; Start's catch block treats
        /// false as a cancellation.
        /// </summary>
        private bool running;
        /// <summary>
        /// Set once a request file has been written, so Dispose knows to delete the exchange files.
        /// </summary>
        private bool requested;
        private DirSyncWindowsServiceCommand sc;
        /// <summary>
        /// Volatile because Cancel, running on another thread, polls it until Start's finally block
        /// clears it.
        /// </summary>
        private volatile TestRunWS testRunWs;

        public TestRun(SyncDomain domain)
        {
            this.domain = domain;
            TaskManager.Clear();
            if (Logger.Instance.EventLogSource == null)
            {
                // A default event log source is set only when none has been configured yet.
                Logger.Instance.EventLogSource = "Calranex Directory Connector - Manager";
            }
        }

        public static string TestRunLdifFile
        {
            // DataDirectory is concatenated without a separator, so it must already end with one;
            // the same holds for the paths below.
            get { return DSConfig.DataDirectory + @"testrun.ldif"; }
        }

        public static string TestRunLdifMetaFile
        {
            get { return DSConfig.DataDirectory + @"testrun.meta"; }
        }

        public static string TestRunRequestFile
        {
            get { return DSConfig.DataDirectory + @"testrun.req"; }
        }

        public static string TestRunResultFile
        {
            get { return DSConfig.DataDirectory + @"testrun.result"; }
        }

        public static string TestRunStatusFile
        {
            get { return DSConfig.DataDirectory + @"testrun.stat"; }
        }

        public string Status
        {
            // Reads only the first line of the status file and pushes it to the worker's progress,
            // so bw must already be set by StartTestRun.
            get
            {
                string status = null;
                try
                {
                    using (FileStream stream = File.Open(TestRunStatusFile, FileMode.Open, FileAccess.Read))
                    {
                        var sr = new StreamReader(stream);
                        status = sr.ReadLine();
                        if (status == DoneString)
                        {
                            bw.ReportProgress(0, "Connector: Data collection complete");
                        }
                        else if (status != null && status.StartsWith("status=", StringComparison.Ordinal))
                        {
                            // Substring(7) drops the seven-character status= prefix, so
                            // status=Canceled is reported as Connector: Canceled.
                            bw.ReportProgress(0, "Connector: " + status.Substring(7));
                        }
                    }
                }
                catch (IOException)
                {
                    // A missing file raises FileNotFoundException, which derives from IOException,
                    // so a missing or locked file yields Unknown and IsComplete treats it as not
                    // done.
                    status = "Unknown";
                }
                // Null when the file is empty.
                return status;
            }
        }

        /// <summary>
        /// True while a status file exists whose first line is not a terminal marker, and an empty
        /// file counts as processing. A missing or unreadable file counts as idle, and for example
        /// status=Error: timeout returns false.
        /// </summary>
        public static bool IsServiceProcessingTestRun()
        {
            var fi = new FileInfo(TestRunStatusFile);
            if (!fi.Exists)
            {
                return false;
            }
            try
            {
                using (FileStream stream = File.Open(TestRunStatusFile, FileMode.Open, FileAccess.Read))
                {
                    var sr = new StreamReader(stream);
                    string status = sr.ReadLine() ?? string.Empty;
                    return status != DoneString && !status.StartsWith(CanceledString, StringComparison.Ordinal) &&
                           !status.StartsWith(ErrorString, StringComparison.Ordinal);
                }
            }
            catch (IOException)
            {
                return false;
            }
        }

        /// <summary>
        /// DoWork handler whose argument is the TestRun. It binds the worker so Status and
        /// ReportStatus can report progress, and it marks the result cancelled if cancellation was
        /// requested during Start.
        /// </summary>
        public static void StartTestRun(object sender, DoWorkEventArgs e)
        {
            var td = (TestRun)e.Argument;
            td.bw = (BackgroundWorker)sender;
            e.Result = td.Start();
            if (td.IsCancelled())
            {
                e.Cancel = true;
            }
        }

        public void Cancel()
        {
            // Only the first call made while running gets past this lock; later calls return at
            // once.
            lock (locker)
            {
                if (!running)
                {
                    return;
                }
                running = false;
            }
            sc.CancelTestRun();

            if (testRunWs != null)
            {
                testRunWs.Abandon();
            }

            bw.CancelAsync();

            lock (sleepLocker)
            {
                // Wakes WaitForWindowsService from its poll sleep so the loop sees the
                // cancellation without waiting the full interval.
                Monitor.Pulse(sleepLocker);
            }

            // Spins until Start's finally block clears testRunWs, so Cancel returns only after the
            // worker has left the message loop; called on the worker thread itself, it would never
            // return.
            while (testRunWs != null)
            {
                Thread.Sleep(1);
            }
        }

        /// <summary>
        /// Releases the service command and, only if a request was written, deletes the request,
        /// status, meta and LDIF files, ignoring IO errors; the result file is left in place.
        /// </summary>
        public void Dispose()
        {
            if (sc != null)
            {
                sc.Dispose();
                sc = null;
            }
            if (requested)
            {
                try
                {
                    DSUtil.RemoveFile(TestRunRequestFile);
                    DSUtil.RemoveFile(TestRunStatusFile);
                    DSUtil.RemoveFile(TestRunLdifMetaFile);
                    DSUtil.RemoveFile(TestRunLdifFile);
                }
                catch (IOException)
                {
                }
            }
        }

        /// <summary>
        /// Handles a query message from the cloud: it writes the message as XML to the request
        /// file, removes stale LDIF, meta and result files, then signals the service.
        /// </summary>
        internal TestRunResult RequestDirSyncGWQuery(RunSynchronizationQueryMessage qm)
        {
            Logger.Instance.Debug("Flushing RunSynchronizationQueryMessage into file: '{0}'", TestRunRequestFile);

            // Set before writing, so Dispose cleans up even if the write fails partway.
            requested = true;

            var ser = new XmlSerializer(typeof(RunSynchronizationQueryMessage));
            try
            {
                var di = new DirectoryInfo(DSConfig.DataDirectory);
                if (!di.Exists)
                {
                    di.Create();
                }
                // FileMode.Create truncates any earlier request; an IOException here, such as the
                // file being held open elsewhere, surfaces as a test run already running.
                using (FileStream fs = File.Open(TestRunRequestFile, FileMode.Create, FileAccess.Write, FileShare.Read))
                {
                    ser.Serialize(fs, qm);
                    fs.Flush();

                    Logger.Instance.Debug(@"Flushed RunSynchronizationQueryMessage into file successfully");
                }

                DSUtil.RemoveFile(TestRunLdifFile);
                DSUtil.RemoveFile(TestRunLdifMetaFile);
                DSUtil.RemoveFile(TestRunResultFile);

                // A false return from ProcessTestRun is mapped to ServiceNotRunning.
                if (!sc.ProcessTestRun())
                {
                    return TestRunResult.ServiceNotRunning;
                }
            }
            catch (IOException)
            {
                throw new CloudConnectorException("Test run already running...");
            }
            catch (Exception e)
            {
                Logger.Instance.Error(DirSyncErrorMessageId,
                                      "unknown exception: \n\tMessages:{0}\n\tStackTrace:{1}", e.Message,
                                      e.StackTrace);
                throw;
            }
            return TestRunResult.Success;
        }

        // Return false if service is not running.
        internal bool WaitForWindowsService()
        {
            // Until the query completes, each poll checks the status file, and the first time it
            // reads done, the collected data is uploaded on this thread before the service check.
            // After that only the sleep remains and this always returns true, so the loop ends
            // through keepSession or cancellation.
            if (!queryComplete)
            {
                queryComplete = IsComplete();
                if (queryComplete)
                {
                    testRunWs.UploadQueryResults();
                }

                // A new service command checks the status on every poll, and any state other than
                // Running stops the loop with ServiceNotRunning.
                var ws = new DirSyncWindowsServiceCommand();
                DirSyncServiceStatus status = ws.Status();
                if (status != DirSyncServiceStatus.Running)
                {
                    result = TestRunResult.ServiceNotRunning;
                    return false;
                }
            }
            lock (sleepLocker)
            {
                Monitor.Wait(sleepLocker, PollInterval);
            }
            return true;
        }

        internal bool IsCancelled()
        {
            // Requires bw, which StartTestRun sets.
            return bw.CancellationPending;
        }

        internal bool IsComplete()
        {
            // Reading Status also pushes the current status line to progress.
            return Status == DoneString;
        }

        internal void ReportStatus(string message)
        {
            bw.ReportProgress(0, message);
        }

        /// <summary>
        /// Rejects a concurrent run and requires the service to be installed, running and idle. It
        /// then prepares the data directory, clears the old status file and runs the message loop.
        /// </summary>
        private TestRunResult Start()
        {
            lock (locker)
            {
                if (running)
                {
                    throw new CloudConnectorException("Test run already running");
                }
            }
            sc = new DirSyncWindowsServiceCommand();
            DirSyncServiceStatus status = sc.Status();
            if (status == DirSyncServiceStatus.NotInstalled)
            {
                throw new CloudConnectorException("DirSync service is not installed");
            }
            if (status != DirSyncServiceStatus.Running)
            {
                return TestRunResult.ServiceNotRunning;
            }
            // A status file left with a non-terminal or empty first line blocks a new run.
            if (IsServiceProcessingTestRun())
            {
                throw new CloudConnectorException("Test run already running.");
            }
            running = true;

            var dataDirectory = DSConfig.DataDirectory;
            try
            {
                var di = new DirectoryInfo(dataDirectory);
                if (!di.Exists)
                {
                    di.Create();
                }
            }
            catch (Exception e)
            {
                throw new CloudConnectorException("Cannot create " + dataDirectory + " (" + e.Message + ")");
            }

            // Removed so that a done marker left from an earlier run is not read as completion of
            // this one.
            DSUtil.RemoveFile(TestRunStatusFile);
            bw.ReportProgress(0, "Connector: Collecting data...");
            try
            {
                using ((testRunWs = new TestRunWS(this, domain)))
                {
                    ConnectorWS.Instance.ClearState();
                    testRunWs.Run();
                    return result;
                }
            }
            catch (Exception e)
            {
                Logger.Instance.Error(DirSyncErrorMessageId,
                                      "Run Dryrun failed.\n\tMessage: {0}\n\tStackTrace: {1}", e.Message,
                                      e.StackTrace);
                // An exception raised after cancellation was requested, or after Cancel cleared
                // running, becomes Canceled; any other exception propagates to the worker.
                if (IsCancelled() || !running)
                {
                    return TestRunResult.Canceled;
                }
                throw;
            }
            finally
            {
                // Cleared in finally so Cancel's wait loop ends even when Run throws.
                testRunWs = null;
            }
        }
    }

    [System.Diagnostics.DebuggerNonUserCode]
    public sealed class TestRunWS : IDisposable
    {
        private const MessageId UploadInfoErrorMessageId = MessageId.DirSyncBase;

        private readonly SyncDomain domain;
        private DirSyncDownloadInfo downloadInfo;
        /// <summary>
        /// Starts true so the loop runs at least once; a PollInMessage can turn it off.
        /// </summary>
        private bool keepSession = true;
        /// <summary>
        /// Set after the first report chunk is handled, and cleared again by ProcessNextChunk while
        /// more chunks are pending; DoWork throws if it is still false when the loop ends
        /// uncancelled.
        /// </summary>
        private bool gotResults;
        private string taskHandle;
        private TestRun testRun;

        public TestRunWS(TestRun testRun, SyncDomain domain)
        {
            this.testRun = testRun;
            this.domain = domain;
        }

        public void Dispose()
        {
            if (downloadInfo != null)
            {
                downloadInfo.Dispose();
            }
        }

        internal void Abandon()
        {
            // Nothing is queued before a query message has assigned taskHandle.
            if (taskHandle != null)
            {
                ConnectorWS.Instance.AddToConnectorMessages(ConnectorWS.Instance.MakeConnectorMessageType(new AbandonMessage(), taskHandle));
            }
        }

        internal void Run()
        {
            ConnectorWS.Instance.InitiateDryRunMessage(this.domain);
            DoWork();
        }

        /// <summary>
        /// Reads upload info from the meta file and sends the first payload, an empty one if there
        /// are none. If more remain, SendNextChunk is registered with CleanUpUpload under the task
        /// handle for the later chunks.
        /// </summary>
        internal void UploadQueryResults()
        {
            DirSyncUploadInfo ui = GetDirSyncUploadInfo();
            // Reported before the null check, so this message appears even when the upload info is
            // missing.
            testRun.ReportStatus("Connector: Transferring data to cloud");
            if (ui == null)
            {
                throw new CloudConnectorException("No upload information");
            }
            ui.TaskHandle = taskHandle;

            Logger.Instance.Debug("Start to upload DryRun Data...");
            DirSyncPayloadInfo payload;
            if (!ui.HasNextPayloadInfo())
            {
                payload = DirSyncUploadInfo.CreateEmptyPayloadInfo(ui);
            }
            else
            {
                payload = ui.NextPayloadInfo();
            }
            try
            {
                // A true result is treated as more payload remaining, so sending continues through
                // the task; on false or on an exception the upload is cleaned up here.
                if (DSSyncWS.UploadFile(ui, payload))
                {
                    Task.AddTask(taskHandle, SendNextChunk, DSSyncWS.CleanUpUpload, ui);
                }
                else
                {
                    DSSyncWS.CleanUpUpload(ui);
                    testRun.ReportStatus("Cloud: Generating report");
                }
            }
            catch (Exception)
            {
                DSSyncWS.CleanUpUpload(ui);
                throw;
            }
        }

        /// <summary>
        /// Exchanges messages with the connector service and processes each batch. The loop ends on
        /// cancellation, when keepSession turns false, or when no outgoing messages are queued and
        /// WaitForWindowsService reports the service stopped.
        /// </summary>
        private void DoWork()
        {
            //
            // Main connector loop.
            //
            while (keepSession)
            {
                Logger.Instance.Debug("Waiting while Service is searching...");
                ServiceMessageType[] msgs = ConnectorWS.Instance.ExchangeMessages(ServiceType.dirSync);
                ProcessServiceMessages(msgs);
                //
                // No more connector messages to return.
                //
                if (testRun.IsCancelled() || (!ConnectorWS.Instance.AnyConnectorMessages() && !testRun.WaitForWindowsService()))
                {
                    break;
                }
            }
            if (!gotResults && !testRun.IsCancelled())
            {
                throw new CloudConnectorException("Try again later.");
            }
        }

        /// <summary>
        /// If the meta file cannot be read, this logs and reports the error and returns null; on
        /// success the meta file is deleted.
        /// </summary>
        private DirSyncUploadInfo GetDirSyncUploadInfo()
        {
            Logger.Instance.Debug("Starting to de-serialize UploadInfo...");
            DirSyncUploadInfo ui = null;
            try
            {
                ui = DeSerialize();
            }
            catch (Exception e)
            {
                Logger.Instance.Error(UploadInfoErrorMessageId, "de-serialize UploadInfo failed.\n\tMessages: {0}\n\rStackTrace: {1}", e.Message, e.StackTrace);
                testRun.ReportStatus("Error: " + e.Message);
            }

            if (ui != null)
            {
                DSUtil.RemoveFile(TestRun.TestRunLdifMetaFile);
            }
            Logger.Instance.Debug("De-serialize UploadInfo Successfully: ", ui);
            return ui;
        }

        private static DirSyncUploadInfo DeSerialize()
        {
            // The meta file holds upload info in BinaryFormatter format; a missing file throws,
            // which GetDirSyncUploadInfo catches.
            using (var fs = new FileStream(TestRun.TestRunLdifMetaFile, FileMode.Open))
            {
                var bf = new BinaryFormatter();
                return (DirSyncUploadInfo)bf.Deserialize(fs);
            }
        }

        /// <summary>
        /// Handles the first report message: it records size, compression and, on the final
        /// message, the digest in a new download info, then writes the first payload to the result
        /// file from offset zero.
        /// </summary>
        private void ProcessDryRunResults(ServiceMessageType m)
        {
            var dm = (DirSyncServiceMessageType)m.Item;
            var prm = (DryRunResultMessage)dm.Item;

            downloadInfo = new DirSyncDownloadInfo();
            if (prm.totalPayloadSizeSpecified)
            {
                downloadInfo.CompressedFileSize = (int?)prm.totalPayloadSize;
            }
            if (prm.compression == null)
            {
                throw new CloudConnectorException("No compression information");
            }
            // With gzip, FileSize is the uncompressed size; otherwise it equals the compressed
            // total, which stays null when totalPayloadSize is not specified.
            if (prm.compression.algorithmSpecified && prm.compression.algorithm == CompressionType.gzip)
            {
                downloadInfo.CompressionAlgorithm = CompressionType.gzip;
                downloadInfo.FileSize = prm.compression.uncompressedSize;
            }
            else
            {
                downloadInfo.CompressionAlgorithm = CompressionType.none;
                downloadInfo.FileSize = downloadInfo.CompressedFileSize;
            }
            // A digest is required only when the code is success, that is, on the last message;
            // moreDataExpected messages need none.
            if (m.serviceInformation.code == ReturnCode.success)
            {
                if (prm.digest == null || string.IsNullOrEmpty(prm.digest.digestAlgorithm))
                {
                    throw new CloudConnectorException("No digest");
                }
                if (!DirSyncDigest.IsSupported(prm.digest.digestAlgorithm))
                {
                    throw new CloudConnectorException("Unsupported digest algorithm: " + prm.digest.digestAlgorithm);
                }
                downloadInfo.Digest = prm.digest.digestValue;
                downloadInfo.DigestAlgorithm = prm.digest.digestAlgorithm;
                downloadInfo.DigestKey = prm.digest.key;
            }
            byte[] data = prm.payload;
            downloadInfo.First = true;
            downloadInfo.More = m.serviceInformation.code == ReturnCode.moreDataExpected;
            downloadInfo.TaskHandle = taskHandle;
            downloadInfo.FileName = TestRun.TestRunResultFile;
            downloadInfo.FilePos = 0;
            testRun.ReportStatus("Connector: Downloading report");
            try
            {
                // A true result from DownloadFile registers ProcessNextChunk for the following
                // chunks; otherwise the download is cleaned up at once.
                if (DSSyncWS.DownloadFile(downloadInfo, data))
                {
                    Task.AddTask(taskHandle, ProcessNextChunk, DSSyncWS.CleanUpDownload, downloadInfo);
                }
                else
                {
                    DSSyncWS.CleanUpDownload(downloadInfo);
                }
                gotResults = true;
            }
            catch (Exception)
            {
                DSSyncWS.CleanUpDownload(downloadInfo);
                throw;
            }
        }

        /// <summary>
        /// Handles each later report chunk with the same digest checks on success. If
        /// DownloadFileHandler returns true, gotResults becomes false and the task is kept; if it
        /// returns false, gotResults becomes true and the task ends.
        /// </summary>
        private bool ProcessNextChunk(ServiceMessageType msg, object o)
        {
            var downloadInfo = (DirSyncDownloadInfo)o;
            var dm = (DirSyncServiceMessageType)msg.Item;
            var rm = (DryRunResultMessage)dm.Item;
            if (msg.serviceInformation.code == ReturnCode.success)
            {
                if (rm.digest == null || string.IsNullOrEmpty(rm.digest.digestAlgorithm))
                {
                    throw new CloudConnectorException("No digest");
                }
                if (!DirSyncDigest.IsSupported(rm.digest.digestAlgorithm))
                {
                    throw new CloudConnectorException("Unsupported digest algorithm: " + rm.digest.digestAlgorithm);
                }
                downloadInfo.Digest = rm.digest.digestValue;
                downloadInfo.DigestAlgorithm = rm.digest.digestAlgorithm;
                downloadInfo.DigestKey = rm.digest.key;
            }
            downloadInfo.More = msg.serviceInformation.code == ReturnCode.moreDataExpected;
            gotResults = !DSSyncWS.DownloadFileHandler(downloadInfo, rm.payload);
            return !gotResults;
        }

        /// <summary>
        /// Chunk tasks registered under a task ID consume their messages first; the rest are
        /// dispatched by type, and unrecognised types are ignored.
        /// </summary>
        private TestRunResult ProcessServiceMessages(ServiceMessageType[] msgs)
        {
            TestRunResult result = TestRunResult.Success;
            foreach (ServiceMessageType m in msgs)
            {
                if (TaskManager.ProcessTask(m))
                {
                    continue;
                }
                if (m.Item is PollInMessage)
                {
                    var pm = (PollInMessage)m.Item;
                    // The service decides whether the session continues; false ends DoWork's loop
                    // after this batch.
                    keepSession = pm.keepSession;
                }
                else if (m.Item is AbandonMessage)
                {
                    testRun.ReportStatus("Task could not be completed. Please try again.");
                }
                else if (m.Item is DirSyncServiceMessageType)
                {
                    var dm = (DirSyncServiceMessageType)m.Item;
                    if (dm.Item is RunSynchronizationQueryMessage)
                    {
                        var qm = (RunSynchronizationQueryMessage)dm.Item;
                        // The query's task ID becomes the handle for later uploads, downloads and
                        // Abandon.
                        taskHandle = m.taskID;
                        result = testRun.RequestDirSyncGWQuery(qm);
                    }
                    else if (dm.Item is DryRunResultMessage)
                    {
                        ProcessDryRunResults(m);
                    }
                }
                else if (m.Item is ResultCodeMessage)
                {
                    // A result code with log messages throws the first one's text, throttling with
                    // no messages throws a retry notice, and other codes are ignored.
                    LogMessage[] logMsgs = m.serviceInformation.message;
                    if (logMsgs != null && logMsgs.Length > 0)
                    {
                        throw new CloudConnectorException(logMsgs[0].message);
                    }
                    else if (m.serviceInformation.code == ReturnCode.throttled)
                    {
                        throw new CloudConnectorException("Try again later.");
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Sends the next upload chunk; a false result ends the task and reports that the cloud is
        /// generating the report.
        /// </summary>
        private bool SendNextChunk(ServiceMessageType msg, object o)
        {
            var ui = (DirSyncUploadInfo)o;
            bool result = DSSyncWS.UploadFile(ui, ui.NextPayloadInfo());
            if (!result)
            {
                testRun.ReportStatus("Cloud: Generating report");
            }
            return result;
        }
    }
}
