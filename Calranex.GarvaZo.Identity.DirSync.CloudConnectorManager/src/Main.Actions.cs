namespace Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager
{
    using System;
    using System.Collections.Generic;
    using System.DirectoryServices;
    using System.Diagnostics;
    using System.Drawing;
    using System.Globalization;
    using System.Windows.Forms;
    using Calranex.GarvaZo.Identity.CloudConnector.Common;
    using Calranex.GarvaZo.Identity.ConnectorService.Management;
    using Calranex.GarvaZo.Identity.DirSync.Common;
    using Calranex.GarvaZo.Identity.DirSync.Common.Plugins;

    using System.ComponentModel;
    using System.Linq;
    using System.Net.Mail;
    /// <summary>
    /// The main application window
    /// </summary>
    public partial class Main : Form
    {
        /// <summary>
        /// Check control status by notification Email
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DGV_NotifyMails_SelectionChanged(object sender, EventArgs e)
        {
            // Only the first selected row drives the status picture and message; the loop always
            // exits after one pass.
            foreach (DataGridViewRow row in DGV_NotifyMails.SelectedRows)
            {
                NotificationReceiver rcv = row.DataBoundItem as NotificationReceiver;
                // A row with no bound NotificationReceiver, such as the grid's new-row
                // placeholder, leaves the previous status on screen.
                if (rcv == null)
                {
                    break;
                }
                PB_NotifyMails.Image = ConvertNotificationVerifyStatusToImage(rcv.VerifyStatus);
                Lbl_NotifyStatusMsg.Text = ConvertNotificationVerifyStatusToMessage(rcv.VerifyStatus);
                break;
            }
        }

        /// <summary>
        /// Change receiving notification email control status.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Chk_EnableNotify_CheckedChanged(object sender, EventArgs e)
        {
            // The selection is cleared first, so the status shown below never belongs to a row
            // that is no longer selected.
            DGV_NotifyMails.ClearSelection();
            if (Chk_EnableNotify.Checked)
            {
                DGV_NotifyMails.Enabled = true;
                Btn_AddNotify.Enabled = true;
                Btn_RemoveNotify.Enabled = true;

                DGV_NotifyMails.DefaultCellStyle.SelectionBackColor = Color.LightBlue;
                DGV_NotifyMails.DefaultCellStyle.ForeColor = SystemColors.WindowText;
            }
            else
            {
                DGV_NotifyMails.Enabled = false;
                DGV_NotifyMails.DefaultCellStyle.SelectionBackColor = SystemColors.ActiveBorder;
                DGV_NotifyMails.DefaultCellStyle.ForeColor = Color.Gray;
                Btn_AddNotify.Enabled = false;
                Btn_RemoveNotify.Enabled = false;
            }
            // Toggling the checkbox resets the status to the OK image with no message, whatever
            // the rows' verify states are.
            PB_NotifyMails.Image = Resource.notification_ok;
            Lbl_NotifyStatusMsg.Text = "";
        }

        /// <summary>
        /// Validate a notification Email whether is valid
        /// </summary>
        /// <param name="inputmail"></param>
        /// <returns></returns>
        private NotificationVerifyStatus ValidateNotifyMail(string inputmail)
        {
            // Trimming is skipped for null, and a null or empty address then makes the MailAddress
            // constructor throw, so it is reported as Invalid.
            if (!string.IsNullOrEmpty(inputmail))
            {
                inputmail = inputmail.Trim();
            }

            // The constructor is used only to check the format; the parsed address is thrown away.
            try
            {
                new MailAddress(inputmail);
            }
            catch (Exception)
            {
                // Any exception from the format check becomes Invalid, so the AD lookup is never
                // reached for a badly formed address.
                return NotificationVerifyStatus.Invalid;
            }

            // If the grid is not bound to a BindingList of receivers, the duplicate check is
            // skipped and the address goes straight to AD.
            BindingList<NotificationReceiver> rcvList = DGV_NotifyMails.DataSource as BindingList<NotificationReceiver>;
            if (rcvList != null && rcvList.Where(o => o.Mail == inputmail).Count() > 1)
            {
                return NotificationVerifyStatus.Duplicate;
            }

            // The directory lookup runs last, only after the cheap format and duplicate checks
            // have passed.
            if(!tryValifyMailInAD(inputmail))
            {
                return NotificationVerifyStatus.NotFound;
            }

            return NotificationVerifyStatus.Success;
        }
        /// <summary>
        /// Convert status to bitmap for mail status picture bar.
        /// </summary>
        /// <param name="status"></param>
        /// <returns></returns>
        private Bitmap ConvertNotificationVerifyStatusToImage(NotificationVerifyStatus status)
        {
            Bitmap result = null;
            switch (status)
            {
                case NotificationVerifyStatus.Success:
                    result = Resource.notification_ok;
                    break;
                case NotificationVerifyStatus.Duplicate:
                case NotificationVerifyStatus.NotFound:
                    result = Resource.notification_alert;
                    break;
                case NotificationVerifyStatus.Invalid:
                    result = Resource.notification_error;
                    break;
                default:
                    break;
            }
            return result;
        }

        /// <summary>
        /// Convert status to string for mail status picture bar.
        /// </summary>
        /// <param name="status"></param>
        /// <returns></returns>
        private string ConvertNotificationVerifyStatusToMessage(NotificationVerifyStatus status)
        {
            string result = string.Empty;
            switch (status)
            {
                case NotificationVerifyStatus.Success:
                    result = "";
                    break;
                case NotificationVerifyStatus.Duplicate:
                    result = "The email is already existed in mail list.";
                    break;
                case NotificationVerifyStatus.NotFound:
                    result = "The email is not found in AD.";
                    break;
                case NotificationVerifyStatus.Invalid:
                    result = "The email address is invalid.";
                    break;
                default:
                    break;
            }
            return result;
        }

        /// <summary>
        /// Returns true only when at least one User or UserProxy object with this mail value is
        /// found. Any failure, including an unreachable directory, is logged and returns false, so
        /// the caller reports it as NotFound.
        /// </summary>
        private bool tryValifyMailInAD(string mail)
        {
            try
            {
                AdReplica replica = DomainToReplica(domain);

                string ldapPath;
                // If the domain has no replica, the default LDAP path from ConnectorUtil is
                // searched instead.
                if (replica != null)
                {
                    ldapPath = replica.LdapRootPath;
                }
                else
                {
                    ldapPath = ConnectorUtil.LDAPPath(null);
                }

                using (DirSyncSearcher dirSearcher = new DirSyncSearcher())
                {
                    dirSearcher.SearchRoot = new DirSyncEntry(ldapPath);
                    // Disposing the search root here also releases the entry created on the line
                    // above.
                    using (DirectoryEntry domainRoot = dirSearcher.SearchRoot)
                    {
                        // Escapes LDAP filter special characters so the address is matched
                        // literally and cannot change the filter. The backslash must be replaced
                        // first, or the backslashes added by the later replacements would be
                        // escaped again. For example, "a*b(c)" becomes "a\2ab\28c\29".
                        string escapedMail = mail.Replace("\\", "\\5c").Replace("*", "\\2a").Replace("(", "\\28").Replace(")", "\\29").Replace("\0", "\\00");
                        dirSearcher.Filter = string.Format("(&(mail={0})(|(objectClass=User)(objectClass=UserProxy)))", escapedMail);
                        dirSearcher.SearchScope = SearchScope.Subtree;
                        // Results are not cached, so each check reads current directory data.
                        dirSearcher.CacheResults = false;
                        // Referrals are not followed, so only objects under this search root can
                        // match.
                        dirSearcher.ReferralChasing = ReferralChasingOption.None;
                        using (SearchResultCollection searchResultUser = dirSearcher.FindAll())
                        {
                            Logger.Instance.Debug("SearchRoot:{0}\nFilter:{1}\nFind User:{2}", ldapPath, dirSearcher.Filter, searchResultUser.Count);
                            // The first hit is enough; the number of matches does not matter.
                            if (searchResultUser.Count > 0)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Instance.Debug("Error:{0}\nStackTrace:{1}", ex.Message, ex.StackTrace);
            }
            return false;
        }

        /// <summary>
        /// Array keeping reference to 7 checkboxes used for displaying days of week DirSync is scheduled to run.
        /// </summary>
        private CheckBox[] checkBoxDSDow = new CheckBox[7];

        /// <summary>
        /// A list of dynamically generated plugin control, one per plugin.
        /// </summary>
        private List<DirSyncPluginControl> _dynamicDirSyncPluginControls = new List<DirSyncPluginControl>();

        /// <summary>
        /// The last reported upload progress of the main synchronization.
        /// </summary>
        private int _previousMainUploadProgress = -1;

        /// <summary>
        /// The last reported upload progress of the plugin synchronization.
        /// </summary>
        private int _previousPluginUploadProgress = -1;

        /// <summary>
        /// Constructor. Initializes instance variables and dynamic controls.
        /// </summary>
        public Main()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A method that returns true if this window is visible
        /// </summary>
        public static bool FormVisible
        {
            get
            {
                return Main.formVisible;
            }
        }

        /// <summary>
        /// The last active service type
        /// </summary>
        private static ServiceType ActiveServiceType
        {
            get
            {
                return Main.activeServiceType;
            }
        }

        /// <summary>
        /// If F4 is pressed use the Exit function to close the application.
        /// </summary>
        [System.Security.Permissions.UIPermission(System.Security.Permissions.SecurityAction.LinkDemand, Window = System.Security.Permissions.UIPermissionWindow.AllWindows)]
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Alt+F4 goes through Util.Exit instead of only closing this window.
            if (keyData == (Keys.F4 | Keys.Alt))
            {
                Util.Exit();
                return true;
            }
            else
            {
                return base.ProcessDialogKey(keyData);
            }
        }

        /// <summary>
        /// Is connector service running work
        /// </summary>
        /// <returns>true if connector service is working</returns>
        private static bool CheckWork(ServiceType serviceType)
        {
            // Every service type other than DirSync reports that no work is running.
            if (serviceType == ConnectorService.Management.ServiceType.DirSync)
            {
                DirSyncWindowsServiceCommand cmd = new DirSyncWindowsServiceCommand();
                return cmd.CheckWork();
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Is sync trigger by manaual sync command
        /// </summary>
        /// <param name="issuer">the sync trigger</param>
        /// <returns>Is sync trigger by manaual sync command.</returns>
        private static bool IsSyncNow(IIssuer issuer)
        {
            // A null issuer counts as not manual.
            return issuer != null && issuer.IssuerType == IssuerType.Administrator;
        }

        /// <summary>
        /// Is sync trigger by manaual sync command
        /// </summary>
        /// <param name="nextEvents">a list of events</param>
        /// <param name="eventType">event type</param>
        /// <returns>Is sync trigger by manaual sync command.</returns>
        private static bool IsSyncNow(IList<INextSchedule> nextEvents, EventType eventType)
        {
            // Only the first schedule with the matching event type decides the result, and a null
            // or empty list gives false.
            if (nextEvents != null)
            {
                foreach (INextSchedule schedule in nextEvents)
                {
                    if (schedule.EventType == eventType)
                    {
                        return Main.IsSyncNow(schedule.Issuer);
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Retrieved the connector status text.
        /// </summary>
        /// <param name="status">the connector status enum value</param>
        /// <returns>the connector status localized text.</returns>
        private static string GetConnectorStatusText(Status status)
        {
            if (status == Status.Normal)
            {
                return Properties.Resources.ConnectorStatusNormal;
            }
            else if (status == Status.NeverConnected)
            {
                return Properties.Resources.ConnectorStatusNeverConnected;
            }
            else if (status == Status.MissedMultipleTimes)
            {
                return Properties.Resources.ConnectorStatusDown;
            }
            else if (status == Status.FailedAuthentication)
            {
                return Properties.Resources.ConnectorStatusSecretNeedsToBeReset;
            }
            else if (status == Status.MissedOnce)
            {
                return Properties.Resources.ConnectorStatusLate;
            }
            else
            {
                // Any status not listed above, including values added later, shows as Unknown.
                return Properties.Resources.ConnectorStatusUnknown;
            }
        }

        /// <summary>
        /// Completes the background action to refresh data on main UI
        /// </summary>
        /// <param name="sender">The sender who raised the event.</param>
        /// <param name="e">Event data.</param>
        private void BackgroundActionDone(object sender, RunWorkerCompletedEventArgs e)
        {
            // The UI is re-enabled before a session-expired login or the callback runs, so those
            // always see backgroundCommand cleared.
            this.RenderAfterActionCompleted();

            // A worker reports an expired session by putting the exception in e.Result instead of
            // throwing. In that case the login prompt replaces the action callback.
            if (e.Result is SessionExpiredException)
            {
                this.LoginAgain(e.Result as SessionExpiredException);
            }
            else if (this._curUiActionCallback != null)
            {
                this._curUiActionCallback.Invoke();
            }
        }

        /// <summary>
        /// Renders UI after the RunWorker completes
        /// </summary>
        private void RenderAfterActionCompleted()
        {
            // The command slot is cleared under the same lock that guards it. It must be null
            // before InitMenuAndToolbar runs, because that method does nothing while a command is
            // set.
            lock (this.cmdLock)
            {
                this.backgroundCommand = null;
                this.InitMenuAndToolbar();
                // These two items are not set by InitMenuAndToolbar, so they are re-enabled here,
                // matching DisableAllCommandUIs.
                this.miResetSecret.Enabled = true;
                this.btnDSLisOverride.Enabled = true;
            }
        }

        /// <summary>
        /// Background command executes in anther thread
        /// </summary>
        /// <param name="sender">The sender who raised the event.</param>
        /// <param name="e">Event data.</param>
        private void BackgroundActionWorker(object sender, DoWorkEventArgs e)
        {
            // This runs on the worker thread, and each action gets the arguments so it can report
            // results through e.Result.
            UIAction action = (UIAction)e.Argument;
            switch (action)
            {
                case UIAction.FullSync:
                    this.SyncFull(sender, e);
                    return;
                case UIAction.IncrementalSync:
                    this.SyncIncremental(sender, e);
                    return;
                case UIAction.SyncEnable:
                    this.EnableDisableSync(true, sender, e);
                    return;
                case UIAction.DsPauseResume:
                    this.PauseResumeDs(curDsMode, sender, e);
                    return;
                case UIAction.SyncDisable:
                    this.EnableDisableSync(false, sender, e);
                    return;
                case UIAction.Configure:
                    this.Invoke(new MethodInvoker(() => this.miConfigActions.SelectedTab = this.miConfigActions.TabPages["tabConfiguration"]));
                    return;
                case UIAction.ResetSecret:
                    this.ResetSecret(sender, e);
                    return;
                case UIAction.DeleteThresholdOverride:
                    this.DeleteThresholdOverride(sender, e);
                    // The refresh callback is set only for these two actions. BackgroundActionDone
                    // runs it after the worker completes.
                    this._curUiActionCallback = () => this.RefreshInfo(ServiceType.DirSync);
                    return;
                case UIAction.CancelSync:
                    this.CancelSync(sender, e);
                    this._curUiActionCallback = () => this.RefreshInfo(ServiceType.DirSync);
                    return;
                default:
                    return;
            }
        }

        /// <summary>
        /// Disables all the user interface components used for triggering actions
        /// </summary>
        private void DisableAllCommandUIs()
        {
            // This must stay the inverse of RenderAfterActionCompleted together with
            // InitMenuAndToolbar. Any command control added here has to be re-enabled there.
            this.miSyncFull.Enabled = false;
            this.miSyncIncremental.Enabled = false;
            this.miSyncMode.Enabled = false;
            this.miResetSecret.Enabled = false;
            this.miPauseSync.Enabled = false;
            this.miEnableSynchronization.Enabled = false;
            this.miDisableSynchronization.Enabled = false;
            this.btnDSLisOverride.Enabled = false;
            this.tbtnSchedSyncNow.Enabled = false;
        }

        /// <summary>
        /// On the left-side menu, "Clear override" item was clicked.
        /// </summary>
        /// <param name="sender">The sender who raised the event.</param>
        /// <param name="e">Event data.</param>
        private void BtnDSLisOverride_Click(object sender, EventArgs e)
        {
            this.RunBackgroundAction(UIAction.DeleteThresholdOverride);
        }

        /// <summary>
        /// Clears the settings area.
        /// </summary>
        private void ClearScreenData()
        {
            this.DSClearScreenData();
        }

        /// <summary>
        /// Shows "Configure" screen.  During the first time setup, we show the user both 
        /// connector and dirsync configuration, once completed, we only allow the user to edit connector configuration.
        /// </summary>
        private void Configure()
        {
            try
            {
                this.miConfigActions.SelectTab(this.tabConfiguration);
            }
            catch (Exception ex)
            {
                // Errors raised while the program is shutting down are silently ignored.
                if (Program.Exiting)
                {
                    return;
                }
                else
                {
                    MessageBox.Show(
                        string.Format(
                        CultureInfo.CurrentCulture,
                        "Unable to retrieve configuration. Error : {0}",
                        Util.ExceptionToString(ex)),
                        Properties.Resources.Error,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }
            }

            // Info is refreshed even when selecting the tab failed.
            this.RefreshInfo(Main.ActiveServiceType);
        }

        /// <summary>
        /// Can't find a good way to use timer to refresh UI after a operation complete,
        /// uses same life cycle as Sync control now, two second for each heartbeat, so need one second
        /// to make the UI refresh better. Operation completed doesn't mean connector completed, need to 
        /// refresh UI one later.
        /// </summary>
        private void DelayedRefresh()
        {
            if (Main.ActiveServiceType == ServiceType.DirSync)
            {
                // Shortening the DirSync refresh interval and resetting the counter makes the next
                // timer tick refresh soon, so state the connector reaches just after the operation
                // still shows up.
                this.dirSyncRefreshTime = OneSecond;
                this.curRefreshTime = 0;
            }

            this.RefreshInfo(Main.ActiveServiceType);
        }

        /// <summary>
        /// Run a dry run and show a dialog to user
        /// </summary>
        /// <param name="confirm">should perform confirm operation if dirsync is not enable</param>
        /// <param name="threshold">the threshold used for the dry run</param>
        /// <param name="needRetry">need to retry the dry run if previous user stoped it</param>
        /// <param name="dirSyncConf">the instance used for dry run</param>
        /// <returns>the dialog result</returns>
        private DialogResult RunDryRun(bool confirm, int threshold, bool needRetry, IDirSyncConfiguration dirSyncConf = null)
        {
            // If we need to perform a temp dry run for the delete action
            DialogResult result;
            // On a retry the user first confirms the delete dry-run settings. Cancelling ends the
            // whole dry-run chain with Cancel.
            if (needRetry)
            {
                DryRunConfirm confirmDry = new DryRunConfirm(dirSyncConf);
                confirmDry.DryrunForDeleteFlag();
                if (confirmDry.ShowDialog() != DialogResult.OK)
                {
                    result = DialogResult.Cancel;
                    return result;
                }
            }
            // The last argument is true only on the first run, so a retried run is told it is a
            // retry.
            DryRun d = new DryRun(confirm, threshold, !needRetry);
            result = d.ShowDialog();

            // Each Retry recurses with needRetry set. The chain ends when the user cancels the
            // confirmation or the dialog returns anything other than Retry.
            if (result == DialogResult.Retry)
            {
                //Rerun the dryrun using confirmed settings
                result = this.RunDryRun(confirm, threshold, true, dirSyncConf);
            }

            return result;
        }

        /// <summary>
        /// Start the dry run
        /// </summary>
        /// <param name="confirm">Is user confirmed</param>
        /// <param name="dirSyncConf">the dirsync configuration used for dry run</param>
        /// <returns>the result from dry run operation</returns>
        private DialogResult StartDryRun(bool confirm, IDirSyncConfiguration dirSyncConf = null)
        {
            if (dirSyncConf == null)
            {
                dirSyncConf = this.baseDsConfig;
            }

            // If the delete threshold is enabled, then use the configured value, otherwise pass -1 
            // to the Dry Run dialog to make sure that it wont do anything on the threshold.
            int deleteThreshold = dirSyncConf.DeleteThresholdEnabled ? (int)dirSyncConf.DeleteThreshold : -1;
            DialogResult result = DialogResult.None;

            // When confirmed, the configuration is not passed on, and only deleteThreshold comes
            // from the resolved one.
            if (confirm)
            {
                result = this.RunDryRun(confirm, deleteThreshold, false);
            }
            else
            {
                result = this.RunDryRun(confirm, deleteThreshold, false, dirSyncConf);
            }
            // The sync mode display is updated after any outcome, including a cancelled dry run.
            this.UpdateSyncModelInfo();

            return result;
        }

        /// <summary>
        /// Menu item "Enable" or "Disable" click handler
        /// </summary>
        /// <param name="enable">true to enable, false to diable</param>
        private void EnableDisableSync(bool enable, object sender, DoWorkEventArgs e)
        {
            Mode newState = enable ? Mode.Enabled : Mode.Disabled;
            string currentState = enable ? Properties.Resources.Enable : Properties.Resources.Disable;

            // Confirmation dialogs appear only when enabling from the Disabled mode. Every other
            // case shows a message and returns without changing the mode, except disabling from a
            // mode that is not Disabled.
            if (enable && (this.curDsMode == Mode.Disabled))
            {
                MethodInvoker showConfirmDryRun = () =>
                {
                    DryRunConfirm dryconfirm = new DryRunConfirm(null);
                    dryconfirm.DryRunForSyncEnabled();
                    if (dryconfirm.ShowDialog() == DialogResult.OK)
                    {
                        this.StartDryRun(true);
                    }
                };
                // This method runs on the background worker, so the dry-run dialogs are marshalled
                // to the UI thread and block until they close.
                this.Invoke(showConfirmDryRun);

                ISyncControl syncControl = Util.GetSyncControl();
                if (syncControl != null)
                {
                    // The DeleteIsolated flag picks the plain confirmation; otherwise the dialog
                    // is switched to its manual-sync variant first. With no sync control, the
                    // plain one is used.
                    if (syncControl.DeleteIsolated)
                    {
                        DialogResult confirmResult = (DialogResult)this.Invoke(new Func<DialogResult>(() =>
                        {
                            EnableSyncConfirm confirm = new EnableSyncConfirm();
                            return confirm.ShowDialog();
                        }));
                        if (confirmResult == DialogResult.Cancel)
                        {
                            return;
                        }
                    }
                    else
                    {
                        DialogResult confirmResult = (DialogResult)this.Invoke(new Func<DialogResult>(() =>
                        {
                            EnableSyncConfirm enableSyncConfirm = new EnableSyncConfirm();
                            enableSyncConfirm.EnableManualSync();
                            return enableSyncConfirm.ShowDialog();
                        }));
                        if (confirmResult == DialogResult.Cancel)
                        {
                            return;
                        }
                    }
                }
                else
                {
                    DialogResult confirmResult = (DialogResult)this.Invoke(new Func<DialogResult>(() =>
                    {
                        EnableSyncConfirm confirm = new EnableSyncConfirm();
                        return confirm.ShowDialog();
                    }));
                    if (confirmResult == DialogResult.Cancel)
                    {
                        return;
                    }
                }
            }
            else
            {
                if (enable)
                {
                    MessageBox.Show(
                        Properties.Resources.SynchronizationAlreadyEnabled,
                        Properties.Resources.ConfirmEnableSynchronization,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                    return;
                }
                else
                {
                    if (this.curDsMode != Mode.Disabled)
                    {
                        // Disabling asks first, and only a No answer aborts.
                        DialogResult confirmation = MessageBox.Show(
                        Properties.Resources.DisableSynchronizationQuestion,
                        Properties.Resources.ConfirmDisableSynchronization,
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question);
                        if (confirmation == DialogResult.No)
                        {
                            return;
                        }
                    }
                    else
                    {
                        MessageBox.Show(
                            Properties.Resources.SynchronizationAlreadyDisabled,
                            Properties.Resources.ConfirmDisableSynchronization,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
                        return;
                    }
                }
            }
            try
            {
                // Reached only after a confirmed enable from Disabled or a confirmed disable from
                // an active mode.
                IDirSyncContext context = Program.ConnectorSession.GetDirSyncContext();
                context.SetServiceMode(newState);
            }
            catch (NoSuchOrganizationException ex)
            {
                Util.DisplayExceptionToUser(
                    string.Format(
                        CultureInfo.CurrentCulture,
                        Properties.Resources.UnableToEnableDisableSynchronization,
                        currentState),
                    Properties.Resources.NoSuchOrganizationException,
                    ex);
                // A missing organization ends the application after the error is shown.
                Util.Exit();
            }
            catch (SessionExpiredException ex)
            {
                // An expired session is handed to BackgroundActionDone through e.Result, which
                // starts a new login. DelayedRefresh is skipped.
                e.Result = ex;
                return;
            }
            catch (ServiceException ex)
            {
                Util.DisplayExceptionToUser(
                    string.Format(
                        CultureInfo.CurrentCulture,
                        Properties.Resources.UnableToEnableDisableSynchronization,
                        currentState),
                        Properties.Resources.ServiceException,
                    ex);
            }
            catch (Exception ex)
            {
                Util.DisplayExceptionToUser(
                    string.Format(
                        CultureInfo.CurrentCulture,
                        Properties.Resources.UnableToEnableDisableSynchronization,
                        currentState),
                        Properties.Resources.ExceptionMessage,
                        ex);
            }

            // Other failures have already been shown to the user, and the view is still refreshed.
            this.DelayedRefresh();
        }

        /// <summary>
        /// Exit the application
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">Event data.</param>
        private void ExitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Util.Exit();
        }

        /// <summary>
        /// Refresh UI after background info retrieving completes
        /// </summary>
        /// <param name="sender">The sender who raised the event.</param>
        /// <param name="e">Event data.</param>
        private void GetInfoDone(object sender, RunWorkerCompletedEventArgs e)
        {
            // On an expired session, periodic refresh stops and the draw lock is released before
            // any new login.
            if (e.Result is SessionExpiredException)
            {
                this.timerDs.Enabled = false;
                this.ReleaseDrawLock();
                // A new login is requested only while logged in, so overlapping refreshes do not
                // each open a login prompt.
                if (this.isLoggedIn == true)
                {
                    SessionExpiredException serviceExc = e.Result as SessionExpiredException;
                    this.LoginAgain(serviceExc);
                }

                return;
            }

            // Otherwise the worker's result is the service type that was refreshed.
            ServiceType actived = (ServiceType)e.Result;
            if (actived == ServiceType.DirSync)
            {
                // The completion handler may be on a non-UI thread, so the UI update is marshalled
                // when needed.
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(this.DSRefreshInfoDone));
                }
                else
                {
                    this.DSRefreshInfoDone();
                }
            }
        }

        /// <summary>
        /// show error message and re login.
        /// </summary>
        /// <param name="e">the session expired exception</param>
        private void LoginAgain(SessionExpiredException e)
        {
            string message = Properties.Resources.UnableToGetConfiguration + " ";
            message += string.Format(CultureInfo.CurrentCulture, Properties.Resources.SessionExpiredException, Util.ExceptionToString(e));

            this.ResetSession(message);
        }

        /// <summary>
        /// Refreshes the information shown on ui
        /// </summary>
        /// <param name="serviceType">the service type retrieved.</param>
        private void GetRefreshInfo(ServiceType serviceType)
        {
            this.GetRefreshInfo(serviceType, new RunWorkerCompletedEventHandler(this.GetInfoDone));
        }

        /// <summary>
        /// Refreshes the information shown on ui with specific handler
        /// </summary>
        /// <param name="serviceType">the service type retrieved.</param>
        /// <param name="completedEventHandler">the background worker completed handler</param>
        private void GetRefreshInfo(ServiceType serviceType, RunWorkerCompletedEventHandler completedEventHandler)
        {
            // A new worker is created for every refresh, and backgroundDraw always points at the
            // latest one.
            this.backgroundDraw = new BackgroundWorker();
            this.backgroundDraw.WorkerReportsProgress = false;
            this.backgroundDraw.WorkerSupportsCancellation = false;
            // Only DirSync gets a DoWork handler. For other types the worker does nothing, and the
            // completion handler still runs.
            if (serviceType == ServiceType.DirSync)
            {
                this.backgroundDraw.DoWork += new DoWorkEventHandler(this.DSRefreshInfoWorker);
            }

            this.backgroundDraw.RunWorkerCompleted += completedEventHandler;
            this.backgroundDraw.RunWorkerAsync(this);
        }

        /// <summary>
        /// Help documentation menu item click event handler
        /// </summary>
        /// <param name="sender">The sender who raised the event.</param>
        /// <param name="e">Event data.</param>
        private void HelpDocumentatonToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The formatted product help text is only the caption of the error boxes.
            string message = string.Format(
                CultureInfo.CurrentCulture,
                Properties.Resources.ProductHelp,
                Program.ProductName);

            try
            {
                // Opening the URL depends on the shell's default handler. Failures are shown to
                // the user instead of being thrown.
                Process.Start(Properties.Resources.HelpGuideURL);
            }
            catch (Win32Exception exception)
            {
                string errMessage = Properties.Resources.UnableToStartExplorer + exception.Message;
                MessageBox.Show(
                    errMessage,
                    message,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }
            catch (ObjectDisposedException ex)
            {
                string exceptionMessageOne = Properties.Resources.UnableToGetHelpUrl + ex.Message;
                MessageBox.Show(
                    exceptionMessageOne,
                    message,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }
            catch (InvalidOperationException ex)
            {
                string exceptionMessageTwo = Properties.Resources.UnableToGetHelpUrl + ex.Message;
                MessageBox.Show(
                    exceptionMessageTwo,
                    message,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Help FAQ menu item click event handler
        /// </summary>
        /// <param name="sender">The sender who raised the event.</param>
        /// <param name="e">Event data.</param>
        private void fAQFrequentlyAskedQuestionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The formatted product FAQ text is only the caption of the error boxes.
            string message = string.Format(
                CultureInfo.CurrentCulture,
                Properties.Resources.ProductFAQ,
                Program.ProductName);

            try
            {
                Process.Start(Properties.Resources.FAQURL);
            }
            catch (Win32Exception exception)
            {
                string errMessage = Properties.Resources.UnableToStartExplorer + exception.Message;
                MessageBox.Show(
                    errMessage,
                    message,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }
            catch (ObjectDisposedException ex)
            {
                string exceptionMessageOne = Properties.Resources.UnableToGetFAQurl + ex.Message;
                MessageBox.Show(
                    exceptionMessageOne,
                    message,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }
            catch (InvalidOperationException ex)
            {
                string exceptionMessageTwo = Properties.Resources.UnableToGetFAQurl + ex.Message;
                MessageBox.Show(
                    exceptionMessageTwo,
                    message,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Initialize tool strip items
        /// </summary>
        private void InitMenuAndToolbar()
        {
            // While a background command runs, the menu stays in the state DisableAllCommandUIs
            // left it in.
            if (this.backgroundCommand != null)
            {
                return;
            }
            if (Main.ActiveServiceType == ServiceType.DirSync)
            {
                this.miSyncMode.Enabled = true;
                // Sync actions are available only while DirSync is enabled.
                this.miSyncFull.Enabled = this.IsDirSyncEnabled;
                this.miSyncIncremental.Enabled = this.IsDirSyncEnabled;

                this.miSyncNow.Enabled = this.IsDirSyncEnabled;
                this.tbtnSchedSyncNow.Enabled = this.IsDirSyncEnabled;
                this.miEnableSynchronization.Enabled = (this.curDsMode == Mode.Disabled);
                // Only Enabled shows Pause. Any other active mode offers Resume.
                this.miPauseSync.Text = this.curDsMode == Mode.Enabled ? Properties.Resources.PauseDirectorySynchronization : Properties.Resources.ResumeDirectorySynchronization;
                this.miPauseSync.Enabled = (this.curDsMode != Mode.Disabled);
                this.miDisableSynchronization.Enabled = (this.curDsMode != Mode.Disabled);
            }
        }

        /// <summary>
        /// Initialize the organization and ad domains widget
        /// </summary>
        private void InitOrgAndDomainTitle()
        {
            this.lblDBCloudOrg.Text = Properties.Resources.CloudOrganization;
            this.lblDBOrgName.Text = Util.StringToLabel(Program.OrgName);
            // The dashboard and configuration tabs show the same organization and domain, but the
            // domain caption here comes from DSDomainLabel instead of the fixed resource.
            this.lblDBActiveDirectoryDomain.Text = this.DSDomainLabel;
            this.lblDBADDomainName.Text = Util.StringToLabel(this.DSDomainName);

            this.lblConfigCloudOrg.Text = Properties.Resources.CloudOrganization;
            this.lblConfigOrgName.Text = Util.StringToLabel(Program.OrgName);
            this.lblConfigActiveDirectoryDomain.Text = Properties.Resources.ADDomain;
            this.lblConfigADDomainName.Text = Util.StringToLabel(this.DSDomainName);
        }

        /// <summary>
        /// Main closeEventHandler.
        /// </summary>
        /// <param name="sender">The sender who raised the event.</param>
        /// <param name="e">Event data.</param>
        private void MainClosedEventHandler(object sender, FormClosedEventArgs e)
        {
            Util.Exit();
        }

        /// <summary>
        /// this is the about clicked
        /// </summary>
        /// <param name="sender">The sender who raised the event.</param>
        /// <param name="e">Event data.</param>
        private void MiAbout_Click(object sender, EventArgs e)
        {
            About about = new About();
            about.ShowDialog();
        }

        /// <summary>
        /// this is the config clicked
        /// </summary>
        /// <param name="sender">The sender who raised the event.</param>
        /// <param name="e">Event data.</param>
        private void MiConfig_Click(object sender, EventArgs e)
        {
            this.miConfigActions.SelectedTab = this.miConfigActions.TabPages["tabConfiguration"];
        }

        /// <summary>
        /// Dry Run is enabled only when DirSync is enabled, when clicked, it prompt you for
        /// additional settings and then runs Dry Run that may change objects in Cloud per config.
        /// </summary>
        /// <param name="sender">The sender who raised the event.</param>
        /// <param name="e">Event data.</param>
        private void MiTestRun_Click(object sender, EventArgs e)
        {
            // A dry run is refused while a DirSync event is in progress.
            if (this.curDsEvent != null)
            {
                MessageBox.Show(
                    Properties.Resources.CannotExecuteDryRun,
                    Properties.Resources.DryRunError,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }

            if (Main.ActiveServiceType == ServiceType.DirSync)
            {
                DryRunConfirm confirm = new DryRunConfirm(null);

                if (confirm.ShowDialog() == DialogResult.OK)
                {
                    this.StartDryRun(true);
                }
                else
                {
                    // A cancelled confirmation raises an error box only when the dialog left a
                    // message. A plain cancel is silent.
                    if (!string.IsNullOrEmpty(confirm.Message))
                    {
                        MessageBox.Show(
                            string.Format(CultureInfo.CurrentCulture, Properties.Resources.UnableToPerformDryRun, confirm.Message),
                            Properties.Resources.DryRunError,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                    }
                }
            }

            // The view is refreshed whether the dry run ran, was cancelled or failed.
            this.RefreshInfo(Main.ActiveServiceType);
        }

        /// <summary>
        /// Menu item "Disable" click event handler
        /// </summary>
        /// <param name="sender">The sender who raised the event.</param>
        /// <param name="arg">Event data.</param>
        private void MiDisableSynchronization_Click(object sender, EventArgs arg)
        {
            // Disabling is started only for DirSync; for other service types the click does
            // nothing.
            if (Main.ActiveServiceType == ServiceType.DirSync)
            {
                this.RunBackgroundAction(UIAction.SyncDisable);
            }
        }
    }
}
