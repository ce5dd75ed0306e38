using System;
namespace Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager {
	public partial class SSOLogon : System.Windows.Forms.Form {
		
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label lblCopyright;
		private System.Windows.Forms.WebBrowser webBrowser1;
		private GradientPanel.GradientPanel pnlTitle;
		private System.Windows.Forms.PictureBox pictBusy;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.PictureBox pictLogo;
		private System.ComponentModel.BackgroundWorker backgroundLogon;
		private System.Windows.Forms.Label lbTitle;
		
		[System.Runtime.InteropServices.DllImportAttribute("wininet.dll", EntryPoint="InternetSetOption", SetLastError=true)]
		private static extern bool InternetSetOption(System.IntPtr internet, int option, System.IntPtr buffer, int bufferLength);

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SSOLogon));
			this.panel1 = new System.Windows.Forms.Panel();
			this.lblCopyright = new System.Windows.Forms.Label();
			this.webBrowser1 = new System.Windows.Forms.WebBrowser();
			this.backgroundLogon = new System.ComponentModel.BackgroundWorker();
			this.pnlTitle = new GradientPanel.GradientPanel();
			this.lbTitle = new System.Windows.Forms.Label();
			this.pictBusy = new System.Windows.Forms.PictureBox();
			this.lblTitle = new System.Windows.Forms.Label();
			this.pictLogo = new System.Windows.Forms.PictureBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.pnlTitle.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictBusy)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictLogo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// panel1
			this.panel1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.panel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.panel1.BackColor = System.Drawing.SystemColors.ControlDark;
			this.panel1.Location = new System.Drawing.Point(10, 690);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(851, 2);
			this.panel1.TabIndex = 106;
			// lblCopyright
			this.lblCopyright.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.lblCopyright.AutoSize = true;
			this.lblCopyright.Font = new System.Drawing.Font("Arial", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblCopyright.ForeColor = System.Drawing.SystemColors.ControlDark;
			this.lblCopyright.Location = new System.Drawing.Point(9, 698);
			this.lblCopyright.Name = "lblCopyright";
			this.lblCopyright.Size = new System.Drawing.Size(215, 12);
			this.lblCopyright.TabIndex = 102;
			this.lblCopyright.Text = Properties.Resources.Copyright;
			// webBrowser1
			this.webBrowser1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.webBrowser1.Location = new System.Drawing.Point(-2, 69);
			this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
			this.webBrowser1.Name = "webBrowser1";
			this.webBrowser1.Size = new System.Drawing.Size(873, 615);
			this.webBrowser1.TabIndex = 107;
			this.webBrowser1.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.WebBrowser1_DocumentCompleted);
			// backgroundLogon
			this.backgroundLogon.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BackgroundLogon_DoWork);
			this.backgroundLogon.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BackgroundLogon_RunWorkerCompleted);
			// pnlTitle
			this.pnlTitle.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.pnlTitle.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.pnlTitle.Controls.Add(this.lbTitle);
			this.pnlTitle.Controls.Add(this.pictBusy);
			this.pnlTitle.Controls.Add(this.lblTitle);
			this.pnlTitle.Controls.Add(this.pictLogo);
			this.pnlTitle.GradientEndColor = System.Drawing.Color.FromArgb(4, 159, 217);
			this.pnlTitle.GradientFillMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.pnlTitle.GradientStartColor = System.Drawing.Color.FromArgb(4, 159, 217);
			this.pnlTitle.Location = new System.Drawing.Point(0, 0);
			this.pnlTitle.Name = "pnlTitle";
			this.pnlTitle.Size = new System.Drawing.Size(871, 68);
			this.pnlTitle.TabIndex = 108;
			// lbTitle
			this.lbTitle.AutoSize = true;
			this.lbTitle.BackColor = System.Drawing.Color.Transparent;
			this.lbTitle.Font = new System.Drawing.Font("CalranexSansTT", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbTitle.ForeColor = System.Drawing.Color.White;
			this.lbTitle.Location = new System.Drawing.Point(70, 12);
			this.lbTitle.Name = "lbTitle";
			this.lbTitle.Size = new System.Drawing.Size(312, 33);
			this.lbTitle.TabIndex = 22;
			this.lbTitle.Text = "Calranex Directory Connector";
			// pictBusy
			this.pictBusy.BackColor = System.Drawing.Color.Transparent;
			this.pictBusy.Image = Resource.Cloud_S;
			this.pictBusy.Location = new System.Drawing.Point(75, 47);
			this.pictBusy.Name = "pictBusy";
			this.pictBusy.Size = new System.Drawing.Size(23, 19);
			this.pictBusy.TabIndex = 20;
			this.pictBusy.TabStop = false;
			// lblTitle
			this.lblTitle.AutoSize = true;
			this.lblTitle.BackColor = System.Drawing.Color.Transparent;
			this.lblTitle.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblTitle.ForeColor = System.Drawing.Color.Moccasin;
			this.lblTitle.Location = new System.Drawing.Point(104, 48);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(89, 14);
			this.lblTitle.TabIndex = 19;
			this.lblTitle.Text = "Enter Credentials";
			this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// pictLogo
			this.pictLogo.BackColor = System.Drawing.Color.Transparent;
			this.pictLogo.Image = Resource.calranex_logo;
			this.pictLogo.Location = new System.Drawing.Point(13, 22);
			this.pictLogo.Name = "pictLogo";
			this.pictLogo.Size = new System.Drawing.Size(54, 25);
			this.pictLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pictLogo.TabIndex = 18;
			this.pictLogo.TabStop = false;
			// pictureBox1
			this.pictureBox1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(813, 598);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(46, 24);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox1.TabIndex = 105;
			this.pictureBox1.TabStop = false;
			// SSOLogon
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(871, 724);
			this.Controls.Add(this.pnlTitle);
			this.Controls.Add(this.webBrowser1);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.lblCopyright);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "SSOLogon";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Calranex Directory Connector Logon";
			this.pnlTitle.ResumeLayout(false);
			this.pnlTitle.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictBusy)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictLogo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
