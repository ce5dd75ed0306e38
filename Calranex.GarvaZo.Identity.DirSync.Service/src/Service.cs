/*
 * Hosts the directory sync as a Windows service. OnStart clears the stop flag and, when the
 * service configuration is enabled, starts a BackgroundWorker that records an audit event and then
 * runs the sync task off the start thread. OnStop sets IsServiceStopped, flushes the log, and then
 * stops the connector and closes the state store, in that order. IsServiceStopped is static and is
 * read by ADRequest.IsCancelled, which ignores worker cancellation once the service is stopping.
 */
using System;
using System.ComponentModel;
using System.DirectoryServices;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.ServiceProcess;

using Calranex.GarvaZo.Identity.CloudConnector.Common;

using Calranex.GarvaZo.Identity.DirSync.Common;
using Calranex.GarvaZo.Identity.DirSync.Common.EventLog;

namespace Calranex.GarvaZo.Identity.DirSync.Service
{
    public partial class Service : ServiceBase
    {
        static bool isBackgroundInited = false;
        /// <summary>
        /// Set true only by OnStop and false by OnStart. While it is true, ADRequest.IsCancelled
        /// returns false, so search loops are not cut short by a pending cancellation.
        /// </summary>
        internal static bool IsServiceStopped { set; get; }

        public Service()
        {
            InitializeComponent();
            // With AutoLog off, ServiceBase writes no automatic start and stop entries to the
            // event log, and all logging goes through Logger.
            AutoLog = false;
        }

        protected override void OnStart(string[] args)
        {
            // Reset on every start, so a stop followed by a start in the same process does not
            // leave searches treating the service as stopped.
            IsServiceStopped = false;

            try
            {
                // The try block covers the whole startup, so that any failure is logged, the
                // connector is stopped and the process shuts down when it runs interactively.
                Logger.Instance.Info(MessageId.ServiceStarting, "DirSync Service is starting");

                // The flag is static, so it stays set across stop and start within one process.
                if (!isBackgroundInited)
                {
                    isBackgroundInited = true;
                }
                StartWork();                
            }
            catch (Exception exp)
            {
                Logger.Instance.Error(MessageId.DirectoryServicesNotFound, "Load DirectoryServices.dll failed." + exp.Message +
                                     "Please install .NET Framework 2.0 Redistributables from MSN Download Center, 'http://msdn.microsoft.com/en-us/netframework/default.aspx' or contact your network administrator for further assistance.");
                // Any startup failure, whatever its cause, stops the connector, so the service
                // does not go on running half started.
                ConnectorWS.Instance.Stop();

                DSConfig.ShutdownIfInteractive();
            }
        }


        protected override void OnStop()
        {
            //quit if service is in progress
            IsServiceStopped = true;

            Logger.Instance.Info(MessageId.ServiceStopping, "DirSync Service is stopping");
            // Log entries are flushed before the connector and the state store close, so that the
            // stop message is recorded.
            Logger.Instance.WaitForFlush();

            ConnectorWS.Instance.Stop();
            // The state store is closed last, after the connector has stopped.
            Calranex.GarvaZo.Identity.CloudConnector.Common.MgmtStateDB.Instance.Close();
        }

        private void StartWork()
        {
            // When the configuration is disabled no worker is created, and the service stays
            // started without syncing.
            if (ServiceConfigInfo.Instance.Enabled)
            {
                Logger.Instance.Debug("Starting async work");
                BackgroundWorker bw = new BackgroundWorker();
                // Progress and cancellation are both off, so CancelAsync cannot stop this worker
                // and the sync ends only when Run returns or throws.
                bw.WorkerReportsProgress = false;
                bw.WorkerSupportsCancellation = false;
                bw.DoWork += new DoWorkEventHandler(DirectorySyncDoWork);
                bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(RunWorkerCompleted);
                // RunWorkerAsync returns at once, so OnStart finishes while the sync runs on a
                // thread-pool thread.
                bw.RunWorkerAsync();
            }
        }


        /// <summary>
        /// Runs the sync task on the worker thread. Exceptions are logged and the worker completes
        /// normally, which leaves the service running.
        /// </summary>
        private void DirectorySyncDoWork(object sender, DoWorkEventArgs e)
        {
            // The audit event has its own try block, so a failure there is logged and the sync
            // below still runs.
            try
            {
                GenerateOnPremAuditLogEvent(OnPremAuditEvent.eventSubtypeStarted, OnPremAuditEvent.testUniqueServerId);
            }
            catch (Exception ex)
            {
                Logger.Instance.Error(MessageId.GenericServiceException, "Exception while generating audit event: " + ex);
            }

            Logger.Instance.Debug("In Service.DirectorySyncDoWork");
            e.Result = this;

            try
            {
                // start the DirectorySync protocol for consumer and EDS
                if (DirSyncSyncTask.IsInitialized)
                {
                    // Run is reached only when the sync task reports itself initialised. Otherwise
                    // the test-run status records the configuration problem, so it can be read
                    // without the event log.
                    DirSyncSyncTask.Instance.Run();
                }
                else
                {
                    Logger.Instance.Warn(MessageId.CloudConnectorCannotSyncBecauseNotActivated, "Dirsync cannot synchonize because there is incorrect configruation");
                    DirSyncTestRun.SetStatus("status=Incorrectly configured!");
                }
            }
            catch (Exception ex)
            {
                // NOTE: do NOT do a RunWorkerCompleted... we want the service
                // to support the ability to "Reload" its current config state
                Logger.Instance.Error(MessageId.GenericServiceException, "Exception while working: " + ex);
            }
        }

        private void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Logger.Instance.Debug("In Service.RunWorkerCompleted");
        }

        public void WorkItemHandler(object o)
        {
            Logger.Instance.Debug("Service.WorkItemHandler: " + o);
        }

        // used for background processing
        private static void GenerateOnPremAuditLogEvent(string eventSubtype, string eventUniqueServerId)
        {
            // The following code makes test on prem audit log event and its data processing
            Logger.Instance.Debug("Generating OnPrem Audit Log Event, and recording in Artifact DB");

            // Builds an audit-log task from the fixed values in OnPremAuditEvent, with the event
            // subtype and server id taken from the caller. The created time, event id, request
            // data and result data are left as empty strings. The task is handed to
            // Logger.LogOnPremAuditEvent and is not sent anywhere else here.
            EventLogTask eventLogTaskFromCloud = new EventLogTask();
            eventLogTaskFromCloud.TaskType = ConnectorWebServiceV1.TaskType.AuditLog;
            eventLogTaskFromCloud.TaskName = OnPremAuditEvent.testOnPremAuditLogEvent;
            eventLogTaskFromCloud.UniqueServerId = eventUniqueServerId;
            eventLogTaskFromCloud.ServiceParameters = new ServiceParameters();
            eventLogTaskFromCloud.ServiceParameters[OnPremAuditEvent.serviceParameterEventSubType] = eventSubtype;
            eventLogTaskFromCloud.ServiceParameters[OnPremAuditEvent.serviceParameterCreatedTime] = "";
            eventLogTaskFromCloud.ServiceParameters[OnPremAuditEvent.serviceParameterEventId] = "";
            eventLogTaskFromCloud.ServiceParameters[OnPremAuditEvent.serviceParameterCloudEndpoint] = OnPremAuditEvent.testCloudEndpoint;
            eventLogTaskFromCloud.ServiceParameters[OnPremAuditEvent.serviceParameterWsapiSessionId] = OnPremAuditEvent.testWsapiSessionId;
            eventLogTaskFromCloud.ServiceParameters[OnPremAuditEvent.serviceParameterWsapiSessionCompanyId] = OnPremAuditEvent.testWsapiSessionCompanyId;
            eventLogTaskFromCloud.ServiceParameters[OnPremAuditEvent.serviceParameterWsapiSessionUserId] = OnPremAuditEvent.testWsapiSessionUserId;
            eventLogTaskFromCloud.ServiceParameters[OnPremAuditEvent.serviceParameterWsapiSessionAdminLoginName] = OnPremAuditEvent.testWsapiSessionAdminName;
            eventLogTaskFromCloud.ServiceParameters[OnPremAuditEvent.serviceParameterSrcIP] = OnPremAuditEvent.testSrcIP;
            eventLogTaskFromCloud.ServiceParameters[OnPremAuditEvent.serviceParameterSrcPort] = OnPremAuditEvent.testSrcPort;
            eventLogTaskFromCloud.ServiceParameters[OnPremAuditEvent.serviceParameterHttpUserAgent] = OnPremAuditEvent.testHttpUserAgent;
            eventLogTaskFromCloud.ServiceParameters[OnPremAuditEvent.serviceParameterRequestData] = "";
            eventLogTaskFromCloud.ServiceParameters[OnPremAuditEvent.serviceParameterResultData] = "";

            Logger.Instance.LogOnPremAuditEvent(eventLogTaskFromCloud);
        }
    }
}
