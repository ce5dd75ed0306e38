/*
 * Runs the client side of an upgrade as steps that a caller sequences, most reporting through an
 * OperationDoneHandler as a success flag plus message. A version check comes from a plain-text URL
 * or from the update service via UpdateManager. Clean empties a fixed temp folder and sets the
 * package names that the download methods, ExtractPackage and RunUpgrade share, so it must run
 * first. Later steps stop the service, wait for its process to exit, close the manager GUI and
 * launch the extracted executor. CheckLastUpdateResult then reports the outcome recorded through
 * UpdateConfig.
 */
using System.IO;
using Calranex.GarvaZo.Identity.CloudConnector.Common;
using Calranex.GarvaZo.Identity.DirSync.Update.Lib.Properties;
using Ionic.Zip;
using log4net;
using System;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Net;
using System.Reflection;
using System.Security.Principal;
using System.ServiceProcess;
using System.Threading;

namespace Calranex.GarvaZo.Identity.DirSync.Update.Lib
{
    public class UpdateUtil
    {
        private static ILog gLog = LogManager.GetLogger(typeof(UpdateUtil));

        private const string FILE_NAME = "DirectoryConnector";
        /// <summary>
        /// SERVICE_NAME is the Windows service name used with ServiceController. SERVICE_EXE and
        /// CCM_EXE are process names without ".exe", which is the form GetProcessesByName expects.
        /// </summary>
        private const string SERVICE_NAME = "CalranexDirSync";
        private const string SERVICE_EXE = "DirSyncService";
        private const string CCM_EXE = "CloudConnectorManager";

        /// <summary>
        /// Base names of the downloaded zip and of its extraction folder. Only Clean sets them, and
        /// SavedFileName and ExtractedTo build their paths from them.
        /// </summary>
        private string mFileName_;
        private string mFolderName_;
        private string mVersionUrl = "";
        private string mReleaseNotesUrl = "";


        private string mDownloadUrl_ = "";
        public string DownloadUrl_
        {
            get { return mDownloadUrl_; }
            set { mDownloadUrl_ = value; }
        }

        /// <summary>
        /// Set only when HasNewVersion parses the server's version string. Clean embeds it in the
        /// package names, so it is empty there unless HasNewVersion succeeded first.
        /// </summary>
        private string mLatestVersion_ = "";

        /// <summary>
        /// WebClient of the current download. CancelDownloadAsync and DownloadCompleted dispose it
        /// and set it to null, and DownloadCompleted treats null as a cancelled download.
        /// </summary>
        private WebClient mDownloader;

        /// <summary>
        /// Callbacks captured by DownloadAsync and invoked later from the WebClient events.
        /// </summary>
        private ProgressUpdateHandler mUpdateDownloadProgressHandler;
        private OperationDoneHandler mCompleteDownloadHandler;

        public UpdateUtil()
        {
        }

        public UpdateUtil(string aVersionCheckUrl, string aDownloadUrl)
        {
            mVersionUrl = aVersionCheckUrl;
            DownloadUrl_ = aDownloadUrl;
        }

        /// <summary>
        /// check whether there is new version
        /// </summary>
        /// <returns></returns>
        public bool HasNewVersion()
        {
            gLog.Info("Checking whether new version is available...");
            Version curVersion = Assembly.GetExecutingAssembly().GetName().Version;
            gLog.Info("current version is " + curVersion);

            // An empty URL or a failed request is reported as no new version rather than as an
            // error.
            if (string.IsNullOrEmpty(mVersionUrl))
            {
                gLog.Info("checkVersionUrl is not defined");
                return false;
            }

            HttpResponse httpResponse = HttpUtil.Get(mVersionUrl);
            if (!httpResponse.Success)
            {
                gLog.Warn("get version failed");
                return false;
            }

            gLog.Info("latest version is " + httpResponse.body);

            try
            {
                string latestVersionStr = httpResponse.body.Trim();
                Version latestVersion = new Version(latestVersionStr);
                // Kept only once the string parses as a Version; Clean uses it in the package
                // names.
                mLatestVersion_ = latestVersionStr;

                Version latestVersionCompare = new Version(latestVersion.Major, latestVersion.Minor, latestVersion.Build);
                Version curVersionCompare = new Version(curVersion.Major, curVersion.Minor, curVersion.Build);
                gLog.InfoFormat("compare version: '{0}' vs. '{1}'", latestVersionCompare, curVersionCompare);

                return latestVersionCompare > curVersionCompare;
            }
            catch (Exception e)
            {
                gLog.Error("wrong version", e);
                return false;
            }
        }

        public UpdateManager RequestForNewVersion(bool manualCheck)
        {
            gLog.Info("Checking whether new version is available...");
            Version curVersion = Assembly.GetExecutingAssembly().GetName().Version;
            gLog.Info("current version is " + curVersion);

            // The constructor contacts the update service at once, so NeedUpgrade, TargetVersion,
            // DownloadUrl and RequsetId are filled when it returns. The manager is returned so it
            // can be passed on, for example to SaveLatestUpdateInfo.
            UpdateManager manager = new UpdateManager(manualCheck, curVersion.ToString());
            if (manager.NeedUpgrade)
            {
                gLog.Info("Latest version is " + manager.TargetVersion);
            }
            else
            {
                gLog.Info("Current version is up to date.");
            }
            return manager;
        }

        public static bool IsAdministrator()
        {
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            WindowsPrincipal principal = new WindowsPrincipal(identity);
            return principal.IsInRole(WindowsBuiltInRole.Administrator);
        }

        /// <summary>
        /// start the directory service
        /// </summary>
        /// <returns>if success, return true</returns>
        public static bool StartService()
        {
            gLog.InfoFormat("#. starting service [{0}]...", SERVICE_NAME);
            ServiceController sc = GetServiceController();
            // A missing service counts as success, since there is nothing to start.
            if (sc == null)
            {
                gLog.InfoFormat("service [{0}] doesn't exit", SERVICE_NAME);
                return true;
            }

            DateTime start = DateTime.Now;
            // Polls every five seconds for about five minutes. It returns true at once if the
            // service is running, and leaves early when the service reports Stopped and no
            // DirSyncService process is left.
            while ((DateTime.Now - start).Minutes < 5)
            {
                sc.Refresh();
                if (sc.Status == ServiceControllerStatus.Running)
                {
                    gLog.InfoFormat("service [{0}] is running", SERVICE_NAME);
                    return true;
                }
                if (sc.Status == ServiceControllerStatus.Stopped && !IsServiceExeAlive())
                {
                    break;
                }
                Thread.Sleep(TimeSpan.FromSeconds(5));
            }

            // Reached by that early exit or by the timeout. A service still pending or paused at
            // this point is not started, and the method returns false.
            if (sc.Status != ServiceControllerStatus.Stopped)
            {
                gLog.InfoFormat("Can't start service [{0}] since it's not in stopped status", SERVICE_NAME);
                return false;
            }

            // Returns true once Start is requested, without waiting for the Running state.
            sc.Start();
            return true;
        }

        public void SaveLatestUpdateInfo(UpdateManager manager)
        {
            try
            {
                // Records the approved target version and request id so that a later
                // CheckLastUpdateResult can compare and report them; failures are only logged.
                UpdateConfig.TargetVersion = manager.TargetVersion;
                UpdateConfig.RequestId = manager.RequsetId;
                UpdateConfig.Save();
            }
            catch (Exception e)
            {
                gLog.ErrorFormat("Failed to save the latest update information. Error: {0}", e.Message);
            }
        }

        public void DeleteLatestUpdateInfo()
        {
            try
            {
                // Clears all four update keys, including the GUI restart flag, before persisting.
                UpdateConfig.DeletedLastUpdateRecord();
                UpdateConfig.Save();
            }
            catch (Exception e)
            {
                gLog.ErrorFormat("Failed to delete the last update record. Error : {0}", e.Message);
            }
        }

        public void SaveForceCloseGUIStatus(bool needRestart)
        {
            try
            {
                // Read back by CheckLastUpdateResult, which starts the GUI when this is true.
                UpdateConfig.NeedRestartGUI = needRestart;
                UpdateConfig.Save();
            }
            catch (Exception e)
            {
                gLog.ErrorFormat("Failed to save the GUI restarting flag. Error: {0}", e.Message);
            }
        }

        private void LoadUrls()
        {
            gLog.Info("load configuration...");
            Configuration configuration = ConfigurationManager.OpenExeConfiguration(Assembly.GetExecutingAssembly().Location);
            var ss = configuration.AppSettings.Settings;
            // Each setting overrides the constructor value only when the key is present, and
            // values are trimmed.
            if (ss["checkVersionUrl"] != null)
            {
                mVersionUrl = ss["checkVersionUrl"].Value.Trim();
            }
            if (ss["downloadUrl"] != null)
            {
                DownloadUrl_ = ss["downloadUrl"].Value.Trim();
            }
            if (ss["releaseNotesUrl"] != null)
            {
                mReleaseNotesUrl = ss["releaseNotesUrl"].Value.Trim();
            }
            gLog.Info(string.Format("configuration: checkVersionUrl={0}, releaseNotesUrl={1}, downloadUrl={2}", mVersionUrl, mReleaseNotesUrl, DownloadUrl_));
        }

        internal void Clean(OperationDoneHandler aCleanDoneHandler)
        {
            // Creates the temp container if needed and then empties it. Each failed delete is
            // logged and skipped, so leftovers can remain without stopping this step.
            var tmpFolder = Container;
            var info = new DirectoryInfo(tmpFolder);
            if (!info.Exists)
            {
                info.Create();
            }
            gLog.Info("Deleting all files/directories before downloading and extracting package...");
            foreach (DirectoryInfo di in info.GetDirectories())
            {
                try
                {
                    di.Delete(true);
                }
                catch (Exception e)
                {
                    gLog.Warn("delete folder [" + di.FullName + "] failed", e);
                }
            }
            foreach (FileInfo fi in info.GetFiles())
            {
                try
                {
                    fi.Delete();
                }
                catch (Exception e)
                {
                    gLog.Warn("delete file [" + fi.FullName + "] failed", e);
                }
            }

            {//set our file name
                long currentTime = DateTime.Now.Ticks;
                mFileName_ = "DirectoryConnector" + "-" + mLatestVersion_ + "-" + currentTime;
                mFolderName_ = "DirectoryConnector" + "-" + mLatestVersion_ + "-" + currentTime;
            }

            // The handler always receives success from this step.
            if (aCleanDoneHandler != null)
            {
                aCleanDoneHandler(true, null);
            }
        }

        internal void DownloadAsync(ProgressUpdateHandler aDownloadProgressHandler, OperationDoneHandler aDownloadCompletehandler)
        {
            gLog.Info("starting download package...");
            // An empty URL is reported through the completion handler with success false instead
            // of throwing.
            if (string.IsNullOrEmpty(DownloadUrl_))
            {
                gLog.Warn(Resources.DownloadLinkEmpty);
                if (aDownloadCompletehandler != null)
                {
                    aDownloadCompletehandler(false, Resources.DownloadLinkEmpty);
                }
                return;
            }

            mUpdateDownloadProgressHandler = aDownloadProgressHandler;
            mCompleteDownloadHandler = aDownloadCompletehandler;

            // Each download gets a new WebClient that uses the system proxy. Its events go to
            // DownloadProgressChanged and DownloadCompleted, which forward to the handlers saved
            // above.
            mDownloader = new WebClient();
            mDownloader.Proxy = NetworkUtil.GetSystemProxy();
            mDownloader.DownloadProgressChanged += DownloadProgressChanged;
            mDownloader.DownloadFileCompleted += DownloadCompleted;
            Uri uri = new Uri(DownloadUrl_);
            // Writes to SavedFileName inside the container, so Clean must have set mFileName_
            // beforehand.
            mDownloader.DownloadFileAsync(uri, SavedFileName);
        }

        /// <summary>
        /// Download file at current thread, the method will suspend the ui thread. So use on
        /// on sperate thread.
        /// </summary>
        /// <param name="aDownloadProgressHandler"></param>
        /// <param name="aDownloadCompletehandler"></param>
        internal void Download(ProgressUpdateHandler aDownloadProgressHandler, OperationDoneHandler aDownloadCompletehandler)
        {
            gLog.Info("starting download package...");
            if (string.IsNullOrEmpty(DownloadUrl_))
            {
                gLog.Warn(Resources.DownloadLinkEmpty);
                if (aDownloadCompletehandler != null)
                {
                    aDownloadCompletehandler(false, Resources.DownloadLinkEmpty);
                }
                return;
            }

            mDownloader = new WebClient();
            mDownloader.Proxy = NetworkUtil.GetSystemProxy();
            Uri uri = new Uri(DownloadUrl_);
            // Blocks until the file is written. An exception here propagates to the caller, and
            // the completion handler is not called.
            mDownloader.DownloadFile(uri, SavedFileName);
            if (aDownloadCompletehandler != null)
            {
                aDownloadCompletehandler(true, "Download finished.");
            }
        }

        internal void CancelDownloadAsync()
        {
            if (mDownloader == null)
            {
                return;
            }

            // If the completion event arrives after the field is nulled below, DownloadCompleted
            // returns early without calling the handler.
            mDownloader.CancelAsync();
            mDownloader.Dispose();
            mDownloader = null;
        }

        private string Container
        {
            get
            {
                // Fixed folder under the user's temp path; Clean empties it on every run.
                return Path.Combine(Path.GetTempPath(), "DirectoryConnector-update");
            }
        }
        private string ExtractedTo
        {
            get
            {
                // Depends on mFolderName_, which Clean sets.
                return Path.Combine(Container, mFolderName_);
            }
        }
        private string SavedFileName
        {
            get
            {
                return Path.Combine(Container, mFileName_ + ".zip");
            }
        }

        internal bool ExtractPackage(OperationDoneHandler aExtractDoneHandler)
        {
            var extractTo = ExtractedTo;

            gLog.Info("starting extract package to folder " + extractTo);
            try
            {
                // Each entry is extracted under ExtractedTo. Any failure while reading or
                // extracting is logged and reported with the exception message appended, and the
                // method returns false.
                using (ZipFile zip = ZipFile.Read(SavedFileName))
                {
                    foreach (ZipEntry entry in zip)
                    {
                        entry.Extract(extractTo);
                    }
                }
            }
            catch (Exception e)
            {
                gLog.Error(Resources.ExtractPackageFailed, e);
                if (aExtractDoneHandler != null)
                {
                    aExtractDoneHandler(false, Resources.ExtractPackageFailed + e.Message);
                }
                return false;
            }

            if (aExtractDoneHandler != null)
            {
                aExtractDoneHandler(true, null);
            }

            return true;
        }

        /// <summary>
        /// Stopping service and checking whether there is a service process is alive 
        /// </summary>
        /// <returns></returns>
        internal bool StopService(OperationDoneHandler aServiceStoppedHandler)
        {
            gLog.InfoFormat("#. stopping service [{0}]...", SERVICE_NAME);

            // stop service
            ServiceController sc = GetServiceController();
            // An absent or already stopped service is treated as stopped successfully.
            if (sc == null || sc.Status == ServiceControllerStatus.Stopped)
            {
                gLog.InfoFormat("stop service [{0}] successfully", SERVICE_NAME);
                if (aServiceStoppedHandler != null)
                {
                    aServiceStoppedHandler(true, null);
                }
                return true;
            }

            try
            {
                // Stop only requests the change; the loop below checks the resulting status.
                sc.Stop();
                System.Threading.Thread.Sleep(100);
            }
            catch (Exception e)
            {
                gLog.ErrorFormat("Stop service failed.\r\n\tMessage: {0}\r\n\tStackTrace: {1}", e.Message, e.StackTrace);
                if (aServiceStoppedHandler != null)
                {
                    aServiceStoppedHandler(false, Resources.StopServiceFailed + e.Message);
                }
                return false;
            }

            //check the service status a few times, since stopping may take a while.
            int checkTime = 10;
            // Checks up to ten times, one second apart, so about ten seconds after the request. A
            // service that is still not Stopped after that is reported as a failure.
            for (int i = 0; i < checkTime; i++)
            {
                sc.Refresh();
                var status = sc.Status;
                if (status == ServiceControllerStatus.Stopped)
                {
                    gLog.InfoFormat("stop service [{0}] successfully", SERVICE_NAME);
                    if (aServiceStoppedHandler != null)
                    {
                        aServiceStoppedHandler(true, null);
                    }
                    return true;
                }

                System.Threading.Thread.Sleep(TimeSpan.FromSeconds(1));
            }

            gLog.WarnFormat("service [{0}] is still running.", SERVICE_NAME);
            if (aServiceStoppedHandler != null)
            {
                aServiceStoppedHandler(false, "Service 'CalranexDirSync' is still running.");
            }
            return false;
        }

        internal bool WaitServiceExit(OperationDoneHandler aServiceExeExitedHandler, ProgressUpdateHandler aProgressUpdateHandler, int defaultTotal)
        {
            gLog.InfoFormat("#. waiting [{0}] exit", SERVICE_EXE);
            DateTime start = DateTime.Now;
            Process[] ps = new Process[] { };

            int defaultCurrentProgress = 0;
            // Polls once a second for up to about thirty minutes until no DirSyncService process
            // exists. The progress handler gets defaultTotal as the total and a counter that rises
            // by one per poll, so the counter follows elapsed seconds.
            while ((DateTime.Now - start).Minutes < 30)
            {
                if (aProgressUpdateHandler != null)
                {
                    aProgressUpdateHandler(defaultTotal, ++defaultCurrentProgress);
                }
                ps = Process.GetProcessesByName(SERVICE_EXE);
                if (ps.Length == 0)
                {
                    break;
                }
                System.Threading.Thread.Sleep(TimeSpan.FromSeconds(1));
            }

            // A non-empty array here means the loop timed out while the process was still alive.
            if (ps.Length != 0)
            {
                gLog.InfoFormat("[{0} doesn't exit]", SERVICE_EXE);
                if (aServiceExeExitedHandler != null)
                {
                    aServiceExeExitedHandler(false, Resources.ServiceStillRunning);
                }
                return false;
            }

            gLog.InfoFormat("[{0}] exited", SERVICE_EXE);
            if (aServiceExeExitedHandler != null)
            {
                aServiceExeExitedHandler(true, null);
            }
            return true;
        }

        /// <summary>
        /// get the directory service controller
        /// </summary>
        /// <returns></returns>
        private static ServiceController GetServiceController()
        {
            // Scans the installed services for an exact name match and returns null when the
            // service is not installed. Callers treat null as nothing to start or stop.
            ServiceController[] scs = ServiceController.GetServices();
            ServiceController sc = null;
            foreach (ServiceController cs in scs)
            {
                if (cs.ServiceName == SERVICE_NAME)
                {
                    sc = cs;
                    break;
                }
            }
            return sc;
        }

        private static bool IsServiceExeAlive()
        {
            Process[] ps = Process.GetProcessesByName(SERVICE_EXE);
            return ps.Length > 0;
        }

        internal bool KillApps(OperationDoneHandler aAppKilledHandler)
        {
            // Only the manager GUI is in the list. KillApp logs kill failures and still returns
            // true, so this reports success once each listed app has been attempted.
            string[] apps = { CCM_EXE };
            foreach (string app in apps)
            {
                if (!KillApp(app, aAppKilledHandler))
                {
                    return false;
                }
            }
            if (aAppKilledHandler != null)
            {
                aAppKilledHandler(true, null);
            }
            return true;
        }

        public void CheckGUIProcess(OperationDoneHandler aWarningHandler)
        {
            var managerProcesses = Process.GetProcessesByName(CCM_EXE);

            // With no GUI running, the restart flag is stored as false, so CheckLastUpdateResult
            // will not start the GUI afterwards.
            if (managerProcesses.Length == 0)
            {
                gLog.InfoFormat("app [{0}] is not running, nothing need to do", CCM_EXE);
                SaveForceCloseGUIStatus(false);
                if (aWarningHandler != null)
                {
                    aWarningHandler(true, null);
                }
                return;
            }

            var closeAppWarning = new WarningDialog();
            closeAppWarning.BringToFront();
            // The modal warning decides the outcome. Anything other than OK stops the upgrade
            // through the handler. OK stores the restart flag as true, so the GUI is started again
            // when the update result is checked.
            if (closeAppWarning.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                if (aWarningHandler != null)
                {
                    aWarningHandler(false, "Stop upgrade by user.");
                }
                return;
            }

            SaveForceCloseGUIStatus(true);
            if (aWarningHandler != null)
            {
                aWarningHandler(true, "Contiue upgrade by user.");
            }
        }

        private bool KillApp(string app, OperationDoneHandler aAppKilledHandler)
        {
            gLog.InfoFormat("#. closing app [{0}]...", app);

            Process[] ps = Process.GetProcessesByName(app);
            if (ps.Length == 0)
            {
                gLog.InfoFormat("app [{0}] is not running, nothing need to do", app);
                return true;
            }

            foreach (Process p in ps)
            {
                try
                {
                    p.Kill();
                    gLog.InfoFormat("Kill app [{0}] successfully", app);
                }
                catch (Exception e)
                {
                    gLog.Warn("Kill app [" + app + "] failed", e);
                }
            }
            return true;
        }

        internal bool RunUpgrade(bool autoUpgrade)
        {
            try
            {
                string currentPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                string checkerExePath = Path.Combine(currentPath, "DirSyncUpdateChecker.exe");

                // The executor comes from the "update" subfolder of the extracted package. Its
                // argument is the quoted path of DirSyncUpdateChecker.exe beside this assembly,
                // followed by True for an automatic upgrade, e.g.
                // "C:\App\DirSyncUpdateChecker.exe" True.
                string extractPath = Path.Combine(ExtractedTo, "update");
                string exe = Path.Combine(extractPath, "DirSyncUpdateExecutor.exe");
                string arg;

                if (autoUpgrade)
                {
                    arg = "\"" + checkerExePath + "\" True";
                }
                else
                {
                    arg = "\"" + checkerExePath + "\"";
                }

                ProcessStartInfo startInfo = new ProcessStartInfo()
                {
                    WindowStyle = ProcessWindowStyle.Hidden,
                    FileName = exe,
                    Arguments = arg
                };

                // Without administrator rights the process is started with the runas verb, which
                // asks Windows to elevate the executor.
                if (!IsAdministrator())
                {
                    gLog.Info("not run by Administrator. try to run as administrator");
                    startInfo.Verb = "runas";
                }

                Process p = new Process()
                {
                    StartInfo = startInfo
                };
                // Returns true once the process starts, without waiting for it. A start failure,
                // including a declined elevation prompt, is logged and returns false.
                p.Start();
                return true;
            }
            catch (Exception e)
            {
                gLog.ErrorFormat("Failed to start the installation. Error: {0}", e.Message);
                return false;
            }
        }

        private void DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            if (mUpdateDownloadProgressHandler != null)
            {
                // Byte counts are cast to int and forwarded with the total first and the received
                // count second, the same order WaitServiceExit uses. TotalBytesToReceive is -1
                // when the server sends no length.
                mUpdateDownloadProgressHandler((int)e.TotalBytesToReceive, (int)e.BytesReceived);
            }
        }

        private void DownloadCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // A null downloader means CancelDownloadAsync already disposed it, so the event is
            // ignored.
            if (mDownloader == null)
            {
                return;
            }

            mDownloader.Dispose();
            mDownloader = null;

            Exception ex = e.Error;
            string errMsg = string.Empty;
            if (ex != null)
            {
                errMsg = Resources.DownloadPackageFailed;
                gLog.Info(errMsg, ex);
            }
            if (mCompleteDownloadHandler != null)
            {
                // Success is the absence of an error. On failure, the message is the resource text
                // followed by the exception message.
                mCompleteDownloadHandler((ex == null), (ex != null) ? errMsg + ex.Message : null);
            }
        }

        /// <summary>
        /// try to check if  the two version match
        /// </summary>
        /// <param name="version">cur version,major.minor.fixnumber.build</param>
        /// <returns></returns>
        private static bool CompareVersion(string version)
        {
            Version curVersion = Assembly.GetExecutingAssembly().GetName().Version;
            Version target = new Version(version);

            Version latestVersionCompare = new Version(target.Major, target.Minor, target.Build);
            Version curVersionCompare = new Version(curVersion.Major, curVersion.Minor, curVersion.Build);

            return latestVersionCompare == curVersionCompare;
        }

        /// <summary>
        /// Try to get last update information, upload the result and delete the record.
        /// </summary>
        public static void CheckLastUpdateResult()
        {
            try
            {
                string target = UpdateConfig.TargetVersion;
                string requestId = UpdateConfig.RequestId;

                // With no pending record there is nothing to report. While NeedRecommandAutoUpdate
                // has no value, the service is asked as a manual check, and the stored status is
                // true when no upgrade is offered.
                if (String.IsNullOrEmpty(target) || String.IsNullOrEmpty(requestId))
                {
                    if (!Config.NeedRecommandAutoUpdate.HasValue)
                    {
                        Version curVersion = Assembly.GetExecutingAssembly().GetName().Version;
                        UpdateManager manager = new UpdateManager(true, curVersion.ToString());
                        SaveUpgradeStatus(!manager.NeedUpgrade);
                    }
                    return;
                }

                // The upgrade counts as successful when the running assembly's version matches the
                // recorded target.
                bool result = CompareVersion(target);
                SaveUpgradeStatus(result);

                // Reports the result using the request id stored before the upgrade.
                UpdateManager realManager = new UpdateManager(requestId);
                realManager.CompleteUpgrade(result);

                if (UpdateConfig.NeedRestartGUI)
                {
                    StartGUIProcess();
                }

                // The record is removed only after reporting. An exception earlier goes to the
                // catch and leaves the record in place, so a later call tries again.
                UpdateConfig.DeletedLastUpdateRecord();
                UpdateConfig.Save();
            }
            catch (Exception e)
            {
                gLog.ErrorFormat("Failed to upload the last update result. \r\nError: {0}\r\nTrace: {1}", e.Message, e.StackTrace);
            }
        }

        public static void SaveUpgradeStatus(bool hasUpgraded)
        {
            try
            {
                // CheckLastUpdateResult queries the update service only while this setting has no
                // value.
                Config.NeedRecommandAutoUpdate = hasUpgraded;
                Config.Save();
            }
            catch (Exception e)
            {
                gLog.WarnFormat("Failed to save the update status. \r\nError: {0}\r\nTrace: {1}", e.Message, e.StackTrace);
            }
        }

        public static void StartGUIProcess()
        {
            try
            {
                // Starts the manager GUI from UpdateConfig.GUIPath directly, without the shell and
                // without a window; failures are only logged.
                Process p = new Process()
                {
                    StartInfo =
                    {
                        FileName = UpdateConfig.GUIPath,
                        UseShellExecute = false,
                        CreateNoWindow = true,
                    }
                };
                p.Start();
            }
            catch (Exception e)
            {
                gLog.WarnFormat("Failed to restart the Directory Connnector. Error: {0}", e.Message);
            }
        }
    }
}
