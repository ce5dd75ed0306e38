namespace Calranex.GarvaZo.Identity.DirSync.Service
{
    partial class ProjectInstaller
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.dirSyncServiceProcessInstaller = new System.ServiceProcess.ServiceProcessInstaller();
            this.dirSyncServiceInstaller = new System.ServiceProcess.ServiceInstaller();
            // 
            // dirSyncServiceProcessInstaller
            // 
            this.dirSyncServiceProcessInstaller.Account = System.ServiceProcess.ServiceAccount.LocalSystem;
            this.dirSyncServiceProcessInstaller.Password = null;
            this.dirSyncServiceProcessInstaller.Username = null;
            // 
            // dirSyncServiceInstaller
            // 
            this.dirSyncServiceInstaller.Description = "Calranex DirSync Connector Service";
            this.dirSyncServiceInstaller.DisplayName = "Calranex DirSync Service";
            this.dirSyncServiceInstaller.ServiceName = "CalranexDirSync";
            this.dirSyncServiceInstaller.StartType = System.ServiceProcess.ServiceStartMode.Automatic;
            // 
            // ProjectInstaller
            // 
            this.Installers.AddRange(new System.Configuration.Install.Installer[] {
            this.dirSyncServiceProcessInstaller,
            this.dirSyncServiceInstaller});
        }

        private System.ServiceProcess.ServiceProcessInstaller dirSyncServiceProcessInstaller;
        private System.ServiceProcess.ServiceInstaller dirSyncServiceInstaller;
    }
}
