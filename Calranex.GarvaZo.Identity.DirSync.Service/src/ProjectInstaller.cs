/*
 * Installs the DirSync service and lets the person running setup choose its account.
 * InitializeComponent sets up a process installer with LocalSystem and an automatically started
 * service. OnBeforeInstall then shows a modal account dialog that writes the chosen account into
 * that same process installer before the base install runs.
 */
using System;
using System.ServiceProcess;
using System.Configuration.Install;
using System.ComponentModel;
using System.Diagnostics;
using Calranex.GarvaZo.Identity.CloudConnector.Common;
using Calranex.GarvaZo.Identity.DirSync.Common;
using Calranex.GarvaZo.Identity.DirSync.Service.UiForInstall;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
namespace Calranex.GarvaZo.Identity.DirSync.Service
{
    [RunInstaller(true)]
    public partial class ProjectInstaller : Installer
    {
        private const String CLOUDCONNECTORCOMMON_DLL_CONFIG_FILE_TAG = "CloudConnectorCommon.dll.config";
        private const String SETUP_INI_FILE_TAG = "setup.ini";
        private const String BIN_FOLDER_TAG = "bin";
        //[MODIFY FOR EVERY SERVICE]
        private const String DEFAULT_CLOUD_CONNECTOR_SERVICE = "https://sync.example/SynchronizationService-v1_0/?orgId=GLOBAL";

        private EventLogInstaller dirSyncServiceEventLogInstaller;
        private string SetupDirectory;

        public ProjectInstaller()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Asks for the account the service runs under before the install writes it.
        /// </summary>
        protected override void OnBeforeInstall(System.Collections.IDictionary savedState)
        {
            // The dialog holds the process installer and sets its Account when OK is clicked;
            // closing the dialog any other way keeps the LocalSystem default.
            using (var dialog = new SelectAccountType { ServiceProcessInstaller = dirSyncServiceProcessInstaller })
            {
                dialog.ShowDialog();
            }
            base.OnBeforeInstall(savedState);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
