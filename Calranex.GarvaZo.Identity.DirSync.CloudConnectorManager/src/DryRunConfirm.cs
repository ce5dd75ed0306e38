using System;
using System.Windows.Forms;
using Calranex.GarvaZo.Identity.ConnectorService.Management;
using Calranex.GarvaZo.Identity.ConnectorService.Management.DryRun;
using Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager.Properties;

namespace Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager
{
    /// <summary>
    /// Asks whether to start a dry run and, when the user agrees, runs it through DryRun.RequestDryRun.
    /// The dialog closes with OK once the dry run has completed, so the caller can show its results;
    /// it closes with Cancel when the user cancels or the dry run fails, and Message then holds why.
    /// </summary>
    public partial class DryRunConfirm : Form
    {
        private readonly IDirSyncConfiguration _config;
        private bool _running;

        /// <param name="config">The configuration whose domain is dry run; null for the one saved in the cloud.</param>
        public DryRunConfirm(IDirSyncConfiguration config)
        {
            InitializeComponent();
            _config = config;
        }

        /// <summary>
        /// Why the dry run could not be performed; empty when the user cancelled.
        /// </summary>
        public string Message { get; private set; }

        /// <summary>
        /// Worded for a dry run after the delete flag of mismatched objects was changed.
        /// </summary>
        public void DryrunForDeleteFlag()
        {
            lblMessage.Text = Resources.RecommendAnotherDryRunForDeleteMismatch;
        }

        /// <summary>
        /// Worded for a dry run before synchronization is enabled.
        /// </summary>
        public void DryRunForSyncEnabled()
        {
            lblMessage.Text = Resources.SyncEnabledDryRunRecommended;
        }

        /// <summary>
        /// Worded for the dry run after a domain is first bound.
        /// </summary>
        public void DryrunForFirstBind()
        {
            lblMessage.Text = Resources.RecommendFirstDryRun;
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            btnStart.Enabled = false;
            lblProgress.Text = Resources.ProcessingDryRunRequestPleaseWait;
            pictBusy.Visible = true;
            try
            {
                ISyncDomain domain = DomainToRun();
                DryRun.ReportProgressMethod = ReportProgress;
                DryRun.DryRunResultMethod = DryRunDone;
                _running = true;
                DryRun.RequestDryRun(domain);
            }
            catch (Exception ex)
            {
                _running = false;
                Finish(DialogResult.Cancel, ex.Message);
            }
        }

        /// <summary>
        /// The domain the dry run is requested for: the first domain of the configuration.
        /// </summary>
        protected virtual ISyncDomain DomainToRun()
        {
            IDirSyncConfiguration config = _config ?? Program.ConnectorSession.GetDirSyncContext().GetConfiguration();
            return config.Domains[0];
        }

        private void ReportProgress(string message)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new ReportProgress(ReportProgress), message);
                return;
            }
            lblProgress.Text = message;
        }

        private void DryRunDone(DryRunState state, string msg)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new DryRunReturn(DryRunDone), state, msg);
                return;
            }
            _running = false;
            if (state == DryRunState.Success)
            {
                Finish(DialogResult.OK, null);
            }
            else if (state == DryRunState.Cancelled)
            {
                Finish(DialogResult.Cancel, null);
            }
            else if (state == DryRunState.ServiceNotRunning)
            {
                Finish(DialogResult.Cancel, Resources.ServiceIsNotRunning);
            }
            else
            {
                Finish(DialogResult.Cancel, msg ?? state.ToString());
            }
        }

        private void Finish(DialogResult result, string message)
        {
            DryRun.ReportProgressMethod = null;
            DryRun.DryRunResultMethod = null;
            pictBusy.Visible = false;
            Message = message;
            DialogResult = result;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // A running dry run is cancelled; its completion then closes the dialog.
            if (_running)
            {
                btnCancel.Enabled = false;
                DryRun.CancelDryRun();
                return;
            }
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void DryRunConfirm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_running)
            {
                DryRun.CancelDryRun();
            }
        }
    }
}
