/*
 * Modal installer form that writes the chosen service account, LocalSystem by default or User,
 * into the ServiceProcessInstaller it is given, then closes with OK.
 */
using System;
using System.ServiceProcess;
using System.Windows.Forms;

namespace Calranex.GarvaZo.Identity.DirSync.Service.UiForInstall
{
    public partial class SelectAccountType : Form
    {
        public SelectAccountType()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Must be set before OK is clicked, because the click handler dereferences it.
        /// </summary>
        internal ServiceProcessInstaller ServiceProcessInstaller { private get; set; }

        private void button1_Click(object sender, EventArgs e)
        {
            if (rbAccountLocalSystem.Checked)
            {
                ServiceProcessInstaller.Account = ServiceAccount.LocalSystem;
            }
            else
            {
                ServiceProcessInstaller.Account = ServiceAccount.User;
            }

            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
