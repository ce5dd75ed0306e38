/*
 * Entry point and process-wide state for the connector manager. Main takes a named mutex built
 * from the executable's file name. The first process runs the Main form; a later one instead finds
 * another process with the same executable that has a main window, restores it if it is minimized
 * and brings it to the front. Static properties hold the session values and the connector session
 * shared across forms, plus one IConnectorManager created at type initialization, which
 * ResetConnectorManager replaces.
 */
namespace Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Security.Principal;
    using System.Threading;
    using System.Windows.Forms;

    using Calranex.GarvaZo.Identity.DirSync.Common;
    using Calranex.GarvaZo.Identity.ConnectorService.Management;
    using Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager.Properties;


    [CLSCompliant(true)]
    public static class Program
    {
        #region variables

        private static string orgName;
        private static string token;
        private static string code;
        private static string sessionCookie;
        private static string userName;

        private static IConnectorSession connectorSession;

        private static bool exiting = false;

        /// <summary>
        /// Created when the Program type initializes, before any form runs; Manager has no setter,
        /// so ResetConnectorManager is the only way to replace it.
        /// </summary>
        private static IConnectorManager manager = ConnectorManagerFactory.Create();
        #endregion

        #region Properities

        public static bool Exiting
        {
            get { return Program.exiting; }
            set { Program.exiting = value; }
        }

        public static string ProductName
        {
            get
            {
                return Resources.CloudConnectorManagerName;
            }
        }

        public static string OrgName
        {
            get { return Program.orgName; }
            set { Program.orgName = value; }
        }

        public static string Token
        {
            get { return Program.token; }
            set { Program.token = value; }
        }

        public static string Code
        {
            get { return Program.code; }
            set { Program.code = value; }
        }

        public static string SessionCookie
        {
            get { return Program.sessionCookie; }
            set { Program.sessionCookie = value; }
        }

        public static string UserName
        {
            get
            {
                return userName;
            }
            set
            {
                userName = value;
            }
        }

        [CLSCompliant(false)]
        public static IConnectorSession ConnectorSession
        {
            get
            {
                return Program.connectorSession;
            }

            set
            {
                Program.connectorSession = value;
            }
        }

        [CLSCompliant(false)]
        public static IConnectorManager Manager
        {
            get
            {
                return Program.manager;
            }
        }

        #endregion

        [STAThread]
        public static void Main()
        {
            // Only one instance is allowed; the assembly file name is used as the mutex name.
            string appName = Assembly.GetExecutingAssembly().Location;
            FileSystemInfo file = new FileInfo(appName);
            // Only the file name goes into the mutex name, so two copies with the same file name
            // in different folders still block each other.
            string mutexName = file.Name;
            bool createdNew = true;
            // The using block keeps the mutex alive for the whole Application.Run call; createdNew
            // is false when another process already holds a mutex with this name.
            using (Mutex mutex = new Mutex(true, mutexName, out createdNew))
            {
                if (createdNew)
                {
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    Application.Run(new Main());
                }
                else
                {
                    SwitchToCurrentInstance();
                }
            }
        }

        /// <summary>
        /// Callers that already took a reference from Manager keep using the old instance; only
        /// later reads of Manager see the new one.
        /// </summary>
        public static void ResetConnectorManager()
        {
            manager = ConnectorManagerFactory.Create();
        }

        /// <summary>
        /// Scans processes with this process name, skipping the current one, and returns the main
        /// window of the first one whose main module path matches this executable and whose window
        /// handle is non-zero. It returns IntPtr.Zero if no such process is found.
        /// </summary>
        private static IntPtr GetCurrentInstanceWindowHandle()
        {
            IntPtr hWnd = IntPtr.Zero;
            Process process = Process.GetCurrentProcess();
            Process[] processes = Process.GetProcessesByName(process.ProcessName);

            foreach (Process startedProcess in processes)
            {
                if (startedProcess.Id != process.Id)
                {
                    if (startedProcess.MainModule.FileName == process.MainModule.FileName)
                    {
                        if(startedProcess.MainWindowHandle != IntPtr.Zero)
                        {
                            hWnd = startedProcess.MainWindowHandle;
                            break;
                        }
                    }
                }
            }

            return hWnd;
        }

        [DllImport("User32")]
        private static extern int ShowWindow(IntPtr hWnd, int showType);

        [DllImport("User32")]
        private static extern int SetForegroundWindow(IntPtr hWnd);

        [DllImport("User32")]
        private static extern int IsIconic(IntPtr hWnd);

        /// <summary>
        /// Does nothing when no other instance window is found, so the second process simply exits
        /// after Main returns.
        /// </summary>
        private static void SwitchToCurrentInstance()
        {
            IntPtr hWnd = GetCurrentInstanceWindowHandle();
            if (hWnd != IntPtr.Zero)
            {
                //for minimized window
                if (IsIconic(hWnd) != 0)
                {
                    // IsIconic returns nonzero for a minimized window, which is restored before
                    // SetForegroundWindow brings it forward.
                    ShowWindow(hWnd, SWRESTORE);
                }
                SetForegroundWindow(hWnd);
            }
        }

        /// <summary>
        /// Show command passed to ShowWindow to restore a minimized window to its previous size and
        /// position.
        /// </summary>
        private const int SWRESTORE = 9;
    }
}
