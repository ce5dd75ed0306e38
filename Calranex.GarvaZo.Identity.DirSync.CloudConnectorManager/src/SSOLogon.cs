/*
 * Runs a sign-on in an embedded browser, then finishes connector logon and organization and domain
 * setup. The constructor picks a start URL from the connector session, based on whether a global
 * login is needed, and navigates to it. Each loaded page is checked for the SSO cookie or an
 * authorization code in its body; either one is stored on Program and starts the background
 * worker. The worker logs in, may rewrite the service URI for the organization, saves settings and
 * fetches the organizations into a LoginResult. The completion handler, on the UI thread, reports
 * errors, matches or asks for the organization and domain, provisions DirSync and sets
 * DialogResult before closing.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Net;
using System.Diagnostics;

using Calranex.GarvaZo.Identity.ConnectorService;
using Calranex.GarvaZo.Identity.ConnectorService.Management;
using Calranex.GarvaZo.Identity.ConnectorService.Configuration;
using Calranex.GarvaZo.Identity.CloudConnector.Common;
using Calranex.GarvaZo.Identity.DirSync.Common;

namespace Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager
{
    public partial class SSOLogon : Form
    {
		/// <summary>
		/// Passed to InternetSetOption with no handle and no buffer.
		/// </summary>
		const int InternetOptionEndBrowserSession = 42;

        #region data

        /// <summary>
        /// InitializeComponent must run first because SetInitialState writes lblTitle and Navigate
        /// needs webBrowser1; the static lastLogon points at this form until the completion handler
        /// clears it.
        /// </summary>
        public SSOLogon() {
            InitializeComponent();
            lastLogon = this;
            SetInitialState();
			
			// end current windows session to clear any cached browser web site data
			InternetSetOption(IntPtr.Zero, InternetOptionEndBrowserSession, IntPtr.Zero, 0);

			// With a global login, the authorization-code URL is preferred over the global SSO
			// redirect; otherwise the org-specific authorization-code URL is preferred over the
			// org SSO redirect. An empty string counts as absent.
			String url = null;
			if (Program.Manager.NeedGlobalLogin())
			{
				if (!string.IsNullOrEmpty(Program.ConnectorSession.AuthorizationCodeURL))
				{
					url = Program.ConnectorSession.AuthorizationCodeURL;
				}
				else if (!string.IsNullOrEmpty(Program.ConnectorSession.GlobalSSORedirectURL))
				{
					url = Program.ConnectorSession.GlobalSSORedirectURL;
				}
			}
			else
			{
				if (!string.IsNullOrEmpty(Program.ConnectorSession.AuthorizationCodeURLWithOrg))
				{
					url = Program.ConnectorSession.AuthorizationCodeURLWithOrg;
				}
				else if (!string.IsNullOrEmpty(Program.ConnectorSession.SSORedirectURL))
				{
					url = Program.ConnectorSession.SSORedirectURL;
				}
			}
			if (url != null)
			{
				webBrowser1.Navigate(url);
			}
			else
			{
				// Thrown from the constructor, so the caller never gets a form to show when the
				// session offers no usable URL.
				throw new Exception ("Can not get login url from SSOInformation");
			}
        }
        #endregion

		/// <summary>
		/// Public counterpart to SetInitialState that shows the session-expired prompt instead;
		/// like every state setter, it calls Update so the label repaints before the UI thread goes
		/// on.
		/// </summary>
		public void SetSessionExpired() {
			lblTitle.Text = Properties.Resources.SessionExpiredSignBackIn;
			Update();
			Cursor.Current = Cursors.Default;
		}

        /// <summary>
        /// Linear scan that compares ConnectorCommonConfig.OrganizationIdentifier with each Id
        /// through Util.IsEqual; the first match is returned and null means none matched.
        /// </summary>
        static IOrganization GetCurrOrg(IOrganization[] organizations)
		{
			foreach(IOrganization o in organizations)
			{
				if (Util.IsEqual(ConnectorCommonConfig.OrganizationIdentifier, o.Id))
				{
					return o;
				}
			}
			return null;
		}

        /// <summary>
        /// Uses the string == operator, which is ordinal and case-sensitive, so "Corp.local" does
        /// not match a bound domain of "corp.local".
        /// </summary>
        static ISyncDomain GetCurrDomain(IList<ISyncDomain> domainList)
        {
            foreach (ISyncDomain domain in domainList)
            {
                if (domain.DomainName == ConnectorCommonConfig.BoundDomain) {
                    return domain;
				}
            }
            return null;
        }

		/// <summary>
		/// Fires after every page load, redirects included. The cookie is checked first, and a
		/// match returns before the body is read; Program.SessionCookie is overwritten with the
		/// whole cookie string on each page that has cookies.
		/// </summary>
		private void WebBrowser1_DocumentCompleted(object sender, System.Windows.Forms.WebBrowserDocumentCompletedEventArgs e)
		{
			bool codeFound = false;
			string code = string.Empty;
			if (webBrowser1.Document.Cookie != null)
			{
				string cookieString = webBrowser1.Document.Cookie;
				Program.SessionCookie = webBrowser1.Document.Cookie;
				foreach (String keyvalue in cookieString.Split(new String[] { "; " }, StringSplitOptions.RemoveEmptyEntries))
				{
					// The count of 2 keeps '=' inside the value: "tok=a=b" gives ["tok","a=b"].
					// For "tok=" the empty value is dropped, leaving one element, so the Length ==
					// 2 test skips it.
					var cookies = keyvalue.Split(new Char[] { '=' },2, StringSplitOptions.RemoveEmptyEntries);
					if (!String.IsNullOrEmpty(cookies[0]) && string.Compare(cookies[0], Program.ConnectorSession.SSOCookieName, true) == 0 && cookies.Length == 2)
					{
						SSOTokenFound(cookies[1]);
						return;
					}
				}
			}

			string path = webBrowser1.Document.Url.AbsolutePath;
			string body = (webBrowser1.Document.Body != null ? webBrowser1.Document.Body.InnerText : null) ?? string.Empty;

			// The code is taken only when the page text begins with "code=" and the URL path ends
			// in "authorize"; a body of "code=abc123" yields "abc123". Clearing InnerHtml removes
			// the code from the visible page.
			if (body.StartsWith("code=") && path.EndsWith("authorize"))
			{
				code = body.Substring("code=".Length);
				webBrowser1.Document.Body.InnerHtml = "";
				codeFound = true;
			}

			if(codeFound) {
				AuthCodeFound(code);
			}
		}


		/// <summary>
		/// The worker reads the credential from Program.Code, not from the LoginInfo argument; the
		/// busy label and icon are set here because the worker must not touch controls.
		/// </summary>
		private void AuthCodeFound(string oauthCode) {
			SetAuthenticatedState();
			LoginInfo info = new LoginInfo();
			Program.Code = oauthCode;
			pictBusy.Visible = true;
			backgroundLogon.RunWorkerAsync(info);
		}

		/// <summary>
		/// If both Program.Token and Program.Code are set, the worker uses the token.
		/// </summary>
		private void SSOTokenFound(string token)
		{
			SetAuthenticatedState();
			LoginInfo info = new LoginInfo();
			Program.Token = token;
			pictBusy.Visible = true;
			backgroundLogon.RunWorkerAsync(info);
		}

		/// <summary>
		/// Only the states that have work still pending show the wait cursor; the final states
		/// restore the default.
		/// </summary>
		void SetAuthenticatedState() {
			lblTitle.Text = Properties.Resources.AuthenticatedLoggingIntoCloud;
			Update();
			Cursor.Current = Cursors.WaitCursor;
		}

		void SetConfirmingConfigurationState() {
			lblTitle.Text = Properties.Resources.ConfirmingConfiguration;
			Update();
			Cursor.Current = Cursors.WaitCursor;
		}

		void SetErrorState() {
			lblTitle.Text = Properties.Resources.AuthenticationFailed;
			Update();
			Cursor.Current = Cursors.Default;
		}

		void SetUnauthorizedState() {
			lblTitle.Text = Properties.Resources.UnauthorizedAccess;
			Update();
			Cursor.Current = Cursors.Default;
		}

		void SetInitialState() {
			lblTitle.Text = Properties.Resources.EnterYourCredentials;
			Update();
			Cursor.Current = Cursors.Default;
		}

		void SetSuccessState() {
			lblTitle.Text = Properties.Resources.AuthenticationSuccess;
			Update();
			Cursor.Current = Cursors.Default;
		}

		void SetServiceUriAfterGlobalLogin(string orgId) 
		{
			String orgid = string.Empty;
			if (string.IsNullOrEmpty(orgId)) {
				User me = HttpRestUtil.GetMe(Program.ConnectorSession.ScimMeURL, Program.Token);
				if (me != null && me.meta != null && !string.IsNullOrEmpty(me.meta.organizationID))
				{
					orgid = me.meta.organizationID;
				}
			} else {
				orgid = orgId;
			}

			if (!string.IsNullOrEmpty(orgid)) {

				var serviceUriString = Program.Manager.ServiceUri.AbsoluteUri;
				if (serviceUriString.EndsWith("/"))
				{
					serviceUriString = serviceUriString.Substring(0, serviceUriString.Length-1);
				}

				// for customer login after global login
				serviceUriString = serviceUriString.Replace("orgId=GLOBAL", "orgId=" + orgid);
				Uri serviceUri = new Uri(serviceUriString);
				Program.Manager.RestConfigServiceUri(serviceUri);
				Program.ConnectorSession.Reset (orgid);
			}
			else
			{
				throw new Exception ("can not get organization id");
			}
		}

		#region Background Logon

		/// <summary>
		/// Runs on a background thread. The result is built in three guarded stages (login,
		/// configuration, organizations). Each catch sets Msg and Ok to false and returns, so a
		/// later stage never runs after a failure.
		/// </summary>
		void BackgroundLogon_DoWork (object sender, DoWorkEventArgs e)
		{
			LoginInfo info = e.Argument as LoginInfo;
			LoginResult result = new LoginResult();
			result.Msg = null;
			result.Ok = true;
			result.Exit = false;
			result.Unauthorized = false;
			string orgId = null;
			try {
				if (!string.IsNullOrEmpty(Program.Token)) {
					Logger.Instance.Debug ("SSO login with token");
					Program.ConnectorSession.SSOLogin(Program.Token, Program.SessionCookie);
				} else if (!String.IsNullOrEmpty(Program.Code)) {
					Logger.Instance.Debug ("SSO login with auth code");
					orgId = Program.ConnectorSession.OAuthCodeLogin(Program.Code, Program.SessionCookie);
				} else {
					throw new Exception ("Can not find SSOToken or OAuth Code");
				}

				if (Program.Manager.NeedGlobalLogin()) {
					SetServiceUriAfterGlobalLogin(orgId);
				}
			} catch (PermissionDeniedException) {
				// Only this case sets Unauthorized, which makes the completion handler show the
				// unauthorized state instead of the error state.
				result.Msg = Properties.Resources.YouDoNotHaveSufficientPrivleges;
				result.Ok = false;
				result.Unauthorized = true;
				e.Result = result;
				return;
			} catch (ServiceFailureException ex) {
				result.Msg = String.Format(CultureInfo.CurrentCulture, Properties.Resources.FailedToConnectToTheServiceError, ex.Message);
				result.Ok = false;
				e.Result = result;
				return;
			} catch (NoSuchOrganizationException ex) {
				result.Msg = String.Format(CultureInfo.CurrentCulture, Properties.Resources.ThisOrganizationNoLongerExistsError, ex.Message);
				result.Ok = false;
				e.Result = result;
				return;
			} catch (UnsupportedVersionException ex) {
				result.Msg = String.Format(CultureInfo.CurrentCulture, Properties.Resources.UnsupportedVersionError, ex.Message);
				result.Ok = false;
				e.Result = result;
				return;
			} catch (ServiceException ex) {
				result.Msg = String.Format(CultureInfo.CurrentCulture, Properties.Resources.TheServiceHadAnError, ex.Message);
				result.Ok = false;
				e.Result = result;
				return;
			} catch (Exception ex) {
				result.Msg = String.Format(CultureInfo.CurrentCulture, Properties.Resources.GeneralExceptionWasThrownPerformingTheLoginError, ex.Message);
				result.Ok = false;
				e.Result = result;
				return;
			}

			// Second stage: records the user name and saves the settings. The service URI is
			// written and the Windows service told of the change only when info.Url is set.
			try {
				Program.UserName = Program.ConnectorSession.UserName;

				Properties.Settings.Default.Save();

				if (info.Url != null) {
					Logger.Instance.Debug ("Connsctor service uri: {0}", info.Url);
					ConnectorCommonConfig.ConnectorServiceUri = info.Url.ToString();
					var command = new DirSyncWindowsServiceCommand();
					command.ConfigChanged();
				}
			} catch (Exception ex) {
				result.Msg = String.Format(CultureInfo.CurrentCulture, Properties.Resources.UnableToUpdateTheConfigurationError, ex.Message);
				result.Ok = false;
				e.Result = result;
				return;
			}

			try {
				IList<IOrganization> organizations = Program.ConnectorSession.GetOrganizations();

				result.Organizations = organizations.ToArray();
			} catch (Exception ex) {
				// Unlike the other handlers, this one formats the whole exception through
				// Util.ExceptionToString, and it sets Exit so the completion handler prefixes the
				// exit text and quits the application.
				result.Msg = String.Format(CultureInfo.CurrentCulture, Properties.Resources.CouldNotGetOrganizationInformationError, Util.ExceptionToString(ex));
				result.Ok = false;
				result.Exit = true;
				e.Result = result;
				return;
			}

			// An empty organization list is a failure but does not exit the application.
			if (result.Organizations == null || result.Organizations.Length == 0) {
				result.Msg = Properties.Resources.NoOrganizationsExistInTheCloud;
				result.Ok = false;
				e.Result = result;
				return;
			}

			e.Result = result;
		}

		/// <summary>
		/// Runs on the UI thread. backgroundLogon is cleared first, and a pending Program.Exiting
		/// stops all further handling. On failure the message is shown, then the application exits
		/// if Exit is set, and the form aborts when Ok is false.
		/// </summary>
		void BackgroundLogon_RunWorkerCompleted (object sender, RunWorkerCompletedEventArgs e)
		{
			LoginResult result = (LoginResult)e.Result;
			IOrganization org = null;
			bool needConfirmOrg = false;
			ISyncDomain domain = null;

			backgroundLogon = null;
			if (Program.Exiting) {
				return;
			}

			if (result.Msg != null) 
			{
				if (result.Unauthorized) {
					SetUnauthorizedState();
				} else {
					SetErrorState();
				}

				if (result.Exit) {
					result.Msg = String.Format (CultureInfo.CurrentCulture, Properties.Resources.LogonResultExiting, result.Msg);
				}

				MessageBox.Show(result.Msg, Properties.Resources.Logon, MessageBoxButtons.OK, result.Ok ? MessageBoxIcon.Warning : MessageBoxIcon.Error);

				if (result.Exit) {
					Application.Exit();
				}

				// If login result is not good, just close the window cancelling the SSO login
				if (!result.Ok)
				{
					this.DialogResult = DialogResult.Abort;
					return;
				}
			}
			
			// A configured organization must appear among the fetched ones or the application
			// exits. needConfirmOrg stays true unless DirSync is installed and a bound domain is
			// configured, found, validated and bound; only then is OK set here.
			if (ConnectorCommonConfig.OrganizationIdentifier != null) 
			{
				org = GetCurrOrg(result.Organizations);
				if (org == null) 
				{
					MessageBox.Show(Properties.Resources.OrganizationNoLongerExistsExiting, Properties.Resources.Logon, MessageBoxButtons.OK, MessageBoxIcon.Error);
					Application.Exit();
					return;
				}
				needConfirmOrg = true;
				if (Util.DirSyncInstalled) {
					string boundDomain = ConnectorCommonConfig.BoundDomain;
					if (!String.IsNullOrEmpty(boundDomain)) 
					{
						Logger.Instance.Debug ("Current bound domain: {0}", boundDomain);
						Program.ConnectorSession.OrgId = org.Id;

						IList<ISyncDomain> domainList = Util.GetDomains ();
						if (domainList == null) {
							this.DialogResult = DialogResult.Abort;
							return;
						}

						ISyncDomain syncDomain = GetCurrDomain(domainList);
						if (syncDomain == null) 
						{
							var message = string.Format (CultureInfo.CurrentCulture, Properties.Resources.DomainNotExist, boundDomain);
							MessageBox.Show(message, Properties.Resources.Logon, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
						else 
						{

							bool valid = false;
							// A null flag means LDAPS is untested: the probe runs and its outcome
							// is saved. True probes again and saves false on failure, and false
							// skips the probe. The flag is read again after the probe, so a value
							// of false falls back to Util.IsValidDomain.
							bool? useLDAPS = Config.EnableLDAPS;
							if (useLDAPS == null || useLDAPS == true) {
								if (ConnectorUtil.CanAccessDomainwithLDAPS (syncDomain.DomainName)) {
									valid = true;

									if (useLDAPS == null) {
										// Remember if the domain can be access with LDAPS
										Util.SaveLDAPSFLag(true);
									}
								} else {
									// Remember if the domain can not be accessed with LDAPS
									Util.SaveLDAPSFLag(false);
								}
							}
							useLDAPS = Config.EnableLDAPS;
							if (useLDAPS == false) {
								valid = Util.IsValidDomain (syncDomain);
							} 

							if (valid) {
								needConfirmOrg = false;
								if (!Util.Bind (syncDomain, false)) {
									this.DialogResult = DialogResult.Abort;
									return;
								}
							} else {
								string message;
								message = String.Format(CultureInfo.CurrentCulture, Properties.Resources.UnValidDomain, syncDomain.DomainName);
								MessageBox.Show(message, Properties.Resources.Logon, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							}
						}
					}
				}  // DirSyncInstalled

				if (!needConfirmOrg) {
					Program.OrgName = org.Name;
					this.DialogResult = DialogResult.OK;
				}
			}

			// Fallback when no organization is configured or the configured one still needs
			// confirming. A single fetched organization is taken automatically. With several and
			// none configured, ConfirmOrgMultiple runs and the choice is read back through
			// GetCurrOrg. Cancelling any dialog leaves DialogResult at None.
			if ( org == null || needConfirmOrg) {
				SetConfirmingConfigurationState ();
				if (org == null && result.Organizations.Length == 1) {
					org = result.Organizations [0];
				}

				if (org != null) 
				{
					Program.ConnectorSession.OrgId = org.Id;
					IList<ISyncDomain> domainList = Util.GetDomains ();
					if (domainList == null) {
						this.DialogResult = DialogResult.Abort;
						return;
					}

					int domainCount = domainList.Count;

					// With no domains a new domain must be bound, and a dry run is always
					// requested afterwards.
					if (domainCount == 0) {
						NewDomainBindDialog newDomainDlg = new NewDomainBindDialog(org, false);
						if (newDomainDlg.ShowDialog () == DialogResult.OK) {
							if (newDomainDlg.NewDomain != null) {
								domain = newDomainDlg.NewDomain;
								Program.OrgName = org.Name;
								_needDryrun = true;
								this.DialogResult = DialogResult.OK;
							}
						}
					} else {
						DomainSelectDialog domainOrgDlg = new DomainSelectDialog (org, domainList);
						if (domainOrgDlg.ShowDialog () == DialogResult.OK) {
							if (domainOrgDlg.SelectedDomain != null) {
								domain = domainOrgDlg.SelectedDomain;
								_needDryrun = domainOrgDlg.NeedDryrun;
								Program.OrgName = org.Name;
								this.DialogResult = DialogResult.OK;
							}
						}
					}
				} else {
					ConfirmOrgMultiple orgDlg = new ConfirmOrgMultiple(result.Organizations);
					if (orgDlg.ShowDialog () == DialogResult.OK) 
					{
						org = GetCurrOrg (result.Organizations);
						Program.OrgName = org.Name;
						this.DialogResult = DialogResult.OK;
					}
				}
			}

			//Success State
			SetSuccessState();

			// None means a dialog was cancelled, so the form closes without provisioning. When
			// DirSync is not installed, Util.EnableDirSync is read unchanged; if it is false, the
			// error is shown after Close and the result is forced to Abort.
			if (this.DialogResult != DialogResult.None) 
			{
				if (Util.DirSyncInstalled) {
					Util.EnableDirSync = Provision.ProvisionService (ServiceType.DirSync, domain);
				}

				if (!Util.EnableDirSync) 
				{
					lastLogon = null;
					this.Close ();
					MessageBox.Show (string.Format (CultureInfo.CurrentCulture, Properties.Resources.NoSynchronizationServicesHaveBeenProvisioned, Program.ProductName), Program.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
					this.DialogResult = DialogResult.Abort;
					return;
				}

				lastLogon = null;
			}

			Close();
		}
		#endregion

        #region Implementation

        /// <summary>
        /// Set in the constructor and cleared only on the provisioning paths of the completion
        /// handler.
        /// </summary>
        static SSOLogon lastLogon;

		private bool _needDryrun;
		/// <summary>
		/// True after a new domain is bound, or when DomainSelectDialog asks for a dry run;
		/// otherwise false.
		/// </summary>
		public bool NeedDryrun
		{
			get { return _needDryrun; }
		}

        #endregion

    }
}
