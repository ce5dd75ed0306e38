namespace Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager
{
    partial class About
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
            this.pictLogo = new System.Windows.Forms.PictureBox();
            this.lblProduct = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.lblCopyright = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // pictLogo
            // 
            this.pictLogo.Image = Resource.calranex_logo;
            this.pictLogo.Location = new System.Drawing.Point(16, 16);
            this.pictLogo.Size = new System.Drawing.Size(48, 48);
            this.pictLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictLogo.TabStop = false;
            this.pictLogo.Name = "pictLogo";
            this.pictLogo.TabIndex = 0;
            // 
            // lblProduct
            // 
            this.lblProduct.Location = new System.Drawing.Point(80, 16);
            this.lblProduct.Size = new System.Drawing.Size(264, 20);
            this.lblProduct.Text = Program.ProductName;
            this.lblProduct.Name = "lblProduct";
            this.lblProduct.TabIndex = 1;
            // 
            // lblVersion
            // 
            this.lblVersion.Location = new System.Drawing.Point(80, 40);
            this.lblVersion.Size = new System.Drawing.Size(264, 20);
            this.lblVersion.Text = Properties.Resources.Version;
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.TabIndex = 2;
            // 
            // lblCopyright
            // 
            this.lblCopyright.Location = new System.Drawing.Point(80, 64);
            this.lblCopyright.Size = new System.Drawing.Size(264, 20);
            this.lblCopyright.Text = Properties.Resources.Copyright;
            this.lblCopyright.Name = "lblCopyright";
            this.lblCopyright.TabIndex = 3;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(259, 110);
            this.btnOK.Size = new System.Drawing.Size(85, 25);
            this.btnOK.Text = Properties.Resources.OK;
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Name = "btnOK";
            this.btnOK.TabIndex = 4;
            // 
            // About
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(360, 150);
            this.Controls.Add(this.pictLogo);
            this.Controls.Add(this.lblProduct);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.lblCopyright);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "About";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = Properties.Resources.About;
            ((System.ComponentModel.ISupportInitialize)(this.pictLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox pictLogo;
        private System.Windows.Forms.Label lblProduct;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.Label lblCopyright;
        private System.Windows.Forms.Button btnOK;
    }
}
