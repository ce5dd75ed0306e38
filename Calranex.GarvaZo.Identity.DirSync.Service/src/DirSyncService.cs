/*
 * Hosts the directory sync as a Windows service. The constructor names the service and points
 * logging at the configured levels. OnStart clears the shared stop flag and starts the sync and
 * directory tree workers; OnStop sets the flag and stops the sync. Custom commands from the
 * management tool wake the connector, reload configuration, start or cancel a test run, or start
 * and stop a network capture.
 */
using System.DirectoryServices;
using System.IO;
using System.Security.Principal;
using System.ServiceProcess;
using System.Threading;
using Calranex.GarvaZo.Identity.CloudConnector.Common;
using Calranex.GarvaZo.Identity.DirSync.Common;
using Calranex.GarvaZo.Identity.DirSync.Service;
using System.Diagnostics;
using System.Xml.Serialization;
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;
using System.Configuration.Install;
using System.Security;

namespace Calranex.GarvaZo.Identity.DirSync.Service
{
    public class DirSyncService : ServiceBase
    {
        private NetworkSniffer _networkSniffer;

        public DirSyncService()
        {
            ServiceName = "CalranexDirSync";
            Logger.Instance.EventLogSource = "Calranex Directory Connector - Service";
            // Lambdas read DSConfig each time the logger asks, so a changed level applies without
            // re-creating the logger.
            Logger.Instance.GetLogLevelDelegate = () => Logger.EventLogLevel2LogLevel(DSConfig.LocalLogLevel);
            Logger.Instance.GetLogLevelToCloudDelegate = () => Logger.EventLogLevel2LogLevel(DSConfig.LocalLogLevelToCloud);
        }

        protected override void OnStart(string[] args)
        {
            // Cleared before the threads start so neither worker sees a stopped state from a
            // previous stop.
            Service.SetServiceStopped(false);
            // A foreground thread keeps the process alive while the sync worker runs; the tree
            // sync thread is background and does not.
            var t = new Thread(DirSync.DirSyncWorker) { Name = "DirSyncWorker", IsBackground = false };
            t.Start();
            // The directory tree sync runs beside it and checks the same stop flag.
            new Thread(DITSync.Instance.DitSyncWorker) { Name = "DITSyncWorker", IsBackground = true }.Start();
        }

        protected override void OnStop()
        {
            StopNetworkSniffer();
            Logger.Instance.Info(MessageId.SERVICE_STOP_INFO, "Service Stopped");
            // The stop flag is set before DirSyncStop, so the workers already see it while the
            // stop runs.
            Service.SetServiceStopped(true);
            DirSync.DirSyncStop();
        }

        // ReSharper disable InconsistentNaming
        const string GUI_EXE = "CloudConnectorManager";
        // ReSharper restore InconsistentNaming

        protected override void OnCustomCommand(int command)
        {
            string commandDescription = "Unexpected service request";
            // Any other command number keeps the default description and is only logged.
            if (command == (int)DirSyncServiceCommand.CheckWork)
            {
                commandDescription = "Contact server for work";
                ConnectorWS.Instance.Wake();
            }
            else if (command == (int)DirSyncServiceCommand.ConfigChanged)
            {
                commandDescription = "Reload local config";
                // Reset drops the cached configuration state before the wake, so the next contact
                // with the server uses the reloaded settings.
                Service.Reset();
                ConnectorWS.Instance.Wake();
            }
            else if (command == (int)DirSyncServiceCommand.ProcessTestRunRequest)
            {
                commandDescription = "Test run requested";
                DirSyncTestRun.RequestTestRun();
            }
            else if (command == (int)DirSyncServiceCommand.CancelTestRunRequest)
            {
                commandDescription = "Test run request canceled";
                DirSyncTestRun.RequestTestRunCancel();
            }
            else if (command == (int)DirSyncServiceCommand.StartNetworkSniffer)
            {
                commandDescription = "Start network sniffer";
                // One sniffer is reused across start commands until a stop; new StreamWriter
                // overwrites Troubleshooting.txt each time one is created.
                if (_networkSniffer == null)
                {
                    // include the GUI process in the capture
                    var guiProcId = Util.GetProcessId(GUI_EXE);
                    _networkSniffer = new NetworkSniffer(new []{guiProcId, Process.GetCurrentProcess().Id}, 
                        new StreamWriter(DSConfig.DataDirectory + "Troubleshooting.txt"));
                }
                _networkSniffer.Start();
            }
            else if (command == (int)DirSyncServiceCommand.StopNetworkSniffer)
            {
                commandDescription = "Stop network sniffer";
                StopNetworkSniffer();
            }

            // Every command is logged, unknown ones included.
            Logger.Instance.Info(MessageId.SERVICE_CUSTOM_COMMAND_INFO, "Service Custom Command: {0} ({1})", command, commandDescription);
        }

        /// <summary>
        /// Clearing the field lets the next start command create a fresh sniffer and output file.
        /// </summary>
        private void StopNetworkSniffer()
        {
            if (_networkSniffer != null)
            {
                _networkSniffer.Stop();
                _networkSniffer = null;
            }
        }
    }
}
