/*
 * Shows a small waiting dialog while a background thread asks UpdateUtil for the newest version.
 * Back on the UI thread it then either reports the connector is current, lets the user decline, or
 * passes the download URL on and opens FrmUpdateExecutor modally. After the check, every path ends
 * by closing and disposing this form, and Cancel closes it even while the request is still
 * running.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Calranex.GarvaZo.Identity.DirSync.Update.Lib.Properties;

namespace Calranex.GarvaZo.Identity.DirSync.Update.Lib
{    
    public partial class FrmCheckUpdates : Form
    {
        public UpdateUtil CheckUpdateUtil { get; set; }
        public UpdateManager CurManager { get; set; }
        public FrmCheckUpdates(UpdateUtil updateutil)
        {
            InitializeComponent();
            CheckUpdateUtil = updateutil;
        }

        private void FrmCheckUpdates_Load(object sender, EventArgs e)
        {
            StartToCheckUpdate();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
            Dispose();
        }

        /// <summary>
        /// 开始检查升级
        /// </summary>
        public void StartToCheckUpdate()
        {
            // RequestForNewVersion blocks, so it runs off the UI thread; Load calls this, so the
            // check starts as the form opens.
            Thread trd = new Thread(new ThreadStart(CheckUpdate));
            trd.Start();
        }

        /// <summary>
        /// 检查是否有新版本
        /// </summary>
        public void CheckUpdate() 
        {
            MethodInvoker mi = null;
            Thread.Sleep(1000);
            CurManager = CheckUpdateUtil.RequestForNewVersion(true);
            // Cancel may have closed and disposed the form during the request; the result is then
            // dropped.
            if (IsDisposed)
            {
                return;
            }
            if (this.InvokeRequired)
            {
                if (mi == null)
                {
                    mi = () =>
                    {                        
                        if (!IsDisposed)
                        {
                            StartUpdate(CurManager);
                        }
                    };
                }
                // If the handle is destroyed between the IsDisposed check and Invoke, Invoke
                // throws; that is ignored only when the form is by then disposed.
                try
                {
                    Invoke(mi);
                }
                catch (InvalidOperationException)
                {
                    if (!IsDisposed)
                    {
                        throw;
                    }
                }
            }
            else
            {
                StartUpdate(CurManager);
            }            
        }

        private void StartUpdate(UpdateManager manager)
        {
            Hide();

            if (!manager.NeedUpgrade)
            {
                MessageBox.Show(this, Resources.ConnectorUptoDate, Constants.TITLE,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                CloseSelf();
                return;
            }

            DialogResult result = MessageBox.Show(this, Resources.NewVersionAvailable,
                    Constants.TITLE, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == DialogResult.No)
            {
                CloseSelf();
                return;
            }

            CheckUpdateUtil.DownloadUrl_ = manager.DownloadUrl;
            CheckUpdateUtil.DeleteLatestUpdateInfo();
            FrmUpdateExecutor frmUpdateExecutor = new FrmUpdateExecutor(CheckUpdateUtil, CurManager);
            // ShowDialog blocks until the executor form closes; only then does this form close.
            frmUpdateExecutor.ShowDialog();

            CloseSelf();
        }

        private void CloseSelf() 
        {
            Close();
            Dispose();
        }
    }
}
