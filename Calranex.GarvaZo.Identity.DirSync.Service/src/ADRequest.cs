/*
 * Runs one directory synchronization request against Active Directory, writes the results to LDIF
 * files and uploads them in chunks. A static entry builds an ADRequest, queues candidate domain
 * controllers and starts a BackgroundWorker. The worker runs the main search on a separate thread
 * under two timeouts and writes changed entries. For incremental runs it then compares a stored
 * GUID presence set with a fresh GUID snapshot to write new objects, deletions and parent
 * containers. Later server replies find the same instance in SyncTask by task handle, to save the
 * GUID set, drop rejected GUIDs, pass plugin reports on or cancel. Enabled plugins add query
 * attributes and failure entries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.DirectoryServices;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Security.Principal;
using System.Runtime.InteropServices;
using System.Diagnostics;

using Calranex.GarvaZo.Identity.CloudConnector.Common;
using Calranex.GarvaZo.Identity.DirSync.Common;
using Calranex.GarvaZo.Identity.DirSync.Common.Plugins;
using ConnectorWebServiceV1 = Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;

namespace Calranex.GarvaZo.Identity.DirSync.Service
{
    /// <summary>
    /// Each instance serves one task handle. It is used from the worker thread and from the search
    /// thread that AsyncLdapSearch starts, while the static reply handlers read fields such as gp
    /// and uploadInfo that are set during the run.
    /// </summary>
    class ADRequest
    {
        /// <summary>
        /// Longest wait, counted from the start of the search thread, for the first record or a
        /// failure. When it passes, AsyncLdapSearch aborts the thread and treats the run as timed
        /// out.
        /// </summary>
        static readonly TimeSpan FirstResultTimeout = TimeSpan.FromMinutes(30);

        /// <summary>
        /// Second wait, counted from the first record, for the search thread to finish. A run can
        /// therefore last up to 30 plus 55 minutes before it is declared timed out.
        /// </summary>
        static readonly TimeSpan SearchTimeOut = TimeSpan.FromMinutes(55);

        /// <summary>
        /// Static, so every instance shares one lock object. AsyncLdapSearch holds it while it
        /// reads the search outcome after the first-result wait.
        /// </summary>
        static object resultLock = new object();   

        // result from GetResults() will be posted by Report() in Worker thread
        internal class SearchStatus
        {
            string taskHandle;
            int numRead;
            int numFound;
            /// <summary>
            /// ProcessResults passes numberFound as numRead and objectCount as numFound. NumberRead
            /// therefore counts every result seen, and NumberFound counts those that passed its
            /// checks.
            /// </summary>
            internal SearchStatus(string taskHandle, int numRead, int numFound)
            {
                this.taskHandle = taskHandle;
                this.numRead = numRead;
                this.numFound = numFound;
            }
            internal string TaskHandle { get { return taskHandle; } }
            internal int NumberRead { get { return numRead; } }
            internal int NumberFound { get { return numFound; } }
        }

        /// <summary>
        /// Domain controller in use. NextReplica replaces it on each attempt and sets it to null
        /// once the queue is empty.
        /// </summary>
        AdReplica selectedReplica;
        BackgroundWorker bw;
        string _mainLdifFile;
        string _failureLdifFile;
        /// <summary>
        /// GUID presence set for this task. It is null in dry runs and generic queries, and
        /// IsDryRun and IsIncrementalSync both depend on whether it is set.
        /// </summary>
        DirSyncGuidPresence gp;
        DirSyncUploadInfo uploadInfo;        
        /// <summary>
        /// Number of deleted non-container objects, set by CheckPresence. It is compared with the
        /// delete threshold and checked by SendNextChunk.
        /// </summary>
        int numDeleted;
        LdifWriter ldifWriter;
        /// <summary>
        /// Writer for the container LDIF file. It is open only inside CheckPresence's using block,
        /// so OutputLdifEntry can write a container only while that method runs.
        /// </summary>
        LdifWriter containerLdifWriter;
        /// <summary>
        /// Set in the constructor from the start cookie: a null or empty cookie means a full sync
        /// for the whole request.
        /// </summary>
        bool fullSync;
        bool includeContainers;        
        ConnectorWebServiceV1.RunSynchronizationQueryMessage queryMessage;

        /// <summary>
        /// Resolved distinguished names of the requested sync bases. Null means no bases were
        /// requested and the whole domain is in scope.
        /// </summary>
        List<string> baseDNs;
        string[] searchQueryAttrs;
        /// <summary>
        /// Lower-cased set of requested attribute names, built lazily by ReturnAttributes.
        /// </summary>
        Hashtable requestedAttrs;
        string taskHandle;
        string[] rereadAttrs;
        /// <summary>
        /// Set as a side effect of reading ReReadAttrs, so it stays null until that property has
        /// been read.
        /// </summary>
        Hashtable returnLinkAttrs;
        /// <summary>
        /// Parent DNs that CheckParentDN has already examined in this request, so each parent is
        /// looked up at most once.
        /// </summary>
        Hashtable parentDNs = new Hashtable();
        /// <summary>
        /// Read from the replica before the main search. UpdatePresence limits its pass to objects
        /// whose USNChanged is at or below this value.
        /// </summary>
        string highestCommittedUSN;
        string currentDC;
        /// <summary>
        /// GUID of the replica's root object. CheckParentDN marks it present and stops climbing
        /// when it reaches it.
        /// </summary>
        Guid topGuid;
        /// <summary>
        /// Containers that OutputLdifEntry wrote in this run. GetIncrementalContainerChanges skips
        /// them so they are not written twice, and CheckParentDN treats them as already handled.
        /// </summary>
        List<Guid> newContainerGuids = new List<Guid>();
        /// <summary>
        /// Set by WakeUpBlockEvent when the search thread finishes or fails. AsyncLdapSearch waits
        /// on it after the first result.
        /// </summary>
        private ManualResetEvent _searchDoneEvent = new ManualResetEvent(false);
        /// <summary>
        /// Set by ProcessResults on the first record and by WakeUpBlockEvent at the end, whichever
        /// comes first.
        /// </summary>
        private ManualResetEvent _firstResultEvent = new ManualResetEvent(false);
        /// <summary>
        /// Outcome of the search thread: success, timeout, error, object count and end cookie. Each
        /// call of the instance DoLdapSearch creates a new one.
        /// </summary>
        DirSyncSearcherResult searchResult;        

        /// <summary>
        /// Snapshot of the GUIDs that match the filter, taken before an incremental search.
        /// ProcessResults skips any result whose GUID is not in it.
        /// </summary>
        List<Guid> _totoalGuids = new List<Guid>();


        /// <summary>
        /// Candidate domain controllers in preferred order. NextReplica takes one per attempt, and
        /// a failed attempt is retried only while entries remain.
        /// </summary>
        Queue<AdReplica> _selectReplicas = new Queue<AdReplica>();

        /// <summary>
        /// Passes a null failure file to the full constructor, which makes HandlePluginFailedEntry
        /// write nothing.
        /// </summary>
        internal ADRequest(
            ConnectorWebServiceV1.RunSynchronizationQueryMessage qm,
            string mainLdifFile,
            BackgroundWorker bw)
            : this(qm, mainLdifFile, null, bw)
        { 
        }

        /// <summary>
        /// The full or incremental mode is fixed here, before replicas are chosen, because
        /// GetPreferredReplicas is given that mode. The replica queue may come back empty; the
        /// static DoLdapSearch checks for that right after construction.
        /// </summary>
        internal ADRequest(
            ConnectorWebServiceV1.RunSynchronizationQueryMessage qm,
            string mainLdifFile,
            string failureLdifFile,
            BackgroundWorker bw)
        {
            queryMessage = qm;
            _mainLdifFile = mainLdifFile;
            _failureLdifFile = failureLdifFile;
            this.bw = bw;

            fullSync = IsFullSync(StartCookie);

            Logger.Instance.Debug("Selecting replicas...");
            _selectReplicas = ADUtil.GetPreferredReplicas(qm, fullSync);
            // Builds a space-separated host list, such as 'Prefer DCs: dc1 dc2 ', and logs it at
            // info level.
            string debugMsg = "Prefer DCs: ";
            foreach (var repilca in _selectReplicas)
            {
                debugMsg = debugMsg + repilca.Hostname + " ";
            }
            Logger.Instance.Info(MessageId.Dirsync_Info_Event, debugMsg);

            //create excprAttrs for al query attrs
            if (qm.pairedAttrs != null)
            {
                // Each paired-attribute array becomes one set in _exprAttrs. GetAdditionalAttrs
                // later matches these sets against the properties returned for an object. A null
                // pairedAttrs leaves the list empty.
                foreach (string[] attrs in qm.pairedAttrs)
                {
                    HashSet<string> exprAttrs = new HashSet<string>(attrs);
                    _exprAttrs.Add(exprAttrs);
                }
            }


            // A null flag array is treated as empty. SyncContainers anywhere in the array turns on
            // container handling for the whole request.
            foreach (var item in qm.flag ?? new ConnectorWebServiceV1.OperationalFlags[0])
            {
                if (item == ConnectorWebServiceV1.OperationalFlags.SyncContainers)
                {
                    includeContainers = true;
                }
            }
        }


        #region helper functions
        /// <summary>
        /// Matches the five container-like classes that IsContainerGuid also checks, wrapped by
        /// NoDeletedFilter. In this class only GetIncrementalContainerChanges uses it.
        /// </summary>
        static string ContainerFilter
        {
            get
            {
                return NoDeletedFilter("(|(objectClass=container)"
                    + "(objectClass=organizationalUnit)"
                    + "(objectClass=locality)"
                    + "(objectClass=organization)"
                    + "(objectClass=country))");
            }
        }
        /// <summary>
        /// The caller's filter wrapped by NoDeletedFilter. The main search, the GUID snapshot, the
        /// presence passes and the really-deleted check all use it.
        /// </summary>
        string SearchFilter
        {
            get
            {
                return NoDeletedFilter(queryMessage.filter);
            }
        }

        List<string> BaseDNs
        {
            get
            {
                return baseDNs;
            }
        }

        DirSyncUploadInfo UploadInfo
        {
            get
            {
                return uploadInfo;
            }
        }

        /// <summary>
        /// Moves to the next candidate. When none remain, selectedReplica becomes null, and
        /// HandleADSearch turns that into a 'No available host' error.
        /// </summary>
        void NextReplica()
        {
            if (_selectReplicas.Any())
            {
                selectedReplica = _selectReplicas.Dequeue();
            }
            else selectedReplica = null;            
        }

        /// <summary>
        /// Naming context of the current replica. This property and the others that read
        /// selectedReplica require NextReplica to have run first.
        /// </summary>
        string DomainDN
        {
            get
            {
                return selectedReplica.BaseDn;
            }
        }

        /// <summary>
        /// Upload chunk size, cast to int from the message's numBytesPerFragment.
        /// </summary>
        int MaxChunkSize
        {
            get
            {
                return (int)queryMessage.numBytesPerFragment;
            }
        }

        /// <summary>
        /// Built on first read. Each requested attribute is lower-cased with the invariant culture
        /// and added once, as a key with a null value, so 'Mail' and 'mail' give a single entry.
        /// Callers test membership with lower-case names.
        /// </summary>
        Hashtable ReturnAttributes
        {
            get
            {
                if (requestedAttrs == null)
                {
                    requestedAttrs = new Hashtable();
                    foreach (var reqAttr in queryMessage.attribute)
                    {
                        string attr = reqAttr.ToLower(CultureInfo.InvariantCulture);

                        if (!requestedAttrs.Contains(attr))
                        {
                            requestedAttrs.Add(attr, null);
                        }
                    }
                }
                return requestedAttrs;
            }
        }

        /// <summary>
        /// Cookie sent by the server. Null or empty means a full sync; otherwise the DirSync
        /// control resumes from it, and a reject message must carry the same cookie.
        /// </summary>
        byte[] StartCookie
        {
            get
            {
                return queryMessage.cookie;
            }
        }

        string[] ReqBaseDNs
        {
            get
            {
                return queryMessage.syncBases;
            }
        }

        /// <summary>
        /// Returns -1 when no threshold was sent. IsOverSyncDelThreshold acts only on values above
        /// zero, so a threshold of 0 also turns the check off.
        /// </summary>
        int DeletedThreshold
        {
            get
            {
                int t = -1;
                if (queryMessage.deleteThresholdSpecified)
                {
                    t = (int)queryMessage.deleteThreshold;
                }
                return t;
            }
        }

        /// <summary>
        /// Built once: the query attributes, followed by the linked attribute names that ADUtil
        /// finds among the requested ones. OutputLdifEntry uses this list when it re-reads an
        /// object by GUID.
        /// </summary>
        string[] ReReadAttrs
        {
            get
            {
                if (rereadAttrs == null)
                {
                    List<string> rereadAttrList = new List<string>();

                    string[] qattrs = GetQueryAttributes();
                    foreach (string s in qattrs)
                    {
                        rereadAttrList.Add(s);
                    }

                    List<string> linkNames = ADUtil.GetLinkedAttributes(ReturnAttributes);
                    // Filled here and passed to the LDIF writers in OutputLdifEntry. That method
                    // reads ReReadAttrs before it uses returnLinkAttrs, so the table is always set
                    // by then.
                    returnLinkAttrs = new Hashtable();
                    foreach (string s in linkNames)
                    {
                        rereadAttrList.Add(s);
                        returnLinkAttrs.Add(s, null);
                    }

                    rereadAttrs = rereadAttrList.ToArray();
                }
                return rereadAttrs;
            }
        }

        string CurrentDC
        {
            get
            {
                return selectedReplica.Hostname;
            }
        }

        /// <summary>
        /// Maps the message scope: Subtree stays Subtree, SingleLevel becomes OneLevel, and any
        /// other value becomes Base.
        /// </summary>
        SearchScope SearchScope
        {
            get
            {
                if (queryMessage.scope == ConnectorWebServiceV1.LdapSearchScope.Subtree)
                {
                    return SearchScope.Subtree;
                }
                else if (queryMessage.scope == ConnectorWebServiceV1.LdapSearchScope.SingleLevel)
                {
                    return SearchScope.OneLevel;
                }
                return SearchScope.Base;
            }
        }

        /// <summary>
        /// Shared by every request and set outside this class. Each instance copies the usable
        /// subset into EnabledDirSyncPlugins.
        /// </summary>
        internal static IEnumerable<IDirSyncPlugin4Ad> DirSyncPlugins
        {
            get;
            set;
        }

        IEnumerable<IDirSyncPlugin4Ad> EnabledDirSyncPlugins
        {
            get;
            set;
        }

        /// <summary>
        /// Keeps the non-null plugins whose Enabled is true at the time of the call. A null or
        /// empty static list gives an empty list, never null.
        /// </summary>
        void ReCalcEnabledDirSyncPlugins()
        {
            IList<IDirSyncPlugin4Ad> plugins = new List<IDirSyncPlugin4Ad>();
            IEnumerable<IDirSyncPlugin4Ad> dirsyncPlugins = DirSyncPlugins;
            if (dirsyncPlugins != null && dirsyncPlugins.Any())
            {
                foreach (var p in dirsyncPlugins)
                {
                    if (p != null && p.Enabled)
                    {
                        plugins.Add(p);
                    }
                }
            }
            EnabledDirSyncPlugins = plugins;
        }
        #endregion helper functions        

        #region static result handling functions
        /// <summary>
        /// Entry point for a synchronization query. The message is passed on unchanged, with the
        /// task ID as the task handle.
        /// </summary>
        internal static void DoLdapSearch(
            ConnectorWebServiceV1.ServiceMessageType m,
            ConnectorWebServiceV1.RunSynchronizationQueryMessage queryMessage)
        {
            DoLdapSearch(queryMessage, m.taskID);
        }

        /// <summary>
        /// Entry point for a generic query; it copies the search fields into a synchronization
        /// message. No cookie, flags or sync bases are copied. The run is therefore a full sync
        /// over the whole domain, HasDirSyncFlag(UseDirSyncControl) is false, no presence set is
        /// created and nothing is uploaded.
        /// </summary>
        internal static void DoLdapSearch(
            ConnectorWebServiceV1.ServiceMessageType m,
            ConnectorWebServiceV1.RunQueryMessage qm)
        {
            ConnectorWebServiceV1.RunSynchronizationQueryMessage queryMessage =
                new ConnectorWebServiceV1.RunSynchronizationQueryMessage();
            queryMessage.attribute = qm.attribute;
            queryMessage.pairedAttrs = qm.pairedAttrs;
            queryMessage.@base = qm.@base;
            queryMessage.filter = qm.filter;
            queryMessage.numBytesPerFragment = qm.numBytesPerFragment;
            queryMessage.scope = qm.scope;
            queryMessage.version = qm.version;
            queryMessage.digestAlgorithm = qm.digestAlgorithm;
            // Uses the first domain in the service's dirSync configuration. An empty domain array
            // throws here.
            queryMessage.domain = ((ConnectorWebServiceV1.DirSyncConfiguration)ConnectorWS.Instance.GetConfiguration(ConnectorWebServiceV1.ServiceType.dirSync).configuration.Item).domain[0];
            queryMessage.domainName = queryMessage.domain.domainName;

            DoLdapSearch(queryMessage, m.taskID);
        }

        /// <summary>
        /// Handles the server's answer for a task. A task handle that SyncTask does not know is
        /// ignored.
        /// </summary>
        internal static void ServerResult(
            ConnectorWebServiceV1.ServiceMessageType m)
        {
            var taskHandle = m.taskID;
            var code = m.serviceInformation.code;
            var msg = (ConnectorWebServiceV1.ResultCodeMessage)m.Item;

            ADRequest obj = (ADRequest)SyncTask.Get(taskHandle);
            if (obj == null)
            {
                return;
            }

            // On the three success codes, the presence set is written out under the upload's end
            // cookie and then released; a second reply finds gp null and skips this step. The
            // three listed error codes return at once, which leaves the task registered and its
            // plugin reports unhandled. Any other code goes on to the plugins and SyncTask.Done.
            switch (code)
            {
                case ConnectorWebServiceV1.ReturnCode.success:
                case ConnectorWebServiceV1.ReturnCode.successWithConnectorRetryNextChunk:
                case ConnectorWebServiceV1.ReturnCode.successWithConnectorSyncAgain:
                    if (obj.gp != null)
                    {
                        obj.gp.OutputGUIDS(obj.uploadInfo.EndCookie);
                        obj.gp.Dispose();
                        obj.gp = null;
                    }
                    break;
                case ConnectorWebServiceV1.ReturnCode.unsupportedControl:
                case ConnectorWebServiceV1.ReturnCode.invalidCredentials:
                case ConnectorWebServiceV1.ReturnCode.noServersAvailable:
                    return;
                default:
                    // don't do anything otherwise            
                    break;
            }

            obj.HandlePluginResultReport(m);

            // Removes the task from SyncTask, so any later reply for this handle finds nothing and
            // is ignored.
            SyncTask.Done(obj.taskHandle);
        }

        /// <summary>
        /// invoke plugin to handle result report.
        /// </summary>
        /// <param name="m">Result message</param>
        void HandlePluginResultReport(ConnectorWebServiceV1.ServiceMessageType m)
        {
            Logger.Instance.Debug("Handling Plugin Result Reports...");
            IDictionary<string, IDirSyncPlugin4Ad> dirsyncPlugins = ToMap();
            if (dirsyncPlugins == null || !dirsyncPlugins.Any())
            {
                Logger.Instance.Debug("No need to handle plugin result since no Plugin Exists.");
                return;
            }
            // Plugin reports come from the reply's service information. A null array ends
            // handling.
            ConnectorWebServiceV1.DirSyncPluginResultReportType[] reports = m.serviceInformation.pluginResultReports;
            if (reports == null)
            {
                Logger.Instance.Debug("No Plugin Report in Response Result");
                return;
            }

            // Each report is routed by plugin name. Success calls Complete. WholeFailure calls
            // only HandleResultWholeFailure. PartialFailure passes the failed GUIDs and then calls
            // Complete. Any other code does nothing. A plugin that throws is logged, and the loop
            // moves on to the next report.
            foreach (var report in reports)
            {
                IDirSyncPlugin4Ad plugin;
                if (!dirsyncPlugins.TryGetValue(report.name, out plugin))
                {
                    Logger.Instance.Warn(MessageId.Dirsync_Info_Event,
                                         "No matched plugin for plugin result(name={0})", report.name);
                    continue;
                }
 
                try
                {
                    switch (report.code)
                    {
                        case ConnectorWebServiceV1.DirSyncPluginReturnCode.Success:
                            plugin.Complete();
                            break;
                        case ConnectorWebServiceV1.DirSyncPluginReturnCode.WholeFailure:
                            plugin.HandleResultWholeFailure();
                            break;
                        case ConnectorWebServiceV1.DirSyncPluginReturnCode.PartialFailure:
                            plugin.HandleResultFailedEntries(report.guids);
                            plugin.Complete();
                            break;
                    }
                }
                catch (Exception e)     // we don't want plugin to subvert our core operation
                {
                    Logger.Instance.Warn(MessageId.Dirsync_Info_Event,
                                         "Handle Plugin Report Failed. Message is {0}", e.Message);
                }
            }
            Logger.Instance.Debug("Handled Plugin Result Reports");
        }

        /// <summary>
        /// Indexes the enabled plugins by Name; when two plugins share a name, the later one wins.
        /// Returns null, not an empty map, when no plugin is enabled.
        /// </summary>
        IDictionary<string, IDirSyncPlugin4Ad> ToMap()
        {
            IEnumerable<IDirSyncPlugin4Ad> plugins = EnabledDirSyncPlugins;
            if (plugins == null || !plugins.Any())
            {
                return null;
            }

            IDictionary<string, IDirSyncPlugin4Ad> map = new Dictionary<string, IDirSyncPlugin4Ad>(plugins.Count());

            foreach (var p in plugins)
            {
                map[p.Name] = p;
            }

            return map;
        }

        /// <summary>
        /// Removes the GUIDs the server rejected from the task's presence set. The task must exist
        /// with a presence set, and the message's domain and cookie must match the task's. Each
        /// failed check is logged and thrown as DirSyncException before any GUID is removed.
        /// </summary>
        internal static void RemoveRejects(
            string taskHandle,
            ConnectorWebServiceV1.DirSyncRejectMessage rm)
        {
            ADRequest obj = (ADRequest)(SyncTask.Get(taskHandle));
            if (obj == null || obj.gp == null)
            {
                string msg = "RemoveRejects not expected.";
                Logger.Instance.Error(MessageId.Dirsync_Err_IncorrectRemoveRejectsRequest, msg);
                throw new DirSyncException(msg);
            }
            if (obj.gp.DomainName != rm.domainName)
            {
                string msg = "RemoveRejects domain mismatch.";
                Logger.Instance.Error(MessageId.Dirsync_Err_IncorrectGuidPresenceDomainName, msg);
                throw new DirSyncException(msg);

            }
            byte[] cookie = obj.queryMessage.cookie;
            if (!ConnectorUtil.IsEqual(cookie, rm.cookie))
            {
                string msg = "RemoveRejects cookie mismatch.";
                Logger.Instance.Error(MessageId.Dirsync_Err_CookieMismatch, msg);
                throw new DirSyncException(msg);
            }
            // Each rejected GUID arrives as bytes and is converted with the same Guid byte
            // constructor used for objectGUID values elsewhere in this class.
            foreach (byte[] badGuid in rm.guid)
            {
                obj.gp.RemoveGuid(new Guid(badGuid));
            }
        }

        /// <summary>
        /// Requests cancellation on the task's worker and marks the task done at once, without
        /// waiting for the worker to stop. Returns true only when the task was found and had a
        /// worker.
        /// </summary>
        internal static bool CancelTask(string taskHandle)
        {
            ADRequest obj = (ADRequest)SyncTask.Get(taskHandle);

            bool ret = false;
            if (obj != null)
            {
                BackgroundWorker worker = obj.bw;
                if (worker != null)
                {
                    worker.CancelAsync();
                    SyncTask.Done(taskHandle);
                }
                ret = worker != null;
            }
            return ret;
        }
        #endregion static result handling functions

        #region async call related functions
        /// <summary>
        /// Worker body that returns the UploadInfo built by the run as the worker result.
        /// Exceptions are not caught here, so they reach the worker's completion as an error. A
        /// cancelled run sets Cancel and returns no result.
        /// </summary>
        [DebuggerNonUserCode]
        internal static void AdTestRunSearchDoWork(
            object sender,
            DoWorkEventArgs e)
        {
            ADRequest obj = (ADRequest)e.Argument;

            obj.DoLdapSearch();

            if (obj.IsCancelled())
            {
                e.Cancel = true;
                return;
            }

            e.Result = obj.UploadInfo;
        }
        #endregion async call related functions

        #region ADRequest functions
        /// <summary>
        /// True when dn ends with parentDN, compared ordinally and ignoring case. Example: parentDN
        /// 'DC=x,DC=com' against dn 'OU=A,DC=X,DC=com' compares the last 11 characters and matches.
        /// A parentDN longer than dn never matches.
        /// </summary>
        static bool DNContains(string parentDN, string dn)
        {
            if (parentDN.Length > dn.Length)
            {
                return false;
            }
            return (String.Compare(parentDN, 0, dn,
                dn.Length - parentDN.Length,
                parentDN.Length, StringComparison.OrdinalIgnoreCase)) == 0;
        }

        /// <summary>
        /// Returns the text after the first comma that no backslash escapes. Example:
        /// 'CN=Smith\,J,OU=Staff,DC=x' skips the escaped comma and returns 'OU=Staff,DC=x'. A DN
        /// with no unescaped comma returns null, as does one whose only unescaped comma is its last
        /// character.
        /// </summary>
        static string GetParentDN(string dn)
        {
            // needs to support escaping of commas
            string parentDN = null;
            bool escaped = false;
            bool comma = false;
            for (int i = 0; i < dn.Length; i++)
            {
                // A backslash escapes only the character after it. The comma flag is set on a
                // comma, and the substring is taken on the next iteration.
                string c = dn[i].ToString();
                if (comma)
                {
                    parentDN = dn.Substring(i);
                    break;
                }
                if (escaped)
                {
                    escaped = false;
                }
                else if (c == "\\")
                {
                    escaped = true;
                }
                else
                {
                    comma = (c == ",");
                }

            }
            return parentDN;
        }

        /// <summary>
        /// Deletes every main, failure and container LDIF file in the data directory, including
        /// files left by earlier runs. HandleADSearch calls it before it opens this run's writer,
        /// so the run's ds-*.ldif, ds-*.ldifc and failure-*.ldif files are created fresh and a
        /// retry starts from empty files.
        /// </summary>
        static void CleanUsedLdifFiles()
        {
            Logger.Instance.Info(MessageId.Dirsync_Info_Event,
                "Cleaning up used Ldif files...");

            string basePath = DSConfig.DataDirectory;
            DirectoryInfo di = new DirectoryInfo(basePath);
            if (!di.Exists)
            {
                Logger.Instance.Debug("No need to clean up files since folder '{0}' doesn't exist.", basePath);
                return;
            }

            // clean up created ds ldif files 
            DeleteFiles(basePath, "ds*.ldif");
            // clean up failure entry ldif files
            DeleteFiles(basePath, "failure*.ldif");
            // clean up gz files
            DeleteFiles(basePath, "ds*.ldifc");

            Logger.Instance.Info(MessageId.Dirsync_Info_Event,
                "Cleaning up used Ldif files completed.");
        }

        /// <summary>
        /// A file that cannot be deleted is logged as a warning and skipped; the remaining files
        /// are still tried.
        /// </summary>
        static void DeleteFiles(string basePath, string searchPattern)
        {
            string[] files = Directory.GetFiles(basePath, searchPattern);

            foreach (string f in files)
            {
                try
                {
                    File.Delete(f);

                    Logger.Instance.Debug("Deleted file '{0}'", f);
                }
                catch (Exception e)
                {
                    Logger.Instance.Warn(MessageId.Dirsync_Err_NextPayloadInfoFailed,
                        "Delete file '{0}' failed.\n\tMessage: {1}\n\tStackTrace: {2}",
                        f, e.Message, e.StackTrace);
                }
            }
        }

        /// <summary>
        /// Names follow the pattern basePath + 'ds-yyyyMMddHHmmss.ldif', using local time to the
        /// second. The path is built by plain concatenation, so basePath must end with a separator
        /// for the files to land inside it. Two requests in the same second get the same names.
        /// </summary>
        static void GenLdifFileNames(string basePath, out string mainLdifFile, out string failureLdifFile)
        {
            string timestamp = DateTime.Now.ToString("yyyyMMddHHmmss");

            mainLdifFile = basePath + "ds-" + timestamp + ".ldif";
            failureLdifFile = basePath + "failure-" + timestamp + ".ldif";
        }

        /// <summary>
        /// Prepares and starts the worker for a request, in this order. The request is rejected
        /// when no replica is available or the TestRun flag is set. The presence set is created
        /// only when HasDirSyncFlag(UseDirSyncControl) holds. For incremental runs, the stored
        /// GUIDs must load for the cookie before any search starts.
        /// </summary>
        static void DoLdapSearch(ConnectorWebServiceV1.RunSynchronizationQueryMessage qm, string taskHandle)
        {
            string mainLdifFile;
            string failureLdifFile;
            GenLdifFileNames(DSConfig.DataDirectory, out mainLdifFile, out failureLdifFile);
            BackgroundWorker worker = new BackgroundWorker();
            ADRequest obj = new ADRequest(qm, mainLdifFile, failureLdifFile, worker);

            if (!obj._selectReplicas.Any())
            {
                string msg = "No available host. Please retry when some hosts are back.";
                Logger.Instance.Error(MessageId.Dirsync_Err_HostUnavailable, msg);
                throw new DirSyncException(msg);
            }

            if (obj.HasDirSyncFlag(SearchFlag.TestRun))
            {
                string msg = "Test run not allowed";
                Logger.Instance.Error(MessageId.Dirsync_Err_InvalidCookie, msg);
                throw new DirSyncException(msg);
            }
            byte[] cookie = obj.StartCookie;
            bool isfullSync = IsFullSync(cookie);

            bool useGuidPresence = obj.HasDirSyncFlag(SearchFlag.UseDirSyncControl);
            DirSyncGuidPresence gp = useGuidPresence
                ? new DirSyncGuidPresence(qm.domainName, isfullSync)
                : null;            
            obj.gp = gp;
            obj.taskHandle = taskHandle;

            // When the stored GUIDs cannot be loaded for this cookie, the presence info is reset.
            // If GUIDs had been stored, a cookie-state-mismatch result is queued for the server.
            // In both cases the worker is disposed without being started, so nothing is searched
            // or uploaded.
            if (!isfullSync)
            {
                if (gp != null && !gp.LoadGuids(cookie))
                {
                    bool hadGuids = gp.SetGuidPresenceInfo(null, cookie);
                    if (hadGuids)
                    {
                        ConnectorWebServiceV1.ReturnInformationWithLocalizableLogsType r =
                            DSSyncWS.MakeDirSyncReturnInfo("http://identity.example/ConnectorService/DirSyncServiceTypes/returnCode/cookieStateMismatch");
                        ConnectorWS.Instance.AddToConnectorMessages(
                                ConnectorWS.Instance.MakeConnectorMessageType(
                                    new ConnectorWebServiceV1.ResultCodeMessage(),
                                    taskHandle,
                                    r));
                    }
                    obj.gp = null;
                    worker.Dispose();

                    return;

                }
            }

            // Progress reporting is needed for the SearchStatus posts, and cancellation support
            // for CancelTask.
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = true;
            worker.DoWork += new DoWorkEventHandler(AdSearchDoWork);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(AdSearchRunWorkerCompleted);
            worker.RunWorkerAsync(obj);
        }


        /// <summary>
        /// Runs on the worker thread. The request is registered in SyncTask before the search
        /// starts, so ServerResult, RemoveRejects and CancelTask can find it by handle while the
        /// run is in progress.
        /// </summary>
        static void AdSearchDoWork(object sender, DoWorkEventArgs e)
        {
            ADRequest obj = (ADRequest)e.Argument;
            e.Result = obj;

            SyncTask.Add(obj.taskHandle, obj);

            // Errors become a result message for the task, and the service loop is woken. A
            // DirSyncException may carry its own return information, which is sent as is;
            // otherwise a softwareError message holds the exception text. Without a task handle
            // the text goes to the test-run status instead. Both catches swallow the exception, so
            // the completion handler sees no error for them.
            try
            {
                obj.DoLdapSearch();

                if (obj.IsCancelled())
                {
                    e.Cancel = true;
                }
            }
            catch (DirSyncException pe)
            {
                if (obj.taskHandle != null)
                {
                    var returnInfo = pe.ErrorInformation;
                    if (returnInfo == null)
                    {
                        returnInfo = new ConnectorWebServiceV1.ReturnInformationWithLocalizableLogsType();
                        returnInfo.code = ConnectorWebServiceV1.ReturnCode.softwareError;
                        returnInfo.messages =
                            new ConnectorWebServiceV1.LocalizableLogMessage[1];
                        returnInfo.messages[0] = new ConnectorWebServiceV1.LocalizableLogMessage();
                        returnInfo.messages[0].defaultMessage = pe.Message;
                        returnInfo.messages[0].level = ConnectorWebServiceV1.LogLevel.ERROR;
                    }
                    ConnectorWS.Instance.AddToConnectorMessages(
                           ConnectorWS.Instance.MakeConnectorMessageType(
                               new ConnectorWebServiceV1.ResultCodeMessage(),
                               obj.taskHandle,
                               returnInfo));
                    ConnectorWS.Instance.Wake();
                }
                else
                {
                    DirSyncTestRun.SetStatus("status=Error : " + pe.Message);
                }
            }
            catch (Exception ex)
            {
                if (obj.taskHandle != null)
                {
                    ConnectorWebServiceV1.ReturnInformationWithLocalizableLogsType returnInfo = new ConnectorWebServiceV1.ReturnInformationWithLocalizableLogsType();
                    returnInfo.code = ConnectorWebServiceV1.ReturnCode.softwareError;
                    returnInfo.messages = new ConnectorWebServiceV1.LocalizableLogMessage[1];
                    returnInfo.messages[0] = new ConnectorWebServiceV1.LocalizableLogMessage();
                    returnInfo.messages[0].defaultMessage = ex.Message;
                    returnInfo.messages[0].level = ConnectorWebServiceV1.LogLevel.ERROR;

                    ConnectorWS.Instance.AddToConnectorMessages(
                        ConnectorWS.Instance.MakeConnectorMessageType(
                            new ConnectorWebServiceV1.ResultCodeMessage(),
                            obj.taskHandle,
                            returnInfo));
                    Logger.Instance.Error(MessageId.Dirsync_Err_ADSyncFailed, "Messages: {0}\nStackTrace: {1}", ex.Message, ex.StackTrace);
                    ConnectorWS.Instance.Wake();
                }
                else
                {
                    DirSyncTestRun.SetStatus("status=Error : " + ex.Message);
                }
            }
        }


        /// <summary>
        /// Only logs. An error can reach it only from code outside AdSearchDoWork's try block, such
        /// as SyncTask.Add. Cancellation is logged at debug level.
        /// </summary>
        static void AdSearchRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                Logger.Instance.Warn(
                    MessageId.Dirsync_Err_ADSyncFailed,
                    "Active Directory search failed: {0}", e.Error.ToString());
                return;
            }

            if (e.Cancelled)
            {
                Logger.Instance.Debug("Canceled Search");
                return;
            }
        }

        /// <summary>
        /// Publishes an in-progress status with the given number as percentComplete, cast to
        /// unsigned.
        /// </summary>
        static void SetTaskInfo(string taskId, int percentComplete)
        {
            ConnectorWebServiceV1.TaskInformationType taskInfo =
                new ConnectorWebServiceV1.TaskInformationType();
            taskInfo.taskID = taskId;
            taskInfo.status = ConnectorWebServiceV1.TaskStatusType.InProgress;
            taskInfo.percentComplete = (uint)percentComplete;
            taskInfo.percentCompleteSpecified = true;
            ConnectorWS.Instance.SetTaskInfo(taskInfo);
        }


        /// <summary>
        /// A null or empty cookie means a full sync.
        /// </summary>
        static bool IsFullSync(byte[] cookie)
        {
            return (cookie == null || cookie.Length == 0);
        }

        /// <summary>
        /// Adds a test that objectCategory is present. Example: '(objectClass=user)' becomes
        /// '(&amp;(objectClass=user)(objectCategory=*))'.
        /// </summary>
        static string NoDeletedFilter(string filter)
        {
            return "(&" + filter + "(objectCategory=*))";
        }


        #region LDAP Parameters

        /// <summary>
        /// Attaches the DirSync control, with options taken from the request flags. In a full sync
        /// no cookie is set, so the control is not resumed; in an incremental sync it resumes from
        /// StartCookie.
        /// </summary>
        void SetDirectorySynchronization(DirSyncSearcher searcher)
        {
            if (!HasDirSyncFlag(SearchFlag.UseDirSyncControl))
            {
                return;
            }

            searcher.DirectorySynchronization =
                new DirectorySynchronization(
                    DirectorySynchronizationOptions.None);

            if (HasDirSyncFlag(SearchFlag.DirSyncObjectSecurity))
            {
                searcher.DirectorySynchronization.Option |=
                    DirectorySynchronizationOptions.ObjectSecurity;
            }
            if (HasDirSyncFlag(SearchFlag.DirSyncParentsFirst))
            {
                searcher.DirectorySynchronization.Option |=
                    DirectorySynchronizationOptions.ParentsFirst;
            }
            if (!fullSync)
            {
                // The server's flag is NoIncrementalValues: incremental values are asked for
                // only when it is absent.
                if (!HasDirSyncFlag(SearchFlag.DirSyncIncrementalValues))
                {
                    searcher.DirectorySynchronization.Option |=
                        DirectorySynchronizationOptions.IncrementalValues;
                }
                searcher.DirectorySynchronization.
                    ResetDirectorySynchronizationCookie(StartCookie);
            }

            return;
        }

        /// <summary>
        /// True only while the service is running and the worker has a pending cancellation. Once
        /// Service.IsServiceStopped is true, the loops that poll this method keep going.
        /// </summary>
        bool IsCancelled()
        {
            return !(Service.IsServiceStopped) && bw != null && bw.CancellationPending;
        }

        /// <summary>
        /// Builds the current replica's LDAP path for a DN; a replica must already be selected.
        /// </summary>
        string Dn2Path(string dn)
        {
            return selectedReplica.LdapPath(dn);
        }

        /// <summary>
        /// Resolves each requested base by reading its distinguishedName from the replica, so the
        /// stored DNs are the values the directory returns. A base that cannot be resolved throws
        /// DirSyncException. Null or empty input clears the list, which puts the whole domain in
        /// scope.
        /// </summary>
        void SetBaseDNs(string[] dNs)
        {
            if (dNs == null || dNs.Length == 0)
            {
                baseDNs = null;
                return;
            }

            baseDNs = new List<string>();
            foreach (string s in dNs)
            {
                string dn = (string)ConnectorUtil.GetObjectAttr(Dn2Path(s), null, "distinguishedName");
                if (dn != null)
                {
                    baseDNs.Add(dn);
                }
                else
                {
                    string msg = "Could not find synchronization base DN: " + s;
                    Logger.Instance.Error(MessageId.Dirsync_Err_DirectorySyncObjectGuidNotFoundInNC,
                        "{0}", msg);
                    throw new DirSyncException(msg);
                }
            }
        }

        /// <summary>
        /// Scope test; with no bases, every DN passes. An extended DN loses everything up to and
        /// including the first '&gt;;', so '&lt;GUID=ab&gt;;CN=U,OU=S,DC=x' becomes
        /// 'CN=U,OU=S,DC=x'. A DN passes when it lies under a base or a base lies under it, so
        /// ancestors of a base also pass.
        /// </summary>
        bool CheckDN(string dn)
        {
            if (baseDNs == null)
            {
                return true;
            }
            if (dn.StartsWith("<", StringComparison.OrdinalIgnoreCase))
            {
                int c = dn.IndexOf(">;", StringComparison.OrdinalIgnoreCase);
                if (c > 0)
                {
                    dn = dn.Substring(c + 2);
                }
            }

            foreach (string currentDN in baseDNs)
            {
                if (DNContains(currentDN, dn) || DNContains(dn, currentDN))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// For AD DS, the object's classes are read through the global catalog path first. If that
        /// returns nothing, or the replica is not AD DS, the replica's GUID path is used. Returns
        /// true when any of the five container classes is present.
        /// </summary>
        bool IsContainerGuid(Guid guid)
        {
            ResultPropertyValueCollection c = null;
            if (selectedReplica.Type == AdReplicaType.ADDS)
            {
                c = ConnectorUtil.GetObjectAttr(ConnectorUtil.Guid2GcPath(guid.ToByteArray()), null, "objectClass", false);
            }
            if (c == null)
            {
                c = ConnectorUtil.GetObjectAttr(ADUtil.Guid2Path(guid, selectedReplica), null, "objectClass", true);
            }

            return (c != null && (c.Contains("organizationalUnit")
                || c.Contains("container")
                || c.Contains("country")
                || c.Contains("locality")
                || c.Contains("organization")));
        }

        /// <summary>
        /// Built once and cached, so later changes to flags or plugins do not alter it. Adds
        /// distinguishedName when extended DNs are requested, or when the run is incremental and
        /// the attribute was not requested. Adds isDeleted unless it was requested, then appends
        /// each enabled plugin's ExtraAttributesInAd. In a real run it is first read after
        /// InitializePlugins, so plugin attributes are included.
        /// </summary>
        string[] GetQueryAttributes()
        {
            if (searchQueryAttrs == null)
            {
                string[] attrs = queryMessage.attribute;
                Hashtable map = ReturnAttributes;
                List<string> list = new List<string>(attrs);
                if (HasDirSyncFlag(SearchFlag.ExtendedDN)
                    && (!map.Contains("distinguishedName".ToLower(CultureInfo.InvariantCulture))))
                {
                    list.Add("distinguishedName");
                }
                if (!fullSync &&
                    (!map.Contains("distinguishedName".ToLower(CultureInfo.InvariantCulture))))
                {
                    list.Add("distinguishedName");
                }
                if (!map.Contains("isDeleted".ToLower(CultureInfo.InvariantCulture)))
                {
                    list.Add("isDeleted");
                }

                IEnumerable<IDirSyncPlugin4Ad> dirsyncPlugins = EnabledDirSyncPlugins;
                if (dirsyncPlugins != null && dirsyncPlugins.Any())
                {
                    Logger.Instance.Debug("appending attributes from DirSync Plugins to QueryAttributes...");
                    foreach (var p in dirsyncPlugins)
                    {
                        if (p.Enabled)
                        {
                            IEnumerable<string> extraAttrsAd = p.ExtraAttributesInAd;
                            if (extraAttrsAd != null && extraAttrsAd.Any())
                            {
                                Logger.Instance.Debug("appended {0} attributes '{1}' from Plugin [{2}] to QueryAttributes", extraAttrsAd.Count(), string.Join(", ", extraAttrsAd.ToArray()), p.Name);
                                list.AddRange(extraAttrsAd);
                            }
                        }
                    }
                }

                searchQueryAttrs = list.ToArray();
            }
            return searchQueryAttrs;
        }


        /// <summary>
        /// Collects the objectGUIDs of all objects that match the filter, under each base or under
        /// the domain root when no bases are set. A cancellation stops it early, between bases.
        /// </summary>
        List<Guid> GetAllGuids()
        {
            List<Guid> _allGuids = new List<Guid>();

            List<string> bdns = BaseDNs;
            if (bdns == null)
            {
                _allGuids = GetGuids(DomainDN);
            }
            else
            {
                foreach (string s in bdns)
                {
                    _allGuids.AddRange(GetGuids(s));
                    if (IsCancelled())
                    {
                        break;
                    }
                }
            }
            return _allGuids;
        }

        /// <summary>
        /// Paged search, 1000 entries per page, with referral chasing off, returning only
        /// objectGUID. An object without a GUID aborts the whole run with DirSyncException instead
        /// of being skipped.
        /// </summary>
        List<Guid> GetGuids(string dn)
        {
            List<Guid> guids = new List<Guid>();
            using (DirectoryEntry root = new DirSyncEntry(Dn2Path(dn)))
            {
                using (DirSyncSearcher searcher = new DirSyncSearcher())
                {
                    searcher.SearchRoot = root;
                    searcher.Filter = SearchFilter;
                    searcher.SearchScope = SearchScope;
                    searcher.PropertiesToLoad.AddRange(new string[] { 
                        "objectGUID" }); ;
                    searcher.PageSize = 1000;
                    //Disable the default behavior of automatically referral chasing
                    searcher.ReferralChasing = ReferralChasingOption.None;
                    searcher.CacheResults = false;
                    int curIndex = 0;
                    using (SearchResultCollection results = searcher.FindAll())
                    {                       
                        foreach (SearchResult result in results)
                        {
                            if (IsCancelled())
                            {
                                break;
                            }
                            curIndex++;

                            ResultPropertyCollection p = result.Properties;
                            if (p.Contains("objectGUID"))
                            {
                                Guid guid = new Guid((byte[])p["objectGUID"][0]);                   
                                guids.Add(guid);

                            }

                            else
                            {
                                string msg = "Object missing object guid: " + ADUtil.GetDN(result);
                                Logger.Instance.Error(MessageId.Dirsync_Err_DirectorySyncNoValuesInObjectSecurityAttribute,
                                    "{0}", msg);
                                throw new DirSyncException(msg);
                            }
                            
                        }
                    }
                }
            }
            return guids;
        }

        /// <summary>
        /// Body of the search thread. Failures are stored in searchResult and both events are set,
        /// so AsyncLdapSearch wakes without waiting out its timeouts.
        /// </summary>
        void LdapSearch()
        {
            try
            {
                string searchFilter = null;

                // For an incremental run, the GUID snapshot is taken before the search starts and
                // references are filtered out of the search filter through ADFilterUtils. A full
                // run uses the filter as it is.
                if (IsIncrementalSync())
                {
                    _totoalGuids = GetAllGuids();
                    searchFilter = ADFilterUtils.FilterOutReferences(SearchFilter);
                }
                else
                {
                    searchFilter = SearchFilter;
                }
               

                Logger.Instance.Debug("Start async ldap search.");
                using (DirSyncSearcher searcher = new DirSyncSearcher())
                {
                    // The main search always starts at the replica's domain root. Sync bases are
                    // applied afterwards, by CheckDN inside ProcessResults.
                    string rootPath = Dn2Path(DomainDN);
                    Logger.Instance.Debug("searching from '{0}", rootPath);

                    using (DirectoryEntry root = new DirSyncEntry(rootPath))
                    {
                        searcher.SearchRoot = root;
                        string[] queryAttrs = GetQueryAttributes();
                        searcher.Filter = searchFilter;
                        searcher.SearchScope = SearchScope;
                        searcher.ReferralChasing = ReferralChasingOption.None;
                        searcher.PropertiesToLoad.AddRange(queryAttrs);

                        searcher.CacheResults = false;

                        // The directory synchronization control is attached only when this flag is
                        // set. When it is not set, DirectorySynchronization stays unset and the
                        // debug line below logs no options.
                        if (HasDirSyncFlag(SearchFlag.UseDirSyncControl))
                        {
                            SetDirectorySynchronization(searcher);
                        }
                        if (HasDirSyncFlag(SearchFlag.ExtendedDN))
                        {
                            searcher.ExtendedDN = ExtendedDN.HexString;
                        }
                        searcher.CacheResults = false;
                        Logger.Instance.Debug("LDAP search with: rootpath=" + rootPath
                            + ", filter=" + searchFilter
                            + ", searchScope="+SearchScope
                            + ", properties=[" + string.Join(",", queryAttrs)
                            + "], options=" + searcher.DirectorySynchronization?.Option
                            + ", extendedDN=" + searcher.ExtendedDN
                            + ", ReferralChasing="+searcher.ReferralChasing
                            + ", CacheResults=" + searcher.CacheResults);

                        
                        // ProcessResults walks the results as they arrive and sets the
                        // first-result event on the first record. Its count becomes the run's
                        // object total.
                        using (SearchResultCollection results = searcher.FindAll())
                        {
                            Logger.Instance.Debug("searcher.findAll() returned");
                            if (results != null)
                            {
                                searchResult.TotalNumObjects = ProcessResults(results);
                            }
                        }


                        // The end cookie is taken only when the control was used and the run was
                        // not cancelled. It becomes uploadInfo.EndCookie, the key under which
                        // ServerResult saves the presence set.
                        if (HasDirSyncFlag(SearchFlag.UseDirSyncControl))
                        {
                            if (searcher.DirectorySynchronization != null && !IsCancelled())
                            {
                                searchResult.EndCookie = searcher.DirectorySynchronization.GetDirectorySynchronizationCookie();
                            }
                        }

                        searchResult.IsSuccess = true;
                        WakeUpBlockEvent();
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception whose message contains 'timeout period expired' is treated as a
                // timeout, which CheckLdapSearch answers with an abandon and a service restart.
                // Any other exception is kept as Error and later rethrown wrapped.
                searchResult.IsSuccess = false;
                if (ex.Message.Contains("timeout period expired"))
                {
                    searchResult.IsTimeout = true;
                    WakeUpBlockEvent();
                }
                else
                {
                    searchResult.Error = ex;
                    WakeUpBlockEvent();
                }
            }
        }

        /// <summary>
        /// Sets both events. Setting the first-result event again after ProcessResults has already
        /// set it does no harm.
        /// </summary>
        void WakeUpBlockEvent()
        {
            _firstResultEvent.Set();
            _searchDoneEvent.Set();
        }

        /// <summary>
        /// Runs LdapSearch on a background thread and waits in two stages. Example: if no record
        /// arrives within 30 minutes, the thread is aborted at once; a first record at minute 10
        /// leaves up to 55 more minutes for the rest. Any timeout or error found here goes through
        /// CheckLdapSearch.
        /// </summary>
        void AsyncLdapSearch()
        {
            // Both events are reset first, so a signal left from an earlier attempt on this
            // instance cannot end the wait early.
            _firstResultEvent.Reset();
            _searchDoneEvent.Reset();

            Thread searchThread = new Thread(LdapSearch);
            searchThread.IsBackground = true;
            searchThread.Start();

            Logger.Instance.Debug("Wait for first result.");
            if (!_firstResultEvent.WaitOne(FirstResultTimeout))
            {
                searchThread.Abort();
                searchResult.IsTimeout = true;
                searchResult.IsSuccess = false;
                Logger.Instance.Error(MessageId.Dirsync_Err_ADSyncFailed,
                    "AD Ldap search timeout. Can't get first result. Kill search thread.");
                CheckLdapSearch();
                return;
            }
            // After the first wake, the search may already have ended with a timeout or an error.
            // That case is handled now instead of waiting on the second event.
            lock (resultLock)
            {
                if (searchResult.IsTimeout || searchResult.Error != null)
                {
                    CheckLdapSearch();
                    return;
                }
            }

            Logger.Instance.Debug("Wait for ldap search finish.");
            // _searchDoneEvent is only set by WakeUpBlockEvent, after the search thread has finished
            // or failed. A false return therefore means the search was still running at the
            // deadline.
            if (!_searchDoneEvent.WaitOne(SearchTimeOut))
            {
                searchThread.Abort();
                searchResult.IsTimeout = true;
                searchResult.IsSuccess = false;
                Logger.Instance.Error(MessageId.Dirsync_Err_ADSyncFailed,
                   "AD Ldap search timeout. Kill search thread.");
            }

            CheckLdapSearch();

        }

        /// <summary>
        /// A timeout queues a BadCookie abandon, waits one minute and starts the restart tool, then
        /// returns without throwing; the caller continues with IsSuccess false. A stored error is
        /// logged and rethrown as DirSyncException, which lets HandleADSearch try the next replica.
        /// </summary>
        void CheckLdapSearch()
        {
            if (!searchResult.IsSuccess && searchResult.IsTimeout)
            {
                HandleADSearchTimeoutException();
                Logger.Instance.Error(MessageId.Dirsync_Err_ADSyncFailed,
                   "AD Ldap search timeout.Abandon task.");
                Thread.Sleep(TimeSpan.FromMinutes(1));
                RestartDirsyncService();
            }
            else if (!searchResult.IsSuccess && searchResult.Error != null)
            {
                Logger.Instance.Error(MessageId.Dirsync_Err_ADSyncFailed,
                    "Get exception, when doing ldap search.\r\nError: {0}\r\nTrace: {1}",
                    searchResult.Error.Message, searchResult.Error.StackTrace);
                throw new DirSyncException("Ldap search failed", searchResult.Error);
            }
        }

        /// <summary>
        /// Starts the configured restart executable with no shell and no window, and does not wait
        /// for it. A failure to start is only logged.
        /// </summary>
        void RestartDirsyncService()
        {
            try
            {
                System.Diagnostics.Process RestartTool = new System.Diagnostics.Process();
                RestartTool.StartInfo.FileName = DSConfig.RestartToolsExe;
                RestartTool.StartInfo.UseShellExecute = false;
                RestartTool.StartInfo.CreateNoWindow = true;
                RestartTool.Start();
                Logger.Instance.Info(MessageId.Dirsync_Err_ADSyncFailed,
                 "Open restart process" + DSConfig.RestartToolsExe);
               
            }
            catch (Exception ex)
            {
                string errMsg = String.Format("AD Ldap search timeout, restart service failed. Can't open restart process:{0}.\r\nError:{1}",
                    DSConfig.RestartToolsExe, ex.Message);
                Logger.Instance.Error(MessageId.Dirsync_Err_ADSyncFailed,
                errMsg);
            }

            Logger.Instance.Info(MessageId.Dirsync_Err_ADSyncFailed,
              "Restart service");
        }

        /// <summary>
        /// Queues an abandon with reason BadCookie and wakes the service loop so the message is
        /// sent.
        /// </summary>
        void HandleADSearchTimeoutException()
        {
            AddAbandonMessage(AbandonType.BadCookie);
            ConnectorWS.Instance.Wake();
        }
 
        /// <summary>
        /// Logs the event and queues a DeleteThresholdExceeded message that carries the delete
        /// count. HandleADSearch then sets overThreshold, and DoLdapSearch skips the upload.
        /// </summary>
        void HandleDsDeleteThresholdExceeded(int threshhold, int deleteNum)
        {
            Logger.Instance.Warn(
                MessageId.Dirsync_Warn_DSX10899,
                "Delete threshold {0} exceeded: {1} objects would be deleted." +
                " Synchronization stopped until condition clears or delete" +
                " threshold is overridden.",
                threshhold, deleteNum);

            ConnectorWebServiceV1.DeleteThresholdExceededMessage c =
                new ConnectorWebServiceV1.DeleteThresholdExceededMessage();
            c.totalDelete = (uint)deleteNum;
            ConnectorWebServiceV1.DirSyncConnectorMessageType msg = 
                new ConnectorWebServiceV1.DirSyncConnectorMessageType();
            msg.Item = c;
            ConnectorWS.Instance.AddToConnectorMessages(
                    ConnectorWS.Instance.MakeConnectorMessageType(msg, taskHandle));
            ConnectorWS.Instance.Wake();
        }

        /// <summary>
        /// Does nothing without a task handle. None sends an abandon with no reason. BadCookie sets
        /// both the reason and its Specified flag, so the reason is sent. Other values add nothing.
        /// </summary>
        void AddAbandonMessage(AbandonType abandonType)
        {
            if (taskHandle != null)
            {
                switch (abandonType)
                {
                    case AbandonType.None:
                        ConnectorWS.Instance.AddToConnectorMessages(
                            ConnectorWS.Instance.MakeConnectorMessageType(
                                new ConnectorWebServiceV1.AbandonMessage(), taskHandle));
                        break;
                    case AbandonType.BadCookie:
                        ConnectorWebServiceV1.AbandonMessage msg = new ConnectorWebServiceV1.AbandonMessage();
                        msg.reason = ConnectorWebServiceV1.AbandonReason.BadCookie;
                        msg.reasonSpecified = true;
                        ConnectorWS.Instance.AddToConnectorMessages(
                            ConnectorWS.Instance.MakeConnectorMessageType(msg, taskHandle));
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Queues an LdapSearchTimeout message for the task; does nothing without a task handle.
        /// </summary>
        void AddSearchTimeoutMessage()
        {
            if (taskHandle != null)
            {
                var rm = new ConnectorWebServiceV1.DirSyncConnectorMessageType();
                var lstm = new ConnectorWebServiceV1.LdapSearchTimeoutMessage();
                rm.Item = lstm;
                ConnectorWS.Instance.AddToConnectorMessages(
                    ConnectorWS.Instance.MakeConnectorMessageType(rm, taskHandle)
                    );
            }
        }

        /// <summary>
        /// Real runs log at info level, naming full or incremental mode and the DC. Runs without a
        /// presence set log a dry-run line at debug level.
        /// </summary>
        void WriteStartSearchLog()
        {
            if (gp != null)
            {
                string msg = (fullSync ? "Full sync" : "Incremental sync") + " begin using {0}";
                Logger.Instance.Info(
                    MessageId.Dirsync_Info_ADSearchStart,
                    msg,
                    CurrentDC);
            }
            else
            {
                Logger.Instance.Debug(
                    "dryRun search begin using {0}",
                    CurrentDC);
            }
        }

        /// <summary>
        /// Example: a threshold of 500 with 500 deletions counts as exceeded, because the test is
        /// greater-or-equal. The threshold message is queued, and the caller stops before the
        /// upload.
        /// </summary>
        bool IsOverSyncDelThreshold()
        {
            int t = DeletedThreshold;
            if (numDeleted > 0)
            {
                Logger.Instance.Debug("Number to delete: {0}", numDeleted);
            }

            if (t > 0 && numDeleted >= t)
            {
                HandleDsDeleteThresholdExceeded(t, numDeleted);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Searches, then uploads. The container file name is the main name plus 'c', so
        /// 'ds-X.ldif' gives 'ds-X.ldifc'. The upload is skipped when the run was cancelled or went
        /// over the delete threshold.
        /// </summary>
        void DoLdapSearch()
        {
            searchResult = new DirSyncSearcherResult();

            // Since AD data process and upload run at once
            // the totoal Number of object would be from search result
            int totNumObjects = 0;
            bool overThreshold = false;
            byte[] endCookie = null;
            string contLdifFile = _mainLdifFile + "c";

            HandleADSearch(contLdifFile, out totNumObjects, out endCookie, out overThreshold);

       
            

            if (!(IsCancelled() || overThreshold))
            {
                StartUploadLdifFile(totNumObjects, endCookie, contLdifFile);
            }
        }

        /// <summary>
        /// Makes one attempt against the next replica; on failure it retries with the replica after
        /// that.
        /// </summary>
        void HandleADSearch(string contLdifFile, 
            out int totNumObjects, 
            out byte[] endCookie, 
            out bool overThreshold)
        {
            totNumObjects = 0;
            endCookie = null;
            overThreshold = false;
 
            NextReplica();
            if (selectedReplica == null)
            {
                string msg = "No available host. Please retry when some hosts are back.";
                Logger.Instance.Error(MessageId.Dirsync_Err_HostUnavailable, msg);
                throw new DirSyncException(msg);
            }

            WriteStartSearchLog();
            try
            {
                DateTime startTime = DateTime.Now;
                // Delete previous files
                CleanUsedLdifFiles();
                // Bases are resolved against this replica, because an earlier attempt may have
                // used another one. The highest committed USN is read before the search, so
                // UpdatePresence can later limit its pass to objects not changed since.
                SetBaseDNs(ReqBaseDNs);
                highestCommittedUSN = ADUtil.GetHighestCommittedUSN(selectedReplica);

                IEnumerable<IDirSyncPlugin4Ad> dirsyncPlugins = null;
                // Plugins take part only in real runs. In a dry run, dirsyncPlugins stays null and
                // EnabledDirSyncPlugins is never set.
                if (!IsDryRun())
                {
                    InitializePlugins();
                    dirsyncPlugins = EnabledDirSyncPlugins;
                }

                // The main writer stays open across the search, the presence pass and the
                // container pass, which all write through the ldifWriter field. It is closed
                // before failure entries are handled.
                using (ldifWriter = new LdifWriter(_mainLdifFile, fullSync, ReturnAttributes, dirsyncPlugins))
                {
                    if (gp != null && includeContainers)
                    {
                        //If this is a full sync, added the AD root to the GuidPresence list so that it 
                        //will be output to the ldif file as an OCD. Otherwise it would be added to the 
                        //ldif file as a regular change during processing.

                        topGuid = ADUtil.GetObjectGuid(selectedReplica);
                        gp.AddGuid(topGuid, true);
                    }


                    // Blocks until the search thread ends or times out. A timeout does not throw,
                    // so the code below still runs with whatever total and end cookie were
                    // recorded.
                    AsyncLdapSearch();
                    if (!searchResult.IsSuccess)
                    {
                        Logger.Instance.Info(
                            MessageId.Dirsync_Err_ADSyncFailed,
                            "AD Ldap search failed.");
                    }
                    totNumObjects = searchResult.TotalNumObjects;
                    endCookie = searchResult.EndCookie;

                    // Log the end time
                    DateTime endTime = DateTime.Now;
                    TimeSpan tspan = endTime.Subtract(startTime);
                    Logger.Instance.Debug("End DirSync Search: {0} ({1})",
                        endTime.ToString(),
                        Util.TimeSpan2String(tspan));

                    // Incremental runs then find new and deleted objects through the presence set,
                    // writing containers to a separate file. The delete threshold is checked
                    // against the resulting count; when it is exceeded, the attempt ends with
                    // overThreshold set.
                    if (IsIncrementalSync())
                    {
                        using (containerLdifWriter = new LdifWriter(contLdifFile, fullSync, ReturnAttributes))
                        {
                            totNumObjects += CheckPresence();
                        }

                        if (IsOverSyncDelThreshold())
                        {
                            overThreshold = true;
                            return;
                        }
                    }

                    DateTime presenceTime = DateTime.Now;
                    tspan = presenceTime.Subtract(startTime);
                    Logger.Instance.Debug("End Presence Search: {0} ({1})", presenceTime.ToString(), Util.TimeSpan2String(tspan));

                    if (includeContainers && IsIncrementalSync())
                    {
                        totNumObjects += GetIncrementalContainerChanges();
                    }
                }
                // Failure entries are written after the main writer closes, to their own file, and
                // their count is added to the object total.
                totNumObjects += HandlePluginFailedEntry();
                SetBaseDNs(ReqBaseDNs);
            }
            catch (Exception e)
            {
                // If another replica is queued and the presence set can be reset to the start
                // cookie, the attempt is repeated recursively against the next replica, starting
                // again with file cleanup. Otherwise the exception propagates to AdSearchDoWork.
                if (_selectReplicas.Any() && ResetGuidPresence())
                {
                    Logger.Instance.Warn(MessageId.Dirsync_Err_HostUnavailable, 
                        "Search failed with current domain controller: {0}. Retry with next domain controller. \r\nError: {1}\r\nTrace: {2}",
                        selectedReplica.ToString(), e.Message,e.StackTrace);
                    HandleADSearch(contLdifFile, out totNumObjects, out endCookie, out overThreshold);
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Dry runs always allow a retry. Real runs retry only when the presence set could be reset
        /// for the start cookie.
        /// </summary>
        bool ResetGuidPresence()
        {
            if (IsDryRun())
            {
                return true;
            }
            return gp.ResetGuids(StartCookie);
        }

        /// <summary>
        /// Each failure entry's key holds GUID bytes. The object is re-read by GUID and written to
        /// the failure file, and then the plugin's list is cleared. Returns the number of entries
        /// handled, counting an entry even when the re-read found nothing.
        /// </summary>
        int HandlePluginFailedEntry()
        {
            int totalObj = 0;
            if (!IsDryRun() && _failureLdifFile != null)
            {
                using (LdifWriter failureLdifWriter = new LdifWriter(_failureLdifFile, false, new Hashtable(), EnabledDirSyncPlugins))
                {
                    Logger.Instance.Debug("Handling remaining failure entries...");
                    foreach (IDirSyncPlugin4Ad p in EnabledDirSyncPlugins)
                    {
                        IDictionary<byte[], string> failureEntries = p.GetFailureEntries();
                        if (failureEntries == null || !failureEntries.Any())
                        {
                            Logger.Instance.Debug("No remaining failure entries for plugin {0}", p.Name);
                            continue;
                        }


                        Logger.Instance.Debug("{0} remaining failure entries for plugin {1}", failureEntries.Count(), p.Name);
                        foreach (KeyValuePair<byte[], string> entry in failureEntries)
                        {
                            Guid guid = new Guid(entry.Key);
                            HandleBusinessWithIntegralSearchResult(guid, delegate(SearchResult integralSearchResult)
                            {
                                failureLdifWriter.OutputFailureEntry(integralSearchResult);
                            });
                            totalObj++;
                        }
                        p.RemoveAllFailureEntries();

                    }
                }
            }
            return totalObj;
        }



        /// <summary>
        /// Builds the upload description from the LDIF files. It uses the requested digest
        /// algorithm when supported and the default otherwise, keyed by the connector GUID. Only
        /// real runs upload; a dry run leaves uploadInfo for the worker result.
        /// </summary>
        void StartUploadLdifFile(int totNumObjects, byte[] endCookie, string contLdifFile)
        {
            string digestAlgorithm;
            string requestedDigestAlgorithm = queryMessage.digestAlgorithm;
            if (DirSyncDigest.IsSupported(requestedDigestAlgorithm))
            {
                digestAlgorithm = requestedDigestAlgorithm;
            }
            else
            {
                digestAlgorithm = DirSyncDigest.DefaultDigestAlgorithm;
            }

            byte[] digestKey = ConnectorUtil.ConnectorGUID;

            uploadInfo = DirSyncFile.GenUpload(
                queryMessage.version,
                _mainLdifFile,
                contLdifFile,
                _failureLdifFile,
                digestAlgorithm,
                digestKey,
                IsDryRun());
           
            uploadInfo.TaskHandle = taskHandle;
            uploadInfo.NumberObjects = totNumObjects;
            uploadInfo.ChunkSize = MaxChunkSize;
            uploadInfo.OnPremDomainGuid = ADUtil.GetObjectGuid(selectedReplica).ToByteArray();
            if (gp != null)
            {
                // AD LDS hosts are reported as 'host:port'; AD DS hosts by name only.
                uploadInfo.OnPremDC = selectedReplica.Type == AdReplicaType.ADLDS
                    ? CurrentDC + ":" + selectedReplica.LdapPort
                    : CurrentDC;
                uploadInfo.EndCookie = endCookie;

                {
                    // Only the zip-single upload type carries the plugins, converted to their base
                    // interface.
                    DirSyncUploadInfo4ZipSingle zipSingleUploadInfo = uploadInfo as DirSyncUploadInfo4ZipSingle;
                    if (zipSingleUploadInfo != null) {
                        zipSingleUploadInfo.Plugins = ToBases(EnabledDirSyncPlugins);
                    }                    
                }


                // When the files give no payload, an empty payload is uploaded; otherwise the
                // first chunk is sent. A true result registers SendNextChunk for the remaining
                // chunks, with cleanup attached. A false result cleans up at once.
                try
                {
                    if (!uploadInfo.HasNextPayloadInfo())
                    {
                        DirSyncPayloadInfo empyPayloadInfo = DirSyncUploadInfo.CreateEmptyPayloadInfo(uploadInfo);
                        if (DSSyncWS.UploadFile(uploadInfo, empyPayloadInfo))
                        {
                            Task.AddTask(taskHandle, SendNextChunk, DSSyncWS.CleanUpUpload, uploadInfo);
                        }
                        else
                        {
                            DSSyncWS.CleanUpUpload(uploadInfo);
                        }
                    }
                    else
                    {
                        DirSyncPayloadInfo payloadInfo = GetNextPayloadInfo(uploadInfo);
                        if (DSSyncWS.UploadFile(uploadInfo, payloadInfo))
                        {
                            Task.AddTask(taskHandle, SendNextChunk, DSSyncWS.CleanUpUpload, uploadInfo);
                        }
                        else
                        {
                            DSSyncWS.CleanUpUpload(uploadInfo);
                        }
                    }
                }
                catch (TimeoutException te)
                {
                    // A timeout ends the task with an abandon instead of an error, after cleanup.
                    // Any other exception cleans up and propagates.
                    DSSyncWS.CleanUpUpload(uploadInfo);
                    //Show some warnings in the log
                    Logger.Instance.Error(
                                            MessageId.Dirsync_Fatal_UploadToCloudServiceTimeout,
                                            "Synchronization failed with error: {0}. Abandon current sync task.",
                                            te.Message);
                    //Abandon current task and wait for the next sync task.
                    AddAbandonMessage(AbandonType.None);
                }
                catch (Exception)
                {
                    DSSyncWS.CleanUpUpload(uploadInfo);
                    throw;
                }

                // Wakes the service loop after any outcome that does not throw, so queued messages
                // go out.
                ConnectorWS.Instance.Wake();
            }
        }

        /// <summary>
        /// Timeouts pass through without logging, so callers can handle them separately. Other
        /// failures are logged with their stack trace and rethrown.
        /// </summary>
        DirSyncPayloadInfo GetNextPayloadInfo(DirSyncUploadInfo dsUploadInfo)
        {
            try
            {
                return dsUploadInfo.NextPayloadInfo();
            }
            catch (TimeoutException)
            {
                throw;
            }
            catch (Exception ee)
            {
                Logger.Instance.Error(MessageId.Dirsync_Err_NextPayloadInfoFailed,
                "Get next payload failed.\n\tMessage: {0}\n\tStackTrace: {1}", ee.Message, ee.StackTrace);

                throw;
            }
        }

        /// <summary>
        /// Every registered plugin, enabled or not, gets Init with the configuration matching its
        /// Id (null when none was sent), the sync mode and the domain root path. The enabled set is
        /// computed before Init and again after it, so Enabled values changed by Init take effect.
        /// </summary>
        void InitializePlugins()
        {
            Logger.Instance.Debug("Initializing Plugins...");
            ReCalcEnabledDirSyncPlugins();
            // Checks the static registry, not the enabled set, so plugins are initialised even
            // when none was enabled before Init.
            if (DirSyncPlugins == null || !DirSyncPlugins.Any())
            {
                Logger.Instance.Debug("No enabled plugin exists.");
                return;
            }

            IDictionary<string, DirSyncPluginConfiguration> id2Config = ToPluginConfigurationMap();
            foreach (var p in DirSyncPlugins)
            {
                DirSyncPluginConfiguration pc = null;
                IDictionary<string, string> conf = null;
                if (id2Config.TryGetValue(p.Id, out pc))
                {
                    conf = pc.Items;
                }
                p.Init(conf, fullSync, Dn2Path(DomainDN));
            }
            ReCalcEnabledDirSyncPlugins();
        }

        /// <summary>
        /// Keys are plugin ids; a later duplicate replaces an earlier one. Each value is decoded as
        /// Base64 and then as UTF-8, so 'aGk=' becomes 'hi'. A value that is not valid Base64 is
        /// kept as sent.
        /// </summary>
        IDictionary<string, DirSyncPluginConfiguration> ToPluginConfigurationMap()
        {
            IDictionary<string, DirSyncPluginConfiguration> map = new Dictionary<string, DirSyncPluginConfiguration>();
            ConnectorWebServiceV1.PluginConfiguration[] pcs = queryMessage.pluginConfigurations;
            if (pcs == null)
            {
                return map;
            }
            foreach (var pc in pcs)
            {
                string id = pc.id;
                IDictionary<string, string> conf = new Dictionary<string, string>();
                DirSyncPluginConfiguration item = new DirSyncPluginConfiguration();
                item.Id = id;
                item.Items = conf;

                map[id] = item;

                if (pc.configurations != null)
                {
                    foreach (ConnectorWebServiceV1.PluginConfigurationItem i in pc.configurations)
                    {
                        try
                        {
                            conf[i.key] = Encoding.UTF8.GetString(Convert.FromBase64String(i.value));
                        }
                        catch
                        {
                            conf[i.key] = i.value;
                        }
                    }
                }
            }

            return map;
        }

        /// <summary>
        /// Copies the plugins into a list typed by the base interface. Null or empty input gives an
        /// empty array.
        /// </summary>
        IEnumerable<IDirSyncPlugin> ToBases(IEnumerable<IDirSyncPlugin4Ad> pluginsAds)
        {
            if (pluginsAds == null || !pluginsAds.Any())
            {
                return new IDirSyncPlugin[0];
            }

            List<IDirSyncPlugin> bases = new List<IDirSyncPlugin>(pluginsAds.Count());
            foreach (var p in pluginsAds)
            {
                bases.Add(p);
            }
            return bases;
        }

        /// <summary>
        /// Fetches the members past the first batch by ranged retrieval. Example: with 1500 members
        /// already written, the first request is 'member;range=1500-2999'. A reply keyed that way
        /// is written, and the window moves to 3000-4499. A reply keyed 'member;range=1500-*' or
        /// plain 'member' is the last batch. A reply with none of these keys ends the loop.
        /// </summary>
        void OutputRemainingLargeGroupMembers(string groupPath, int beginRange)
        {
            using (DirectoryEntry groupEntry = new DirSyncEntry(groupPath))
            {
                // Default value is 1500 (MaxValRange in NTDS settings LDAP Policies).
                int increment = 1500;  // as per MS protocol specified sample
                int startRange = beginRange;
                int endRange = startRange + (increment - 1);
                using (DirSyncSearcher searcher = new DirSyncSearcher())
                {
                    searcher.SearchRoot = groupEntry;
                    searcher.Filter = "(objectClass=*)";
                    searcher.CacheResults = false;
                    while (true)
                    {
                        string memberRange = "member;range=" + startRange + "-" + endRange;
                        string memberRangeAsterisk = "member;range=" + startRange + "-*";

                        // The property list is replaced for each window, because each range is a
                        // separate attribute name.
                        searcher.PropertiesToLoad.Clear();
                        searcher.PropertiesToLoad.Add(memberRange);
                        SearchResult result = searcher.FindOne();
                        ResultPropertyCollection p = result.Properties;
                        if (p.Contains(memberRange))
                        {
                            // we hit a MemberRange!!
                            ResultPropertyValueCollection members = p[memberRange];
                            foreach (string s in members)
                            {
                                ldifWriter.OutputLargeGroupMember(s);
                            }
                        }
                        else if (p.Contains("member"))
                        {
                            // this is the last MemberRange
                            ResultPropertyValueCollection members = p["member"];
                            foreach (string s in members)
                            {
                                ldifWriter.OutputLargeGroupMember(s);
                            }
                            break;
                        }
                        else if (p.Contains(memberRangeAsterisk))
                        {
                            // this is the last MemberRange
                            ResultPropertyValueCollection members = p[memberRangeAsterisk];
                            foreach (string s in members)
                            {
                                ldifWriter.OutputLargeGroupMember(s);
                            }
                            break;
                        }
                        else
                        {
                            break;
                        }
                        startRange = endRange + 1;
                        endRange = startRange + (increment - 1);
                    }
                }
            }
        }

        /// <summary>
        /// Maps each search flag to a request flag and looks for it in queryMessage.flag.
        /// UseDirSyncControl is the exception: it is true whenever the flag array is present, even
        /// if empty. A request with no flag array therefore gets no DirSync control and no presence
        /// set. DirSyncIncrementalValues maps to NoIncrementalValues.
        /// </summary>
        bool HasDirSyncFlag(SearchFlag flag)
        {
            var opFlag = ConnectorWebServiceV1.OperationalFlags.TestRun;
            if (flag == SearchFlag.DirSyncIncrementalValues)
            {
                opFlag = ConnectorWebServiceV1.OperationalFlags.NoIncrementalValues;
            }
            else if (flag == SearchFlag.DirSyncObjectSecurity)
            {
                opFlag = ConnectorWebServiceV1.OperationalFlags.SyncObjectSecurity;
            }
            else if (flag == SearchFlag.DirSyncParentsFirst)
            {
                opFlag = ConnectorWebServiceV1.OperationalFlags.OrderByTreeStructure;
            }
            else if (flag == SearchFlag.ExtendedDN)
            {
                opFlag = ConnectorWebServiceV1.OperationalFlags.ShowExtendedAttributes;
            }
            else if (flag == SearchFlag.TestRun)
            {
                opFlag = ConnectorWebServiceV1.OperationalFlags.TestRun;
            }
            else
            {
                // Reached for UseDirSyncControl and for any search flag without a mapping; only
                // UseDirSyncControl can return true here.
                return flag == SearchFlag.UseDirSyncControl && queryMessage.flag != null;
            }

            foreach (var f in queryMessage.flag ?? new ConnectorWebServiceV1.OperationalFlags[0])
            {
                if (f == opFlag)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Makes sure the containers above dn are accounted for when containers are synced. Each
        /// parent DN is handled once per request. The root is marked present. A parent that was
        /// just written, or one already present when outputParents is false, is marked and the
        /// check moves up. Otherwise an incremental run writes the parent, which then climbs
        /// further on its own, and a full run only moves up.
        /// </summary>
        int CheckParentDN(string dn, bool outputParents)
        {
            if (!includeContainers)
            {
                return 0;
            }

            string parentDN = GetParentDN(dn);
            int count = 0;
            if (!(parentDNs.Contains(parentDN)))
            {
                parentDNs.Add(parentDN, null);

                // The parent's GUID is read from the replica by DN.
                Guid parentGuid = ADUtil.GetObjectGuid(selectedReplica, parentDN);

                if (parentGuid == topGuid)
                {
                    gp.MarkPresent(parentGuid);
                }
                else if ((!outputParents && gp.IsPresent(parentGuid))
                    || newContainerGuids.Contains(parentGuid))
                {
                    gp.MarkPresent(parentGuid);
                    count += CheckParentDN(parentDN, outputParents);
                }
                else
                {
                    if (!fullSync)
                    {
                        count += OutputLdifEntry(parentGuid, false);
                    }
                    else
                    {
                        count += CheckParentDN(parentDN, outputParents);
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// Walks the main results. numberFound counts every result seen; objectCount counts each
        /// object that passes the checks and is returned. An object is skipped when it lies outside
        /// the bases or is deleted, lacks exactly one objectGUID, is missing from the incremental
        /// snapshot, is already marked present, or is a container while containers are off.
        /// </summary>
        int ProcessResults(SearchResultCollection results)
        {
            int objectCount = 0;
            int numberFound = 0;
            string objectDN = "";

            Logger.Instance.Info(
                    MessageId.Dirsync_Info_Event,
                    "starting handle search results...");

            try
            {
                foreach (SearchResult result in results)
                {
                    if (IsCancelled())
                    {
                        break;
                    }
                    // The first record releases AsyncLdapSearch's first-result wait, after which
                    // the longer finish timeout applies.
                    if (numberFound == 0)
                    {
                        Logger.Instance.Info(
                            MessageId.Dirsync_Info_Event,
                            "handling first record...");

                        // set first result event
                        this._firstResultEvent.Set();
                    }
                    numberFound++;

                    ResultPropertyCollection p = result.Properties;
                    objectDN = ADUtil.GetDN(result);
                    if (!(CheckDN(objectDN) && !(ADUtil.IsObjectDeleted(p))))
                    {
                        continue;
                    }

                    if (!(p.Contains("objectGUID")))
                    {
                        Logger.Instance.Warn(
                            MessageId.Dirsync_Warn_NoGuidFromDirectory,
                            "NO GUID for {0}",
                            result.Path
                            );
                        continue;
                    }

                    ResultPropertyValueCollection objectGuids = p["objectGUID"];
                    if (objectGuids.Count != 1)
                    {
                        Logger.Instance.Warn(
                            MessageId.Dirsync_Warn_NoGuidFromDirectory,
                            "{0} GUIDs for {1}",
                            objectGuids.Count, result.Path
                            );
                        continue;
                    }
                    Guid guid = new Guid((byte[])objectGuids[0]);
                    if (IsIncrementalSync())
                    {
                        //We don't need to handle the new guid added after we stared the dirsync reason
                        //(the filetime of the new guid is bigger than the release range), so we just jump out.
                        if (!(_totoalGuids.Contains(guid)))
                             continue;
                    }

                    if ((gp != null) && gp.IsMarkedPresent(guid))
                    {
                        continue;
                    }
                    // container weeding -- ignore certain containers if we aren't supposed to be doing them
                    if (!includeContainers && ADUtil.IsContainer(p))
                        continue;


                    // Without a presence set every object is written; with one, UpdateGUIDCache
                    // decides. Incremental entries are written from both the DirSync result and a
                    // fresh base read by GUID, with paired attributes added when
                    // GetAdditionalAttrs finds any. Full runs write the result as returned.
                    if ((gp == null) || gp.UpdateGUIDCache(guid, p))
                    {
                        // output changed ldif entries
                        if (IsIncrementalSync())
                        {
                            IntegralSearchResultHandler handle = null;

                            HashSet<string> addAttrs = GetAdditionalAttrs(result);
                            if (addAttrs.Count == 0)
                            {
                                handle = delegate(SearchResult integralSearchResult)
                                {
                                    ldifWriter.OutputEntry(result, integralSearchResult, fullSync);
                                };

                                HandleBusinessWithIntegralSearchResult(guid, handle);
                            }
                            else
                            {
                                string addAttrsStr = "Additional attributes: ";
                                foreach (var attr in addAttrs)
                                {
                                    addAttrsStr = addAttrsStr + attr + ", ";
                                }

                                Logger.Instance.Debug(addAttrsStr);
                                handle = delegate(SearchResult integralSearchResult)
                                {
                                    ldifWriter.OutputEntry(result, integralSearchResult, addAttrs, fullSync);
                                };

                                HandleBusinessWithIntegralSearchResult(guid, handle);
                            }

                        }
                        else
                        {
                            ldifWriter.OutputEntry(result, fullSync);
                        }
                    }
                    // Counted whether or not UpdateGUIDCache allowed the object to be written.
                    objectCount++;

                    // Progress is reported every 100 counted objects. Real runs update the task
                    // info with numberFound passed as the percentage value. Dry runs post a
                    // SearchStatus through the worker, as do generic queries, which run without
                    // GUID presence too.
                    if (objectCount % 100 == 0)
                    {
                        if (gp != null)
                        {
                            Logger.Instance.Debug(
                                "Number objects so far: {0}/{1}",
                                numberFound,
                                objectCount
                                );
                            SetTaskInfo(taskHandle, numberFound);
                        }
                        else
                        {
                            bw.ReportProgress(0, new SearchStatus(taskHandle, numberFound,
                               objectCount));
                        }
                    }
                }
                // Final progress report, with the counted total.
                SetTaskInfo(taskHandle, objectCount);
                objectDN = "";
            }
            catch (Exception e)
            {
                // objectDN is empty only before the first DN is read or after the loop ends;
                // numberFound is then increased by one for the message. The rethrown
                // DirSyncException carries the original message and stack only as text.
                if (string.IsNullOrEmpty(objectDN))
                {
                    numberFound++;
                }
                string failMsg = "Active Directory search failed using " + CurrentDC
                    + " (" + taskHandle + ") when handling "
                    + numberFound + "th (dn=" + objectDN + ") record.  : "
                    + e.Message + "\nStackTrace: " + e.StackTrace;

                Logger.Instance.Error(
                    MessageId.Dirsync_Err_ADSyncFailed,
                    "{0}",
                    failMsg
                    );
                
                throw new DirSyncException(failMsg);
            }

            Logger.Instance.Debug(
                "Total Number of results:{0}\nTotal Number of synced results:{1}",
                numberFound, objectCount
                );

            return objectCount;
        }

        /// <summary>
        /// Returns an empty set when no paired attributes were sent or the result has no property
        /// names. Otherwise it passes the paired sets and the returned property names to
        /// DSUtil.GetTotalAddedAttributes.
        /// </summary>
        HashSet<string> GetAdditionalAttrs(SearchResult result)
        {
            HashSet<string> retAdds = new HashSet<string>();

            if (_exprAttrs.Count == 0)
            {
                return retAdds;
            }

            ResultPropertyCollection retProps = result.Properties;
            ICollection propNames = retProps.PropertyNames;
            if (propNames == null)
            {
                return retAdds;
            }

            HashSet<string> retSet = new HashSet<string>();
            foreach (var prop in propNames)
            {
                retSet.Add(prop.ToString());
            }

            retAdds = DSUtil.GetTotalAddedAttributes(_exprAttrs, retSet);

            return retAdds;
        }

        /// <summary>
        /// Base read of one object by GUID path for the given attributes, with extended DNs when
        /// that flag is set. Failures are logged with the path and GUID and rethrown.
        /// </summary>
        SearchResult GetAdditionalResult(Guid guid, List<string> additionalAttrs)
        {
            string adsiPath = ADUtil.Guid2Path(guid, selectedReplica);
            try
            {
                using (DirSyncSearcher searcher = new DirSyncSearcher())
                {
                    using (DirectoryEntry root = new DirSyncEntry(adsiPath))
                    {
                        searcher.SearchRoot = root;
                        searcher.Filter = "(objectClass=*)";
                        searcher.SearchScope = SearchScope.Base;
                        searcher.PropertiesToLoad.AddRange(additionalAttrs.ToArray());
                        searcher.CacheResults = false;
                        if (HasDirSyncFlag(SearchFlag.ExtendedDN))
                        {
                            searcher.ExtendedDN = ExtendedDN.HexString;
                        }

                        return searcher.FindOne();
                    }
                }
            }
            catch (Exception ex)
            {
                string msg = string.Format("Cannot get result from {0} for user: {1}. Error: {2}", adsiPath, guid.ToString(), ex.Message);
                Logger.Instance.Error(MessageId.Dirsync_Err_NextPayloadInfoFailed, msg);
                throw;
            }
        }

        /// <summary>
        /// Incremental means a presence set exists and the cookie was non-empty.
        /// </summary>
        bool IsIncrementalSync()
        {
            return ((gp != null) && !fullSync);
        }

        /// <summary>
        /// A run without a presence set is a dry run: no plugins, no presence checks and no upload.
        /// </summary>
        bool IsDryRun()
        {
            return gp == null;
        }

        /// <summary>
        /// Searches the whole domain for containers with the DirSync control resumed from the start
        /// cookie. It writes to the main file each container that is in the presence set and that
        /// OutputLdifEntry did not already write in this run.
        /// </summary>
        int GetIncrementalContainerChanges()
        {
            int count = 0;

            using (DirectoryEntry root = new DirSyncEntry(Dn2Path(DomainDN)))
            {
                using (DirSyncSearcher searcher = new DirSyncSearcher())
                {
                    searcher.SearchRoot = root;
                    searcher.Filter = ContainerFilter;
                    searcher.SearchScope = SearchScope.Subtree;
                    searcher.PropertiesToLoad.AddRange(GetQueryAttributes());
                    searcher.CacheResults = false;

                    if (HasDirSyncFlag(SearchFlag.UseDirSyncControl))
                    {
                        SetDirectorySynchronization(searcher);
                    }
                    if (HasDirSyncFlag(SearchFlag.ExtendedDN))
                    {
                        searcher.ExtendedDN = ExtendedDN.HexString;
                    }
                    searcher.CacheResults = false;


                    using (SearchResultCollection results = searcher.FindAll())
                    {
                        foreach (SearchResult result in results)
                        {
                            if (IsCancelled())
                            {
                                break;
                            }
                            ResultPropertyCollection props = result.Properties;
                            if (!(props.Contains("objectGUID")))
                            {
                                Logger.Instance.Warn(MessageId.Dirsync_Warn_NoGuidFromDirectory, "NO GUID for {0}", result.Path);
                                continue;
                            }
                            ResultPropertyValueCollection guids = props["objectGUID"];
                            if (guids.Count != 1)
                            {
                                Logger.Instance.Warn(MessageId.Dirsync_Warn_NoGuidFromDirectory, "{0} GUIDs for {1}", guids.Count, result.Path);
                                continue;
                            }
                            Guid guid = new Guid((byte[])guids[0]);
                            if (!(newContainerGuids.Contains(guid))
                            && gp.IsPresent(guid))
                            {
                                ldifWriter.OutputEntry(result, false);
                                count++;
                            }
                        }
                    }
                }
            }

            return count;
        }

        /// <summary>
        /// Callback for each later chunk. When UploadFile returns false, the upload is treated as
        /// finished; if deletions were counted, gp.RemovePrev is called on the presence set.
        /// </summary>
        bool SendNextChunk(ConnectorWebServiceV1.ServiceMessageType msg, object o)
        {
            DirSyncUploadInfo current = (DirSyncUploadInfo)o;

            bool ret = DSSyncWS.UploadFile(current, GetNextPayloadInfo(current));
            if (ret == false)
            {
                if (gp != null && numDeleted > 0)
                {
                    gp.RemovePrev();
                }
                Logger.Instance.Debug(
                    "Finish sending search results");
            }
            return ret;
        }

        /// <summary>
        /// Check the guid really deleted.
        /// </summary>
        /// <param name="guid">Object Guid</param>
        /// <returns>True - deleted;</returns>
        bool CheckReallyDeleted(Guid guid)
        {
            // A GUID counts as deleted in three cases: binding by GUID finds nothing that matches
            // the filter, the object now lies outside the bases, or the lookup fails with one of
            // the two extended errors commented below. Other errors are logged and rethrown.
            string path = "<None>";
            using (DirSyncSearcher searcher = new DirSyncSearcher())
            {
                path = ADUtil.Guid2Path(guid, selectedReplica);
                using (DirectoryEntry root = new DirSyncEntry(path))
                {
                    searcher.SearchRoot = root;
                    searcher.Filter = SearchFilter;
                    searcher.SearchScope = SearchScope.Base;
                    searcher.PropertiesToLoad.AddRange(new string[] { 
                        "distinguishedName" });
                    searcher.CacheResults = false;
                    //Search the entry.We'll get an excpetion if not found.
                    //Then we're sure the object is really deleted
                    try
                    {
                        SearchResult sr = searcher.FindOne();
                        if (sr != null)
                        {
                            string dn = ADUtil.GetDN(sr);
                            //Check the found entry is in bases
                            return !CheckDN(dn);
                        }
                    }
                    catch (DirectoryServicesCOMException dsex)
                    {
                        // this means not in this domain's partition (no such object)
                        if (dsex.ExtendedError == 8333)
                        {
                            return true;          // not present... since really not here!
                        }
                        // this error means not in any partition (e.g. some weird shadow object delete)
                        if (dsex.ExtendedError == 8235)
                        {
                            return true;
                        }
                        string error = String.Format("CheckReallyDeleted: Guid: {0} Path:{1}", guid, path);
                        Logger.Instance.Error(MessageId.Dirsync_Err_ADSyncFailed, error + "\n\tMessage: {0}\n\tStackTrace: {1}", dsex.Message, dsex.StackTrace);
                        throw;
                    }

                }
            }

            return true;

        }

        /// <summary>
        /// Writes a delete entry for the GUID to the main file.
        /// </summary>
        void OutputDeleted(Guid guid)
        {
            ldifWriter.OutputDeleted(guid);
        }

        /* Used by full sync when finished the users and groups search */
        int UpdatePresence(string dn, bool calcDeleted)
        {
            // Walks every object under dn that matches the filter and marks known GUIDs present.
            // When calcDeleted is false, unknown GUIDs are written as new entries, and the filter
            // also requires USNChanged at or below the USN read before the search: with USN 9000,
            // filter F becomes '(&F(USNChanged<=9000))'. Objects changed during the run are
            // therefore left out.
            int count = 0;
            string searchFilter;

            if (calcDeleted)
            {
                searchFilter = SearchFilter;
            }
            else
            {
                // reduce the working set on second pass
                searchFilter = "(&" + SearchFilter + "(USNChanged<=" + highestCommittedUSN + "))";
            }

            using (DirSyncSearcher searcher = new DirSyncSearcher())
            {
                using (DirectoryEntry root = new DirSyncEntry(Dn2Path(dn)))
                {
                    searcher.SearchRoot = root;
                    searcher.Filter = searchFilter;
                    searcher.SearchScope = SearchScope;
                    searcher.PropertiesToLoad.AddRange(new string[] { 
                        "objectGUID" }); ;
                    searcher.PageSize = 1000;
                    searcher.CacheResults = false;

                    //Disable the default behavior of automatically referral chasing
                    searcher.ReferralChasing = ReferralChasingOption.None;
                    searcher.CacheResults = false;


                    int curIndex = 0;
                    using (SearchResultCollection results = searcher.FindAll())
                    {                        
                        foreach (SearchResult result in results)
                        {
                            if (IsCancelled())
                            {
                                break;
                            }
                            curIndex++;

                            ResultPropertyCollection p = result.Properties;
                            // The parent check runs for every result before its GUID is examined;
                            // missing parents are written as needed.
                            count += CheckParentDN(ADUtil.Path2DN(result.Path), false);

                            if (p.Contains("objectGUID"))
                            {
                                Guid guid = new Guid((byte[])p["objectGUID"][0]);
                                if (gp.IsPresent(guid))
                                {
                                    gp.MarkPresent(guid);
                                }
                                else
                                {
                                    // check for differential NDN!!! (Don't allow change "detection"  to create a new
                                    // present GUID entry!!
                                    if (!calcDeleted)
                                    {

                                        count += OutputLdifEntry(guid, false);
                                    }

                                }
                            }

                            else
                            {
                                string msg = "Object missing object guid: " + ADUtil.GetDN(result);
                                Logger.Instance.Error(MessageId.Dirsync_Err_DirectorySyncNoValuesInObjectSecurityAttribute, "{0}", msg);
                                throw new DirSyncException(msg);
                            }
                        }
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// Re-reads one object by GUID and writes it, returning the number of entries written,
        /// parents included. A container is skipped entirely when containers are off; otherwise it
        /// goes to the container file and is remembered. A group whose members came back ranged is
        /// written member by member; other objects are written whole. Each written object is added
        /// to the presence set and marked present.
        /// </summary>
        int OutputLdifEntry(Guid guid, bool outputParents)
        {
            int count = 0;
            bool isContainer = false;
            string adsiPath = ADUtil.Guid2Path(guid, selectedReplica);
            using (DirSyncSearcher searcher = new DirSyncSearcher())
            {
                using (DirectoryEntry root = new DirSyncEntry(adsiPath))
                {
                    searcher.SearchRoot = root;
                    searcher.Filter = "(objectClass=*)";
                    searcher.SearchScope = SearchScope.Base;
                    searcher.PropertiesToLoad.AddRange(ReReadAttrs);
                    searcher.CacheResults = false;
                    if (HasDirSyncFlag(SearchFlag.ExtendedDN))
                    {
                        searcher.ExtendedDN = ExtendedDN.HexString;
                    }

                    SearchResult result = searcher.FindOne();
                    if (result != null)
                    {
                        ResultPropertyCollection p = result.Properties;
                        IDictionaryEnumerator e = p.GetEnumerator();
                        if (ADUtil.IsContainer(p))
                        {
                            if (!includeContainers)
                            {
                                return 0;
                            }
                            newContainerGuids.Add(guid);
                            isContainer = true;
                        }
                        // A container always has its missing parents written; other objects do so
                        // only when the caller sets outputParents.
                        count += CheckParentDN(ADUtil.Path2DN(result.Path), outputParents ? true : isContainer);

                        if (isContainer)
                        {
                            containerLdifWriter.OutputEntry(result, returnLinkAttrs, true);
                        }
                        else
                        {
                            string memberName = null;
                            // A key containing 'member;' means the server returned only a range of
                            // members. Its values are the first batch, and their count is where
                            // OutputRemainingLargeGroupMembers resumes.
                            while (e.MoveNext())
                            {
                                string s = ((string)e.Entry.Key).ToLower(CultureInfo.InvariantCulture);
                                if (s.Contains("member;"))
                                {
                                    memberName = s;
                                    break;
                                }
                            }
                            if (memberName != null)
                            {
                                ResultPropertyValueCollection c = p[memberName];
                                ldifWriter.OutputLargeGroupStart(result, memberName, returnLinkAttrs);
                                foreach (string s in c)
                                {
                                    ldifWriter.OutputLargeGroupMember(s);
                                }
                                OutputRemainingLargeGroupMembers(adsiPath, c.Count);
                                ldifWriter.WriteLine();
                            }
                            else
                            {
                                ldifWriter.OutputEntry(result, returnLinkAttrs, true);
                            }
                        }

                        gp.AddGuid(guid, true);
                        gp.MarkPresent(guid);
                        count++;
                    }
                }
            }
            return count;
        }

        // this method is called to update our guid cache and assist in finding
        // deleted objects

        // Updates present guids for
        //  (a) guids that indicate new objects
        //  (b) guids referred to 
        int CheckPresence()
        {
            // Presence pass for incremental runs, in this order: write new GUIDs that are not yet
            // present; mark everything still in scope with UpdatePresence; test each unmarked GUID
            // with CheckReallyDeleted and write the deletions; then remove the deleted GUIDs.
            // Example: with containers on, 3 deleted users and 2 deleted OUs add 5 to the total
            // but set numDeleted to 3.
            int objectOutputCount = 0;
            int deletedObjectOutputCount = 0;
            int guidOnlyEntryCount = 0;

            // mark "live" objects
            foreach (Guid guid in gp.NewGuids)
            {
                if (!(gp.IsPresent(guid)))
                {
                    guidOnlyEntryCount += OutputLdifEntry(guid, false);
                }
            }
            // Cleared so the same new GUIDs are not handled again.
            gp.NewGuids.Clear();

            Hashtable toRemove = new Hashtable();

            List<string> bdns = BaseDNs;
            if (bdns == null)
            {
                guidOnlyEntryCount += UpdatePresence(DomainDN, false);
            }
            else
            {
                foreach (string s in bdns)
                {
                    guidOnlyEntryCount += UpdatePresence(s, false);
                    if (IsCancelled())
                    {
                        break;
                    }
                }
            }

            // process non-present entries list
            IDictionaryEnumerator e = gp.GetEnumerator();
            while (e.MoveNext())
            {
                if (IsCancelled())
                {
                    break;
                }

                DictionaryEntry c = e.Entry;
                Guid guid = (Guid)(c.Key);
                if (!gp.IsMarkedPresent(guid))
                {
                    // ok, they weren't in our "earlier" search so now we need
                    // to look them up by their exact AD paths
                    Thread.Sleep(DSConfig.ADWaitTime);
                    // Each unmarked GUID costs a configured pause plus a base lookup, so this
                    // loop's running time grows with the number of unmarked GUIDs.
                    if (CheckReallyDeleted(guid))
                    {
                        toRemove.Add(guid, null);
                        OutputDeleted(guid);
                        // only look up the DN at debug level since querying deleted objects is a performance hit
                        if (DSConfig.LocalLogLevel == EventLogLevel.Debug)
                        {
                            string dn = ADUtil.GetGCObjectDN(guid);
                            Logger.Instance.Debug(
                                 "CheckPresence: Removed: {0}{1}",
                                 guid,
                                 (dn == null) ? String.Empty : " dn: " + dn);
                        }
                        objectOutputCount++;

                        if (!(includeContainers && IsContainerGuid(guid)))
                        {
                            deletedObjectOutputCount++;
                        }


                    }
                }
            }

            // Deleted GUIDs are removed in a second loop, after the walk over the presence set's
            // enumerator has ended. A cancellation can stop this loop before every GUID is
            // removed.
            e = toRemove.GetEnumerator();
            while (e.MoveNext())
            {
                if (IsCancelled())
                {
                    break;
                }

                DictionaryEntry c = e.Entry;
                Guid guid = (Guid)(c.Key);

                // always do this...
                gp.RemoveGuid(guid);
            }

            // Only non-container deletions count toward the threshold.
            numDeleted = deletedObjectOutputCount;
            return guidOnlyEntryCount + objectOutputCount;
        }

        /// <summary>
        /// Reads the object by GUID with the full query attribute list and passes the result to
        /// handler only when the object is found. A missing object calls nothing; errors are logged
        /// and rethrown.
        /// </summary>
        void HandleBusinessWithIntegralSearchResult(Guid guid, IntegralSearchResultHandler handler)
        {
            string adsiPath = ADUtil.Guid2Path(guid, selectedReplica);
            try
            {
                using (DirSyncSearcher searcher = new DirSyncSearcher())
                {
                    using (DirectoryEntry root = new DirSyncEntry(adsiPath))
                    {
                        searcher.SearchRoot = root;
                        searcher.Filter = "(objectClass=*)";
                        searcher.SearchScope = SearchScope.Base;
                        searcher.PropertiesToLoad.AddRange(GetQueryAttributes());
                        searcher.CacheResults = false;
                        if (HasDirSyncFlag(SearchFlag.ExtendedDN))
                        {
                            searcher.ExtendedDN = ExtendedDN.HexString;
                        }

                        SearchResult result = searcher.FindOne();
                        if (result != null)
                        {
                            handler(result);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string msg = string.Format("Cannot get result from {0} for user: {1}. Error: {2}", adsiPath, guid.ToString(), ex.Message);
                Logger.Instance.Error(MessageId.Dirsync_Err_NextPayloadInfoFailed, msg);
                throw;
            }
        }
        #endregion LDAP Parameters
        #endregion ADRequest functions

        /// <summary>
        /// Configuration for one plugin id, built by ToPluginConfigurationMap; its Items are passed
        /// to Init.
        /// </summary>
        private class DirSyncPluginConfiguration
        {
            internal string Id { get; set; }
            internal IDictionary<string, string> Items { get; set; }
        }

        /// <summary>
        /// One set per paired-attribute group in the request, filled in the constructor.
        /// </summary>
        IList<HashSet<string>> _exprAttrs = new List<HashSet<string>>();

        /// <summary>
        /// delegate for Business with Guid && SearchResult
        /// </summary>
        /// <param name="integralSearchResult">SearchResult fetched via guid</param>
        private delegate void IntegralSearchResultHandler(SearchResult integralSearchResult);
    }
}
