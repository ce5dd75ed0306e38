/*
 * Runs a hidden form whose only visible part is a tray icon, and checks for connector updates
 * either from the menu or balloon on demand, or on a repeating timer. The field mUpdateUtil is
 * shared by both paths and acts as the busy flag: a check sets it when it starts and clears it
 * when it ends, and a new check is refused while it is set. The timer path runs the request on a
 * BackgroundWorker, switches the tray icon and balloon when an upgrade is needed, and may hand off
 * to AutoUpdateExecutor and exit the application. The manual path shows FrmCheckUpdates as a modal
 * dialog.
 */
namespace Calranex.GarvaZo.Identity.DirSync.Update.Checker
{
    using Calranex.GarvaZo.Identity.CloudConnector.Common;
    using Calranex.GarvaZo.Identity.DirSync.Update.Lib;
    using log4net;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class MainGUI : System.Windows.Forms.Form
    {
        private static ILog gLog = LogManager.GetLogger(typeof(MainGUI));
        /// <summary>
        /// Static lock object that orders the busy test against the manual path's set-and-clear of
        /// mUpdateUtil.
        /// </summary>
        private static object updateLocker = new object();

        /// <summary>
        /// Non-null only while a manual or automatic check owns it; both paths clear it back to
        /// null when they finish.
        /// </summary>
        private UpdateUtil mUpdateUtil;
        /// <summary>
        /// Kept in a field so the timer stays referenced and is not garbage collected, which would
        /// stop the periodic checks.
        /// </summary>
        private System.Threading.Timer mTimer;
        private BackgroundWorker bw;

        /// <summary>
        /// Application.Run would otherwise show the main form; forcing false leaves only the tray
        /// icon on screen.
        /// </summary>
        protected override void SetVisibleCore(bool value)
        {
            // hide makes the form invisible and will prevent it from being shown again
            base.SetVisibleCore(false);
        }

        /// <summary>
        /// InitializeComponent must come first because the balloon handler below is attached to
        /// notifyIcon, which it creates.
        /// </summary>
        public MainGUI()
        {
            InitializeComponent();

            NetworkUtil.SetSecurityProtocol();

            // click balloon tip to invoke "check for updates" instead of "Check Last Update Result"
            this.notifyIcon.BalloonTipClicked += new EventHandler(UpdateNotification_clicked);
            UpdateUtil.CheckLastUpdateResult();
            // CheckLastUpdateResult runs before the timer is created, so it finishes before the
            // first automatic check begins.
            StartTimerToCheckUpdate();
        }

        /// <summary>
        /// Returns true when another check holds mUpdateUtil; a manual request tells the user in a
        /// message box, while a timer request only writes a log line.
        /// </summary>
        private bool IsUpdateInProgress(bool manualCheck)
        {
            lock (updateLocker)
            {
                if (mUpdateUtil != null)
                {
                    if (manualCheck)
                    {
                        MessageBox.Show("Update check is in progress. Please try again later.", "Update");
                    }
                    else
                    {
                        gLog.Info("Manually check is in progress.");
                    }

                    return true;
                }
            }

            return false;
        }

        private void miExit_Click(object sender, EventArgs e)
        {
            this.notifyIcon.Visible = false;
            this.Close();
            this.Dispose();
            Application.Exit();
        }

        /// <summary>
        /// The lock stays held for the whole modal dialog, so a timer tick that reaches
        /// IsUpdateInProgress waits until the dialog closes and then finds mUpdateUtil cleared.
        /// </summary>
        private void miCheckUpdate_Click(object sender, EventArgs e)
        {
            if (IsUpdateInProgress(true))
            {
                return;
            }

            try
            {
                FrmCheckUpdates dlg;
                lock (updateLocker)
                {
                    mUpdateUtil = new UpdateUtil();
                    dlg = new FrmCheckUpdates(mUpdateUtil);
                    dlg.ShowDialog(this);
                    mUpdateUtil = null;
                }
            }
            catch (Exception ex)
            {
                // Failures on the manual path are only logged; the user sees no message.
                gLog.ErrorFormat("Manually check update failed.\r\nError: {0} \r\nTrace: {1}", ex.Message, ex.StackTrace);
            }
        }

        private void StartTimerToCheckUpdate()
        {
            // First tick after 2000 ms, then every 8 h, which is 28,800,000 ms and fits in an int.
            mTimer = new System.Threading.Timer(new System.Threading.TimerCallback(CheckUpdates), null, 2000, (int)TimeSpan.FromHours(8).TotalMilliseconds);
        }

        /// <summary>
        /// Runs on a thread-pool thread from the timer. It claims mUpdateUtil and passes that same
        /// instance to the worker as its argument.
        /// </summary>
        private void CheckUpdates(object state)
        {
            if (IsUpdateInProgress(false))
            {
                return;                
            }

            mUpdateUtil = new UpdateUtil();
            bw = new BackgroundWorker();
            bw.WorkerReportsProgress = false;
            bw.WorkerSupportsCancellation = true;

            bw.DoWork += new DoWorkEventHandler(DoAutomaticCheck);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(CompleteAutomaticCheck);
            bw.RunWorkerAsync(mUpdateUtil);
        }

        /// <summary>
        /// Exceptions are caught and logged here, so they do not reach CompleteAutomaticCheck
        /// through e.Error.
        /// </summary>
        private void DoAutomaticCheck(object sender, DoWorkEventArgs e)
        {
            UpdateUtil updateUtil = (UpdateUtil)e.Argument;

            try
            {
                UpdateManager update = updateUtil.RequestForNewVersion(false);
                if (update.NeedUpgrade)        
                {
                    // When an upgrade is found, the stored update info is deleted and the tray
                    // switches to the update icon, with a balloon, before any auto-upgrade starts.
                    updateUtil.DeleteLatestUpdateInfo();
                    ChangeStatusForNewUpdate();

                    if (update.IsAutoUpgrade)
                    {
                        ExecuteAutoUpgrade(update);
                    }
                }
                else
                {
                    gLog.Info("Calranex Directory Connector is up to date!");
                    ChangeStatusForNormal();
                }
            }
            catch (Exception ex)
            {
                gLog.ErrorFormat("Failed to finish the update.\r\nError: {0}\r\nTrace: {1}", ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// Clears mUpdateUtil whatever the outcome, so the next tick or menu click can start a new
        /// check.
        /// </summary>
        private void CompleteAutomaticCheck(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                gLog.ErrorFormat("Got error during automatic check. Error: {0}", e.Error.ToString());
            }
            else if (e.Cancelled)
            {
                // Handle cancelation
                gLog.Info("Cancel check.");
            }
            mUpdateUtil = null;
        }

        /// <summary>
        /// Copies the download URL into the shared UpdateUtil before the executor gets it. On
        /// success it saves the update info and exits the application. On failure it releases
        /// mUpdateUtil and reports CompleteUpgrade(false).
        /// </summary>
        private void ExecuteAutoUpgrade(UpdateManager manager)
        {
            mUpdateUtil.DownloadUrl_ = manager.DownloadUrl;

            AutoUpdateExecutor autoUpdator = new AutoUpdateExecutor();
            autoUpdator.UpdateUtil = mUpdateUtil;
            if (autoUpdator.StartAutoUpdate())
            {
                mUpdateUtil.SaveLatestUpdateInfo(manager);

                Application.Exit();
            }
            else
            {
                mUpdateUtil = null;
                // notify error happens
                manager.CompleteUpgrade(false);
            }
        }

        private void ChangeStatusForNewUpdate()
        {
            if (this.InvokeRequired)
            {
                ChangeStatus(Properties.Resources.notifyIconUpdate, "New Calranex Directory Connector is available", "Run Updates...", false, true);
            }
            else
            {
                ChangeStatus(Properties.Resources.notifyIconUpdate, "New Calranex Directory Connector is available", "Run Updates...", false, true);
            }
        }

        private void ChangeStatusForNormal()
        {
            if (this.InvokeRequired)
            {
                ChangeStatus(Properties.Resources.notifyIconNormal, "Calranex Directory Connector Update", "Check for Updates...", true, false);
            }
            else
            {
                ChangeStatus(Properties.Resources.notifyIconNormal, "Calranex Directory Connector Update", "Check for Updates...", true, false);
            }
        }

        private void ChangeStatusForInProgress()
        {
            if (this.InvokeRequired)
            {
                ChangeStatus(Properties.Resources.notifyIconNormal, "Calranex Directory Connector Update is in progress", "Check for Updates...", true, false);
            }
            else
            {
                ChangeStatus(Properties.Resources.notifyIconNormal, "Calranex Directory Connector Update is in progress", "Check for Updates...", true, false);
            }
        }

        /// <summary>
        /// Sets the icon, the tooltip and the balloon text to the same message. The balloon is
        /// shown for 30000 ms only when aShowNotification is true.
        /// </summary>
        private void ChangeStatus(Icon aNotifyIcon, string aNotifyText, string aMenuItemText, bool aNeedConfirmUpdate, bool aShowNotification)
        {
            this.notifyIcon.Icon = aNotifyIcon;
            this.notifyIcon.Text = aNotifyText;
            this.notifyIcon.BalloonTipText = aNotifyText;
            if (aShowNotification)
            {
                this.notifyIcon.ShowBalloonTip(30000);
            }         
        }

        /// <summary>
        /// Clicking the balloon takes the manual path, so the same busy check and dialog apply.
        /// </summary>
        private void UpdateNotification_clicked(object sender, System.EventArgs e)
        {
            miCheckUpdate_Click(sender, e);
        }
    }
}
