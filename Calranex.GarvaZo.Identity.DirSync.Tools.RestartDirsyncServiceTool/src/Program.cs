/*
 * Restarts a Windows service by stopping it, waiting, then starting it again, logging the steps
 * with log4net and progress to the console. Stopping waits for the service to report Stopped, then
 * polls for up to about a minute for its process to exit and kills any process still running under
 * that name. Starting happens only if the service is not already running. Exceptions from either
 * step are caught and logged as warnings, so the program always runs to the end.
 */
using System;
using System.Diagnostics;
using System.ServiceProcess;
using log4net;
using System.Threading;

namespace Calranex.GarvaZo.Identity.DirSync.Tools.RestartDirsyncServiceTool
{
    class Program
    {
        /// <summary>
        /// Matched without regard to case against installed service names; ServiceProcessName is
        /// the process name checked after the stop.
        /// </summary>
        static readonly String ServiceName = "CalranexDirSync";
        static readonly String ServiceProcessName = "DirSyncService";
        static readonly TimeSpan ServiceWaitTime = TimeSpan.FromSeconds(5);
        static log4net.ILog _log = LogManager.GetLogger(typeof(Program));
        static void Main(string[] args)
        {
            System.Console.WriteLine("Restart Calranex Dirsync Service");
            System.Console.WriteLine("Stop service");
            _log.Info("Restart Calranex Dirsync Service");
            // A fixed five-second pause before stopping, separate from ServiceWaitTime, which is
            // used between stop and start.
            Thread.Sleep(5000);
            SetWindowServiceStauts(false);
            System.Console.WriteLine("Wait for 5 seconds to restart service");
            Thread.Sleep(ServiceWaitTime);
            System.Console.WriteLine("Start service");
            SetWindowServiceStauts(true);
            System.Console.WriteLine("Done");
        }
        /// <summary>
        /// Stop or start Window Service.
        /// </summary>
        /// <param name="isStarted">true, Start window service; false, Stop window service.</param>
        internal static void SetWindowServiceStauts(Boolean isStarted)
        {
            // Stays true unless the polling loop finds no process by ServiceProcessName, and while
            // true it leads to the kill step.
            Boolean processStillRunning = true;
            try
            {
                // If no service matches, GetService returns null and reading Status throws, which
                // the catch logs as a warning.
                var service = GetService(ServiceName);
                if (isStarted)
                {
                    if (service.Status != ServiceControllerStatus.Running)
                    {
                        service.Start();
                        // WaitForStatus without a timeout blocks until the service reaches the
                        // state.
                        service.WaitForStatus(ServiceControllerStatus.Running);
                    }
                    _log.Info("Start dirsync service");
                }
                else
                {
                    if (service.Status == ServiceControllerStatus.Running)
                    {
                        service.Stop();
                        service.WaitForStatus(ServiceControllerStatus.Stopped);
                        DateTime dt = DateTime.Now;
                        // Polls every 500 ms; Minutes is the minutes part of the elapsed span, so
                        // the loop runs for about 60 seconds at most.
                        while ((DateTime.Now - dt).Minutes < 1)
                        {
                            if (Process.GetProcessesByName(ServiceProcessName).Length <= 0)
                            {
                                processStillRunning = false;
                                break;
                            }
                            Thread.Sleep(500);
                        }
                        if (processStillRunning)
                        {
                            // Any process still found by that name after the polling window is
                            // killed.
                            var processList = Process.GetProcessesByName(ServiceProcessName);
                            foreach (var pro in processList)
                            {
                                pro.Kill();
                            }
                        }

                        _log.Info("Stop dirsync service");
                    }
                }
                service.Close();
            }
            catch (Exception ex)
            {
                _log.Warn("Restart dirsync service fialed. " + ex.Message);
            }

        }

        /// <summary>
        /// Returns the first installed service whose name matches with ordinal, case-insensitive
        /// comparison, or null if none does.
        /// </summary>
        internal static ServiceController GetService(String serviceName)
        {
            var services = ServiceController.GetServices();
            foreach (var ser in services)
            {
                if (ser.ServiceName.Equals(serviceName, StringComparison.OrdinalIgnoreCase))
                {
                    return ser;
                }
            }
            return null;
        }
    }
}
