/*
 * Runs the update as a linked chain of UpdateFlow steps while a dialog shows the current phase and
 * a weighted progress bar. Each step's work runs on its own thread and reports through a handler
 * that returns to the UI thread and credits the step's weight. It then starts the next step, moves
 * to the done step that launches the installer, or shows the failure message and closes. The
 * Cancel button sets a flag that stops later progress and steps, then runs the current step's
 * rollback, if it has one, before closing the form.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Calranex.GarvaZo.Identity.DirSync.Update.Lib.Properties;

namespace Calranex.GarvaZo.Identity.DirSync.Update.Lib
{    
    public partial class FrmUpdateExecutor : Form
    {
        /// <summary>
        /// Relative step weights, not times; their sum becomes the progress bar's Maximum.
        /// </summary>
        private const int DURATION_CLEAN = 10;
        private const int DURATION_DOWNLOAD = 50;
        private const int DURATION_EXTRACT = 10;
        private const int DURATION_STOP_SERVICE = 10;
        private const int DURATION_SERVICE_EXIT = 200;
        private const int DURATION_KILL_APPS = 10;

        private int totalDuration;
        /// <summary>
        /// Summed weights of the finished steps; partial progress within a step is added on top
        /// without being stored.
        /// </summary>
        private int mDoneDuration;

            
        public UpdateUtil ExecutorUpdateUtil { get; set; }
        public UpdateManager CurManager { get; set; }

        UpdateFlow mCurrFlow;
        FailedFlow mFailedFlow;
        UpdateFlow mDoneFlow;
        /// <summary>
        /// Set only by the Cancel button on the UI thread; handlers and progress updates check it
        /// so late callbacks from worker threads change nothing.
        /// </summary>
        bool mCancelled;

        public FrmUpdateExecutor(UpdateUtil updateUtil, UpdateManager manager)
        {
            InitializeComponent();
            ExecutorUpdateUtil = updateUtil;
            CurManager = manager;    
        }

        private void FrmUpdateExecutor_Load(object sender, EventArgs e)
        {
            Thread trd = new Thread(new ThreadStart(StartUpdate));
            trd.Start();
        }

        public void StartUpdate()
        {
            ConstructUpdateFlows();
            mDoneDuration = 0;
            PlayFlow();
        }

        private void ConstructUpdateFlows()
        {
            // This flow is never made current; only its FailedAction is used, to show the error in
            // a stop box and close the form.
            mFailedFlow = new FailedFlow
            {
                Last = true,
                Phase = Resources.UpdateFailed,
                FailedAction = (message) => UpdateGUIwithMessage(message)
            };

            // Made current after the last chained step. Its Action launches the installer on the
            // UI thread and never calls a phase-done handler, so the chain stops here.
            mDoneFlow = new UpdateFlow
            {
                Last = true,
                Phase = Resources.StartUpgrade,
                Action = () => InvokeMethodInGuiThread(StartFinalStep4SuccessIGT),
                Cancel = () => UpdateUtil.StartService(),
                CancelDetail = Resources.RestartService
            };

            UpdateFlow CleanFlow = new UpdateFlow
            {
                Phase = Resources.CleanPreStuff,
                Duration = DURATION_CLEAN,
                Action = () => ExecutorUpdateUtil.Clean(WrapPhaseDoneHandler(null))
            };

            UpdateFlow downloadFlow = new UpdateFlow()
            {
                Phase = Resources.DownloadPackage,
                Duration = DURATION_DOWNLOAD,
                Action = () => ExecutorUpdateUtil.DownloadAsync(WhenProgressChanged, WrapPhaseDoneHandler(null)),
                Cancel = () => ExecutorUpdateUtil.CancelDownloadAsync()
            };

            UpdateFlow extractFlow = new UpdateFlow()
            {
                Phase = Resources.ExtractPackage,
                Duration = DURATION_EXTRACT,
                Action = () => ExecutorUpdateUtil.ExtractPackage(WrapPhaseDoneHandler(null))
            };

            UpdateFlow stopServiceFlow1 = new UpdateFlow()
            {
                Phase = Resources.StopService,
                Duration = DURATION_STOP_SERVICE,
                Action = () => ExecutorUpdateUtil.StopService(WrapPhaseDoneHandler(null)),
                Cancel = () => UpdateUtil.StartService(),
                CancelDetail = Resources.RestartService
            };

            UpdateFlow stopServiceFlow2 = new UpdateFlow()
            {
                Phase = Resources.StopService,
                PhaseDetail = string.Format(Resources.WaitServiceExit, 45),
                Duration = DURATION_SERVICE_EXIT,
                Action = () => ExecutorUpdateUtil.WaitServiceExit(WrapPhaseDoneHandler(null), WhenProgressChanged, 45),
                Cancel = () => UpdateUtil.StartService(),
                CancelDetail = Resources.RestartService
            };

            UpdateFlow killAppsFlow = new UpdateFlow()
            {
                Phase = Resources.KillRunningApps,
                Duration = DURATION_KILL_APPS,
                Action = () => ExecutorUpdateUtil.KillApps(WrapPhaseDoneHandler(null)),
                Cancel = () => UpdateUtil.StartService(),
                CancelDetail = Resources.RestartService
            };

            // killAppsFlow keeps Next null, so its success falls through to mDoneFlow.
            CleanFlow.Next = downloadFlow;
            downloadFlow.Next = extractFlow;
            extractFlow.Next = stopServiceFlow1;
            stopServiceFlow1.Next = stopServiceFlow2;
            stopServiceFlow2.Next = killAppsFlow;

            mCurrFlow = CleanFlow;

            CalcTotalDuration();
        }

        private void CalcTotalDuration()
        {
            // Walks the Next links from the first step. Example: 10 + 50 + 10 + 10 + 200 + 10 =
            // 290; mDoneFlow is not linked, so it adds nothing.
            int total = mCurrFlow.Duration;
            UpdateFlow next = mCurrFlow;
            while (next.Next != null)
            {
                next = next.Next;
                total += next.Duration;
            }

            this.totalDuration = total;
        }

        private void PlayFlow()
        {
            // Labels change on the UI thread, but the step's Action gets its own thread so
            // blocking work does not freeze the dialog.
            InvokeMethodInGuiThread(() =>
            {
                SetPhaseIGT(mCurrFlow.Phase, mCurrFlow.PhaseDetail);
                //start new thread to do the job
                new Thread(() => mCurrFlow.Action()).Start();
            });
        }

        private OperationDoneHandler WrapPhaseDoneHandler(OperationDoneHandler aWrappedHandler)
        {
            return ((success, message) =>
            {
                // Steps call this from worker threads; marshalling here keeps mCurrFlow,
                // mDoneDuration and the labels on the UI thread, in order with the Cancel click.
                InvokeMethodInGuiThread(() =>
                {
                    if (mCancelled)
                    {
                        return;
                    }

                    // The full step weight is credited on success or failure, replacing whatever
                    // partial value the bar showed.
                    UpdateProgress4PhaseDoneIGT(mCurrFlow.Duration);

                    String message4UI = success ? Resources.Done : message;
                    SetPhaseIGT(mCurrFlow.Phase, message4UI);

                    if (aWrappedHandler != null)
                    {
                        aWrappedHandler(success, message);
                    }

                    if (mCancelled)
                    {
                        return;
                    }

                    if (success)
                    {
                        // This reassignment is what advances the chain; PlayFlow then shows and
                        // starts the new current step.
                        mCurrFlow = mCurrFlow.Next != null ? mCurrFlow.Next : mDoneFlow;
                        PlayFlow();
                    }

                    // On failure the upgrade is marked not completed, and the failed flow's
                    // callback shows the message and closes the form.
                    if (!success && mFailedFlow != null)
                    {
                        CurManager.CompleteUpgrade(false);
                        mFailedFlow.FailedAction(message);
                    }
                });
            });
        }

        private Action WrapCancelHandler(Action aHandler)
        {
            return (() =>
            {
                SetPhaseIGT(Resources.RollbackChange, mCurrFlow.CancelDetail);
                new Thread(() =>
                {
                    aHandler();
                    Callback4CancelActionIGT();
                }).Start();
            });
        }

        //"doCancel" in a in-progress step
        private void DoCancelActionIGT()
        {
            // Clean and extract have no Cancel, so cancelling then just closes the form; other
            // steps run their rollback on a worker thread and close afterward on the UI thread.
            if (mCurrFlow.Cancel == null)
            {
                Close();
                Dispose();
            }
            else
            {
                SetPhaseIGT(Resources.RollbackChange, mCurrFlow.CancelDetail);

                new Thread(() =>
                {
                    mCurrFlow.Cancel();
                    InvokeMethodInGuiThread(Callback4CancelActionIGT);
                }).Start();
            }
        }

        private void Callback4CancelActionIGT()
        {
            Close();
            Dispose();
        }

        private void StartFinalStep4SuccessIGT()
        {
            SetPhaseIGT(Resources.StartUpgrade, "");
            // Saved before the installer starts, because success exits the application right away.
            ExecutorUpdateUtil.SaveLatestUpdateInfo(CurManager);
            if (ExecutorUpdateUtil.RunUpgrade(false))
            {
                Application.Exit();
            }
            else
            {
                CurManager.CompleteUpgrade(false);
                StartFinalStep4FailureIGT("Failed to start the installation!");
            }
        }

        private void StartFinalStep4FailureIGT(string msg)
        {
            MessageBox.Show(this, msg);
            Close();
            Dispose();
        }

        private void WhenProgressChanged(int total, int curr)
        {
            // Clamping caps the step's share at its weight. Example: download weight 50 with 3 of
            // 4 units read adds (int)(0.75 * 50) = 37 to the finished total.
            curr = Math.Min(total, curr);
            UpdateProgress4PhaseInProgress((int)(curr * 1.0 / total * mCurrFlow.Duration));
        }

        private void SetPhaseIGT(string phase, string phaseDetail)
        {
            lblPhase.Text = phase;
            lblPhaseDetail.Text = phaseDetail;
        }

        private void UpdateProgress4PhaseDoneIGT(int percentage4phase)
        {
            // Clamped because setting ProgressBar.Value above Maximum throws.
            mDoneDuration += percentage4phase;
            mDoneDuration = Math.Min(totalDuration, mDoneDuration);
            UpdateProgressIGT(mDoneDuration);
        }

        private void UpdateProgress4PhaseInProgress(int percentageInPhase)
        {
            // Not stored, so when the step finishes its partial value is replaced by the full
            // weight rather than added twice.
            int currPercentage = mDoneDuration + percentageInPhase;
            currPercentage = Math.Min(totalDuration, currPercentage);

            // Progress callbacks arrive on worker threads, hence the marshal.
            InvokeMethodInGuiThread(() =>
            {
                UpdateProgressIGT(currPercentage);
            });
        }

        private void UpdateProgressIGT(int current)
        {
            if (mCancelled)
            {
                return;
            }
            // Maximum is set before Value on each update so Value stays in range.
            downloadProgressBar.Maximum = totalDuration;
            downloadProgressBar.Value = current;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult result = MessageBox.Show(this, Resources.CancelUpgradeProcess,
                    Constants.TITLE, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == DialogResult.Yes)
            {
                // Set before the rollback starts so any phase-done or progress callback arriving
                // afterward is ignored.
                mCancelled = true;
                btnCancel.Enabled = false;
                DoCancelActionIGT();
            }
        }

        private void InvokeMethodInGuiThread(Action action)
        {
            if (this.InvokeRequired)
            {
                // Invoke is synchronous, so the calling worker waits until the action has run on
                // the UI thread.
                Invoke(new MethodInvoker(action));
            } 
            else
            {
                action();
            }
        }

        private void UpdateGUIwithMessage(string message)
        {
            Action<string> action = null;
            if (this.InvokeRequired)
            {
                if (action == null)
                {
                    action = s =>
                    {
                        MessageBox.Show(this, s, Constants.TITLE, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        Close();
                        Dispose();
                    };
                }
                Invoke(action, new Object[] { message });
            }
            else
            {
                MessageBox.Show(this, message, Constants.TITLE, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                Close();
                Dispose();
            }
        }
        
    }
}
