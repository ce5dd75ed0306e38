/*
 * Collects a cloud URL, user name and password, signs in to the connector service on a background
 * worker, then settles on an organization and domain on the UI thread before closing.
 * BtnLogon_Click copies the fields into a LoginInfo and starts LogonWorker, which logs in, saves
 * settings and any new service URI, and fetches organizations into a LoginResult. LogonDone reads
 * that result, shows any message, matches the configured organization and bound domain or opens
 * selection dialogs, then provisions DirSync when it is installed. The static lastLogon lets
 * SetRegistrationInfo reach the current dialog, and the Set...State methods switch the status text
 * and cursor.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using System.ComponentModel;
using Calranex.GarvaZo.Identity.ConnectorService.Configuration;
using Calranex.GarvaZo.Identity.CloudConnector.Common;
using Calranex.GarvaZo.Identity.ConnectorService.Management;
using Calranex.GarvaZo.Identity.DirSync.Common;
using System.Collections.Generic;
using System.Linq;
using Config = Calranex.GarvaZo.Identity.CloudConnector.Common.Config;

namespace Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager
{
    /// <summary>
    /// Dialog to collect credentials and validate a logon to the connector service.
    /// </summary>
    public partial class Logon : Form
    {
        /// <summary>
        /// Latest constructed dialog, used by the static SetRegistrationInfo; cleared on cancel and
        /// whenever LogonDone ends with a DialogResult other than None, so the status label of a
        /// closed form is not written.
        /// </summary>
        static Logon lastLogon;

        /// <summary>
        /// Non-null only while a logon runs: assigned in BtnLogon_Click and cleared at the start of
        /// LogonDone. OnKeyUp checks it so typing during a logon cannot re-enable the button.
        /// </summary>
        private volatile BackgroundWorker backgroundLogon;
        /// <summary>
        /// True when a new domain was provisioned, or copied from DomainSelectDialog.NeedDryrun;
        /// exposed through the NeedDryrun property.
        /// </summary>
        private bool _needDryrun;

        /// <summary>
        /// Creates a new Logon dialog.
        /// </summary>
        public Logon()
        {
            // Registered before the rest of construction, so SetRegistrationInfo can target this
            // dialog from here on.
            lastLogon = this;

            // Init the dialog state to invalid but not an error.
            InitializeComponent();
            // Must follow InitializeComponent because it writes lblTitle, which does not exist
            // before then.
            SetInitialState();

            // See if we have a pre-existing configuration (from a new install).
            String urlConfig = ConnectorCommonConfig.ConnectorServiceUri;
            // A missing or empty stored URI leaves u null, which makes the URL box editable and
            // focused below; a malformed stored value makes the Uri constructor throw.
            Uri u = String.IsNullOrEmpty(urlConfig) ? null : new Uri(urlConfig);
            Control focusCtrl = null;
            // The busy icon stays hidden until BtnLogon_Click starts a logon.
            pictBusy.Visible = false;

            // Set the title bar text.
            String title = String.Format(CultureInfo.CurrentCulture, Properties.Resources.LogonToProductName, Program.ProductName);

            Text = Util.StringToLabel(title);

            // If a config already exists, fill in the Cloud URL text box and disable it to prevent editing.
            if (u != null)
            {
                // Only the host part of the stored URI is kept, so any path is dropped from the
                // displayed value.
                String host = u.DnsSafeHost;

                if (u.Port != 80 && u.Port != 443)
                {
                    host += ":" + u.Port;
                }

                tbCloudUrl.Text = Util.StringToLabel(u.Scheme + "://" + host);
                // While disabled, BtnLogon_Click skips URL validation and leaves LoginInfo.Url
                // null, so LogonWorker neither changes the service URI nor rewrites the
                // configuration.
                tbCloudUrl.Enabled = false;
            }
            else
            {
                // Without a stored URI the user must type one, so focus starts in the URL box.
                focusCtrl = tbCloudUrl;
                tbCloudUrl.Visible = true;
            }

            // If the user had checked the "remember me" box, restore the saved user name.
            if (Properties.Settings.Default.RememberMe)
            {
                // Restoring the name here decides, just below, whether focus lands on the password
                // box.
                txtUserName.Text = Properties.Settings.Default.UserName;
            }

            // Reached only when the URL is already known; focus goes to the password box if a user
            // name was restored, otherwise to the user name box.
            if (focusCtrl == null)
            {
                // Put the focus in the user name or password box, depending on what is already filled in.
                focusCtrl = String.IsNullOrEmpty(txtUserName.Text) ? (Control)txtUserName : (Control)txtPassword;
            }

            // Move the focus.
            ActiveControl = focusCtrl;

            // Disable the "Logon" button until appropriate data is in the dialog.
            btnLogon.Enabled = false;
        }

        /// <summary>
        /// Does nothing when no dialog is registered; Update repaints the label at once instead of
        /// waiting for the next paint message.
        /// </summary>
        public static void SetRegistrationInfo(string info)
        {
            if (lastLogon != null)
            {
                lastLogon.lblTitle.Text = Util.StringToLabel(info);
                lastLogon.Update();
            }
        }

        /// <summary>
        /// Shows the sign-back-in prompt and restores the normal cursor.
        /// </summary>
        public void SetSessionExpired()
        {
            lblTitle.Text = Properties.Resources.SessionExpiredSignBackIn;
            Update();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Linear search comparing each Id with the configured identifier through Util.IsEqual;
        /// returns the first match, or null when none matches or the array is empty.
        /// </summary>
        private static IOrganization GetCurrOrg(IOrganization[] organizations)
        {
            foreach (IOrganization o in organizations)
            {
                if (Util.IsEqual(ConnectorCommonConfig.OrganizationIdentifier, o.Id))
                {
                    return o;
                }
            }

            return null;
        }

        /// <summary>
        /// Uses ordinal string equality, so a domain name differing from BoundDomain only in letter
        /// case counts as no match; returns the first match or null.
        /// </summary>
        private static ISyncDomain GetCurrDomain(IList<ISyncDomain> domainList)
        {
            foreach (ISyncDomain d in domainList)
            {
                if (d.DomainName == ConnectorCommonConfig.BoundDomain)
                {
                    return d;
                }
            }

            return null;
        }

        /// <summary>
        /// Clearing lastLogon keeps SetRegistrationInfo from writing to the closed form.
        /// </summary>
        private void BtnCancel_Click(Object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            lastLogon = null;
            Close();
        }

        /// <summary>
        /// On an invalid URL this returns before any worker starts, so btnLogon stays enabled for
        /// another try.
        /// </summary>
        private void BtnLogon_Click(Object sender, System.EventArgs e)
        {
            Uri cloudUrl = null;

            // Update dialog state to authenticating.
            SetAuthenticationState();

            // If the url box is enabled then it has yet to be validated, and it's going to be part of the login
            // request, so validate it now.
            if (tbCloudUrl.Enabled)
            {
                // A null result from Util.MakeUri is treated as an invalid URL.
                cloudUrl = Util.MakeUri(tbCloudUrl.Text);

                if (cloudUrl == null)
                {
                    // Not valid, let the user know and return.
                    SetErrorState();
                    MessageBox.Show(Properties.Resources.InvalidCloudURL,
                        Properties.Resources.Logon,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    return;
                }
            }

            // Field values are copied here on the UI thread so the worker never reads the
            // controls.
            LoginInfo loginInfo = new LoginInfo();
            loginInfo.Url = cloudUrl;
            loginInfo.User = txtUserName.Text;
            loginInfo.Pwd = txtPassword.Text;

            // This can take a while with network traffic involved, so do the work on another thread.
            pictBusy.Visible = true;
            // A new worker per click; DoWork runs on a thread-pool thread, and RunWorkerCompleted
            // is raised back on the UI thread because the worker is started from it.
            backgroundLogon = new BackgroundWorker();
            backgroundLogon.WorkerReportsProgress = false;
            backgroundLogon.WorkerSupportsCancellation = false;
            backgroundLogon.DoWork += new DoWorkEventHandler(LogonWorker);
            backgroundLogon.RunWorkerCompleted += new RunWorkerCompletedEventHandler(LogonDone);
            backgroundLogon.RunWorkerAsync(loginInfo);
            // Disabled after the start; since backgroundLogon is now non-null, OnKeyUp cannot turn
            // it back on until LogonDone clears it.
            btnLogon.Enabled = false;
        }

        /// <summary>
        /// Runs on the UI thread with the LoginResult that LogonWorker stored in e.Result on every
        /// one of its return paths.
        /// </summary>
        private void LogonDone(object sender, RunWorkerCompletedEventArgs e)
        {
            LoginResult result = (LoginResult)e.Result;
            IOrganization selectedOrg = null;
            bool needConfirm = false;
            ISyncDomain selectedDomain = null;
            // Re-enabled and cleared first, so the dialog is usable again on every return path
            // below.
            btnLogon.Enabled = true;
            backgroundLogon = null;

            // Returns without touching the dialog when the program is already shutting down.
            if (Program.Exiting)
            {
                // That's all folks!
                return;
            }

            // In LogonWorker every message comes with Ok false, so each one ends this method at
            // the return below after the error icon is shown.
            if (result.Msg != null)
            {
                SetErrorState();

                if (result.Exit)
                {
                    // Exit is set only when fetching organizations failed; the message is then
                    // wrapped in the exiting text.
                    result.Msg = String.Format(CultureInfo.CurrentCulture, Properties.Resources.LogonResultExiting, result.Msg);
                }

                MessageBox.Show(result.Msg,
                    Properties.Resources.Logon,
                    MessageBoxButtons.OK,
                    result.Ok ? MessageBoxIcon.Warning : MessageBoxIcon.Error);

                if (result.Exit)
                {
                    // Application.Exit returns to this code, so the return below is still needed
                    // to stop processing.
                    Application.Exit();
                }

                if (result.Exit || !result.Ok)
                {
                    return;
                }
            }
            // A stored organization identifier means an existing configuration; if that
            // organization is not in the returned list the application exits.
            if (ConnectorCommonConfig.OrganizationIdentifier != null)
            {
                selectedOrg = GetCurrOrg(result.Organizations);
                if (selectedOrg == null)
                {
                    MessageBox.Show(Properties.Resources.OrganizationNoLongerExistsExiting,
                        Properties.Resources.Logon,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    Application.Exit();

                    return;
                }

                // If we got a config already then we already have an org and possibly a domain.
                needConfirm = true;
                if (Util.DirSyncInstalled)
                {
                    string boundDomain = ConnectorCommonConfig.BoundDomain;
                    if (!(string.IsNullOrEmpty(boundDomain)))
                    {
                        Program.ConnectorSession.OrgId = selectedOrg.Id;
                        IList<ISyncDomain> domainList = Util.GetDomains();
                        if (domainList == null)
                        {
                            DialogResult = DialogResult.Abort;
                            return;
                        }
                        selectedDomain = GetCurrDomain(domainList);
                        if (selectedDomain == null)
                        {
                            string msg = String.Format(CultureInfo.CurrentCulture,
                                                Properties.Resources.DomainNotExist,
                                                boundDomain);
                            MessageBox.Show(msg,
                                            Properties.Resources.Logon,
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Warning);
                        }
                        else
                        {
                            bool isValidDomain = false;

                            // EnableLDAPS null or true tries LDAPS first; success with null saves
                            // true, failure saves false. Example: null with LDAPS reachable marks
                            // the domain valid and stores true.
                            if (Config.EnableLDAPS == null || Config.EnableLDAPS == true)
                            {
                                if (ConnectorUtil.CanAccessDomainwithLDAPS(selectedDomain.DomainName))
                                {
                                    isValidDomain = true;
                                    if (Config.EnableLDAPS == null)
                                    {
                                        Util.SaveLDAPSFLag(true);
                                    }
                                }
                                else
                                {
                                    Util.SaveLDAPSFLag(false);
                                }
                            }

                            // When EnableLDAPS is false, the plain Util.IsValidDomain check
                            // decides instead.
                            if (Config.EnableLDAPS != null && !(bool)Config.EnableLDAPS)
                            {
                                isValidDomain = Util.IsValidDomain(selectedDomain);
                            }

                            if (isValidDomain)
                            {
                                needConfirm = false;
                                // A failed bind ends the logon with Abort and skips provisioning.
                                if (!Util.Bind(selectedDomain, false))
                                {
                                    DialogResult = DialogResult.Abort;
                                    return;
                                }
                            }
                            else
                            {
                                string msg = String.Format(CultureInfo.CurrentCulture,
                                                          Properties.Resources.UnValidDomain,
                                                          selectedDomain.DomainName);
                                MessageBox.Show(msg,
                                                Properties.Resources.Logon,
                                                MessageBoxButtons.OK,
                                                MessageBoxIcon.Warning);
                            }
                        }
                    }
                }
                // With the bound domain accepted the organization name is published and OK is set,
                // so the confirmation block is skipped.
                if (!needConfirm)
                {
                    Program.OrgName = selectedOrg.Name;
                    DialogResult = DialogResult.OK;
                }
            }
            // Entered when no organization is configured, or when the configured one still needs
            // its domain chosen.
            if (selectedOrg == null || needConfirm)
            {
                SetConfirmingConfigurationState();

                // A single returned organization is taken without asking; with several,
                // ConfirmOrgMultiple is shown instead.
                if (selectedOrg == null && result.Organizations.Length == 1)
                {
                    selectedOrg = result.Organizations[0];
                }

                if (selectedOrg != null)
                {
                    // OrgId is set on the session before Util.GetDomains, the same order as in the
                    // bound-domain path above.
                    Program.ConnectorSession.OrgId = selectedOrg.Id;
                    IList<ISyncDomain> domainList = Util.GetDomains();
                    if (domainList == null)
                    {
                        DialogResult = DialogResult.Abort;
                        return;
                    }
                    int domainCount = domainList.Count;

                    // Zero domains means one must be provisioned; a newly provisioned domain
                    // always requests a dry run.
                    if (domainCount == 0)
                    {
                        // We don't have any domains bound to this organization yet, so we need to provision one
                        NewDomainBindDialog newDlg = new NewDomainBindDialog(selectedOrg, false);
                        if (newDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK
                            && newDlg.NewDomain != null)
                        {
                            selectedDomain = newDlg.NewDomain;
                            Program.OrgName = selectedOrg.Name;
                            _needDryrun = true;
                            DialogResult = DialogResult.OK;
                        }
                    }
                    else
                    {
                        DomainSelectDialog dlg = new DomainSelectDialog(selectedOrg, domainList);

                        if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK && dlg.SelectedDomain != null)
                        {
                            selectedDomain = dlg.SelectedDomain;
                            Program.OrgName = selectedOrg.Name;
                            _needDryrun = dlg.NeedDryrun;
                            DialogResult = DialogResult.OK;
                        }
                    }
                }
                else
                {
                    ConfirmOrgMultiple dlg = new ConfirmOrgMultiple(result.Organizations);
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        // The choice is read back through GetCurrOrg, that is from
                        // ConnectorCommonConfig.OrganizationIdentifier, not from the dialog
                        // object.
                        selectedOrg = GetCurrOrg(result.Organizations);
                        Program.OrgName = selectedOrg.Name;
                        DialogResult = DialogResult.OK;
                    }
                }
            }

            // Shown even when a selection dialog was cancelled and DialogResult is still None.
            SetSuccessState();

            // None means a selection dialog was cancelled; the form then just closes with no
            // result and no provisioning.
            if (DialogResult != DialogResult.None)
            {
                if (Util.DirSyncInstalled)
                {
                    // selectedDomain is null on the ConfirmOrgMultiple path, which never picks a
                    // domain.
                    Util.EnableDirSync = Provision.ProvisionService(ServiceType.DirSync, selectedDomain);
                }

                if (!Util.EnableDirSync)
                {
                    lastLogon = null;
                    Close();
                    MessageBox.Show(String.Format(CultureInfo.CurrentCulture,Properties.Resources.NoSynchronizationServicesHaveBeenProvisioned, Program.ProductName),
                                    Program.ProductName,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                    // Set after Close so the caller sees Abort rather than OK when no
                    // synchronization service was provisioned.
                    DialogResult = DialogResult.Abort;
                    return;
                }
                lastLogon = null;
            }
            Close();

            return;
        }

        /// <summary>
        /// Runs on the worker thread in three stages, login, configuration save and organization
        /// fetch; each failure maps to its own resource message and stops further stages. Catches
        /// are ordered most specific first, and the final Exception catch keeps any login failure
        /// from escaping the worker.
        /// </summary>
        private void LogonWorker(object sender, DoWorkEventArgs e)
        {

            LoginInfo loginInfo = (LoginInfo)e.Argument;
            LoginResult result = new LoginResult();
            result.Msg = null;
            result.Ok = true;
            result.Exit = false;
            try
            {

                if (loginInfo.Url != null)
                {
                    // The service URI is replaced before Login only when the user typed a URL, so
                    // the login goes to that address.
                    Program.Manager.ServiceUri = loginInfo.Url;
                }
                Program.ConnectorSession.Login(loginInfo.User, loginInfo.Pwd);
            }
            catch (PermissionDeniedException ex)
            {
                result.Msg = String.Format(CultureInfo.CurrentCulture,Properties.Resources.YouDoNotHaveSufficientPrivilegesError, ex.Message);
                result.Ok = false;
                e.Result = result;
                return;
            }
            catch (ServiceFailureException ex)
            {
                result.Msg = String.Format(CultureInfo.CurrentCulture,Properties.Resources.FailedToConnectToTheServiceError, ex.Message);
                result.Ok = false;
                e.Result = result;
                return;
            }
            catch (NoSuchOrganizationException ex)
            {
                result.Msg = String.Format(CultureInfo.CurrentCulture,Properties.Resources.ThisOrganizationNoLongerExistsError, ex.Message);
                result.Ok = false;
                e.Result = result;
                return;
            }
            catch (UnsupportedVersionException ex)
            {
                result.Msg = String.Format(CultureInfo.CurrentCulture,Properties.Resources.UnsupportedVersionError, ex.Message);
                result.Ok = false;
                e.Result = result;
                return;
            }
            catch (ServiceException ex)
            {
                result.Msg = String.Format(CultureInfo.CurrentCulture,Properties.Resources.TheServiceHadAnError, ex.Message);
                result.Ok = false;
                e.Result = result;
                return;
            }
            catch (Exception ex)
            {
                result.Msg = String.Format(CultureInfo.CurrentCulture,Properties.Resources.GeneralExceptionWasThrownPerformingTheLoginError, ex.Message);
                result.Ok = false;
                e.Result = result;
                return;
            }
            try
            {
                // Succeeded in the login, so update the configuration and close the dialog.
                Program.UserName = loginInfo.User;
                // Settings are saved only after a successful login.
                Properties.Settings.Default.Save();

                if (loginInfo.Url != null)
                {
                    // The URI is written and the Windows service notified through ConfigChanged
                    // only when a new URL was entered.
                    ConnectorCommonConfig.ConnectorServiceUri = loginInfo.Url.ToString();
                    DirSyncWindowsServiceCommand cmd = new DirSyncWindowsServiceCommand();
                    cmd.ConfigChanged();
                }
            }
            catch (Exception ex)
            {
                result.Msg = String.Format(CultureInfo.CurrentCulture,Properties.Resources.UnableToUpdateTheConfigurationError, ex.Message);
                result.Ok = false;
                e.Result = result;
                return;
            }

            try
            {
                IList<IOrganization> orgs = Program.ConnectorSession.GetOrganizations();
                result.Organizations = orgs.ToArray();

            }
            catch (Exception ex)
            {
                // Uses Util.ExceptionToString rather than ex.Message, and sets Exit so LogonDone
                // closes the application.
                result.Msg = String.Format(CultureInfo.CurrentCulture,Properties.Resources.CouldNotGetOrganizationInformationError, Util.ExceptionToString(ex));
                result.Ok = false;
                result.Exit = true;
                e.Result = result;
                return;
            }

            // An empty list is an error without Exit, so LogonDone always receives at least one
            // organization when Msg is null.
            if (result.Organizations == null || result.Organizations.Length == 0)
            {
                result.Msg = Properties.Resources.NoOrganizationsExistInTheCloud;
                result.Ok = false;
                e.Result = result;
                return;
            }

            // Return the organizations to the UI thread for the next step.
            e.Result = result;

            return;
        }

        private void OnKeyUp(Object sender, KeyEventArgs e)
        {
            // Example: URL box disabled, user "a" and empty password gives false; one typed
            // password character makes it true if no worker runs. Only the URL is trimmed, so a
            // URL of spaces counts as empty.
            btnLogon.Enabled = ((!tbCloudUrl.Enabled || (tbCloudUrl.Text.Trim().Length > 0)) 
                && (txtUserName.Text.Length > 0) && (txtPassword.Text.Length > 0)
                && (backgroundLogon == null));
        }

        /// <summary>
        /// Each state method sets the status text, repaints it at once with Update, and sets the
        /// cursor: wait for work in progress, default otherwise.
        /// </summary>
        private void SetAuthenticationState()
        {
            lblTitle.Text = Properties.Resources.Authenticating;
            this.Update();
            Cursor.Current = Cursors.WaitCursor;
        }

        private void SetConfirmingConfigurationState()
        {
            lblTitle.Text = Properties.Resources.ConfirmingConfiguration;
            this.Update();
            Cursor.Current = Cursors.WaitCursor;
        }

        /// <summary>
        /// Also used for an invalid URL, which has nothing to do with authentication, because it
        /// restores the cursor set by SetAuthenticationState.
        /// </summary>
        private void SetErrorState()
        {
            lblTitle.Text = Properties.Resources.AuthenticationFailed;
            this.Update();
            Cursor.Current = Cursors.Default;
        }

        private void SetInitialState()
        {
            lblTitle.Text = Properties.Resources.EnterYourCredentials;
            this.Update();
            Cursor.Current = Cursors.Default;
        }

        private void SetSuccessState()
        {
            lblTitle.Text = Properties.Resources.AuthenticationSuccess;
            this.Update();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Read by the caller after the dialog closes; false unless LogonDone set it on a domain
        /// selection or creation path.
        /// </summary>
        public bool NeedDryrun
        {
            get
            {
                return _needDryrun;
            }
        }
    }
}
