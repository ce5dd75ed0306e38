using System;
using System.Windows.Forms;
using Calranex.GarvaZo.Identity.ConnectorService.Management;
using Calranex.GarvaZo.Identity.ConnectorService.Management.DryRun;
using Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager.Properties;

namespace Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager
{
    /// <summary>
    /// Shown when a configuration change alters the sync scope: the changes are saved only after a dry
    /// run of the changed domain. Starting runs it through DryRun.RequestDryRun and closes with OK once
    /// it has completed; Cancel aborts the save, and Message then holds why the dry run failed.
    /// </summary>
    public partial class ConfigurationChangesConfirm : Form
    {
        private readonly ISyncDomain _domain;
        private bool _running;

        /// <param name="domain">The domain of the changed configuration.</param>
        public ConfigurationChangesConfirm(ISyncDomain domain)
        {
            InitializeComponent();
            _domain = domain;
        }

        /// <summary>
        /// Why the dry run could not be performed; empty when the user cancelled.
        /// </summary>
        public string Message { get; private set; }

        private void btnStart_Click(object sender, EventArgs e)
        {
            btnStart.Enabled = false;
            lblProgress.Text = Resources.ProcessingDryRunRequestPleaseWait;
            pictBusy.Visible = true;
            try
            {
                DryRun.ReportProgressMethod = ReportProgress;
                DryRun.DryRunResultMethod = DryRunDone;
                _running = true;
                DryRun.RequestDryRun(_domain);
            }
            catch (Exception ex)
            {
                _running = false;
                Finish(DialogResult.Cancel, ex.Message);
            }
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

        private void ConfigurationChangesConfirm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_running)
            {
                DryRun.CancelDryRun();
            }
        }
    }
}
