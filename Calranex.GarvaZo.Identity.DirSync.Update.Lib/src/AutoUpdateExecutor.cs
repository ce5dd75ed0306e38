using System;
using log4net;

namespace Calranex.GarvaZo.Identity.DirSync.Update.Lib
{
    /// <summary>
    /// Runs the update phases in order without any UI, for the unattended mode. Every phase reports
    /// through a shared flag, and a failed phase stops the phases after it.
    /// </summary>
    public class AutoUpdateExecutor
    {
        private static ILog _log_ = LogManager.GetLogger(typeof(AutoUpdateExecutor));

        private bool _preStepSucceed = true;
        public UpdateUtil UpdateUtil { get; set; }

        public bool StartAutoUpdate()
        {
            // The phases are chained as one multicast delegate, and their order in the chain is
            // the run order. Stopping the service and waiting for it to exit must come before the
            // installer is started.
            Action updatePhases = () =>
            {
                UpdateUtil.Clean(WrapPhaseDoneHandler());
            };
            updatePhases += () =>
            {
                UpdateUtil.Download(null, WrapPhaseDoneHandler());
            };

            updatePhases += () =>
            {
                UpdateUtil.ExtractPackage(WrapPhaseDoneHandler());
            };
            updatePhases += () =>
            {
                UpdateUtil.CheckGUIProcess(WrapPhaseDoneHandler());
            };
            updatePhases += () =>
            {
                UpdateUtil.KillApps(WrapPhaseDoneHandler());
            };

            updatePhases += () =>
            {
                UpdateUtil.StopService(WrapPhaseDoneHandler());
            };
            updatePhases += () =>
            {
                UpdateUtil.WaitServiceExit(WrapPhaseDoneHandler(), null, 0);
            };
            updatePhases += () =>
            {
                StartFinalStep(WrapPhaseDoneHandler());
            };

            // The delegate is split into its invocation list so the flag can be checked between
            // phases. Invoking updatePhases directly would run every phase, even after a failure.
            foreach (Action _phaseTaskWithState in updatePhases.GetInvocationList())
            {
                // This relies on each phase calling its handler before it returns. A phase that
                // reports later would let the next phase start anyway.
                if (!_preStepSucceed)
                    break;

                _phaseTaskWithState.Invoke();
            }
            // A true result means every phase, including the start of the installer, reported
            // success.
            return _preStepSucceed;
        }

        /// <summary>
        /// Create a phase handler, such that a state variable 
        /// will be set when each phase is done.
        /// Subsequent phase can check this state to decide if it 
        /// should go ahead to do so.
        /// </summary>
        private OperationDoneHandler WrapPhaseDoneHandler()
        {
            return (success, message) =>
            {
                if (!success)
                {
                    _log_.ErrorFormat("Update fialed. Error: {0}", message);
                }
                _preStepSucceed = success;
            };
        }



        /// <summary>
        /// A null handler is allowed, and the result of RunUpgrade is then dropped.
        /// </summary>
        private void StartFinalStep(OperationDoneHandler aFinalStepHandler)
        {
            if (UpdateUtil.RunUpgrade(true))
            {
                if (aFinalStepHandler != null)
                {
                    aFinalStepHandler(true, null);
                }
            }
            else
            {
                if (aFinalStepHandler != null)
                {
                    aFinalStepHandler(false, "Failed to start the installation!");
                }
            }
        }
    }
}
