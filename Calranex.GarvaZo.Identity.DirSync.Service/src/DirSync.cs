/*
 * Runs the directory sync service's background worker and prepares the files it uploads.
 * DirSyncWorker wires cloud-connector callbacks once, on its first run, to DSConfig, ADRequest,
 * the logger and the GUID cache. It then loops until the service stops. Each pass re-checks
 * service readiness, exchanges messages with the cloud, adopts any positive poll interval returned
 * and waits that many seconds. Readiness covers the framework, the data directory, configuration,
 * forest level and computer account. DirSyncFile merges the two LDIF outputs into one file and
 * picks an upload packager by protocol version, and DirSyncException may carry the cloud's return
 * information.
 */
using System;
using System.Collections.Generic;
using Plugins = Calranex.GarvaZo.Identity.DirSync.Common.Plugins;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.ServiceProcess;

using System.DirectoryServices;
using System.Runtime.InteropServices;
using System.IO;
using System.Diagnostics;
using System.Configuration.Install;
using System.Security.Principal;
using System.Configuration;
using Calranex.GarvaZo.Identity.CloudConnector.Common;
using Calranex.GarvaZo.Identity.DirSync.Common;

using ReturnCode = Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1.ReturnCode;
using ConfigurationResponseType = Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1.ConfigurationResponseType;
using DirSyncRejectMessage = Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1.DirSyncRejectMessage;
using DirSyncServiceMessageType = Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1.DirSyncServiceMessageType;
using ReturnInformationWithLocalizableLogsType = Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1.ReturnInformationWithLocalizableLogsType;
using RunQueryMessage = Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1.RunQueryMessage;
using RunSynchronizationQueryMessage = Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1.RunSynchronizationQueryMessage;
using ServiceMessageType =  Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1.ServiceMessageType;
using ServiceType = Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1.ServiceType;
using UpdateGUIDMessage = Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1.UpdateGUIDMessage;

using Logger        = Calranex.GarvaZo.Identity.CloudConnector.Common.Logger;
using ConnectorWS   = Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWS;
using Config        = Calranex.GarvaZo.Identity.CloudConnector.Common.Config;
using TaskManager   = Calranex.GarvaZo.Identity.CloudConnector.Common.TaskManager;
using ConnectorUtil = Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorUtil;
using DSConfig      = Calranex.GarvaZo.Identity.DirSync.Common.DSConfig;

using ChangeCreds = Calranex.GarvaZo.Identity.CloudConnector.Common.ChangeCreds;
using CredentialConfig = Calranex.GarvaZo.Identity.CloudConnector.Common.CredentialConfig;
using GetCreds = Calranex.GarvaZo.Identity.CloudConnector.Common.GetCreds;
using EventLogLevel = Calranex.GarvaZo.Identity.CloudConnector.Common.EventLogLevel;
using EventNotify = Calranex.GarvaZo.Identity.CloudConnector.Common.EventNotify;
using ReportEventFunction = Calranex.GarvaZo.Identity.CloudConnector.Common.ReportEventFunction;
using ProcessMessage = Calranex.GarvaZo.Identity.CloudConnector.Common.ProcessMessage;
using MessageIdCommon = Calranex.GarvaZo.Identity.CloudConnector.Common.MessageId;
using ServiceLogLevel = Calranex.GarvaZo.Identity.CloudConnector.Common.ServiceLogLevel;

namespace Calranex.GarvaZo.Identity.DirSync.Service
{
    #region DirSync

    /// <summary>
    /// Holds process-wide worker state in static fields that the connector callbacks wired in
    /// InitDirSync also read, so all passes and callbacks share one set of values.
    /// </summary>
    internal static class DirSync
    {
        /// <summary>
        /// Becomes true after the first full InitDirSync, so a later call does not re-read version
        /// info, re-wire the delegates or reload plugins.
        /// </summary>
        private static bool initDirSync = false;

        /// <summary>
        /// Poll interval in seconds, turned into milliseconds at the wait in DSWorker; it only
        /// changes when the cloud exchange returns a positive value.
        /// </summary>
        private static int pollin = DSConfig.InitialPollInterval;

        /// <summary>
        /// Filled from the executing assembly's file version info in InitDirSync and used in the
        /// start message, the waiting-to-be-configured warning and the unsupported-version message.
        /// </summary>
        private static string productName;
        private static string productVersion;

        /// <summary>
        /// InitDirSync must run before DSWorker because DSWorker's exchanges depend on the
        /// delegates it wires. DSWorker handles exceptions per pass itself, so this catch mostly
        /// sees failures from initialization or from the wait, and after logging it the worker
        /// returns.
        /// </summary>
        internal static void DirSyncWorker()
        {
            try
            {
                InitDirSync();
                DSWorker();
            }
            catch (Exception e)
            {
                Logger.Instance.Error(
                    MessageIdCommon.ServiceGeneralError,
                    "Exception {0}",
                    ExceptionToString(e));
            }
        }

        /// <summary>
        /// Deletes the same two test-run files that InitializeService clears, so no request or
        /// status is left for the next start.
        /// </summary>
        internal static void DirSyncStop()
        {
            Util.RemoveFile(Common.TestRun.TestRunStatusFile);
            Util.RemoveFile(Common.TestRun.TestRunRequestFile);
        }

        /// <summary>
        /// Each pass is wrapped in its own try, so a failed exchange is logged and the loop goes
        /// on. The wait sits after the catches, so a failing pass still sleeps the full interval
        /// before retrying.
        /// </summary>
        private static void DSWorker()
        {
            bool startLogged = false;

            while (!Service.IsServiceStopped)
            {
                try
                {
                    // The start message is logged once per worker run, after InitDirSync has
                    // filled productName and productVersion.
                    if (!startLogged)
                    {
                        Logger.Instance.Info(
                            MessageIdCommon.DSStart,
                            "Started {0} version {1}",
                            productName,
                            productVersion);
                        startLogged = true;
                    }

                    // InitializeService returns at once after the first success. While it fails,
                    // no exchange happens and the pass just waits pollin seconds and tries again.
                    if (InitializeService())
                    {
                        // perform polling
                        Logger.Instance.Debug(
                            "Start Polling, pollin time {0}",
                            pollin);
                        int newPollin = ConnectorWS.Instance.ExchangeServiceMessages();

                        Logger.Instance.Debug("lastPollin {0}", newPollin);
                        // Zero or a negative value keeps the old interval. For example, with
                        // pollin 60, a return of 0 leaves the next wait at 60000 ms, and a return
                        // of 15 makes it 15000 ms.
                        if (newPollin > 0)
                        {
                            pollin = newPollin;
                        }
                    }
                }
                catch (WebException e)
                {
                    // A SocketException inside the WebException means the cloud endpoint could not
                    // be reached, and its own message is logged. Any other WebException is logged
                    // under the proxy-authentication message id.
                    if (e.InnerException != null && e.InnerException is SocketException)
                    {
                        Logger.Instance.Error(
                            MessageIdCommon.W_SocketError,
                            "Cannot connect to the cloud: {0}",
                            ExceptionToString(e.InnerException));
                    }
                    else
                    {
                        Logger.Instance.Error(
                            MessageIdCommon.W_ProxyAuthFail,
                            "{0}",
                            ExceptionToString(e));
                    }
                }
                catch (DirSyncException e)
                {
                    Logger.Instance.Error(
                        MessageIdCommon.DirSyncError,
                        "{0}",
                        ExceptionToString(e));
                }
                catch (CloudConnectorException e)
                {
                    Logger.Instance.Error(
                        MessageIdCommon.W_MessageNotValid,
                        "{0}",
                        ExceptionToString(e));
                }
                catch (ConfigurationErrorsException e)
                {
                    Logger.Instance.Error(
                        MessageIdCommon.ServiceConfigFileLoadFail,
                        "Configuration error: {0}",
                        ExceptionToString(e));
                }
                catch (InvalidOperationException e)
                {
                    Logger.Instance.Error(
                        MessageIdCommon.ServiceInvalidOperationError,
                        "Invalid Operation error: {0}",
                        ExceptionToString(e));
                }
                catch (Exception e)
                {
                    Logger.Instance.Error(
                        MessageIdCommon.ServiceGeneralError,
                        "Unexpected exception: {0}",
                        ExceptionToString(e));
                }

                // Wait takes milliseconds, so the seconds value is scaled by 1000.
                ConnectorWS.Instance.Wait(pollin * 1000);
            }
        }

        /// <summary>
        /// Runs after each successful login through NotifyLoginSuccessDelegate. It reads the
        /// pre-activation configuration and applies the cloud's local log level and log-to-cloud
        /// settings.
        /// </summary>
        private static void GetLogLevel()
        {
            // With a local override set, every cloud log setting is ignored, including the switch
            // for forwarding logs to the cloud.
            if (DSConfig.LocalLogLevelOverride)
            {
                // Local log level wins
                return;
            }
            var config = ConnectorWS.Instance.GetConfiguration(ServiceType.connectorPreActivation);
            // If log level not defined on cloud, don't change
            var eventLogLevel = ConnectorWS.Instance.GetLogLevel(config);
            // A null level means the cloud defines none, and the local level stays. The level is
            // saved only when it differs, so a login with unchanged settings writes nothing to the
            // config.
            if (eventLogLevel != null && eventLogLevel != DSConfig.LocalLogLevel)
            {
                var oldLevel = DSConfig.LocalLogLevel;
                DSConfig.LocalLogLevel = eventLogLevel.Value;
                DSConfig.Save();
                Logger.Instance.Info(
                    MessageIdCommon.ConnectorLogLevelChanged,
                    "Log level changed from {0} to {1}",
                    oldLevel,
                    eventLogLevel);
            }
            bool logLevelToCloudEnabled = ConnectorWS.Instance.GetLogLevelToCloudEnabled(config);
            var eventLogLevelToCloud = ConnectorWS.Instance.GetLogLevelToCloud(config);
            // Forwarding is on only when the cloud enables it and also supplies a level. An
            // enabled flag with no level turns forwarding off.
            var newLogToCloudEnabled = logLevelToCloudEnabled && eventLogLevelToCloud != null;
            if (newLogToCloudEnabled != Logger.Instance.LogLevelToCloudEnabled)
            {
                Logger.Instance.LogLevelToCloudEnabled = newLogToCloudEnabled;
            }
            // The stored cloud level is updated only while forwarding is enabled. When it is
            // disabled, the last saved value is kept.
            if (logLevelToCloudEnabled && eventLogLevelToCloud != null &&
                eventLogLevelToCloud != DSConfig.LocalLogLevelToCloud)
            {
                var oldLevel = DSConfig.LocalLogLevelToCloud;
                DSConfig.LocalLogLevelToCloud = eventLogLevelToCloud.Value;
                DSConfig.Save();
                Logger.Instance.Info(
                    MessageIdCommon.ConnectorLogLevelChanged,
                    "Log level To Cloud changed from {0} to {1}",
                    oldLevel,
                    eventLogLevelToCloud);
            }
        }

        /// <summary>
        /// Includes only the message and stack trace of the given exception, not its inner
        /// exceptions. That is why the socket branch passes the InnerException explicitly.
        /// </summary>
        private static string ExceptionToString(Exception e)
        {
            return "\nMessage: " + e.Message + "\nStackTrace: " + e.StackTrace;
        }
        private static void InitDirSync()
        {
            // Debug setup runs on every call, before the once-only guard.
            Logger.Instance.InitDebug();

            if (initDirSync)
            {
                return;
            }

            // Version info comes from the file holding the executing assembly, so productName and
            // productVersion reflect its version resource.
            var location    = Assembly.GetExecutingAssembly().Location;
            var versionInfo = FileVersionInfo.GetVersionInfo(location);
            productName     = versionInfo.ProductName;
            productVersion  = versionInfo.ProductVersion;

            initDirSync = true;

            ConnectorWS.Instance.ReportEventDelegate = Logger.Instance.LocalLog;

            // New credentials from the cloud are saved to DSConfig at once, and GetCredsDelegate
            // reads them back from the same place, so the service uses them again after a restart.
            ConnectorWS.Instance.ChangeCredsDelegate = (creds) =>
            {
                DSConfig.Credentials = creds;
                DSConfig.Save();
            };

            ConnectorWS.Instance.GetCredsDelegate = () =>
            {
                return DSConfig.Credentials;
            };

            // CancelTask runs inline before returning true, so the abandon is done before the
            // connector continues.
            ConnectorWS.Instance.ProcessAbandonMessageDelegate = (m) => {
                // Must block, so message is processed inline
                ADRequest.CancelTask(m.taskID);
                return true;
            };

            // LDAP result, OK or Error
            ConnectorWS.Instance.ResultCodeDelegate = (m) =>
            {
                // The code is read before ServerResult handles the message. The delegate reports
                // false only for LDAPResultError and true for any other code.
                var code = m.serviceInformation.code;
                ADRequest.ServerResult(m);

                return code != ReturnCode.LDAPResultError;
            };

            ConnectorWS.Instance.DirSyncServiceDelegate = (m) => {
                // Determine if want to block until processed for ack purposes
                bool ack = false;
                // The return value tells the connector whether to acknowledge now. Only a GUID
                // update returns true. Searches return false, a reject is acknowledged inside
                // RemoveRejects, and an unrecognized inner type also returns false. The cast
                // throws if m.Item is not a DirSyncServiceMessageType.
                DirSyncServiceMessageType dsserv = (DirSyncServiceMessageType) m.Item;

                if (dsserv.Item is RunSynchronizationQueryMessage)
                {
                    var runSyn = (RunSynchronizationQueryMessage) dsserv.Item;
                    ADRequest.DoLdapSearch(m, runSyn);
                }
                else if (dsserv.Item is RunQueryMessage)
                {
                    var runQuery = (RunQueryMessage) dsserv.Item;
                    ADRequest.DoLdapSearch(m, runQuery);
                }
                else if (dsserv.Item is DirSyncRejectMessage)
                {
                    var rejectMessage = (DirSyncRejectMessage) dsserv.Item;
                    ADRequest.RemoveRejects(m.taskID, rejectMessage);
                    // Will ack in RemoveRejects, after blocking
                    ack = false;
                }
                else if (dsserv.Item is UpdateGUIDMessage)
                {
                    // GUIDs are processed inline before true is returned, so the acknowledgement
                    // follows completed processing.
                    DirSyncGuidPresence.ProcessGuids(m);
                    ack = true;
                }
                return ack;
            };

            ConnectorWS.Instance.RefreshConfigDelegate = () =>
            {
            };

            ConnectorWS.Instance.NotifyLoginSuccessDelegate = () =>
            {
                GetLogLevel();
            };

            ConnectorWS.Instance.NotifyUnsupportedVersionDelegate = () =>
            {
                // Logs locally, then Environment.Exit ends the whole process with code -1,
                // stopping the service as well as this worker.
                Logger.Instance.LocalLog(
                    ServiceLogLevel.Error,
                    MessageIdCommon.ServiceUnsupportedVersion,
                    "{0} version {1} no longer supported. Please upgrade. Exiting.",
                    productName,
                    productVersion);
                Environment.Exit(-1);
            };


            ConnectorWS.Instance.NotifyPreLogoutDelegate = () =>
            {
                // Before a logout, the received-GUID state and the pending connector and sync
                // tasks are cleared, so the next login does not resume stale work.
                DirSyncGuidPresence.ClearGotGuids();
                TaskManager.Clear();
                SyncTask.Clear();
            };

            // checking for plugin existence...
            IEnumerable<IDirSyncPlugin4Ad> dsplugins;

            // The plugin list goes to ADRequest before the null check below, so ADRequest receives
            // it exactly as the loader returned it, including null.
            dsplugins = Plugins.DynamicLoader.FindAndCreateTypeInstances<IDirSyncPlugin4Ad>();

            // Set the plugins for child methods to use
            ADRequest.DirSyncPlugins = dsplugins;

            if (dsplugins == null || !dsplugins.Any())
            {
                Logger.Instance.Info(MessageIdCommon.DSPluginLoaded, "No DirSync plugin(s) found");
            }
            else
            {
                // Count() enumerates the plugin sequence once more to get the number for the log.
                Logger.Instance.Info(
                    MessageIdCommon.DSPluginLoaded,
                    "{0} DirSync Plugin(s) Loaded.",
                    dsplugins.Count());
            }
        }

        /// <summary>
        /// Returns true at once after a first success. Otherwise it runs these checks in order:
        /// .NET 4.5, clearing and creating the data directory, a write test, waiting for
        /// configuration, forest level and the computer account. Each failure logs and returns
        /// false, so DSWorker retries on the next pass, except a forest level below 2, which exits
        /// the process.
        /// </summary>
        private static bool InitializeService()
        {
            if (Service.Initialized)
            {
                return true;
            }

            if (!NetworkUtil.Get45PlusFromRegistry())
            {
                Logger.Instance.Error(
                    MessageIdCommon.ConnectorFwkNot45,
                    "This application requires .NET Framework 4.5. Please install the .NET Framework 4.5 then run this application again.");
                return false;
            }

            Logger.Instance.Debug("Initializing Service...");

            string dataDir = DSConfig.DataDirectory;

            // Clear temp files from prev run
            if (!DSConfig.SaveTempFiles)
            {
                Util.CleanDirectory(dataDir, "*.txt");
                Util.CleanDirectory(dataDir, "*.ldif");
                Util.CleanDirectory(dataDir, "*.gz");
            }
            Util.RemoveFile(Common.TestRun.TestRunStatusFile);
            Util.RemoveFile(Common.TestRun.TestRunRequestFile);

            Util.CleanDirectory(dataDir, "*.tmp");
            Util.CleanDirectory(dataDir, "*.ldifc");

            DirectoryInfo di;
            try
            {
                // Creating the directory is skipped when it exists. An access error and any other
                // failure are logged under different message ids.
                di = new DirectoryInfo(dataDir);
                if (!di.Exists)
                {
                    di.Create();
                }
            }
            catch (UnauthorizedAccessException e)
            {
                Logger.Instance.Error(
                    MessageIdCommon.ConnectorFwkNot45,
                    "Unauthorized to create {0} ({1})",
                    dataDir,
                    ExceptionToString(e));
                return false;
            }
            catch (Exception e)
            {
                Logger.Instance.Error(
                    MessageIdCommon.ServiceDataDirError,
                    "Cannot create {0} ({1})",
                    dataDir,
                    ExceptionToString(e));
                return false;
            }

            // Make sure have write access to Data dir
            try
            {
                // The path is built by plain concatenation, as in GetFilePath, so it relies on
                // DataDirectory ending with a path separator. The file is created, written and
                // closed, then deleted, proving write access before any sync output is produced.
                var testFile = dataDir + "testPerm.txt";
                var fi = new FileInfo(testFile);
                using (var testWriter = fi.CreateText())
                {
                    testWriter.WriteLine("Test");
                }
                Util.RemoveFile(testFile);
            }
            catch (UnauthorizedAccessException e)
            {
                Logger.Instance.Error(
                    MessageIdCommon.ConnectorFwkNot45,
                    "Write access denied for {0} ({1})",
                    dataDir,
                    ExceptionToString(e));
                return false;
            }
            catch (Exception e)
            {
                Logger.Instance.Error(
                    MessageIdCommon.ServiceDataDirError,
                    "Could not write {0} ({1})",
                    dataDir,
                    ExceptionToString(e));
                return false;
            }

            // The loop checks once a second until an organization id, credentials with a non-empty
            // name and a service URI are all present. bFirst limits the warning to one per call. A
            // stop request ends the loop with ok false.
            bool bFirst = true;
            bool ok = false;
            while (!Service.IsServiceStopped)
            {
                var id = Config.OrganizationIdentifier;
                var creds = DSConfig.Credentials;
                var url = Config.ConnectorServiceUri;
                ok = ((id != null) && (creds != null) && !String.IsNullOrEmpty(creds.Name) && url != null);

                if (ok)
                {
                    break;
                }

                if (bFirst)
                {
                    Logger.Instance.Warn(MessageIdCommon.ServiceWaitingToBeConfigured,
                        "{0} waiting to be configured", productName);
                    bFirst = false;
                }

                ConnectorWS.Instance.Wait(1000);
            }

            // A value of -1 means the level could not be read, and the method returns false to
            // retry next pass. A known level below 2 ends the process instead.
            int forestFuncLevel = ConnectorUtil.ForestFunctionalLevel;
            if (forestFuncLevel == -1)
            {
                // Could not determine Function Level
                Logger.Instance.Error(
                    MessageIdCommon.UsageAssertFail,
                    "Could not determine forest functional level");
                return false;
            }
            else if (forestFuncLevel < 2)
            {
                // 2003 or less is not supported
                Logger.Instance.Error(
                    MessageIdCommon.UsageAssertFail,
                    "Forest Function Level 2003 or greater required. Service stopping.");
                Environment.Exit(-1);
            }

            try
            {
                // A null GUID means no computer account named after the machine plus "$" was
                // found. A COMException here is logged with its HRESULT error code.
                if (ConnectorUtil.ConnectorGUID == null)
                {
                    var pcName = Environment.MachineName + "$";
                    Logger.Instance.Error(MessageIdCommon.ServiceComputerAccountNotFound, "Could not find computer account {0}", pcName);
                    return false;
                }

                Logger.Instance.Debug("computerGUID: {0}", ConnectorUtil.HexString(ConnectorUtil.ConnectorGUID));
            }
            catch (COMException e)
            {
                Logger.Instance.Error(
                    MessageIdCommon.ServiceCannotFindWindowsDomain,
                    "Could not connect to Active Directory to find computer account: {0} ({1})",
                    ExceptionToString(e),
                    e.ErrorCode);
                return false;
            }
            catch (Exception e)
            {
                Logger.Instance.Error(
                    MessageIdCommon.ServiceADConnectError,
                    "Could not connect to Active Directory to find computer account: {0}",
                    ExceptionToString(e));
                return false;
            }

            // ok is false at this point only when the configuration loop was left by a stop
            // request. In that case Initialized stays unset.
            if (ok)
            {
                Service.Initialized = true;
            }

            return ok;
        }
    }

    #endregion DirSync

    /// <summary>
    /// ErrorInformation is set only through the internal constructor. The serialization constructor
    /// and GetObjectData handle only the base exception data, so the info field is not part of the
    /// serialized state.
    /// </summary>
    [Serializable]
    public class DirSyncException : Exception
    {
        private ReturnInformationWithLocalizableLogsType info;

        public DirSyncException()
        {
        }

        public DirSyncException(String message) : base(message)
        {
        }

        public DirSyncException(String message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// This constructor leaves the base message at its default and stores only the cloud return
        /// information.
        /// </summary>
        internal DirSyncException(ReturnInformationWithLocalizableLogsType info)
        {
            this.info = info;
        }

        protected DirSyncException(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Returns null unless the exception was built from return information.
        /// </summary>
        internal ReturnInformationWithLocalizableLogsType ErrorInformation
        {
            get { return info; }
        }

        [System.Security.Permissions.SecurityPermissionAttribute(
            System.Security.Permissions.SecurityAction.Demand,
            SerializationFormatter = true)]
        public override void GetObjectData(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
    }

    #region DirSyncFile

    /// <summary>
    /// File names, cleanup and upload packaging for sync output. Paths come from GetFilePath under
    /// DSConfig.DataDirectory.
    /// </summary>
    internal static class DirSyncFile
    {
        internal const string DirSyncLDIF          = "ds.ldif";
        internal const string DirSyncContainerLDIF = "c";
        internal const string TestFile         = "testPerm.txt";

        private const int MinCompressionSize = 8192;

        /// <summary>
        /// For each non-empty name, it removes the file and its ".gz" packaged copy. Null or empty
        /// entries are skipped, so callers can pass optional names.
        /// </summary>
        internal static void CleanUpload(params string[] files)
        {
            foreach (string f in files)
            {
                if (f == null || f.Length == 0)
                {
                    continue;
                }

                string packagedFile = f + ".gz";

                Util.RemoveFile(f);
                Util.RemoveFile(packagedFile);
            }
        }

        /// <summary>
        /// The container output is merged into the main file first, so the packager sees one file.
        /// A dry run forces version 1. Only version 3 uses the separated-types packager with the
        /// failure file, and any other value, for example 1, 2 or 4, uses the zip-all packager.
        /// </summary>
        internal static DirSyncUploadInfo GenUpload(uint                 version,
                                                    string               file,
                                                    string               contFile,
                                                    string               failureFile,
                                                    string               digestAlgorithm,
                                                    byte[]               digestKey,
                                                    bool                 isDryRun)
        {
            MergeLdifFiles(file, contFile);

            DirSyncUploadInfo result;
            uint retrievedVersion = isDryRun? 1 : version;

            Logger.Instance.Info(MessageIdCommon.DSPluginLoaded,
                "DirSync Protocol Version = {0}", retrievedVersion);

            switch (retrievedVersion)
            {
                case 3:
                    result = new DirSyncUploadInfo4ZipSingleWithSeparatedTypes(file, failureFile,
                        digestAlgorithm, digestKey);
                    break;
                default:
                    result = new DirSyncUploadInfo4ZipAll(file, digestAlgorithm, digestKey);
                    break;
            }
            return result;
        }

        /// <summary>
        /// Does nothing when contFile is absent. An empty contFile is deleted and file is left
        /// alone. Otherwise file's records are appended after contFile's, file is deleted and
        /// contFile is renamed to file. The result holds the container records first, then the main
        /// records under file's name. If file is empty, contFile simply replaces it.
        /// </summary>
        private static void MergeLdifFiles(string file, string contFile)
        {
            var fi2 = new FileInfo(contFile);
            if (fi2.Exists)
            {
                if (fi2.Length == 0)
                {
                    fi2.Delete();
                    return;
                }

                var fi1 = new FileInfo(file);
                if (fi1.Length != 0)
                {
                    using (StreamWriter sw = File.AppendText(contFile))
                    {
                        using (StreamReader sr = File.OpenText(file))
                        {
                            string line = sr.ReadLine();
                            // The main file must start with the LDIF header line. The header is
                            // dropped here because contFile already begins the merged output.
                            if (line != "version: 1")
                            {
                                throw new DirSyncException("Unexpected first line in ldif: " + line);
                            }

                            // A blank line ends the last record of contFile, so the first appended
                            // record starts as a separate LDIF entry.
                            sw.WriteLine(string.Empty);

                            line = sr.ReadLine();
                            while (line != null)
                            {
                                sw.WriteLine(line);
                                line = sr.ReadLine();
                            }
                        }
                    }
                }

                // file is deleted before the move, because File.Move throws when the destination
                // already exists.
                fi1.Delete();

                File.Move(contFile, file);
            }
        }

        /// <summary>
        /// With SaveTempFiles set and a handle given, the task handle is prefixed so each task's
        /// files are kept apart. For example, dir "data\", handle "t1" and name "ds.ldif" give
        /// "data\t1-ds.ldif". Otherwise the result is "data\ds.ldif".
        /// </summary>
        internal static string GetFilePath(string taskHandle, string fileName)
        {
            string dir = DSConfig.DataDirectory;
            return DSConfig.SaveTempFiles && taskHandle != null? dir + taskHandle + "-" + fileName : dir + fileName;
        }
    }

    #endregion DirSyncFile
}
