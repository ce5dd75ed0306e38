/*
 * Starts the diagnostic tool by setting up Windows Forms rendering and showing the Main form until
 * it closes.
 */
using System;
using System.Windows.Forms;

namespace Calranex.GarvaZo.Identity.DirSync.Tools.DirSyncDiagnosticTool {
    static class Program {

        [STAThread]
        static void Main() {
            Application.EnableVisualStyles();
            // Must be called before any window is created, so it comes before Run.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Main());
        }
    }
}
