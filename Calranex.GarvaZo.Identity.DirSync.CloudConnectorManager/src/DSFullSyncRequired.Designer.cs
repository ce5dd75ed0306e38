namespace Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager
{
    partial class DSFullSyncRequired
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblMessage = new System.Windows.Forms.Label();
            this.btnSyncNow = new System.Windows.Forms.Button();
            this.btnSyncLater = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.Location = new System.Drawing.Point(16, 16);
            this.lblMessage.Size = new System.Drawing.Size(428, 100);
            this.lblMessage.Text = Properties.Resources.MappingChangesFullSync + "\r\n\r\n" + Properties.Resources.FullSyncNeeded;
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.TabIndex = 0;
            // 
            // btnSyncNow
            // 
            this.btnSyncNow.Location = new System.Drawing.Point(184, 130);
            this.btnSyncNow.Size = new System.Drawing.Size(85, 25);
            this.btnSyncNow.Text = Properties.Resources.SyncNow;
            this.btnSyncNow.UseVisualStyleBackColor = true;
            this.btnSyncNow.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.btnSyncNow.Name = "btnSyncNow";
            this.btnSyncNow.TabIndex = 1;
            // 
            // btnSyncLater
            // 
            this.btnSyncLater.Location = new System.Drawing.Point(275, 130);
            this.btnSyncLater.Size = new System.Drawing.Size(85, 25);
            this.btnSyncLater.Text = Properties.Resources.SaveAndSyncLater;
            this.btnSyncLater.UseVisualStyleBackColor = true;
            this.btnSyncLater.DialogResult = System.Windows.Forms.DialogResult.No;
            this.btnSyncLater.Name = "btnSyncLater";
            this.btnSyncLater.TabIndex = 2;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(366, 130);
            this.btnCancel.Size = new System.Drawing.Size(85, 25);
            this.btnCancel.Text = Properties.Resources.Cancel;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.TabIndex = 3;
            // 
            // DSFullSyncRequired
            // 
            this.AcceptButton = this.btnSyncNow;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(460, 170);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btnSyncNow);
            this.Controls.Add(this.btnSyncLater);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DSFullSyncRequired";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = Properties.Resources.AFullSyncIsRequired;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.Button btnSyncNow;
        private System.Windows.Forms.Button btnSyncLater;
        private System.Windows.Forms.Button btnCancel;
    }
}
