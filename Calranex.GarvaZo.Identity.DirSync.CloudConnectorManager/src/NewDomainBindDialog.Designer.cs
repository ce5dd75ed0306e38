using System;
using System.Configuration.Install;
using System.Windows.Forms;
using System.DirectoryServices;
using System.DirectoryServices.ActiveDirectory;
using System.Windows.Forms.Integration;
using Calranex.GarvaZo.Identity.ConnectorService.Management;
using Calranex.GarvaZo.Identity.DirSync.Common;

namespace Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager
{
    partial class NewDomainBindDialog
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewDomainBindDialog));
            this.pnlAd = new System.Windows.Forms.Panel();
            this.btnLoad = new System.Windows.Forms.Button();
            this.chBldaps = new System.Windows.Forms.CheckBox();
            this.pnlAdLds = new System.Windows.Forms.Panel();
            this.btnRefreshLds = new System.Windows.Forms.Button();
            this.cbbLdsPartitions = new System.Windows.Forms.ComboBox();
            this.tbLdsPort = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tbLdsIp = new System.Windows.Forms.TextBox();
            this.rbtnAdLds = new System.Windows.Forms.RadioButton();
            this.rbtnAdDs = new System.Windows.Forms.RadioButton();
            this.cbbDomain = new System.Windows.Forms.ComboBox();
            this.lblInstructions = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.labOrgName = new System.Windows.Forms.Label();
            this.labOrg = new System.Windows.Forms.Label();
            this.pnlAd.SuspendLayout();
            this.pnlAdLds.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlAd
            // 
            this.pnlAd.Controls.Add(this.btnLoad);
            this.pnlAd.Controls.Add(this.chBldaps);
            this.pnlAd.Controls.Add(this.pnlAdLds);
            this.pnlAd.Controls.Add(this.rbtnAdLds);
            this.pnlAd.Controls.Add(this.rbtnAdDs);
            this.pnlAd.Controls.Add(this.cbbDomain);
            this.pnlAd.Location = new System.Drawing.Point(22, 56);
            this.pnlAd.Name = "pnlAd";
            this.pnlAd.Size = new System.Drawing.Size(357, 133);
            this.pnlAd.TabIndex = 22;
            // 
            // btnLoad
            // 
            this.btnLoad.Location = new System.Drawing.Point(231, 12);
            this.btnLoad.Name = "btnLoad";
            this.btnLoad.Size = new System.Drawing.Size(102, 23);
            this.btnLoad.TabIndex = 16;
            this.btnLoad.Text = "Load Domains";
            this.btnLoad.UseVisualStyleBackColor = true;
            this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
            // 
            // chBldaps
            // 
            this.chBldaps.AutoSize = true;
            this.chBldaps.Location = new System.Drawing.Point(85, 12);
            this.chBldaps.Name = "chBldaps";
            this.chBldaps.Size = new System.Drawing.Size(101, 17);
            this.chBldaps.TabIndex = 15;
            this.chBldaps.Text = "LDAP over SSL";
            this.chBldaps.UseVisualStyleBackColor = true;
            // 
            // pnlAdLds
            // 
            this.pnlAdLds.Controls.Add(this.btnRefreshLds);
            this.pnlAdLds.Controls.Add(this.cbbLdsPartitions);
            this.pnlAdLds.Controls.Add(this.tbLdsPort);
            this.pnlAdLds.Controls.Add(this.label1);
            this.pnlAdLds.Controls.Add(this.tbLdsIp);
            this.pnlAdLds.Location = new System.Drawing.Point(74, 69);
            this.pnlAdLds.Name = "pnlAdLds";
            this.pnlAdLds.Size = new System.Drawing.Size(270, 63);
            this.pnlAdLds.TabIndex = 14;
            // 
            // btnRefreshLds
            // 
            this.btnRefreshLds.Image = global::Calranex.GarvaZo.Identity.DirSync.Resource.refresh;
            this.btnRefreshLds.Location = new System.Drawing.Point(235, 6);
            this.btnRefreshLds.Name = "btnRefreshLds";
            this.btnRefreshLds.Size = new System.Drawing.Size(25, 23);
            this.btnRefreshLds.TabIndex = 13;
            this.btnRefreshLds.Text = "button1";
            this.btnRefreshLds.UseVisualStyleBackColor = true;
            this.btnRefreshLds.Click += new System.EventHandler(this.btnRefreshLds_Click);
            // 
            // cbbLdsPartitions
            // 
            this.cbbLdsPartitions.FormattingEnabled = true;
            this.cbbLdsPartitions.Location = new System.Drawing.Point(11, 34);
            this.cbbLdsPartitions.Name = "cbbLdsPartitions";
            this.cbbLdsPartitions.Size = new System.Drawing.Size(249, 21);
            this.cbbLdsPartitions.TabIndex = 12;
            // 
            // tbLdsPort
            // 
            this.tbLdsPort.Location = new System.Drawing.Point(177, 8);
            this.tbLdsPort.Name = "tbLdsPort";
            this.tbLdsPort.Size = new System.Drawing.Size(52, 20);
            this.tbLdsPort.TabIndex = 11;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(167, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(11, 13);
            this.label1.TabIndex = 10;
            this.label1.Text = ":";
            // 
            // tbLdsIp
            // 
            this.tbLdsIp.Location = new System.Drawing.Point(11, 8);
            this.tbLdsIp.Name = "tbLdsIp";
            this.tbLdsIp.Size = new System.Drawing.Size(155, 20);
            this.tbLdsIp.TabIndex = 9;
            // 
            // rbtnAdLds
            // 
            this.rbtnAdLds.AutoSize = true;
            this.rbtnAdLds.Location = new System.Drawing.Point(7, 78);
            this.rbtnAdLds.Name = "rbtnAdLds";
            this.rbtnAdLds.Size = new System.Drawing.Size(64, 17);
            this.rbtnAdLds.TabIndex = 8;
            this.rbtnAdLds.Text = "AD LDS";
            this.rbtnAdLds.UseVisualStyleBackColor = true;
            this.rbtnAdLds.CheckedChanged += new System.EventHandler(this.rbtnAdLds_CheckedChanged);
            // 
            // rbtnAdDs
            // 
            this.rbtnAdDs.AutoSize = true;
            this.rbtnAdDs.Checked = true;
            this.rbtnAdDs.Location = new System.Drawing.Point(7, 12);
            this.rbtnAdDs.Name = "rbtnAdDs";
            this.rbtnAdDs.Size = new System.Drawing.Size(58, 17);
            this.rbtnAdDs.TabIndex = 7;
            this.rbtnAdDs.TabStop = true;
            this.rbtnAdDs.Text = "AD DS";
            this.rbtnAdDs.UseVisualStyleBackColor = true;
            this.rbtnAdDs.CheckedChanged += new System.EventHandler(this.rbtnAdDs_CheckedChanged);
            // 
            // cbbDomain
            // 
            this.cbbDomain.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbbDomain.Location = new System.Drawing.Point(85, 39);
            this.cbbDomain.Name = "cbbDomain";
            this.cbbDomain.Size = new System.Drawing.Size(249, 24);
            this.cbbDomain.TabIndex = 5;
            // 
            // lblInstructions
            // 
            this.lblInstructions.AutoSize = true;
            this.lblInstructions.Location = new System.Drawing.Point(26, 12);
            this.lblInstructions.Name = "lblInstructions";
            this.lblInstructions.Size = new System.Drawing.Size(174, 13);
            this.lblInstructions.TabIndex = 21;
            this.lblInstructions.Text = "Please select a new domain to bind";
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(281, 196);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 17;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(189, 196);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 16;
            this.btnOk.Text = "Confirm";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // labOrgName
            // 
            this.labOrgName.AutoSize = true;
            this.labOrgName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labOrgName.Location = new System.Drawing.Point(97, 33);
            this.labOrgName.Name = "labOrgName";
            this.labOrgName.Size = new System.Drawing.Size(0, 15);
            this.labOrgName.TabIndex = 24;
            // 
            // labOrg
            // 
            this.labOrg.AutoSize = true;
            this.labOrg.Location = new System.Drawing.Point(26, 37);
            this.labOrg.Name = "labOrg";
            this.labOrg.Size = new System.Drawing.Size(72, 13);
            this.labOrg.TabIndex = 23;
            this.labOrg.Text = "Organization :";
            // 
            // NewDomainBindDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(394, 225);
            this.Controls.Add(this.labOrgName);
            this.Controls.Add(this.labOrg);
            this.Controls.Add(this.pnlAd);
            this.Controls.Add(this.lblInstructions);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewDomainBindDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Calranex Directory Connector : Bind to New Domain";
            this.Load += new System.EventHandler(this.NewDomainBindDialog_Load);
            this.pnlAd.ResumeLayout(false);
            this.pnlAd.PerformLayout();
            this.pnlAdLds.ResumeLayout(false);
            this.pnlAdLds.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.Panel pnlAd;
        private System.Windows.Forms.Panel pnlAdLds;
        private System.Windows.Forms.Button btnRefreshLds;
        private System.Windows.Forms.ComboBox cbbLdsPartitions;
        private System.Windows.Forms.TextBox tbLdsPort;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbLdsIp;
        private System.Windows.Forms.RadioButton rbtnAdLds;
        private System.Windows.Forms.RadioButton rbtnAdDs;
        private System.Windows.Forms.ComboBox cbbDomain;
        private System.Windows.Forms.Label lblInstructions;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Label labOrgName;
        private System.Windows.Forms.Label labOrg;
        private System.Windows.Forms.Button btnLoad;
        private System.Windows.Forms.CheckBox chBldaps;
    }
}
