/*
 * Makes sure only one copy of the checker runs, using a named mutex keyed on the executable's file
 * name. The first copy enables visual styles and runs the tray form. Any later copy instead brings
 * another process with the same process name to the foreground, then returns.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Threading;


namespace Calranex.GarvaZo.Identity.DirSync.Update.Checker
{
    class Program
    {
        [DllImport("user32.dll")]
        private static extern int SetForegroundWindow(IntPtr windowHandle);


        [STAThread]
        static void Main()
        {
            // The mutex name is just the file name, such as "App.exe", so copies started from
            // different folders under the same file name still count as one instance.
            var file = Assembly.GetExecutingAssembly().Location;
            FileSystemInfo info = new FileInfo(file);
            string name = info.Name;

            // http://msdn.microsoft.com/en-us/library/system.threading.mutex.aspx
            bool mutexIsSingle;
            // mutexIsSingle is true only when this call created the mutex; the using block keeps
            // it held for as long as Application.Run lasts.
            using (Mutex singleton = new Mutex(true, name, out mutexIsSingle))
            {
                if (mutexIsSingle)
                {
                    // Enable visual styles for Windows Forms
                    Application.EnableVisualStyles();
                    // This must be called before any form is created, so it comes before MainGUI
                    // is constructed.
                    Application.SetCompatibleTextRenderingDefault(false);

                    // Run Application
                    Application.Run(new MainGUI());
                }
                else
                {
                    // http://stackoverflow.com/questions/11220726/trying-to-restore-maximize-a-windows-form-from-system-tray
                    Process currentProcess = Process.GetCurrentProcess();

                    // Matches by process name and skips this process's own Id; after activating
                    // the first other match, the loop stops.
                    foreach (Process otherProcess in Process.GetProcessesByName(currentProcess.ProcessName))
                    {
                        if (otherProcess.Id != currentProcess.Id)
                        {
                            SetForegroundWindow(otherProcess.MainWindowHandle);
                            break;
                        }
                    }
                }
            }
        }
    }
}
