namespace Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager
{
    partial class DomainSelectDialog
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DomainSelectDialog));
            this.labOrg = new System.Windows.Forms.Label();
            this.labDomain = new System.Windows.Forms.Label();
            this.existDomainRadBtn = new System.Windows.Forms.RadioButton();
            this.newDomainRadBtn = new System.Windows.Forms.RadioButton();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.labOrgName = new System.Windows.Forms.Label();
            this.labDomainName = new System.Windows.Forms.Label();
            this.cmbDomains = new System.Windows.Forms.ComboBox();
            this.chBldaps = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // labOrg
            // 
            this.labOrg.AutoSize = true;
            this.labOrg.Location = new System.Drawing.Point(25, 16);
            this.labOrg.Name = "labOrg";
            this.labOrg.Size = new System.Drawing.Size(72, 13);
            this.labOrg.TabIndex = 0;
            this.labOrg.Text = "Organization :";
            // 
            // labDomain
            // 
            this.labDomain.AutoSize = true;
            this.labDomain.Location = new System.Drawing.Point(25, 50);
            this.labDomain.Name = "labDomain";
            this.labDomain.Size = new System.Drawing.Size(49, 13);
            this.labDomain.TabIndex = 1;
            this.labDomain.Text = "Domain :";
            // 
            // existDomainRadBtn
            // 
            this.existDomainRadBtn.AutoSize = true;
            this.existDomainRadBtn.Checked = true;
            this.existDomainRadBtn.Location = new System.Drawing.Point(29, 92);
            this.existDomainRadBtn.Name = "existDomainRadBtn";
            this.existDomainRadBtn.Size = new System.Drawing.Size(148, 17);
            this.existDomainRadBtn.TabIndex = 2;
            this.existDomainRadBtn.TabStop = true;
            this.existDomainRadBtn.Text = "Bind to an existing domain";
            this.existDomainRadBtn.UseVisualStyleBackColor = true;
            this.existDomainRadBtn.CheckedChanged += new System.EventHandler(this.existDomainRadBtn_CheckedChanged);
            // 
            // newDomainRadBtn
            // 
            this.newDomainRadBtn.AutoSize = true;
            this.newDomainRadBtn.Location = new System.Drawing.Point(29, 122);
            this.newDomainRadBtn.Name = "newDomainRadBtn";
            this.newDomainRadBtn.Size = new System.Drawing.Size(130, 17);
            this.newDomainRadBtn.TabIndex = 3;
            this.newDomainRadBtn.Text = "Bind to a new domain ";
            this.newDomainRadBtn.UseVisualStyleBackColor = true;
            this.newDomainRadBtn.CheckedChanged += new System.EventHandler(this.newDomainRadBtn_CheckedChanged);
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(190, 160);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(75, 23);
            this.btnNext.TabIndex = 4;
            this.btnNext.Text = "Next";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(290, 160);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // labOrgName
            // 
            this.labOrgName.AutoSize = true;
            this.labOrgName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
                ((byte)(0)));
            this.labOrgName.Location = new System.Drawing.Point(104, 16);
            this.labOrgName.Name = "labOrgName";
            this.labOrgName.Size = new System.Drawing.Size(0, 15);
            this.labOrgName.TabIndex = 14;
            // 
            // labDomainName
            // 
            this.labDomainName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
                ((byte)(0)));
            this.labDomainName.Location = new System.Drawing.Point(104, 50);
            this.labDomainName.Name = "labDomainName";
            this.labDomainName.Size = new System.Drawing.Size(226, 32);
            this.labDomainName.TabIndex = 15;
            this.labDomainName.Text = "DomainName";
            // 
            // cmbDomains
            // 
            this.cmbDomains.FormattingEnabled = true;
            this.cmbDomains.Location = new System.Drawing.Point(107, 47);
            this.cmbDomains.Name = "cmbDomains";
            this.cmbDomains.Size = new System.Drawing.Size(215, 21);
            this.cmbDomains.TabIndex = 16;
            this.cmbDomains.Visible = false;
            // 
            // chBldaps
            // 
            this.chBldaps.AutoSize = true;
            this.chBldaps.Location = new System.Drawing.Point(210, 92);
            this.chBldaps.Name = "chBldaps";
            this.chBldaps.Size = new System.Drawing.Size(101, 17);
            this.chBldaps.TabIndex = 17;
            this.chBldaps.Text = "LDAP over SSL";
            this.chBldaps.UseVisualStyleBackColor = true;
            // 
            // DomainSelectDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(394, 195);
            this.Controls.Add(this.chBldaps);
            this.Controls.Add(this.cmbDomains);
            this.Controls.Add(this.labDomainName);
            this.Controls.Add(this.labOrgName);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.newDomainRadBtn);
            this.Controls.Add(this.existDomainRadBtn);
            this.Controls.Add(this.labDomain);
            this.Controls.Add(this.labOrg);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DomainSelectDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Calranex Directory Connector : Confirm Organization and Domain";
            this.Load += new System.EventHandler(this.SingleDomainSelectDialog_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labOrg;
        private System.Windows.Forms.Label labDomain;
        private System.Windows.Forms.RadioButton existDomainRadBtn;
        private System.Windows.Forms.RadioButton newDomainRadBtn;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label labOrgName;
        private System.Windows.Forms.Label labDomainName;
        private System.Windows.Forms.ComboBox cmbDomains;
        private System.Windows.Forms.CheckBox chBldaps;
    }
}
