/*
 * Runs a test directory search for the management tool, one at a time, on a BackgroundWorker. A
 * request is read as XML from the request file, which is then deleted with any previous results
 * before the search starts writing its LDIF output. Progress and the final outcome go to a status
 * file as key=value lines, and on success the result metadata is serialized beside the LDIF. The
 * static worker and done flag are shared by the request, cancel and worker event handlers, all of
 * which take locker.
 */
using System;
using Calranex.GarvaZo.Identity.CloudConnector.Common;
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;
using Calranex.GarvaZo.Identity.DirSync.Common;
using System.Xml.Serialization;
using System.IO;
using System.ComponentModel;
using System.Runtime.Serialization.Formatters.Binary;

namespace Calranex.GarvaZo.Identity.DirSync.Service
{
    static class DirSyncTestRun
    {
        /// <summary>
        /// A non-null worker means a run is active; the completion handler sets it back to null.
        /// done stops progress writes once a run is canceled or finished.
        /// </summary>
        private static BackgroundWorker bw = null;
        private static bool done = false;
        private static readonly object locker = new object();
        internal static void RequestTestRun()
        {
            lock (locker)
            {
                // A second request during a run is ignored rather than queued.
                if (bw != null)
                {
                    Logger.Instance.Debug("Test run already running - ignore request");
                    return;
                }

                Logger.Instance.Debug("Test Run Request Received");
                done = false;
                var xs = new XmlSerializer(typeof(RunSynchronizationQueryMessage));
                RunSynchronizationQueryMessage qm = null;
                try
                {
                    using (var fs = new FileStream(TestRun.TestRunRequestFile, FileMode.Open))
                    {
                        Logger.Instance.Debug("Test Run Begin Deserialize");
                        qm = (RunSynchronizationQueryMessage)xs.Deserialize(fs);
                        Logger.Instance.Debug("Request: " + RequestToString(qm));
                    }

                    // The request and earlier outputs are removed so the tool cannot read stale
                    // results from a previous run.
                    Util.RemoveFile(TestRun.TestRunRequestFile);
                    Util.RemoveFile(TestRun.TestRunLdifFile);
                    Util.RemoveFile(TestRun.TestRunLdifMetaFile);
                }
                catch (Exception e)
                {
                    SetStatus("status=Error: Could not read request:" + e.Message);
                }

                // Handlers are attached before RunWorkerAsync so no progress or completion event
                // is missed; ADRequest gets the worker to report progress and check cancellation.
                bw = new BackgroundWorker();
                var args = new ADRequest(qm, TestRun.TestRunLdifFile, bw);
                bw.WorkerReportsProgress = true;
                bw.WorkerSupportsCancellation = true;
                SetStatus("status=Begin Data Gathering");
                bw.DoWork += ADRequest.AdTestRunSearchDoWork;
                bw.ProgressChanged += AdSearchProgressChanged;
                bw.RunWorkerCompleted += AdSearchRunWorkerCompleted;
                bw.RunWorkerAsync(args);
            }
        }

        /// <summary>
        /// done is set before CancelAsync so progress events arriving afterwards are dropped; the
        /// completion handler still runs and writes the final status.
        /// </summary>
        internal static void RequestTestRunCancel()
        {
            lock (locker)
            {
                if (bw != null)
                {
                    done = true;
                    bw.CancelAsync();
                }
            }
        }

        /// <summary>
        /// Overwrites the status file with one line, trying up to 10 times 100 ms apart. If every
        /// try fails, for example because the file stays locked for about a second, the status is
        /// dropped without further notice.
        /// </summary>
        internal static void SetStatus(string status)
        {
            const int retries = 10;
            for (var i = 0; i < retries ; i++ )
            {
                try
                {
                    var fi = new FileInfo(TestRun.TestRunStatusFile);
                    using (var sw = fi.CreateText())
                    {
                        sw.WriteLine(status);
                    }
                }
                catch (IOException e)
                {
                    //
                    // Since Management console GUI opens this file exclusively for the entire time, that's normal
                    //
                    Logger.Instance.Debug("Problem writing test run status: {0} {1}", status, e.Message);
                    ConnectorWS.Instance.Wait(100);
                    continue;
                }
                catch (Exception e)
                {
                    Logger.Instance.Warn(MessageId.TEST_RUN_STATUS_PROBLEM, "Problem writing test run status: {0} {1}", status, e.Message);
                    ConnectorWS.Instance.Wait(100);
                    continue;
                }
                // Reached only after a successful write.
                break;
            }
        }

        /// <summary>
        /// Builds a multi-line debug description; optional fields appear only when set, the cookie
        /// shows as Base64 or none, and the syncBases label is always present.
        /// </summary>
        private static string RequestToString(RunSynchronizationQueryMessage m)
        {
            var r = "RunSynchronizationQueryMessage: ";
            if (m.attribute != null)
            {
                r += "\nattribute:";
                foreach (var s in m.attribute)
                {
                    r += " " + s;
                }
            }
            r += "\nbase: " + m.@base;
            r += "\nfilter: " + m.filter;
            r += "\nscope: " + m.scope;
            r += "\nnumBytesPerFragment: " + m.numBytesPerFragment;
            r += "\nreportProgressIn: " + m.reportProgressIn;
            if (m.deleteThresholdSpecified)
            {
                r += "\ndeleteThreshold: " + m.deleteThreshold;
            }
            if (m.cookie != null && m.cookie.Length > 0)
            {
                r += "\ncookie: " + Convert.ToBase64String(m.cookie);
            }
            else
            {
                r += "\ncookie: none";
            }
            r += "\nsyncBases:";
            if (m.syncBases != null && m.syncBases.Length > 0)
            {
                foreach (var s in m.syncBases)
                {
                    r += " " + s;
                }
            }

            if (!String.IsNullOrEmpty(m.lastHost))
            {
                r += "\nlastHost: " + m.lastHost;
            }

            if (m.flag != null && m.flag.Length > 0)
            {
                r += "\nflag:";
                foreach (var f in m.flag)
                {
                    r += " " + f;
                }
            }

            if (m.preferredHost != null && m.preferredHost.Length > 0)
            {
                r += "\npreferredHost:";
                foreach (var h in m.preferredHost)
                {
                    r += " " + h.host;
                }
            }

            return r;
        }

        /// <summary>
        /// Writes the running object count as nObjects=N, taken from the SearchStatus the search
        /// reports.
        /// </summary>
        private static void AdSearchProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            lock (locker)
            {
                if (done)
                {
                    // Task already completed
                    return;
                }

                var ss = (ADRequest.SearchStatus)e.UserState;
                SetStatus("nObjects=" + ss.NumberFound);
            }
        }

        /// <summary>
        /// Records the outcome of a run: a cancel removes the partial LDIF and reports Canceled, an
        /// error reports its message, and success serializes the result metadata. The worker is
        /// cleared in all three cases so a new request can start.
        /// </summary>
        private static void AdSearchRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            lock (locker)
            {
                done = true;
                if (e.Cancelled)
                {
                    try
                    {
                        Util.RemoveFile(TestRun.TestRunLdifFile);
                    }
                    catch (Exception)
                    {
                        // do nothing
                    }
                    SetStatus("status=Canceled");
                }
                else if (e.Error != null)
                {
                    SetStatus("status=Error: " + e.Error.Message);
                    Logger.Instance.Debug("Problem during test run search: {0}", e.Error.ToString());
                }
                else
                {
                    var r = (DirSyncUploadInfo)e.Result;
                    // serialize the meta data: ldif file is serialized incrementally during Search
                    var bf = new BinaryFormatter();
                    try
                    {
                        // FileShare.Read lets the tool open the metadata while it is written; Done
                        // is reported only after the file is closed.
                        using (var fs = File.Open(TestRun.TestRunLdifMetaFile, FileMode.Create, FileAccess.Write, FileShare.Read))
                        {
                            bf.Serialize(fs, r);
                            fs.Flush();
                        }
                        SetStatus("status=Done");
                    }
                    catch (Exception x)
                    {
                        SetStatus("status=Error:" + x.Message);
                    }
                }
                bw = null;
            }
        }
    }
}
