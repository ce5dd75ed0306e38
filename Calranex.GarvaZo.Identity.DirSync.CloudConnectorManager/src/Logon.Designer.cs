namespace Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager
{
    partial class Logon
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox txtUserName;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Label lblUserName;
        private System.Windows.Forms.Label lblPassword2;
        private System.Windows.Forms.Button btnLogon;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ErrorProvider errProvider;
        private System.Diagnostics.EventLog eventLog;
        private System.Windows.Forms.Label lblServiceAddr;
        private System.Windows.Forms.Label lblCopyright;
        private System.Windows.Forms.TextBox tbCloudUrl;
        private GradientPanel.GradientPanel pnlTitle;
        private System.Windows.Forms.PictureBox pictBusy;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.PictureBox pictLogo;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lbTitle;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Logon));
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.lblUserName = new System.Windows.Forms.Label();
            this.lblPassword2 = new System.Windows.Forms.Label();
            this.btnLogon = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.errProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.eventLog = new System.Diagnostics.EventLog();
            this.lblServiceAddr = new System.Windows.Forms.Label();
            this.lblCopyright = new System.Windows.Forms.Label();
            this.tbCloudUrl = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pnlTitle = new GradientPanel.GradientPanel();
            this.lbTitle = new System.Windows.Forms.Label();
            this.pictBusy = new System.Windows.Forms.PictureBox();
            this.lblTitle = new System.Windows.Forms.Label();
            this.pictLogo = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.eventLog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.pnlTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictBusy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // txtUserName
            // 
            this.txtUserName.Font = new System.Drawing.Font("Arial", 8.25F);
            this.txtUserName.Location = new System.Drawing.Point(10, 141);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(365, 20);
            this.txtUserName.TabIndex = 1;
            this.txtUserName.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnKeyUp);
            // 
            // txtPassword
            // 
            this.txtPassword.Font = new System.Drawing.Font("Arial", 8.25F);
            this.txtPassword.Location = new System.Drawing.Point(10, 191);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(365, 20);
            this.txtPassword.TabIndex = 2;
            this.txtPassword.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnKeyUp);
            // 
            // lblUserName
            // 
            this.lblUserName.AutoSize = true;
            this.lblUserName.Font = new System.Drawing.Font("Arial", 8.25F);
            this.lblUserName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblUserName.Location = new System.Drawing.Point(12, 124);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(66, 14);
            this.lblUserName.TabIndex = 7;
            this.lblUserName.Text = "User Name :";
            // 
            // lblPassword2
            // 
            this.lblPassword2.AutoSize = true;
            this.lblPassword2.Font = new System.Drawing.Font("Arial", 8.25F);
            this.lblPassword2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblPassword2.Location = new System.Drawing.Point(12, 174);
            this.lblPassword2.Name = "lblPassword2";
            this.lblPassword2.Size = new System.Drawing.Size(63, 14);
            this.lblPassword2.TabIndex = 8;
            this.lblPassword2.Text = "Password :";
            // 
            // btnLogon
            // 
            this.btnLogon.Font = new System.Drawing.Font("Arial", 8.25F);
            this.btnLogon.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnLogon.Location = new System.Drawing.Point(107, 234);
            this.btnLogon.Name = "btnLogon";
            this.btnLogon.Size = new System.Drawing.Size(75, 23);
            this.btnLogon.TabIndex = 4;
            this.btnLogon.Text = "Log In";
            this.btnLogon.UseVisualStyleBackColor = true;
            this.btnLogon.Click += new System.EventHandler(this.BtnLogon_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.CausesValidation = false;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = new System.Drawing.Font("Arial", 8.25F);
            this.btnCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnCancel.Location = new System.Drawing.Point(203, 234);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // errProvider
            // 
            this.errProvider.ContainerControl = this;
            // 
            // eventLog
            // 
            this.eventLog.Log = "Application";
            this.eventLog.Source = "CloudConnector Login";
            this.eventLog.SynchronizingObject = this;
            // 
            // lblServiceAddr
            // 
            this.lblServiceAddr.AutoSize = true;
            this.lblServiceAddr.Font = new System.Drawing.Font("Arial", 8.25F);
            this.lblServiceAddr.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblServiceAddr.Location = new System.Drawing.Point(12, 81);
            this.lblServiceAddr.Name = "lblServiceAddr";
            this.lblServiceAddr.Size = new System.Drawing.Size(63, 14);
            this.lblServiceAddr.TabIndex = 9;
            this.lblServiceAddr.Text = "Cloud URL :";
            // 
            // lblCopyright
            // 
            this.lblCopyright.AutoSize = true;
            this.lblCopyright.Font = new System.Drawing.Font("Arial", 6.75F);
            this.lblCopyright.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.lblCopyright.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblCopyright.Location = new System.Drawing.Point(12, 279);
            this.lblCopyright.Name = "lblCopyright";
            this.lblCopyright.Size = new System.Drawing.Size(215, 12);
            this.lblCopyright.TabIndex = 11;
            this.lblCopyright.Text = global::Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager.Properties.Resources.Copyright;
            // 
            // tbCloudUrl
            // 
            this.tbCloudUrl.Font = new System.Drawing.Font("Arial", 8.25F);
            this.tbCloudUrl.Location = new System.Drawing.Point(10, 98);
            this.tbCloudUrl.Name = "tbCloudUrl";
            this.tbCloudUrl.Size = new System.Drawing.Size(365, 20);
            this.tbCloudUrl.TabIndex = 13;
            this.tbCloudUrl.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnKeyUp);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.ControlDark;
            this.panel1.Location = new System.Drawing.Point(13, 269);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(366, 2);
            this.panel1.TabIndex = 93;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pictureBox1.Location = new System.Drawing.Point(330, 277);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(46, 24);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 92;
            this.pictureBox1.TabStop = false;
            // 
            // pnlTitle
            // 
            this.pnlTitle.Controls.Add(this.lbTitle);
            this.pnlTitle.Controls.Add(this.pictBusy);
            this.pnlTitle.Controls.Add(this.lblTitle);
            this.pnlTitle.Controls.Add(this.pictLogo);
            this.pnlTitle.GradientEndColor = System.Drawing.Color.FromArgb(4, 159, 217);
            this.pnlTitle.GradientFillMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.pnlTitle.GradientStartColor = System.Drawing.Color.FromArgb(4, 159, 217);
            this.pnlTitle.Location = new System.Drawing.Point(0, 0);
            this.pnlTitle.Name = "pnlTitle";
            this.pnlTitle.Size = new System.Drawing.Size(389, 68);
            this.pnlTitle.TabIndex = 0;
            // 
            // lbTitle
            // 
            this.lbTitle.AutoSize = true;
            this.lbTitle.BackColor = System.Drawing.Color.Transparent;
            this.lbTitle.Font = new System.Drawing.Font("CalranexSansTT", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbTitle.ForeColor = System.Drawing.Color.White;
            this.lbTitle.Location = new System.Drawing.Point(70, 12);
            this.lbTitle.Name = "lbTitle";
            this.lbTitle.Size = new System.Drawing.Size(269, 29);
            this.lbTitle.TabIndex = 94;
            this.lbTitle.Text = "Calranex Directory Connector";
            // 
            // pictBusy
            // 
            this.pictBusy.BackColor = System.Drawing.Color.Transparent;
            this.pictBusy.Image = Resource.Cloud_S;
            this.pictBusy.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pictBusy.Location = new System.Drawing.Point(75, 47);
            this.pictBusy.Name = "pictBusy";
            this.pictBusy.Size = new System.Drawing.Size(23, 19);
            this.pictBusy.TabIndex = 20;
            this.pictBusy.TabStop = false;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.Font = new System.Drawing.Font("Arial", 8.25F);
            this.lblTitle.ForeColor = System.Drawing.Color.Moccasin;
            this.lblTitle.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblTitle.Location = new System.Drawing.Point(104, 48);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(89, 14);
            this.lblTitle.TabIndex = 19;
            this.lblTitle.Text = "Enter Credentials";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pictLogo
            // 
            this.pictLogo.BackColor = System.Drawing.Color.Transparent;
            this.pictLogo.Image = Resource.calranex_logo;
            this.pictLogo.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pictLogo.Location = new System.Drawing.Point(12, 25);
            this.pictLogo.Name = "pictLogo";
            this.pictLogo.Size = new System.Drawing.Size(54, 25);
            this.pictLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictLogo.TabIndex = 18;
            this.pictLogo.TabStop = false;
            // 
            // Logon
            // 
            this.AcceptButton = this.btnLogon;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(385, 304);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.pnlTitle);
            this.Controls.Add(this.tbCloudUrl);
            this.Controls.Add(this.lblCopyright);
            this.Controls.Add(this.lblServiceAddr);
            this.Controls.Add(this.lblPassword2);
            this.Controls.Add(this.lblUserName);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnLogon);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.txtUserName);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Logon";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Calranex Directory Connector Logon";
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.eventLog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.pnlTitle.ResumeLayout(false);
            this.pnlTitle.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictBusy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
