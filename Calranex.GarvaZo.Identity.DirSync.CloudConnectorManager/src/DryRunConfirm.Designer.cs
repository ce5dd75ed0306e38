namespace Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager
{
    partial class DryRunConfirm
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
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblMessage = new System.Windows.Forms.Label();
            this.lblProgress = new System.Windows.Forms.Label();
            this.pictBusy = new System.Windows.Forms.PictureBox();
            this.btnStart = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictBusy)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblTitle.Location = new System.Drawing.Point(16, 16);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = Properties.Resources.ConfirmDryRunQuestion;
            // 
            // lblMessage
            // 
            this.lblMessage.Location = new System.Drawing.Point(16, 44);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(400, 60);
            this.lblMessage.TabIndex = 1;
            this.lblMessage.Text = Properties.Resources.DryRunCanTakeALongTime;
            // 
            // lblProgress
            // 
            this.lblProgress.Location = new System.Drawing.Point(44, 112);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(372, 32);
            this.lblProgress.TabIndex = 2;
            // 
            // pictBusy
            // 
            this.pictBusy.Image = Resource.Cloud_S;
            this.pictBusy.Location = new System.Drawing.Point(16, 112);
            this.pictBusy.Name = "pictBusy";
            this.pictBusy.Size = new System.Drawing.Size(20, 20);
            this.pictBusy.TabIndex = 3;
            this.pictBusy.TabStop = false;
            this.pictBusy.Visible = false;
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(240, 152);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(85, 25);
            this.btnStart.TabIndex = 4;
            this.btnStart.Text = Properties.Resources.DryRun;
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(331, 152);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 25);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = Properties.Resources.Cancel;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // DryRunConfirm
            // 
            this.AcceptButton = this.btnStart;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(432, 192);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.lblProgress);
            this.Controls.Add(this.pictBusy);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DryRunConfirm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = Properties.Resources.ConfirmDryRun;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DryRunConfirm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.pictBusy)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        protected System.Windows.Forms.Label lblTitle;
        protected System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.Label lblProgress;
        private System.Windows.Forms.PictureBox pictBusy;
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.Button btnCancel;
    }
}
