namespace Calranex.GarvaZo.Identity.DirSync.Tools.DirSyncDiagnosticTool {
    partial class Main {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
            this.tabLds = new System.Windows.Forms.TabPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnLdsTest = new System.Windows.Forms.Button();
            this.cmbLdsAttri = new System.Windows.Forms.ComboBox();
            this.label35 = new System.Windows.Forms.Label();
            this.gbldsQuery = new System.Windows.Forms.GroupBox();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnldsQuery = new System.Windows.Forms.Button();
            this.lblldsQueryTotal = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.lblldsQueryStatus = new System.Windows.Forms.Label();
            this.cbldsCookieAutoFill = new System.Windows.Forms.CheckBox();
            this.tbldsCookie = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.tbldsFilter = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.cbldsObjectUserProxyFull = new System.Windows.Forms.CheckBox();
            this.cbldsObjectUserProxy = new System.Windows.Forms.CheckBox();
            this.cbldsObjectUser = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.lblldsConnectResult = new System.Windows.Forms.Label();
            this.btnldsConnect = new System.Windows.Forms.Button();
            this.cbbLdsPartitions = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.btnldsLoadPartition = new System.Windows.Forms.Button();
            this.tbldsPort = new System.Windows.Forms.TextBox();
            this.tbldsHost = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tabControlMain = new System.Windows.Forms.TabControl();
            this.tabDS = new System.Windows.Forms.TabPage();
            this.gpDsAttrsTest = new System.Windows.Forms.GroupBox();
            this.btnDsTest = new System.Windows.Forms.Button();
            this.cmbDsAttri = new System.Windows.Forms.ComboBox();
            this.label34 = new System.Windows.Forms.Label();
            this.btnDsLoadDcs = new System.Windows.Forms.Button();
            this.cbbDsDcs = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnClearCookie = new System.Windows.Forms.Button();
            this.cbDsObjectGroup = new System.Windows.Forms.CheckBox();
            this.cbDsObjectUser = new System.Windows.Forms.CheckBox();
            this.label30 = new System.Windows.Forms.Label();
            this.btndsQuery = new System.Windows.Forms.Button();
            this.lblDsQueryTotal = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.lblDsQueryStatus = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.cbDsCookieAutoFill = new System.Windows.Forms.CheckBox();
            this.tbDsCookie = new System.Windows.Forms.TextBox();
            this.label27 = new System.Windows.Forms.Label();
            this.tbDsFilter = new System.Windows.Forms.TextBox();
            this.label26 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.tbdsDomain = new System.Windows.Forms.TextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.tabLdapRaw = new System.Windows.Forms.TabPage();
            this.lblldapQueryTotal = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.lblldapQueryStatus = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.btnldapQuery = new System.Windows.Forms.Button();
            this.cbbldapReferralChasing = new System.Windows.Forms.ComboBox();
            this.label19 = new System.Windows.Forms.Label();
            this.cbbldapExtendedDn = new System.Windows.Forms.ComboBox();
            this.label18 = new System.Windows.Forms.Label();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.label15 = new System.Windows.Forms.Label();
            this.cbbldapAttributes = new System.Windows.Forms.ComboBox();
            this.label17 = new System.Windows.Forms.Label();
            this.tbldapFilter = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.tbldapRootpath = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.tbConsole = new System.Windows.Forms.TextBox();
            this.gbConsole = new System.Windows.Forms.GroupBox();
            this.btnSaveLog = new System.Windows.Forms.Button();
            this.btnClearLog = new System.Windows.Forms.Button();
            this.tabLds.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.gbldsQuery.SuspendLayout();
            this.tabControlMain.SuspendLayout();
            this.tabDS.SuspendLayout();
            this.gpDsAttrsTest.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabLdapRaw.SuspendLayout();
            this.gbConsole.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabLds
            // 
            this.tabLds.Controls.Add(this.groupBox2);
            this.tabLds.Controls.Add(this.gbldsQuery);
            this.tabLds.Controls.Add(this.lblldsConnectResult);
            this.tabLds.Controls.Add(this.btnldsConnect);
            this.tabLds.Controls.Add(this.cbbLdsPartitions);
            this.tabLds.Controls.Add(this.label5);
            this.tabLds.Controls.Add(this.btnldsLoadPartition);
            this.tabLds.Controls.Add(this.tbldsPort);
            this.tabLds.Controls.Add(this.tbldsHost);
            this.tabLds.Controls.Add(this.label4);
            this.tabLds.Controls.Add(this.label3);
            this.tabLds.Controls.Add(this.label2);
            this.tabLds.Controls.Add(this.label1);
            this.tabLds.Location = new System.Drawing.Point(4, 22);
            this.tabLds.Name = "tabLds";
            this.tabLds.Padding = new System.Windows.Forms.Padding(3);
            this.tabLds.Size = new System.Drawing.Size(539, 337);
            this.tabLds.TabIndex = 1;
            this.tabLds.Text = "AD-LDS";
            this.tabLds.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btnLdsTest);
            this.groupBox2.Controls.Add(this.cmbLdsAttri);
            this.groupBox2.Controls.Add(this.label35);
            this.groupBox2.Location = new System.Drawing.Point(5, 109);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(528, 63);
            this.groupBox2.TabIndex = 12;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Get Specified Attribute Value";
            // 
            // btnLdsTest
            // 
            this.btnLdsTest.Enabled = false;
            this.btnLdsTest.Location = new System.Drawing.Point(443, 19);
            this.btnLdsTest.Name = "btnLdsTest";
            this.btnLdsTest.Size = new System.Drawing.Size(75, 23);
            this.btnLdsTest.TabIndex = 7;
            this.btnLdsTest.Text = "Test";
            this.btnLdsTest.UseVisualStyleBackColor = true;
            this.btnLdsTest.Click += new System.EventHandler(this.btnLdsTest_Click);
            // 
            // cmbLdsAttri
            // 
            this.cmbLdsAttri.FormattingEnabled = true;
            this.cmbLdsAttri.Location = new System.Drawing.Point(74, 21);
            this.cmbLdsAttri.Name = "cmbLdsAttri";
            this.cmbLdsAttri.Size = new System.Drawing.Size(313, 21);
            this.cmbLdsAttri.TabIndex = 6;
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(6, 26);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(46, 13);
            this.label35.TabIndex = 5;
            this.label35.Text = "Attribute";
            // 
            // gbldsQuery
            // 
            this.gbldsQuery.Controls.Add(this.btnClear);
            this.gbldsQuery.Controls.Add(this.btnldsQuery);
            this.gbldsQuery.Controls.Add(this.lblldsQueryTotal);
            this.gbldsQuery.Controls.Add(this.label10);
            this.gbldsQuery.Controls.Add(this.label9);
            this.gbldsQuery.Controls.Add(this.lblldsQueryStatus);
            this.gbldsQuery.Controls.Add(this.cbldsCookieAutoFill);
            this.gbldsQuery.Controls.Add(this.tbldsCookie);
            this.gbldsQuery.Controls.Add(this.label8);
            this.gbldsQuery.Controls.Add(this.tbldsFilter);
            this.gbldsQuery.Controls.Add(this.label7);
            this.gbldsQuery.Controls.Add(this.cbldsObjectUserProxyFull);
            this.gbldsQuery.Controls.Add(this.cbldsObjectUserProxy);
            this.gbldsQuery.Controls.Add(this.cbldsObjectUser);
            this.gbldsQuery.Controls.Add(this.label6);
            this.gbldsQuery.Location = new System.Drawing.Point(5, 190);
            this.gbldsQuery.Name = "gbldsQuery";
            this.gbldsQuery.Size = new System.Drawing.Size(528, 142);
            this.gbldsQuery.TabIndex = 11;
            this.gbldsQuery.TabStop = false;
            this.gbldsQuery.Text = "Active Directory Queries";
            // 
            // btnClear
            // 
            this.btnClear.Location = new System.Drawing.Point(468, 87);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(50, 23);
            this.btnClear.TabIndex = 14;
            this.btnClear.Text = "Clear";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnldsQuery
            // 
            this.btnldsQuery.Enabled = false;
            this.btnldsQuery.Location = new System.Drawing.Point(443, 116);
            this.btnldsQuery.Name = "btnldsQuery";
            this.btnldsQuery.Size = new System.Drawing.Size(75, 23);
            this.btnldsQuery.TabIndex = 13;
            this.btnldsQuery.Text = "Query";
            this.btnldsQuery.UseVisualStyleBackColor = true;
            this.btnldsQuery.Click += new System.EventHandler(this.btnldsQuery_Click);
            // 
            // lblldsQueryTotal
            // 
            this.lblldsQueryTotal.AutoSize = true;
            this.lblldsQueryTotal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblldsQueryTotal.Location = new System.Drawing.Point(234, 116);
            this.lblldsQueryTotal.Name = "lblldsQueryTotal";
            this.lblldsQueryTotal.Size = new System.Drawing.Size(0, 13);
            this.lblldsQueryTotal.TabIndex = 12;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(186, 116);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(31, 13);
            this.label10.TabIndex = 11;
            this.label10.Text = "Total";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(15, 116);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(37, 13);
            this.label9.TabIndex = 10;
            this.label9.Text = "Status";
            // 
            // lblldsQueryStatus
            // 
            this.lblldsQueryStatus.AutoSize = true;
            this.lblldsQueryStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblldsQueryStatus.Location = new System.Drawing.Point(71, 116);
            this.lblldsQueryStatus.Name = "lblldsQueryStatus";
            this.lblldsQueryStatus.Size = new System.Drawing.Size(0, 13);
            this.lblldsQueryStatus.TabIndex = 9;
            // 
            // cbldsCookieAutoFill
            // 
            this.cbldsCookieAutoFill.AutoSize = true;
            this.cbldsCookieAutoFill.Checked = true;
            this.cbldsCookieAutoFill.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbldsCookieAutoFill.Location = new System.Drawing.Point(339, 87);
            this.cbldsCookieAutoFill.Name = "cbldsCookieAutoFill";
            this.cbldsCookieAutoFill.Size = new System.Drawing.Size(63, 17);
            this.cbldsCookieAutoFill.TabIndex = 8;
            this.cbldsCookieAutoFill.Text = "Auto Fill";
            this.cbldsCookieAutoFill.UseVisualStyleBackColor = true;
            // 
            // tbldsCookie
            // 
            this.tbldsCookie.Location = new System.Drawing.Point(86, 84);
            this.tbldsCookie.Name = "tbldsCookie";
            this.tbldsCookie.Size = new System.Drawing.Size(243, 20);
            this.tbldsCookie.TabIndex = 7;
            this.tbldsCookie.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Control_KeyUp);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(15, 87);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(40, 13);
            this.label8.TabIndex = 6;
            this.label8.Text = "Cookie";
            // 
            // tbldsFilter
            // 
            this.tbldsFilter.Location = new System.Drawing.Point(86, 55);
            this.tbldsFilter.Name = "tbldsFilter";
            this.tbldsFilter.Size = new System.Drawing.Size(362, 20);
            this.tbldsFilter.TabIndex = 5;
            this.tbldsFilter.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Control_KeyUp);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(15, 60);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(66, 13);
            this.label7.TabIndex = 4;
            this.label7.Text = "Search Filter";
            // 
            // cbldsObjectUserProxyFull
            // 
            this.cbldsObjectUserProxyFull.AutoSize = true;
            this.cbldsObjectUserProxyFull.Checked = true;
            this.cbldsObjectUserProxyFull.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbldsObjectUserProxyFull.Location = new System.Drawing.Point(220, 33);
            this.cbldsObjectUserProxyFull.Name = "cbldsObjectUserProxyFull";
            this.cbldsObjectUserProxyFull.Size = new System.Drawing.Size(90, 17);
            this.cbldsObjectUserProxyFull.TabIndex = 3;
            this.cbldsObjectUserProxyFull.Text = "UserProxyFull";
            this.cbldsObjectUserProxyFull.UseVisualStyleBackColor = true;
            // 
            // cbldsObjectUserProxy
            // 
            this.cbldsObjectUserProxy.AutoSize = true;
            this.cbldsObjectUserProxy.Checked = true;
            this.cbldsObjectUserProxy.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbldsObjectUserProxy.Location = new System.Drawing.Point(140, 32);
            this.cbldsObjectUserProxy.Name = "cbldsObjectUserProxy";
            this.cbldsObjectUserProxy.Size = new System.Drawing.Size(74, 17);
            this.cbldsObjectUserProxy.TabIndex = 2;
            this.cbldsObjectUserProxy.Text = "UserProxy";
            this.cbldsObjectUserProxy.UseVisualStyleBackColor = true;
            // 
            // cbldsObjectUser
            // 
            this.cbldsObjectUser.AutoSize = true;
            this.cbldsObjectUser.Checked = true;
            this.cbldsObjectUser.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbldsObjectUser.Location = new System.Drawing.Point(86, 32);
            this.cbldsObjectUser.Name = "cbldsObjectUser";
            this.cbldsObjectUser.Size = new System.Drawing.Size(48, 17);
            this.cbldsObjectUser.TabIndex = 1;
            this.cbldsObjectUser.Text = "User";
            this.cbldsObjectUser.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(15, 33);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(43, 13);
            this.label6.TabIndex = 0;
            this.label6.Text = "Objects";
            // 
            // lblldsConnectResult
            // 
            this.lblldsConnectResult.AutoSize = true;
            this.lblldsConnectResult.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblldsConnectResult.Location = new System.Drawing.Point(377, 77);
            this.lblldsConnectResult.Name = "lblldsConnectResult";
            this.lblldsConnectResult.Size = new System.Drawing.Size(0, 13);
            this.lblldsConnectResult.TabIndex = 10;
            // 
            // btnldsConnect
            // 
            this.btnldsConnect.Enabled = false;
            this.btnldsConnect.Location = new System.Drawing.Point(440, 72);
            this.btnldsConnect.Name = "btnldsConnect";
            this.btnldsConnect.Size = new System.Drawing.Size(83, 23);
            this.btnldsConnect.TabIndex = 9;
            this.btnldsConnect.Text = "Connect";
            this.btnldsConnect.UseVisualStyleBackColor = true;
            this.btnldsConnect.Click += new System.EventHandler(this.tbldsConnect_Click);
            // 
            // cbbLdsPartitions
            // 
            this.cbbLdsPartitions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbLdsPartitions.FormattingEnabled = true;
            this.cbbLdsPartitions.Location = new System.Drawing.Point(78, 74);
            this.cbbLdsPartitions.Name = "cbbLdsPartitions";
            this.cbbLdsPartitions.Size = new System.Drawing.Size(280, 21);
            this.cbbLdsPartitions.TabIndex = 8;
            this.cbbLdsPartitions.SelectedIndexChanged += new System.EventHandler(this.cbbLdsPartitions_SelectedIndexChanged);
            this.cbbLdsPartitions.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Control_KeyUp);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(8, 77);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(50, 13);
            this.label5.TabIndex = 7;
            this.label5.Text = "Partitions";
            // 
            // btnldsLoadPartition
            // 
            this.btnldsLoadPartition.Enabled = false;
            this.btnldsLoadPartition.Location = new System.Drawing.Point(409, 41);
            this.btnldsLoadPartition.Name = "btnldsLoadPartition";
            this.btnldsLoadPartition.Size = new System.Drawing.Size(114, 23);
            this.btnldsLoadPartition.TabIndex = 6;
            this.btnldsLoadPartition.Text = "Load Partitions";
            this.btnldsLoadPartition.UseVisualStyleBackColor = true;
            this.btnldsLoadPartition.Click += new System.EventHandler(this.btnldsLoadPartition_Click);
            // 
            // tbldsPort
            // 
            this.tbldsPort.Location = new System.Drawing.Point(327, 44);
            this.tbldsPort.Name = "tbldsPort";
            this.tbldsPort.Size = new System.Drawing.Size(76, 20);
            this.tbldsPort.TabIndex = 5;
            this.tbldsPort.TextChanged += new System.EventHandler(this.tbldsPort_TextChanged);
            this.tbldsPort.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Control_KeyUp);
            // 
            // tbldsHost
            // 
            this.tbldsHost.Location = new System.Drawing.Point(78, 44);
            this.tbldsHost.Name = "tbldsHost";
            this.tbldsHost.Size = new System.Drawing.Size(211, 20);
            this.tbldsHost.TabIndex = 3;
            this.tbldsHost.TextChanged += new System.EventHandler(this.tbldsHost_TextChanged);
            this.tbldsHost.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Control_KeyUp);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(295, 47);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(26, 13);
            this.label4.TabIndex = 4;
            this.label4.Text = "Port";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(8, 47);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(29, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Host";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(325, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "----------------------------------------------------------------------------------" +
                "------------------------";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(8, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(471, 17);
            this.label1.TabIndex = 0;
            this.label1.Text = "Active Directory Lightweight Directory Services Connection Test";
            // 
            // tabControlMain
            // 
            this.tabControlMain.Controls.Add(this.tabDS);
            this.tabControlMain.Controls.Add(this.tabLds);
            this.tabControlMain.Controls.Add(this.tabLdapRaw);
            this.tabControlMain.Location = new System.Drawing.Point(3, 3);
            this.tabControlMain.Name = "tabControlMain";
            this.tabControlMain.SelectedIndex = 0;
            this.tabControlMain.Size = new System.Drawing.Size(547, 363);
            this.tabControlMain.TabIndex = 0;
            // 
            // tabDS
            // 
            this.tabDS.Controls.Add(this.gpDsAttrsTest);
            this.tabDS.Controls.Add(this.btnDsLoadDcs);
            this.tabDS.Controls.Add(this.cbbDsDcs);
            this.tabDS.Controls.Add(this.groupBox1);
            this.tabDS.Controls.Add(this.label25);
            this.tabDS.Controls.Add(this.tbdsDomain);
            this.tabDS.Controls.Add(this.label24);
            this.tabDS.Controls.Add(this.label22);
            this.tabDS.Controls.Add(this.label23);
            this.tabDS.Location = new System.Drawing.Point(4, 22);
            this.tabDS.Name = "tabDS";
            this.tabDS.Padding = new System.Windows.Forms.Padding(3);
            this.tabDS.Size = new System.Drawing.Size(539, 337);
            this.tabDS.TabIndex = 3;
            this.tabDS.Text = "AD-DS";
            this.tabDS.UseVisualStyleBackColor = true;
            // 
            // gpDsAttrsTest
            // 
            this.gpDsAttrsTest.Controls.Add(this.btnDsTest);
            this.gpDsAttrsTest.Controls.Add(this.cmbDsAttri);
            this.gpDsAttrsTest.Controls.Add(this.label34);
            this.gpDsAttrsTest.Location = new System.Drawing.Point(5, 109);
            this.gpDsAttrsTest.Name = "gpDsAttrsTest";
            this.gpDsAttrsTest.Size = new System.Drawing.Size(528, 63);
            this.gpDsAttrsTest.TabIndex = 9;
            this.gpDsAttrsTest.TabStop = false;
            this.gpDsAttrsTest.Text = "Get Specified Attribute Value";
            // 
            // btnDsTest
            // 
            this.btnDsTest.Enabled = false;
            this.btnDsTest.Location = new System.Drawing.Point(428, 21);
            this.btnDsTest.Name = "btnDsTest";
            this.btnDsTest.Size = new System.Drawing.Size(75, 23);
            this.btnDsTest.TabIndex = 7;
            this.btnDsTest.Text = "Test";
            this.btnDsTest.UseVisualStyleBackColor = true;
            this.btnDsTest.Click += new System.EventHandler(this.btnDsTest_Click);
            // 
            // cmbDsAttri
            // 
            this.cmbDsAttri.FormattingEnabled = true;
            this.cmbDsAttri.Location = new System.Drawing.Point(100, 23);
            this.cmbDsAttri.Name = "cmbDsAttri";
            this.cmbDsAttri.Size = new System.Drawing.Size(288, 21);
            this.cmbDsAttri.TabIndex = 6;
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(6, 26);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(46, 13);
            this.label34.TabIndex = 5;
            this.label34.Text = "Attribute";
            // 
            // btnDsLoadDcs
            // 
            this.btnDsLoadDcs.Enabled = false;
            this.btnDsLoadDcs.Location = new System.Drawing.Point(399, 41);
            this.btnDsLoadDcs.Name = "btnDsLoadDcs";
            this.btnDsLoadDcs.Size = new System.Drawing.Size(134, 23);
            this.btnDsLoadDcs.TabIndex = 6;
            this.btnDsLoadDcs.Text = "Load Domain Controllers";
            this.btnDsLoadDcs.UseVisualStyleBackColor = true;
            this.btnDsLoadDcs.Click += new System.EventHandler(this.btnDsLoadDcs_Click);
            // 
            // cbbDsDcs
            // 
            this.cbbDsDcs.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbDsDcs.Enabled = false;
            this.cbbDsDcs.FormattingEnabled = true;
            this.cbbDsDcs.Location = new System.Drawing.Point(105, 74);
            this.cbbDsDcs.Name = "cbbDsDcs";
            this.cbbDsDcs.Size = new System.Drawing.Size(288, 21);
            this.cbbDsDcs.TabIndex = 7;
            this.cbbDsDcs.SelectedIndexChanged += new System.EventHandler(this.cbbDsDcs_SelectedIndexChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnClearCookie);
            this.groupBox1.Controls.Add(this.cbDsObjectGroup);
            this.groupBox1.Controls.Add(this.cbDsObjectUser);
            this.groupBox1.Controls.Add(this.label30);
            this.groupBox1.Controls.Add(this.btndsQuery);
            this.groupBox1.Controls.Add(this.lblDsQueryTotal);
            this.groupBox1.Controls.Add(this.label29);
            this.groupBox1.Controls.Add(this.lblDsQueryStatus);
            this.groupBox1.Controls.Add(this.label28);
            this.groupBox1.Controls.Add(this.cbDsCookieAutoFill);
            this.groupBox1.Controls.Add(this.tbDsCookie);
            this.groupBox1.Controls.Add(this.label27);
            this.groupBox1.Controls.Add(this.tbDsFilter);
            this.groupBox1.Controls.Add(this.label26);
            this.groupBox1.Location = new System.Drawing.Point(5, 190);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(528, 142);
            this.groupBox1.TabIndex = 8;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Active Directory Queries";
            // 
            // btnClearCookie
            // 
            this.btnClearCookie.Location = new System.Drawing.Point(453, 82);
            this.btnClearCookie.Name = "btnClearCookie";
            this.btnClearCookie.Size = new System.Drawing.Size(50, 23);
            this.btnClearCookie.TabIndex = 13;
            this.btnClearCookie.Text = "Clear";
            this.btnClearCookie.UseVisualStyleBackColor = true;
            this.btnClearCookie.Click += new System.EventHandler(this.btnClearCookie_Click);
            // 
            // cbDsObjectGroup
            // 
            this.cbDsObjectGroup.AutoSize = true;
            this.cbDsObjectGroup.Checked = true;
            this.cbDsObjectGroup.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbDsObjectGroup.Location = new System.Drawing.Point(140, 32);
            this.cbDsObjectGroup.Name = "cbDsObjectGroup";
            this.cbDsObjectGroup.Size = new System.Drawing.Size(55, 17);
            this.cbDsObjectGroup.TabIndex = 12;
            this.cbDsObjectGroup.Text = "Group";
            this.cbDsObjectGroup.UseVisualStyleBackColor = true;
            // 
            // cbDsObjectUser
            // 
            this.cbDsObjectUser.AutoSize = true;
            this.cbDsObjectUser.Checked = true;
            this.cbDsObjectUser.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbDsObjectUser.Location = new System.Drawing.Point(86, 32);
            this.cbDsObjectUser.Name = "cbDsObjectUser";
            this.cbDsObjectUser.Size = new System.Drawing.Size(48, 17);
            this.cbDsObjectUser.TabIndex = 11;
            this.cbDsObjectUser.Text = "User";
            this.cbDsObjectUser.UseVisualStyleBackColor = true;
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(15, 33);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(43, 13);
            this.label30.TabIndex = 10;
            this.label30.Text = "Objects";
            // 
            // btndsQuery
            // 
            this.btndsQuery.Enabled = false;
            this.btndsQuery.Location = new System.Drawing.Point(428, 113);
            this.btndsQuery.Name = "btndsQuery";
            this.btndsQuery.Size = new System.Drawing.Size(75, 23);
            this.btndsQuery.TabIndex = 9;
            this.btndsQuery.Text = "Run Query";
            this.btndsQuery.UseVisualStyleBackColor = true;
            this.btndsQuery.Click += new System.EventHandler(this.btndsQuery_Click);
            // 
            // lblDsQueryTotal
            // 
            this.lblDsQueryTotal.AutoSize = true;
            this.lblDsQueryTotal.Location = new System.Drawing.Point(234, 116);
            this.lblDsQueryTotal.Name = "lblDsQueryTotal";
            this.lblDsQueryTotal.Size = new System.Drawing.Size(0, 13);
            this.lblDsQueryTotal.TabIndex = 8;
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(186, 116);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(31, 13);
            this.label29.TabIndex = 7;
            this.label29.Text = "Total";
            // 
            // lblDsQueryStatus
            // 
            this.lblDsQueryStatus.AutoSize = true;
            this.lblDsQueryStatus.Location = new System.Drawing.Point(71, 116);
            this.lblDsQueryStatus.Name = "lblDsQueryStatus";
            this.lblDsQueryStatus.Size = new System.Drawing.Size(0, 13);
            this.lblDsQueryStatus.TabIndex = 6;
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(15, 116);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(37, 13);
            this.label28.TabIndex = 5;
            this.label28.Text = "Status";
            // 
            // cbDsCookieAutoFill
            // 
            this.cbDsCookieAutoFill.AutoSize = true;
            this.cbDsCookieAutoFill.Checked = true;
            this.cbDsCookieAutoFill.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbDsCookieAutoFill.Location = new System.Drawing.Point(335, 87);
            this.cbDsCookieAutoFill.Name = "cbDsCookieAutoFill";
            this.cbDsCookieAutoFill.Size = new System.Drawing.Size(99, 17);
            this.cbDsCookieAutoFill.TabIndex = 4;
            this.cbDsCookieAutoFill.Text = "Auto Fill Cookie";
            this.cbDsCookieAutoFill.UseVisualStyleBackColor = true;
            // 
            // tbDsCookie
            // 
            this.tbDsCookie.Location = new System.Drawing.Point(85, 84);
            this.tbDsCookie.Name = "tbDsCookie";
            this.tbDsCookie.Size = new System.Drawing.Size(237, 20);
            this.tbDsCookie.TabIndex = 3;
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(15, 87);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(40, 13);
            this.label27.TabIndex = 2;
            this.label27.Text = "Cookie";
            // 
            // tbDsFilter
            // 
            this.tbDsFilter.Location = new System.Drawing.Point(85, 55);
            this.tbDsFilter.Name = "tbDsFilter";
            this.tbDsFilter.Size = new System.Drawing.Size(418, 20);
            this.tbDsFilter.TabIndex = 1;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(15, 60);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(66, 13);
            this.label26.TabIndex = 0;
            this.label26.Text = "Search Filter";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(8, 77);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(90, 13);
            this.label25.TabIndex = 6;
            this.label25.Text = "Domain Controller";
            // 
            // tbdsDomain
            // 
            this.tbdsDomain.Location = new System.Drawing.Point(105, 44);
            this.tbdsDomain.Name = "tbdsDomain";
            this.tbdsDomain.Size = new System.Drawing.Size(288, 20);
            this.tbdsDomain.TabIndex = 5;
            this.tbdsDomain.TextChanged += new System.EventHandler(this.tbdsDomain_TextChanged);
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(8, 47);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(43, 13);
            this.label24.TabIndex = 4;
            this.label24.Text = "Domain";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(8, 24);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(325, 13);
            this.label22.TabIndex = 3;
            this.label22.Text = "----------------------------------------------------------------------------------" +
                "------------------------";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label23.Location = new System.Drawing.Point(8, 7);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(372, 17);
            this.label23.TabIndex = 2;
            this.label23.Text = "Active Directory Domain Services Connection Test";
            // 
            // tabLdapRaw
            // 
            this.tabLdapRaw.Controls.Add(this.lblldapQueryTotal);
            this.tabLdapRaw.Controls.Add(this.label21);
            this.tabLdapRaw.Controls.Add(this.lblldapQueryStatus);
            this.tabLdapRaw.Controls.Add(this.label20);
            this.tabLdapRaw.Controls.Add(this.btnldapQuery);
            this.tabLdapRaw.Controls.Add(this.cbbldapReferralChasing);
            this.tabLdapRaw.Controls.Add(this.label19);
            this.tabLdapRaw.Controls.Add(this.cbbldapExtendedDn);
            this.tabLdapRaw.Controls.Add(this.label18);
            this.tabLdapRaw.Controls.Add(this.checkBox2);
            this.tabLdapRaw.Controls.Add(this.checkBox1);
            this.tabLdapRaw.Controls.Add(this.label15);
            this.tabLdapRaw.Controls.Add(this.cbbldapAttributes);
            this.tabLdapRaw.Controls.Add(this.label17);
            this.tabLdapRaw.Controls.Add(this.tbldapFilter);
            this.tabLdapRaw.Controls.Add(this.label16);
            this.tabLdapRaw.Controls.Add(this.label14);
            this.tabLdapRaw.Controls.Add(this.tbldapRootpath);
            this.tabLdapRaw.Controls.Add(this.label13);
            this.tabLdapRaw.Controls.Add(this.label12);
            this.tabLdapRaw.Controls.Add(this.label11);
            this.tabLdapRaw.Location = new System.Drawing.Point(4, 22);
            this.tabLdapRaw.Name = "tabLdapRaw";
            this.tabLdapRaw.Size = new System.Drawing.Size(539, 337);
            this.tabLdapRaw.TabIndex = 2;
            this.tabLdapRaw.Text = "LDAP RAW";
            this.tabLdapRaw.UseVisualStyleBackColor = true;
            // 
            // lblldapQueryTotal
            // 
            this.lblldapQueryTotal.AutoSize = true;
            this.lblldapQueryTotal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblldapQueryTotal.Location = new System.Drawing.Point(261, 213);
            this.lblldapQueryTotal.Name = "lblldapQueryTotal";
            this.lblldapQueryTotal.Size = new System.Drawing.Size(0, 13);
            this.lblldapQueryTotal.TabIndex = 21;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(214, 213);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(31, 13);
            this.label21.TabIndex = 20;
            this.label21.Text = "Total";
            // 
            // lblldapQueryStatus
            // 
            this.lblldapQueryStatus.AutoSize = true;
            this.lblldapQueryStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblldapQueryStatus.Location = new System.Drawing.Point(64, 213);
            this.lblldapQueryStatus.Name = "lblldapQueryStatus";
            this.lblldapQueryStatus.Size = new System.Drawing.Size(0, 13);
            this.lblldapQueryStatus.TabIndex = 19;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(8, 213);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(37, 13);
            this.label20.TabIndex = 18;
            this.label20.Text = "Status";
            // 
            // btnldapQuery
            // 
            this.btnldapQuery.Enabled = false;
            this.btnldapQuery.Location = new System.Drawing.Point(445, 208);
            this.btnldapQuery.Name = "btnldapQuery";
            this.btnldapQuery.Size = new System.Drawing.Size(75, 23);
            this.btnldapQuery.TabIndex = 17;
            this.btnldapQuery.Text = "Query";
            this.btnldapQuery.UseVisualStyleBackColor = true;
            this.btnldapQuery.Click += new System.EventHandler(this.btnldapQuery_Click);
            // 
            // cbbldapReferralChasing
            // 
            this.cbbldapReferralChasing.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbldapReferralChasing.Enabled = false;
            this.cbbldapReferralChasing.FormattingEnabled = true;
            this.cbbldapReferralChasing.Items.AddRange(new object[] {
            "None"});
            this.cbbldapReferralChasing.Location = new System.Drawing.Point(365, 148);
            this.cbbldapReferralChasing.Name = "cbbldapReferralChasing";
            this.cbbldapReferralChasing.Size = new System.Drawing.Size(155, 21);
            this.cbbldapReferralChasing.TabIndex = 16;
            this.cbbldapReferralChasing.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Control_KeyUp);
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(274, 155);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(85, 13);
            this.label19.TabIndex = 15;
            this.label19.Text = "Referral Chasing";
            // 
            // cbbldapExtendedDn
            // 
            this.cbbldapExtendedDn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbldapExtendedDn.Enabled = false;
            this.cbbldapExtendedDn.FormattingEnabled = true;
            this.cbbldapExtendedDn.Items.AddRange(new object[] {
            "HexString"});
            this.cbbldapExtendedDn.Location = new System.Drawing.Point(100, 153);
            this.cbbldapExtendedDn.Name = "cbbldapExtendedDn";
            this.cbbldapExtendedDn.Size = new System.Drawing.Size(161, 21);
            this.cbbldapExtendedDn.TabIndex = 14;
            this.cbbldapExtendedDn.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Control_KeyUp);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(8, 155);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(68, 13);
            this.label18.TabIndex = 13;
            this.label18.Text = "ExtendedDN";
            // 
            // checkBox2
            // 
            this.checkBox2.AutoSize = true;
            this.checkBox2.Checked = true;
            this.checkBox2.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox2.Enabled = false;
            this.checkBox2.Location = new System.Drawing.Point(210, 130);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(81, 17);
            this.checkBox2.TabIndex = 12;
            this.checkBox2.Text = "ParentsFirst";
            this.checkBox2.UseVisualStyleBackColor = true;
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Checked = true;
            this.checkBox1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox1.Enabled = false;
            this.checkBox1.Location = new System.Drawing.Point(100, 130);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(95, 17);
            this.checkBox1.TabIndex = 11;
            this.checkBox1.Text = "ObjectSecurity";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(8, 130);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(43, 13);
            this.label15.TabIndex = 10;
            this.label15.Text = "Options";
            // 
            // cbbldapAttributes
            // 
            this.cbbldapAttributes.FormattingEnabled = true;
            this.cbbldapAttributes.Items.AddRange(new object[] {
            "mail,displayname,objectguid,name,cn,objectclass,distinguishedName,isDeleted",
            resources.GetString("cbbldapAttributes.Items")});
            this.cbbldapAttributes.Location = new System.Drawing.Point(100, 100);
            this.cbbldapAttributes.Name = "cbbldapAttributes";
            this.cbbldapAttributes.Size = new System.Drawing.Size(420, 21);
            this.cbbldapAttributes.TabIndex = 9;
            this.cbbldapAttributes.SelectedIndexChanged += new System.EventHandler(this.cbbldapAttributes_SelectedIndexChanged);
            this.cbbldapAttributes.TextChanged += new System.EventHandler(this.cbbldapAttributes_TextChanged);
            this.cbbldapAttributes.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Control_KeyUp);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(8, 103);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(51, 13);
            this.label17.TabIndex = 8;
            this.label17.Text = "Attributes";
            // 
            // tbldapFilter
            // 
            this.tbldapFilter.Location = new System.Drawing.Point(100, 71);
            this.tbldapFilter.Name = "tbldapFilter";
            this.tbldapFilter.Size = new System.Drawing.Size(420, 20);
            this.tbldapFilter.TabIndex = 7;
            this.tbldapFilter.TextChanged += new System.EventHandler(this.tbldapFilter_TextChanged);
            this.tbldapFilter.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Control_KeyUp);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.ForeColor = System.Drawing.Color.Red;
            this.label16.Location = new System.Drawing.Point(48, 74);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(0, 13);
            this.label16.TabIndex = 6;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(8, 74);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(29, 13);
            this.label14.TabIndex = 4;
            this.label14.Text = "Filter";
            // 
            // tbldapRootpath
            // 
            this.tbldapRootpath.Location = new System.Drawing.Point(100, 45);
            this.tbldapRootpath.Name = "tbldapRootpath";
            this.tbldapRootpath.Size = new System.Drawing.Size(420, 20);
            this.tbldapRootpath.TabIndex = 3;
            this.tbldapRootpath.TextChanged += new System.EventHandler(this.tbldapRootpath_TextChanged);
            this.tbldapRootpath.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Control_KeyUp);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(8, 47);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(55, 13);
            this.label13.TabIndex = 2;
            this.label13.Text = "Root Path";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(8, 24);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(325, 13);
            this.label12.TabIndex = 1;
            this.label12.Text = "----------------------------------------------------------------------------------" +
                "------------------------";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.Location = new System.Drawing.Point(8, 7);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(405, 17);
            this.label11.TabIndex = 0;
            this.label11.Text = "Lightweight Directory Access Protocol Connection Test";
            // 
            // tbConsole
            // 
            this.tbConsole.Location = new System.Drawing.Point(6, 19);
            this.tbConsole.Multiline = true;
            this.tbConsole.Name = "tbConsole";
            this.tbConsole.ReadOnly = true;
            this.tbConsole.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbConsole.Size = new System.Drawing.Size(535, 109);
            this.tbConsole.TabIndex = 0;
            // 
            // gbConsole
            // 
            this.gbConsole.Controls.Add(this.tbConsole);
            this.gbConsole.Location = new System.Drawing.Point(3, 372);
            this.gbConsole.Name = "gbConsole";
            this.gbConsole.Size = new System.Drawing.Size(547, 137);
            this.gbConsole.TabIndex = 1;
            this.gbConsole.TabStop = false;
            this.gbConsole.Text = "Console Results";
            // 
            // btnSaveLog
            // 
            this.btnSaveLog.Location = new System.Drawing.Point(465, 515);
            this.btnSaveLog.Name = "btnSaveLog";
            this.btnSaveLog.Size = new System.Drawing.Size(75, 23);
            this.btnSaveLog.TabIndex = 2;
            this.btnSaveLog.Text = "Save...";
            this.btnSaveLog.UseVisualStyleBackColor = true;
            this.btnSaveLog.Click += new System.EventHandler(this.btnSaveLog_Click);
            // 
            // btnClearLog
            // 
            this.btnClearLog.Location = new System.Drawing.Point(372, 515);
            this.btnClearLog.Name = "btnClearLog";
            this.btnClearLog.Size = new System.Drawing.Size(75, 23);
            this.btnClearLog.TabIndex = 3;
            this.btnClearLog.Text = "Clear All";
            this.btnClearLog.UseVisualStyleBackColor = true;
            this.btnClearLog.Click += new System.EventHandler(this.btnClearLog_Click);
            // 
            // Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(552, 543);
            this.Controls.Add(this.btnClearLog);
            this.Controls.Add(this.btnSaveLog);
            this.Controls.Add(this.gbConsole);
            this.Controls.Add(this.tabControlMain);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "Main";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Calranex Directory Connector - Diagnostic Tool";
            this.Load += new System.EventHandler(this.Main_Load);
            this.tabLds.ResumeLayout(false);
            this.tabLds.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.gbldsQuery.ResumeLayout(false);
            this.gbldsQuery.PerformLayout();
            this.tabControlMain.ResumeLayout(false);
            this.tabDS.ResumeLayout(false);
            this.tabDS.PerformLayout();
            this.gpDsAttrsTest.ResumeLayout(false);
            this.gpDsAttrsTest.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabLdapRaw.ResumeLayout(false);
            this.tabLdapRaw.PerformLayout();
            this.gbConsole.ResumeLayout(false);
            this.gbConsole.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabPage tabLds;
        private System.Windows.Forms.Button btnldsConnect;
        private System.Windows.Forms.ComboBox cbbLdsPartitions;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btnldsLoadPartition;
        private System.Windows.Forms.TextBox tbldsPort;
        private System.Windows.Forms.TextBox tbldsHost;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TabControl tabControlMain;
        private System.Windows.Forms.Label lblldsConnectResult;
        private System.Windows.Forms.GroupBox gbldsQuery;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.CheckBox cbldsObjectUserProxyFull;
        private System.Windows.Forms.CheckBox cbldsObjectUserProxy;
        private System.Windows.Forms.CheckBox cbldsObjectUser;
        private System.Windows.Forms.TextBox tbldsFilter;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.CheckBox cbldsCookieAutoFill;
        private System.Windows.Forms.TextBox tbldsCookie;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label lblldsQueryStatus;
        private System.Windows.Forms.Button btnldsQuery;
        private System.Windows.Forms.Label lblldsQueryTotal;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox tbConsole;
        private System.Windows.Forms.GroupBox gbConsole;
        private System.Windows.Forms.Button btnSaveLog;
        private System.Windows.Forms.Button btnClearLog;
        private System.Windows.Forms.TabPage tabLdapRaw;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox tbldapRootpath;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox tbldapFilter;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.ComboBox cbbldapAttributes;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.CheckBox checkBox2;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.ComboBox cbbldapExtendedDn;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.ComboBox cbbldapReferralChasing;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label lblldapQueryTotal;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label lblldapQueryStatus;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Button btnldapQuery;
        private System.Windows.Forms.TabPage tabDS;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.TextBox tbdsDomain;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox tbDsCookie;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.TextBox tbDsFilter;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.CheckBox cbDsCookieAutoFill;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Label lblDsQueryStatus;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Label lblDsQueryTotal;
        private System.Windows.Forms.Button btndsQuery;
        private System.Windows.Forms.Button btnDsLoadDcs;
        private System.Windows.Forms.ComboBox cbbDsDcs;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.CheckBox cbDsObjectUser;
        private System.Windows.Forms.CheckBox cbDsObjectGroup;
        private System.Windows.Forms.Button btnClearCookie;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.GroupBox gpDsAttrsTest;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button btnLdsTest;
        private System.Windows.Forms.ComboBox cmbLdsAttri;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.Button btnDsTest;
        private System.Windows.Forms.ComboBox cmbDsAttri;
        private System.Windows.Forms.Label label34;
    }
}
