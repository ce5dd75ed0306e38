/*
 * Runs the manager form's synchronization commands, sign-out and re-logon, and the startup checks.
 * Command clicks go through RunBackgroundAction. Under cmdLock it refuses a second command while
 * backgroundCommand is set, disables the command UI and stores the action. It then refreshes
 * DirSync info, and in that refresh's completion callback it starts a BackgroundWorker that runs
 * the stored action. Refreshes are serialized under drawLock: a refresh asked for while
 * backgroundDraw is set is recorded as pending and replayed by ReleaseDrawLock. Worker methods put
 * a SessionExpiredException into e.Result instead of showing it, so completion handlers can act on
 * it.
 */
using Calranex.GarvaZo.Identity.ConnectorService.Management;
using Calranex.GarvaZo.Identity.CloudConnector.Common;
using Calranex.GarvaZo.Identity.DirSync.Common;
using System;
using System.ComponentModel;
using System.Configuration.Install;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Net;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using MessageBox = System.Windows.Forms.MessageBox;
using MouseEventArgs = System.Windows.Forms.MouseEventArgs;

namespace Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager
{
    /// <summary>
    ///     The main Directory Connector Manager class.
    ///     From here users can control directory synchronization.
    /// </summary>
    public partial class Main : Form
    {
        /// <summary>
        /// Acts only when DirSync is the active service; otherwise the click does nothing. It goes
        /// through RunBackgroundAction, so it obeys the one-command-at-a-time rule.
        /// </summary>
        private void MiEnableSynchronization_Click(object sender, EventArgs arg)
        {
            if (ActiveServiceType == ServiceType.DirSync)
                RunBackgroundAction(UIAction.SyncEnable);
        }

        /// <summary>
        /// The toolbar button and the menu item share one exit path. The menu handler receives null
        /// for both sender and event args here.
        /// </summary>
        private void TbtnExit_Click(object sender, EventArgs e)
        {
            ExitToolStripMenuItem_Click(null, null);
        }

        /// <summary>
        /// Pause and resume share a single UIAction. PauseResumeDs picks the direction from the
        /// current mode. The click only acts when DirSync is active.
        /// </summary>
        private void MiPause_Click(object sender, EventArgs arg)
        {
            if (ActiveServiceType == ServiceType.DirSync)
                RunBackgroundAction(UIAction.DsPauseResume);
        }

        /// <summary>
        /// Goes through RefreshInfo, so an F5 pressed while a draw is running becomes a pending
        /// request instead of a second concurrent draw.
        /// </summary>
        private void MiRefreshF5ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RefreshInfo(ActiveServiceType);
        }

        /// <summary>
        /// Unlike enable and pause, this click and the two sync clicks below queue the action
        /// without checking ActiveServiceType.
        /// </summary>
        private void MiResetSecret_Click(object sender, EventArgs e)
        {
            RunBackgroundAction(UIAction.ResetSecret);
        }

        private void MiSyncFull_Click(object sender, EventArgs e)
        {
            RunBackgroundAction(UIAction.FullSync);
        }

        private void MiSyncIncremental_Click(object sender, EventArgs e)
        {
            RunBackgroundAction(UIAction.IncrementalSync);
        }

        /// <summary>
        /// Toggles the service between Enabled and Paused after a Yes/No confirmation. For example,
        /// from Enabled a Yes answer calls SetServiceMode(Paused). A No answer returns before
        /// DelayedRefresh, so nothing changes and no refresh happens.
        /// </summary>
        private void PauseResumeDs(Mode mode, object sender, DoWorkEventArgs e)
        {
            // Holds the action word that is inserted into the UnableToSetServiceMode message if
            // setting the mode fails.
            var strErr = string.Empty;
            Mode nextMode;

            if (mode == Mode.Enabled)
            {
                var ret = MessageBox.Show(Properties.Resources.PauseSynchronizationQuestion,
                    Properties.Resources.ConfirmPauseSynchronization, MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question);
                if (ret == DialogResult.No)
                    return;
                nextMode = Mode.Paused;
                strErr = Properties.Resources.SynchronizeActionPause;
            }
            else if (mode == Mode.Paused)
            {
                var ret = MessageBox.Show(Properties.Resources.ResumeSynchronization,
                    Properties.Resources.ConfirmResumeSynchronization, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (ret == DialogResult.No)
                    return;
                nextMode = Mode.Enabled;
                strErr = Properties.Resources.SynchronizeActionResume;
            }
            else
            {
                // Any mode other than Enabled or Paused can't be switched from here. The user is
                // pointed to the cloud admin console, and the method returns before any service
                // call or refresh.
                MessageBox.Show(string.Format(CultureInfo.CurrentCulture,
                    Properties.Resources.UseCloudAdminConsoleToEnableSynchronization,
                    Properties.Resources.CloudAdminConsole), Properties.Resources.Error, MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
                return;
            }

            try
            {
                // The DirSync context is fetched from the current connector session on each call,
                // so it follows any re-logon.
                var dirSyncService = Program.ConnectorSession.GetDirSyncContext();
                dirSyncService.SetServiceMode(nextMode);
            }
            catch (PermissionDeniedException ex)
            {
                // The specific exception types are caught before ServiceException and Exception,
                // so each one gets its own message resource.
                Util.DisplayExceptionToUser(
                    string.Format(CultureInfo.CurrentCulture, Properties.Resources.UnableToSetServiceMode, strErr),
                    Properties.Resources.PermissionDeniedException, ex);
            }
            catch (ServiceFailureException ex)
            {
                Util.DisplayExceptionToUser(
                    string.Format(CultureInfo.CurrentCulture, Properties.Resources.UnableToSetServiceMode, strErr),
                    Properties.Resources.ServiceFailureException, ex);
            }
            catch (NoSuchOrganizationException ex)
            {
                Util.DisplayExceptionToUser(
                    string.Format(CultureInfo.CurrentCulture, Properties.Resources.UnableToSetServiceMode, strErr),
                    Properties.Resources.NoSuchOrganizationException, ex);
                // Of the failures caught here, only a missing organization also calls Util.Exit
                // after showing the error.
                Util.Exit();
            }
            catch (SessionExpiredException ex)
            {
                // Session expiry is not shown here. It is handed to the worker's completion
                // handler through e.Result, and the return skips DelayedRefresh.
                e.Result = ex;
                return;
            }
            catch (ServiceException ex)
            {
                Util.DisplayExceptionToUser(
                    string.Format(CultureInfo.CurrentCulture, Properties.Resources.UnableToSetServiceMode, strErr),
                    Properties.Resources.ServiceException, ex);
            }
            catch (Exception ex)
            {
                Util.DisplayExceptionToUser(
                    string.Format(CultureInfo.CurrentCulture, Properties.Resources.UnableToSetServiceMode, strErr),
                    Properties.Resources.ExceptionMessage, ex);
            }

            // Reached after a successful mode change or after a failure that was shown to the
            // user, so the UI rereads the service state either way.
            DelayedRefresh();
        }

        /// <summary>
        /// Starts a refresh, or queues one if a draw is already running. Only the latest queued
        /// service type is kept, so two requests during one draw cause a single replay for the
        /// second type.
        /// </summary>
        private void RefreshInfo(ServiceType serviceType)
        {
            // The form is treated as not visible only when it sits exactly at screen position
            // (0,0).
            formVisible = Location.X != 0 || Location.Y != 0;
            object lockRaw;
            // Enter/Exit with try/finally behaves like a lock statement. The local copy makes sure
            // the same object that was entered is the one exited.
            Monitor.Enter(lockRaw = drawLock);
            try
            {
                // only one background draw
                if (backgroundDraw != null)
                {
                    // wait for draw done
                    drawRequestPending = true;
                    // Overwrites any earlier pending type. ReleaseDrawLock replays this request
                    // when the current draw finishes.
                    drawRequestServiceType = serviceType;
                    return;
                }

                GetRefreshInfo(serviceType);
            }
            finally
            {
                Monitor.Exit(lockRaw);
            }
        }

        /// <summary>
        /// Rebuilds the title, then the menu and toolbar, under cmdLock so this can't interleave
        /// with RunBackgroundAction disabling the command UI. cmdLock is released before drawLock
        /// is taken, so this method never holds both locks at once.
        /// </summary>
        private void RefreshInfoDone()
        {
            object lockRaw;
            Monitor.Enter(lockRaw = cmdLock);
            try
            {
                // title and then the Menu and the toolbar
                InitOrgAndDomainTitle();
                InitMenuAndToolbar();
            }
            finally
            {
                Monitor.Exit(lockRaw);
            }

            // Called only after the UI has been rebuilt, so a replayed refresh starts from the
            // updated menus.
            ReleaseDrawLock();
        }

        /// <summary>
        /// Frees the draw slot at the end of a refresh. If a request came in meanwhile, it starts
        /// that refresh immediately instead of going idle.
        /// </summary>
        private void ReleaseDrawLock()
        {
            object lockRaw;
            Monitor.Enter(lockRaw = drawLock);
            try
            {
                // There is a pending request for draw? If yes, go again
                if (drawRequestPending)
                {
                    // The slot is cleared before the replay starts, so the replayed refresh isn't
                    // seen as busy. The pending flag is reset afterwards while drawLock is still
                    // held.
                    backgroundDraw = null;
                    GetRefreshInfo(drawRequestServiceType);
                    drawRequestPending = false;
                }
                else
                {
                    backgroundDraw = null;
                    // Wakes every thread blocked in Monitor.Wait on drawLock now that no draw is
                    // active.
                    Monitor.PulseAll(drawLock); // give pending job chance to start
                }
            }
            finally
            {
                Monitor.Exit(lockRaw);
            }
        }

        /// <summary>
        /// Starts a user command. Under cmdLock it rejects overlap, disables the command UI and
        /// stores the action. Outside the lock it asks for fresh DirSync info, and the command
        /// starts only when that refresh completes.
        /// </summary>
        private void RunBackgroundAction(UIAction action)
        {
            object lockRaw;
            Monitor.Enter(lockRaw = cmdLock);
            try
            {
                // A second command while one is running only shows a warning. The UI state and the
                // stored action stay unchanged.
                if (backgroundCommand != null)
                {
                    MessageBox.Show(Properties.Resources.SynchronizationCommandInProcess, Program.ProductName,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // Disable the toolbars and such
                DisableAllCommandUIs();

                // The stored action is read later by GetInfoDone4RunBackgroundAction as the worker
                // argument. The callback field is cleared for each new command.
                _curUiAction = action;
                _curUiActionCallback = null;
            }
            finally
            {
                Monitor.Exit(lockRaw);
            }

            // Fresh DirSync info is fetched before the command runs, so checks in the workers,
            // such as SyncFull reading curDsInfo, see current state.
            GetRefreshInfo(ServiceType.DirSync, GetInfoDone4RunBackgroundAction);
        }

        /// <summary>
        /// Applies the refresh result first. If the refresh found the session expired, no worker is
        /// started and only the after-action rendering runs.
        /// </summary>
        private void GetInfoDone4RunBackgroundAction(object sender, RunWorkerCompletedEventArgs e)
        {
            GetInfoDone(sender, e);

            var ex = e.Result as SessionExpiredException;
            if (ex != null)
            {
                // exit, already relogin in
                RenderAfterActionCompleted();
                return;
            }

            // A new worker is made for each command, without progress reporting or cancellation.
            // BackgroundActionDone handles its completion, and the stored action is passed as its
            // argument.
            backgroundCommand = new BackgroundWorker {WorkerReportsProgress = false, WorkerSupportsCancellation = false};
            backgroundCommand.DoWork += BackgroundActionWorker;
            backgroundCommand.RunWorkerCompleted += BackgroundActionDone;

            backgroundCommand.RunWorkerAsync(_curUiAction);
        }

        /// <summary>
        /// Resets the connector secret in the cloud, confirms it to the user, tells the local
        /// Windows service its configuration changed, then refreshes. A failure at any step skips
        /// the steps after it.
        /// </summary>
        private void ResetSecret(object sender, DoWorkEventArgs e)
        {
            try
            {
                var dirSyncService = Program.ConnectorSession.GetDirSyncContext();
                dirSyncService.ResetConnectorSecret();

                MessageBox.Show(Properties.Resources.SharedSecretReset, Properties.Resources.ResetSecret,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);

                // Only reached after ResetConnectorSecret succeeded, so the local service is
                // notified only of a reset that actually happened.
                var c = new DirSyncWindowsServiceCommand();
                c.ConfigChanged();

                RefreshInfo(ActiveServiceType);
            }
            catch (SessionExpiredException ex)
            {
                // Session expiry goes back to the completion handler instead of being shown as a
                // reset error.
                e.Result = ex;
            }
            catch (Exception ex)
            {
                // While the program is exiting, errors are dropped without a dialog.
                if (Program.Exiting)
                    return;

                MessageBox.Show(
                    string.Format(CultureInfo.CurrentCulture, Properties.Resources.SharedSecretNotResetWithError,
                        ex.Message), Properties.Resources.ErrorResetSecret, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Makes DirSync the active service and labels the test-run menu item and toolbar button as
        /// a dry run, with matching images and tooltip.
        /// </summary>
        private void SetMenuAndToolbar()
        {
            activeServiceType = ServiceType.DirSync;
            miTestRun.Text = Properties.Resources.AmpersandDryRun;
            miTestRun.Image = Resource.test_run;
            tbtnTestRun.Image = Resource.test_run;
            tbtnTestRun.ToolTipText = Properties.Resources.ToolTipDryRun;
        }

        /// <summary>
        /// Requests an incremental sync unless a sync is already due. A pending full sync also
        /// blocks it, because either scheduled event counts as "now".
        /// </summary>
        private void SyncIncremental(object sender, DoWorkEventArgs e)
        {
            var serviceInfo = curDsInfo;
            if (serviceInfo != null && (IsSyncNow(serviceInfo.NextScheduledEvent, EventType.IncrementalSync) ||
                                        IsSyncNow(serviceInfo.NextScheduledEvent, EventType.FullSync)))
            {
                MessageBox.Show(Properties.Resources.SynchronizationAlreadyRequested, Program.ProductName,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);

                // Nothing is sent in this case. The service is still checked so the user also
                // learns if it is not running.
                if (!CheckWork(ActiveServiceType))
                {
                    MessageBox.Show(
                        string.Format(Properties.Resources.WindowsServiceNotRunning,
                            DirSyncWindowsServiceCommand.ServiceDisplayName), Properties.Resources.Error,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return;
            }

            var ret = MessageBox.Show(Properties.Resources.ConfirmStartIncrementalSynchronization,
                Properties.Resources.ConfirmStartOfIncrementalSynchronization, MessageBoxButtons.YesNo,
                MessageBoxIcon.Warning);
            // Declining returns before the progress reset and DelayedRefresh.
            if (ret == DialogResult.No)
                return;

            try
            {
                // The service is checked again after the confirmation, inside the try, so any
                // exception from CheckWork reaches the same handlers as the send.
                if (!CheckWork(ActiveServiceType))
                {
                    MessageBox.Show(
                        string.Format(Properties.Resources.WindowsServiceNotRunning,
                            DirSyncWindowsServiceCommand.ServiceDisplayName), Properties.Resources.Error,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // When the service isn't running, this return also skips the progress reset
                    // and DelayedRefresh.
                    return;
                }

                var dirSyncService = Program.ConnectorSession.GetDirSyncContext();
                dirSyncService.SendServiceCommand(Command.IncrementalSync);
            }
            catch (PermissionDeniedException ex)
            {
                Util.DisplayExceptionToUser(Properties.Resources.UnableToStartIncrementalSynchronization,
                    Properties.Resources.PermissionDeniedException, ex);
            }
            catch (ServiceFailureException ex)
            {
                Util.DisplayExceptionToUser(Properties.Resources.UnableToStartIncrementalSynchronization,
                    Properties.Resources.ServiceFailureException, ex);
            }
            catch (NoSuchOrganizationException ex)
            {
                Util.DisplayExceptionToUser(Properties.Resources.UnableToStartIncrementalSynchronization,
                    Properties.Resources.NoSuchOrganizationException, ex);
                Util.Exit();
            }
            catch (SessionExpiredException ex)
            {
                // Hands session expiry to the completion handler. The return skips the progress
                // reset and refresh.
                e.Result = ex;
                return;
            }
            catch (ServiceException ex)
            {
                Util.DisplayExceptionToUser(Properties.Resources.UnableToStartIncrementalSynchronization,
                    Properties.Resources.ServiceException, ex);
            }
            catch (Exception ex)
            {
                Util.DisplayExceptionToUser(Properties.Resources.UnableToStartIncrementalSynchronization,
                    Properties.Resources.ExceptionMessage, ex);
            }

            // Reset progress indicator and hours:mm left to all 0.
            ResetSharedUploadProgress();
            // Reached after a successful send or after a failure that was shown to the user, once
            // the upload progress has been reset.
            DelayedRefresh();
        }

        /// <summary>
        /// Same flow as SyncIncremental, but only a scheduled FullSync counts as already requested.
        /// A pending incremental sync does not block a full sync.
        /// </summary>
        private void SyncFull(object sender, DoWorkEventArgs e)
        {
            var serviceInfo = curDsInfo;
            if (serviceInfo != null && IsSyncNow(serviceInfo.NextScheduledEvent, EventType.FullSync))
            {
                MessageBox.Show(Properties.Resources.SynchronizationCommandInProcess, Program.ProductName,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);

                if (!CheckWork(ActiveServiceType))
                {
                    MessageBox.Show(
                        string.Format(Properties.Resources.WindowsServiceNotRunning,
                            DirSyncWindowsServiceCommand.ServiceDisplayName), Properties.Resources.Error,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return;
            }

            var ret = MessageBox.Show(Properties.Resources.ConfirmStartFullSynchronization,
                Properties.Resources.ConfirmFullSynchronization, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            if (ret == DialogResult.No)
                return;

            try
            {
                if (!CheckWork(ActiveServiceType))
                {
                    MessageBox.Show(
                        string.Format(Properties.Resources.WindowsServiceNotRunning,
                            DirSyncWindowsServiceCommand.ServiceDisplayName), Properties.Resources.Error,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                var dirSyncService = Program.ConnectorSession.GetDirSyncContext();
                // Failures from this call are shown with the full-sync message resources below.
                dirSyncService.SendServiceCommand(Command.FullSync);
            }
            catch (PermissionDeniedException ex)
            {
                Util.DisplayExceptionToUser(Properties.Resources.UnableToStartFullSynchronization,
                    Properties.Resources.PermissionDeniedException, ex);
            }
            catch (ServiceFailureException ex)
            {
                Util.DisplayExceptionToUser(Properties.Resources.UnableToStartFullSynchronization,
                    Properties.Resources.ServiceFailureException, ex);
            }
            catch (NoSuchOrganizationException ex)
            {
                Util.DisplayExceptionToUser(Properties.Resources.UnableToStartFullSynchronization,
                    Properties.Resources.NoSuchOrganizationException, ex);
                Util.Exit();
            }
            catch (SessionExpiredException ex)
            {
                e.Result = ex;
                return;
            }
            catch (ServiceException ex)
            {
                Util.DisplayExceptionToUser(Properties.Resources.UnableToStartFullSynchronization,
                    Properties.Resources.ServiceException, ex);
            }
            catch (Exception ex)
            {
                Util.DisplayExceptionToUser(Properties.Resources.UnableToStartFullSynchronization,
                    Properties.Resources.ExceptionMessage, ex);
            }

            // Reset progress indicator and hours:mm left to all 0.
            ResetSharedUploadProgress();
            DelayedRefresh();
        }

        /// <summary>
        /// Cancels a running sync after confirmation. Every exception, session expiry included, is
        /// shown with one message. No e.Result is set and no refresh follows.
        /// </summary>
        private void CancelSync(object sender, DoWorkEventArgs e)
        {
            var ret = MessageBox.Show(Properties.Resources.ConfirmStartCancelSynchronizationText,
                Properties.Resources.ConfirmStartCancelSynchronizationCaption, MessageBoxButtons.YesNo,
                MessageBoxIcon.Warning);
            if (ret == DialogResult.No)
                return;

            try
            {
                var dirSyncService = Program.ConnectorSession.GetDirSyncContext();
                dirSyncService.CancelSync();
            }
            catch (Exception ex)
            {
                Util.DisplayExceptionToUser(Properties.Resources.UnableToStartCancelSynchronization,
                    Properties.Resources.ExceptionMessage, ex);
            }
        }
        /// <summary>
        /// Launches the Windows Event Viewer by executable name.
        /// </summary>
        private void MiEventViewer_Click(object sender, EventArgs e)
        {
            try
            {
                Process.Start("eventvwr");
            }
            catch (Exception ex)
            {
                var win32Ex = ex as System.ComponentModel.Win32Exception;
                if (win32Ex != null && win32Ex.NativeErrorCode == 1223)
                {
                    // 0x000004C7: Operation was canceled by user
                    return;
                }
                // Any other launch failure is shown with the exception text.
                MessageBox.Show(
                    string.Format(CultureInfo.CurrentCulture, Properties.Resources.CouldNotStartEventViewer,
                        ex.Message), Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        ///     Session expired. Bring up logon dialog
        /// </summary>
        private void ResetSession(string sessionExpiredMessage)
        {
            // Tells the user why, hides the form and runs logon again. A non-OK result exits the
            // application. OK marks the user logged in, updates the welcome text, shows the form
            // and refreshes the active service.
            MessageBox.Show(sessionExpiredMessage, Properties.Resources.Error, MessageBoxButtons.OK,
                MessageBoxIcon.Error);
            Hide();
            CheckForSession();
            DialogResult res;

            // For federated SSO, the stored token is tried silently first. The interactive SSO
            // dialog appears only when there is no token or the silent login fails.
            if (Program.ConnectorSession.IsFederatedSSO)
            {
                if (string.IsNullOrEmpty(Program.Token))
                {
                    var ssofrom = new SSOLogon();
                    res = ssofrom.ShowDialog();
                }
                else
                {
                    try
                    {
                        Program.ConnectorSession.SSOLogin(Program.Token, Program.SessionCookie);
                        res = DialogResult.OK;
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(sessionExpiredMessage, Properties.Resources.Error, MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                        Hide();
                        // The token is cleared so later session resets go straight to the SSO
                        // dialog instead of retrying the same token.
                        Program.Token = string.Empty;
                        var ssoForm = new SSOLogon();
                        res = ssoForm.ShowDialog();
                    }
                }
            }
            else
            {
                var loginDialog = new Logon();
                res = loginDialog.ShowDialog();
            }

            // Any result other than OK, such as a cancelled dialog, ends the application.
            if (res != DialogResult.OK)
            {
                isLoggedIn = false;
                Util.Exit();
                Close();
            }
            else
            {
                isLoggedIn = true;
                SetWelcome();
                Show();
                RefreshInfo(ActiveServiceType);
            }
        }

        /// <summary>
        /// Signs out and then logs on again. If a single logout URL is set, a POST with the session
        /// cookie is sent there first. Then the session is logged out, and the same logon choice as
        /// ResetSession runs, with an extra OAuth-code path.
        /// </summary>
        private void LblSignOut_Click(object sender, EventArgs e)
        {
            DialogResult res = DialogResult.None;

            lblWelcome.Text = Properties.Resources.SigningOut;

            if (!String.IsNullOrEmpty(Program.ConnectorSession.SLORedirectURL))
            {
                try
                {
                    // The request carries the stored session cookie and uses the system proxy.
                    var logoutReq = (HttpWebRequest) WebRequest.Create(Program.ConnectorSession.SLORedirectURL);
                    logoutReq.Method = "POST";

                    logoutReq.Headers["Cookie"] = Program.SessionCookie;
                    logoutReq.Proxy = NetworkUtil.GetSystemProxy();

                    // GetResponse throws a WebException for error status codes as well as network
                    // failures. Either one aborts the sign-out with a message, with the form still
                    // shown.
                    var response = (HttpWebResponse) logoutReq.GetResponse();

                    isLoggedIn = false;
                    // The login flag and cookie are cleared only after the logout request
                    // succeeded.
                    Program.SessionCookie = string.Empty;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(string.Format(CultureInfo.CurrentCulture, Properties.Resources.UnableToLogout, ex.Message),
                        Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }

            try
            {
                // An already expired session counts as logged out. Any other failure aborts before
                // the form is hidden.
                Util.SessionLogout();
            }
            catch (SessionExpiredException)
            {
                // skip it
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format(CultureInfo.CurrentCulture, Properties.Resources.UnableToLogout, ex.Message),
                    Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            Hide();
            CheckForSession();
            try
            {
                if (Program.ConnectorSession.IsFederatedSSO)
                {
                    // With neither a token nor a code, the interactive SSO dialog is shown. When
                    // both exist, the token is tried first and the code is ignored.
                    if (string.IsNullOrEmpty(Program.Token) && string.IsNullOrEmpty(Program.Code))
                    {
                        var ssofrom = new SSOLogon();
                        res = ssofrom.ShowDialog();
                    }
                    else
                    {
                        if (!String.IsNullOrEmpty(Program.Token))
                        {
                            try
                            {
                                Program.ConnectorSession.SSOLogin(Program.Token, Program.SessionCookie);
                                res = DialogResult.OK;
                            }
                            catch (Exception ex)
                            {
                                // A failed silent token login falls back to the interactive SSO
                                // dialog.
                                var ssoForm = new SSOLogon();
                                res = ssoForm.ShowDialog();
                            }
                        }
                        else if (!String.IsNullOrEmpty(Program.Code))
                        {
                            try
                            {
                                Program.ConnectorSession.OAuthCodeLogin(Program.Code, Program.SessionCookie);
                                res = DialogResult.OK;
                            }
                            catch (Exception ex)
                            {
                                // A failed OAuth code login falls back to the interactive SSO
                                // dialog as well.
                                var ssoForm = new SSOLogon();
                                res = ssoForm.ShowDialog();
                            }
                        }
                    }
                }
                else
                {
                    var loginDialog = new Logon();
                    res = loginDialog.ShowDialog();
                }

                // Same outcome rule as ResetSession: a non-OK result exits, and OK shows the form
                // and refreshes.
                if (res != DialogResult.OK)
                {
                    isLoggedIn = false;
                    Util.Exit();
                    Close();
                }
                else
                {
                    isLoggedIn = true;
                    SetWelcome();
                    Show();
                    RefreshInfo(ActiveServiceType);
                }
            }
            catch (Exception dex)
            {
                // An exception that escapes the logon steps is shown in a message box. Because
                // Hide already ran, the form stays hidden unless Show was reached.
                var msg = string.Format(CultureInfo.CurrentCulture, Properties.Resources.SetDomainPriorityFailed,
                    dex.Message);
                MessageBox.Show(msg, Program.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Startup sequence: optional troubleshooting capture, then install and .NET checks that
        /// close the form on failure, then a default event log source, then the network check, the
        /// cloud connection and the feature list, in that order.
        /// </summary>
        private void Main_Load(object sender, EventArgs e)
        {
            if (Config.EnableTroubleShooting)
            {
                troubleShootingMenuItem.Checked = true;
                TroubleShootingSwitch.StartCapture();
            }

            // Show error if the directory sync service is not installed
            if (!Util.DirSyncInstalled)
            {
                MessageBox.Show(Properties.Resources.NoServicesAreInstalled, Program.ProductName, MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                // Closing and returning here keeps the network and cloud steps from running
                // without an installed service.
                Close();
                return;
            }
            if (!NetworkUtil.Get45PlusFromRegistry())
            {
                MessageBox.Show(Properties.Resources.DoNet45NotInstalled,
                    Program.ProductName, MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                Close();
                return;
            }
            if (Logger.Instance.EventLogSource == null)
            {
                // The default source name is set only when none is set yet, so an
                // earlier-configured source is kept.
                Logger.Instance.EventLogSource = "Calranex Directory Connector - Manager";
            }

            NetworkCheck();
            ConnectToCloud();
            LoadFeatureList();
        }

        /// <summary>
        /// Sets up the room-sync toggle: the handler calls ShowRoomSyncFeature only when the toggle
        /// reports open. Nothing happens if Util.GetSyncControl returns null.
        /// </summary>
        private void LoadFeatureList()
        {
            ToggleAction toggleAction = isOpen =>
            {
                if (isOpen)
                {
                    ShowRoomSyncFeature();
                }
            };
            var syncControl = Util.GetSyncControl();
            if (syncControl != null)
            {
                // Keeps the raw toggle value from the sync control before it is wrapped.
                curSyncRoomToggle = syncControl.RoomSyncToggle; // init toggle

                var roomSync = new RoomSyncToggle(syncControl.RoomSyncToggle)
                {
                    ToggleActionDelegate = toggleAction
                };

                // The delegate is set in the initializer, before TrrigerToogle is called, so it is
                // already in place for that call.
                roomSync.TrrigerToogle();
            }
        }
    }
}
