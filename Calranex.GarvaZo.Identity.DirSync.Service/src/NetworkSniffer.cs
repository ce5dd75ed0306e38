/*
 * Runs a network capture for a limited time. The constructor records the requested process IDs and
 * logs them; any positive ID clears _captureAll. Start turns capture on through
 * TroubleShootingSwitch and arms a one-shot five-minute timer. Calling Start again while a timer
 * exists only replaces the timer, which extends the window without starting capture a second time.
 * Stop, whether called directly or by the timer, drops the timer, stops capture and closes the
 * writer.
 */
using System;
using System.IO;
using Calranex.GarvaZo.Identity.CloudConnector.Common;
using System.Collections.Generic;
using System.Linq;
using System.Timers;

namespace Calranex.GarvaZo.Identity.DirSync.Service
{
    class NetworkSniffer
    {
        private const string Separator = "------------------------------------------------------------------";
        private const string Separator2 = "==================================================================";
        private const int PORT = 18909;

        private HashSet<int> _capturedProcIds; // process IDs to capture
        private bool _captureAll; // true unless a positive process ID is given
        private StreamWriter _sw;
        private Timer _timer;

        /// <param name="procId">Set it to -1 to capture all</param>
        public NetworkSniffer(int procId, StreamWriter sw)
            : this(new[] { procId }, sw)
        { }

        public NetworkSniffer(int[] procIds, StreamWriter sw)
        {
            _capturedProcIds = new HashSet<int>();
            _captureAll = true;

            var strings = new string[procIds.Length];
            var idx = 0;
            foreach (var procId in procIds)
            {
                _capturedProcIds.Add(procId);
                strings[idx++] = "" + procId;
                if (procId > 0)
                    _captureAll = false;
            }

            _sw = sw;

            Logger.Instance.Info(MessageId.Operational, "Capture processes '{0}'", String.Join(", ", strings));
        }

        /// <summary>
        /// Starts the capture through TroubleShootingSwitch; it stops again after a timeout.
        /// </summary>
        public void Start()
        {
            if (_timer != null)
            {
                Logger.Instance.Info(MessageId.Operational, "No need to start network sniffer since it's running.");
                // The old timer is disabled, not disposed, and a fresh one replaces it, so the
                // five minutes restart from now.
                _timer.Enabled = false;
                StartAnotherRoundTimer();
                return;
            }
            StartAnotherRoundTimer();
            TroubleShootingSwitch.StartCapture();

            Logger.Instance.Info(MessageId.Operational, "Network sniffer started");
        }

        private void StartAnotherRoundTimer()
        {
            // 5 * 60 * 1000 ms is five minutes; with AutoReset false the timer fires only once.
            _timer = new Timer(5 * 60 * 1000);
            _timer.Elapsed += Timer_Elapsed;
            _timer.AutoReset = false;
            _timer.Enabled = true;
        }

        public void Stop()
        {
            if (_timer != null)
            {
                _timer.Enabled = false;
                _timer = null;
            }
            Logger.Instance.Info(MessageId.Operational, "Network sniffer stopped");
            TroubleShootingSwitch.StopCapture();

            if (_sw != null)
            {
                try
                {
                    // Close errors are swallowed, so Stop completes after capture is already off.
                    _sw.Close();
                }
                catch (Exception)
                {
                    // ignored
                }
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread, since no SynchronizingObject is set.
        /// </summary>
        private void Timer_Elapsed(object source, ElapsedEventArgs e)
        {
            Logger.Instance.Info(MessageId.Operational, "Stop network sniffer due to timeout");
            Stop();
        }
    }
}
