using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.DirectoryServices;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Resources;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Windows.Forms;

using Calranex.GarvaZo.Identity.ConnectorService.Management;
using Calranex.GarvaZo.Identity.CloudConnector.Common;
using Calranex.GarvaZo.Identity.DirSync;
using Calranex.GarvaZo.Identity.DirSync.Common;
using Calranex.GarvaZo.Identity.ConnectorService.Configuration;
using Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager.Utility;

namespace Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager
{
  /// <summary>
  /// Cloud Connector Manager.
  /// </summary>
  public partial class Main : Form
  {
     private bool sessionCheckFailed;

     private void ShowRoomSyncFeature()
     {
        chkDSIncldRoom.Visible = true;
        pnlDSConnectors.Height = 127;
        dgvDsConnectors.Height = 120;

        lblDSCurrentStats.Left = 574;
        lblDSCurrentStats.Top = 160;
        pnlDSCurrentStats.Left = 577;
        pnlDSCurrentStats.Top = 181;
        pnlDSCurrentStats.Height = 81;
        pnlDSCurrentStatsSide.Height = 72;

        lblDSRoomCountLabel.Visible = true;
        lblDSRoomCountLabel.Left = 35;
        lblDSRoomCountLabel.Top = 48;
        lblDSCsRooms.Left = 102;
        lblDSCsRooms.Top = 52;
     }

    /// <summary>
    /// Check the network connection.
    /// </summary>
    private void NetworkCheck()
    {
      // Sets the allowed TLS protocols before the first request is built, so the probe negotiates
      // the same protocols as later service calls.
      NetworkUtil.SetSecurityProtocol();
      string connectorServiceUri = Config.ConnectorServiceUri.ToString();
      int last = connectorServiceUri.LastIndexOf('/');
      string webServiceUriString = connectorServiceUri.Substring(0, last + 1);
      try
      {
        HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(webServiceUriString);
        httpWebRequest.Proxy = NetworkUtil.GetSystemProxy();
        httpWebRequest.Method = "GET";
        // The probe waits 10000 ms, that is 10 seconds, before GetResponse throws a timeout
        // WebException, which is then handled as a network error.
        httpWebRequest.Timeout = 10000;
        // Any 2xx response counts as reachable. Non-success status codes surface as a WebException
        // and are handled below.
        HttpWebResponse web = (HttpWebResponse)httpWebRequest.GetResponse();
      }
      catch (WebException ex)
      {
        // Catch response information, if any
        HttpStatusCode statusCode = 0;
        // Response is null on DNS, connect or timeout failures. Status code 0 then stands for "no
        // HTTP answer" and falls through to the generic network error.
        HttpWebResponse response = (HttpWebResponse)ex.Response;
        if (response != null)
        {
          statusCode = response.StatusCode;
        }

        // Proxy needs credentials -- exit the program if the user cancels
        if (statusCode == HttpStatusCode.ProxyAuthenticationRequired)
        {
          // After the dialog returns OK the check returns without retrying the request. The
          // caller's next request is what uses the entered credentials.
          UserCredentiaDialog userDlg = new UserCredentiaDialog();
          if (userDlg.ShowDialog() != DialogResult.OK)
          {
            // Close() does not stop this method. Execution still reaches the "Network check
            // passed" log below on every path, including failures.
            this.Close();
          }
          return;
        }

        string msg = Properties.Resources.SomethingWrongWithNetwork + "\r\nError: " + ex.Message;
        MessageBox.Show(msg, Properties.Resources.NetworkError, MessageBoxButtons.OK, MessageBoxIcon.Error);
        this.Close();
      }
      catch (System.Exception e)
      {
        string msg = Properties.Resources.SomethingWrongWithNetwork + "\r\nError: " + e.Message;
        MessageBox.Show(msg, Properties.Resources.NetworkError, MessageBoxButtons.OK, MessageBoxIcon.Error);
        this.Close();
      }
      // This line runs after every catch as well, so the log entry does not prove the network was
      // reachable.
      Logger.Instance.Debug("Network check passed");
    }

    /// <summary>
    /// Launch the discovery dialog
    /// </summary>
    private void LaunchDiscovery()
    {
      // The main form is hidden while discovery runs. It stays hidden on a non-Cancel result
      // unless a later step shows it again.
      this.Hide();
      Discovery discovery = new Discovery();
      DialogResult discoverySelection = discovery.ShowDialog();
      if (discoverySelection == DialogResult.Cancel)
      {
        this.Close();
      }
    }

    /// <summary>
    /// Examine the service record for a URL
    /// </summary>
    private void CheckForSession()
    {
      sessionCheckFailed = false;
      // With no service URI there is nothing to probe for a session, so discovery is the only way
      // forward.
      if (Program.Manager.ServiceUri == null)
      {
        LaunchDiscovery();
        return;
      }
      sessionCheckFailed = true;
      try
      {
        // Verify that we have a cluster

        FLSClusterGuideWnd clusterGuid = new FLSClusterGuideWnd();
        // The cluster dialog must succeed before the session URLs are read, since they are checked
        // right after it returns.
        if (clusterGuid.ShowDialog() == DialogResult.OK)
        {
          // Query for the information and when there is not one available, start the discovery wizard.
          if (Program.Manager.NeedGlobalLogin() && (Program.ConnectorSession.GlobalSSORedirectURL == null || Program.ConnectorSession.ScimMeURL == null) && Program.ConnectorSession.AuthorizationCodeURL == null)
          {
            // Failed the global login
            // begin the discovery wizard
            LaunchDiscovery();
          }
          sessionCheckFailed = false;
        }
        else
        {
          // User Cancelled
          this.Close();
          return;
        }
      }
      catch (ServiceFailureException ex)
      {
        String formattedMessage = String.Format(CultureInfo.CurrentCulture, Properties.Resources.FailedToConnectToTheServiceError,
            ex.Message);
        MessageBox.Show(formattedMessage, Program.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        this.Close();

      }
      catch (NoSuchOrganizationException ex)
      {
        String formattedMessage = String.Format(CultureInfo.CurrentCulture, Properties.Resources.OrganizationDoesNotExist,
            ex.Message);
        MessageBox.Show(formattedMessage, Program.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        this.Close();

      }
      catch (UnsupportedVersionException ex)
      {
        String formattedMessage = String.Format(CultureInfo.CurrentCulture, Properties.Resources.UnsupportedVersionError,
            ex.Message);
        MessageBox.Show(formattedMessage, Program.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        this.Close();
      }
      catch (NoSuchCIClusterExecption ex)
      {
        // This format string has no {0} placeholder, so ex.Message is dropped and only the fixed
        // text is shown.
        String formattedMessage = String.Format(CultureInfo.CurrentCulture, "No Such CI Cluster",
            ex.Message);
        MessageBox.Show(formattedMessage, Program.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        this.Close();
      }
      catch (CIClusterMismatchExecption ex)
      {
        // This format string has no {0} placeholder either, so ex.Message is not shown.
        String formattedMessage = String.Format(CultureInfo.CurrentCulture, "CI Cluster Mismatch",
            ex.Message);
        MessageBox.Show(formattedMessage, Program.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        this.Close();
      }
      catch (ServiceException ex)
      {
        String formattedMessage = String.Format(CultureInfo.CurrentCulture, Properties.Resources.TheServiceHadAnError,
            ex.Message);
        MessageBox.Show(formattedMessage, Program.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        this.Close();

      }
      catch (System.Exception ex)
      {
        String formattedMessage = String.Format(CultureInfo.CurrentCulture, Properties.Resources.GeneralExceptionWasThrownPerformingTheLoginError, ex.Message);
        MessageBox.Show(formattedMessage, Program.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        this.Close();
      }
    }

    /// <summary>
    /// Try to connect to the cloud to see if we are already logged in.
    /// </summary>
    private void ConnectToCloud()
    {
      // Check to see if a session already exists
      CheckForSession();
      if (sessionCheckFailed)
      {
        return;
      }

      try
      {
        DialogResult res;
        // The session decides the logon type. A federated tenant needs the SSO dialog, and others
        // use password logon. Both dialogs report whether the first bind needs a dry run, and
        // Main_Shown reads that flag.
        if (Program.ConnectorSession.IsFederatedSSO)
        {
          SSOLogon login = new SSOLogon();
          res = login.ShowDialog();
          NeedDryrun = login.NeedDryrun;
        }
        else
        {
          Logon login = new Logon();
          res = login.ShowDialog();
          NeedDryrun = login.NeedDryrun;
        }

        // Any result other than OK, including Abort or None, is treated as a cancel and ends the
        // application.
        if (res != DialogResult.OK)
        {
          // User Canceled on login means we want out too
          isLoggedIn = false;
          Util.Exit();
          this.Close();
          return;
        }
        // The flag is set before PopulateMain, so FormClosing attempts single logout even if
        // PopulateMain then closes the form.
        isLoggedIn = true;
        this.PopulateMain();
      }
      catch (System.Exception ex)
      {
        String formattedMessage = String.Format(CultureInfo.CurrentCulture, Properties.Resources.GeneralExceptionWasThrownPerformingTheLoginError, ex.Message);
        MessageBox.Show(formattedMessage, Program.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        this.Close();
      }
    }

    private void SetWelcome()
    {
      if (String.IsNullOrEmpty(Program.UserName))
      {
        lblWelcome.Text = Properties.Resources.WelcomeWithoutUser;
        return;
      }
      string welcome = String.Format(CultureInfo.CurrentCulture, Properties.Resources.WelcomeWithUser, Program.UserName);
      lblWelcome.Text = welcome;
    }

    /// <summary>
    /// The user is logged on, populate the main window.
    /// </summary>
    private void PopulateMain()
    {
      // Other code reaches this form through curMain, so it is assigned before any population step
      // that might use it.
      curMain = this;
      lblSignOut.Text = Properties.Resources.SignOut;
      this.SetWelcome();
      // Old screen data is cleared before repopulating, so stale values from a previous session or
      // domain never show after a re-login.
      ClearScreenData();

      PopulateDSFullSyncTimes();

      try
      {
        // If the configuration cannot be initialized, the console is unusable. The app exits
        // instead of showing a partial window.
        InitializeDirSyncConfiguration();
      }
      catch (Exception ex)
      {
        string message = String.Format(CultureInfo.CurrentCulture, Properties.Resources.UnableToInitializeDirSyncConfig, ex.Message);
        Logger.Instance.Error(MessageId.UnableToInitializeConfigurationMessageTrace,
            "Unable to initialize the configuration.\r\nMessage: {0}\r\nTrace: {1}", ex.Message, ex.StackTrace);
        MessageBox.Show(message, Program.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        Util.Exit();
        this.Close();
        return;
      }

      string AboutText = String.Format(CultureInfo.CurrentCulture, Properties.Resources.AmpersandAbout, Util.StringToLabel(Program.ProductName));

      this.aboutToolStripMenuItem.Text = AboutText;
      this.configAboutToolStripMenuItem.Text = AboutText;
      this.Text = Program.ProductName;
      SetMenuAndToolbar();

      // Runs last, after the menus and toolbar match the session, so the refresh acts on a fully
      // set-up form.
      RefreshInfo(ActiveServiceType);

    }

    private void Main_FormClosing(object sender, FormClosingEventArgs e)
    {
      // Trace output is flushed first, so logs survive even if the logout request below hangs or
      // fails.
      Trace.Flush();
      // if we are logged in, clean up the session
      if (isLoggedIn && Program.ConnectorSession != null && !String.IsNullOrEmpty(Program.ConnectorSession.SLORedirectURL))
      {
        try
        {
          // SLO must be done with a POST of zero length, token is in a cookie header
          HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(Program.ConnectorSession.SLORedirectURL);
          httpWebRequest.Method = "POST";
          httpWebRequest.Headers["Cookie"] = Program.SessionCookie;
          httpWebRequest.Proxy = NetworkUtil.GetSystemProxy();
          HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
          isLoggedIn = false;
        }
        catch (Exception ex)
        {
          // A logout failure is shown to the user but does not cancel the close.
          System.Windows.Forms.MessageBox.Show(String.Format(CultureInfo.CurrentCulture, Properties.Resources.UnableToLogout, ex.Message), Properties.Resources.Error, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
        }
      }
    }

    private void troubleShootingMenuItem_Click(object sender, EventArgs e)
    {
      // Flushing before the toggle keeps trace output from before and after the capture apart.
      Trace.Flush();

      if (!troubleShootingMenuItem.Checked)
      {
        DialogResult dr = MessageBox.Show(this, "Do you want to start troubleshooting?", "Troubleshooting",
            MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        if (dr == DialogResult.No)
        {
          return;
        }
        troubleShootingMenuItem.Checked = true;
        // A new sniffer is created on each start. StopNetworkSniffer clears the field, so starts
        // and stops stay paired.
        _networkSniffer = new NetworkSniffer();
        _networkSniffer.Start();
      }
      else
      {
        DialogResult dr = MessageBox.Show(this, "Do you want to stop troubleshooting?", "Troubleshooting",
            MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        if (dr == DialogResult.No)
        {
          return;
        }
        troubleShootingMenuItem.Checked = false;
        StopNetworkSniffer();
      }
      Trace.Refresh();
    }

    private void StopNetworkSniffer()
    {
      // Guards against a stop with no capture running, for example when the menu state and the
      // field differ.
      if (_networkSniffer == null)
      {
        return;
      }
      _networkSniffer.Stop();
      _networkSniffer = null;
    }


    /// <summary>
    /// Processes the Cancel All Menu Item
    /// </summary>
    private void MiSyncCancel_Click(object sender, EventArgs e)
    {
      RunBackgroundAction(UIAction.CancelSync);
    }

    private bool IsSyncTaskProcessing()
    {
      // Sync tasks are looked up on the service, not locally. On service errors this returns true,
      // so the domain switch is blocked rather than risked.
      IDirSyncContext ctx = Program.ConnectorSession.GetDirSyncContext();
      IServiceInformation info = null;
      try
      {
        info = ctx.GetServiceInformation();
      }
      catch (NoSuchOrganizationException oex)
      {
        Util.DisplayExceptionToUser(Properties.Resources.UnableToGetServiceInformation,
            Properties.Resources.NoSuchOrganizationException, oex);
        // Exit is requested, but the method still falls through to the checks below with info left
        // null.
        Util.Exit();
      }
      catch (SessionExpiredException ex)
      {
        Util.DisplayExceptionToUser(Properties.Resources.UnableToGetServiceInformation,
            Properties.Resources.SessionExpiredException, ex);
        return true;
      }
      catch (ServiceException se)
      {
        Util.DisplayExceptionToUser(Properties.Resources.UnableToGetServiceInformation,
            Properties.Resources.ServiceException, se);
        return true;
      }
      catch (System.Exception ex)
      {
        Util.DisplayExceptionToUser(Properties.Resources.UnableToGetServiceInformation,
            Properties.Resources.ExceptionMessage, ex);
        return true;
      }

      if (info!= null)
      {
        foreach (IEventInformation ei in info.EventInformation)
        {
          // Only a task still in OperationInProgress that belongs to this connector's GUID blocks
          // the switch. Other connectors' tasks are ignored.
          if (ei.Result.ReturnCode == ReturnCode.OperationInProgress && ei.ConnectorType != null && Util.IsEqual(ei.ConnectorType.Guid, ConnectorUtil.ConnectorGUID))
          {
            MessageBox.Show("There is a running sync task. You can switch domain after this sync task is finished.", "Directory Connector", MessageBoxButtons.OK, MessageBoxIcon.Information);
            return true;
          }
        }
      }
      return false;
    }
    private void switchDomainToolStripMenuItem_Click(object sender, EventArgs e)
    {
      if (MessageBox.Show("Switching domain will have to sign out and rebind domain, this connector belongs to current domain will be unregistered, connector's information will be deleted. Are you sure you want to switch domain?", "Directory Connector", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
      {
        // The order is fixed. First check that no sync is running, then unregister, then clear the
        // bound domain. Unregistering during a running sync, or clearing the domain after a failed
        // unregister, would leave the connector half-bound.
        if (IsSyncTaskProcessing())
        {
          return;
        }
        if (!Util.UnregisterConnector())
        {
          return;
        }
        // The domain is cleared before sign-out. If logout fails below, the connector stays
        // unbound while the session remains open.
        ConnectorCommonConfig.BoundDomain = string.Empty;
        DialogResult res = DialogResult.None;
        lblWelcome.Text = Properties.Resources.SigningOut;

        if (!String.IsNullOrEmpty(Program.ConnectorSession.SLORedirectURL))
        {
          try
          {
            // SLO must be done with a POST of zero length, token is in a cookie header
            HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(Program.ConnectorSession.SLORedirectURL);
            httpWebRequest.Method = "POST";
            httpWebRequest.Headers["Cookie"] = Program.SessionCookie;
            httpWebRequest.Proxy = NetworkUtil.GetSystemProxy();
            HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
            isLoggedIn = false;
            // The cookie is cleared only after SLO succeeds. Later SSO and OAuth logins pass the
            // now-empty cookie.
            Program.SessionCookie = String.Empty;
          }
          catch (Exception ex)
          {
            System.Windows.Forms.MessageBox.Show(String.Format(CultureInfo.CurrentCulture, Properties.Resources.UnableToLogout, ex.Message), Properties.Resources.Error, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            return;
          }
        }

        try
        {
          Util.SessionLogout();
        }
        catch (SessionExpiredException)
        {
        }
        catch (Exception ex)
        {
          System.Windows.Forms.MessageBox.Show(String.Format(CultureInfo.CurrentCulture, Properties.Resources.UnableToLogout, ex.Message), Properties.Resources.Error, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
          return;
        }

        // Logout don't clear the Cookies automatically
        CheckForSession();
        try
        {
          if (Program.ConnectorSession.IsFederatedSSO)
          {
            // A stored token or authorization code allows a silent re-login. The token is tried
            // before the code. If either fails, the interactive SSO dialog is used.
            if (string.IsNullOrEmpty(Program.Token) && string.IsNullOrEmpty(Program.Code))
            {
              SSOLogon login = new SSOLogon();
              this.Hide();
              res = login.ShowDialog();
            }
            else
            {
              if (!string.IsNullOrEmpty(Program.Token))
              {
                try
                {
                  Program.ConnectorSession.SSOLogin(Program.Token, Program.SessionCookie);
                  res = DialogResult.OK;
                }
                catch (System.Exception)
                {
                  SSOLogon login = new SSOLogon();
                  this.Hide();
                  res = login.ShowDialog();
                }
              }
              else if (!string.IsNullOrEmpty(Program.Code))
              {
                try
                {
                  Program.ConnectorSession.OAuthCodeLogin(Program.Code, Program.SessionCookie);
                  res = DialogResult.OK;
                }
                catch (System.Exception)
                {
                  SSOLogon login = new SSOLogon();
                  this.Hide();
                  res = login.ShowDialog();
                }
              }
            }
          }
          else
          {
            Logon login = new Logon();
            this.Hide();
            res = login.ShowDialog();
          }

          // Only a successful logon shows the form again. Otherwise the app exits, since the
          // domain is already unbound.
          if (res == DialogResult.OK)
          {
            isLoggedIn = true;
            this.Show();
            this.PopulateMain();
          }
          else
          {
            isLoggedIn = false;
            Util.Exit();
            Close();
          }
        }
        catch (System.Exception ex)
        {
          String formattedMessage = String.Format(CultureInfo.CurrentCulture, Properties.Resources.GeneralExceptionWasThrownPerformingTheLoginError, ex.Message);
          MessageBox.Show(formattedMessage, Program.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
          this.Close();
        }
      }
    }

    private void setDomainPriorityItem_Click(object sender, EventArgs e)
    {
      IList<ISyncDomain> domains = Util.GetDomains();
      // Null means the domain list could not be read. Fewer than two domains leaves nothing to
      // order.
      if (domains == null)
      {
        return;
      }
      if (domains.Count < 2)
      {
        MessageBox.Show(Properties.Resources.NoNeedToSetPriority, Program.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        return;
      }
      try
      {
        DomainPrioritySettingDialog dlg = new DomainPrioritySettingDialog(domains);
        if (dlg.ShowDialog() == DialogResult.OK)
        {
          MessageBox.Show(Properties.Resources.DomainPriorityChanged, Program.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
          this.Refresh();
        }
      }
      catch (Exception ex)
      {
        String formattedMessage = String.Format(CultureInfo.CurrentCulture, Properties.Resources.SetDomainPriorityFailed, ex.Message);
        MessageBox.Show(formattedMessage, Program.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }

    private bool ConfirmEnableDirSync()
    {
      ISyncControl control = Util.GetSyncControl();
      if (control != null)
      {
        // DeleteIsolated uses the plain confirmation. Otherwise the dialog is switched to its
        // manual-sync variant. A null control also gets the plain dialog.
        if (control.DeleteIsolated)
        {
          EnableSyncConfirm enableDirSync = new EnableSyncConfirm();
          if (enableDirSync.ShowDialog() == DialogResult.Cancel)
          {
            return false;
          }
        }
        else
        {
          EnableSyncConfirm enableDirSync = new EnableSyncConfirm();
          enableDirSync.EnableManualSync();
          if (enableDirSync.ShowDialog() == DialogResult.Cancel)
          {
            return false;
          }
          else
          {
            return true;
          }
        }
      }
      else
      {
        EnableSyncConfirm enableDirSync = new EnableSyncConfirm();
        if (enableDirSync.ShowDialog() == DialogResult.Cancel)
        {
          return false;
        }
      }

      return true;
    }

    private void SetDirSyncMode(Mode mode, String action)
    {
      try
      {
        IDirSyncContext ctx = Program.ConnectorSession.GetDirSyncContext();
        // On errors other than an expired session, execution continues to the refresh and the
        // full-sync prompt even though the mode may not have changed.
        ctx.SetServiceMode(mode);
      }
      catch (NoSuchOrganizationException oex)
      {
        Util.DisplayExceptionToUser(
            String.Format(CultureInfo.CurrentCulture, Properties.Resources.UnableToEnableDisableSynchronization, action),
            Properties.Resources.NoSuchOrganizationException, oex);
        Util.Exit();
      }
      catch (SessionExpiredException)
      {
        // An expired session returns at once, skipping both the refresh and the full-sync offer.
        return;
      }
      catch (ServiceException se)
      {
        Util.DisplayExceptionToUser(
            String.Format(CultureInfo.CurrentCulture, Properties.Resources.UnableToEnableDisableSynchronization, action),
            Properties.Resources.ServiceException, se);

      }
      catch (System.Exception ex)
      {
        Util.DisplayExceptionToUser(
            String.Format(CultureInfo.CurrentCulture, Properties.Resources.UnableToEnableDisableSynchronization, action),
            Properties.Resources.ExceptionMessage, ex);
      }

      // The refresh is delayed to give the service time to apply the new mode before the status is
      // read.
      DelayedRefresh();

      if (mode == Mode.Enabled)
      {
        if (MessageBox.Show("Synchronization has been enabled! \nWould you like to perform a full synchronization now?", "Full Synchronization",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
        {
          RunBackgroundAction(UIAction.FullSync);
        }
      }

    }
    private void Main_Shown(object sender, EventArgs e)
    {
      if (NeedDryrun)
      {
        // Runs on Shown, not in the constructor, so the prompt appears over a visible main window.
        // The dry run starts before sync is enabled, so the first bind is previewed before any
        // real synchronization.
        DryRunConfirm dryRun = new DryRunConfirm(null);
        dryRun.DryrunForFirstBind();
        if (dryRun.ShowDialog() == DialogResult.OK)
        {
          StartDryRun(true, null);

          // Automatically enable sync if in Disabled mode
          if (curDsMode == Mode.Disabled)
          {
            if (ConfirmEnableDirSync())
            {
              SetDirSyncMode(Mode.Enabled, Properties.Resources.Enable);
            }
          }
        }
      }
    }

    /// <summary>
    /// Closing code.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Managed components are released only on an explicit Dispose, not from the finalizer path.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
  }
}
