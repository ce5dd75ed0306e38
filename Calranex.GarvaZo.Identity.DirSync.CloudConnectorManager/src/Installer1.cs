/*
 * Installer found by setup through RunInstaller. Before uninstall it reads the UILevel parameter
 * and, only for setups with a user interface, shows the unregister dialog if a connector is
 * registered.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.DirectoryServices;

namespace Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager
{
    [RunInstaller(true)]
    public class Installer1 : System.Configuration.Install.Installer
    {
        private const string ForestFunctionAttr = "forestFunctionality";

        private System.ComponentModel.IContainer components;

        public Installer1()
        {
            InitializeComponent();
        }

        protected override void OnBeforeUninstall(IDictionary savedState)
        {
            // A missing UILevel converts to 0 and suppresses the dialog; text that is not a number
            // or exceeds Int16 throws and falls back to 5, which shows it.
            string uiLevelStr = Context.Parameters["UILevel"];
            int uilevel;
            try
            {
                uilevel = Convert.ToInt16(uiLevelStr);
            }
            catch (Exception)
            {
                uilevel = 5;
            }

            // Only call UnregisterConnector when the installer shows a user interface
            if (uilevel > 2)
            {
                UnregisterConnector unreg = new UnregisterConnector();
                if (unreg.IsConnectorRegistered())
                    unreg.ShowDialog();
            }
            // Runs only after the dialog closes, because ShowDialog blocks.
            base.OnBeforeUninstall(savedState);
        }

        protected override void OnBeforeInstall(IDictionary savedState)
        {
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

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
