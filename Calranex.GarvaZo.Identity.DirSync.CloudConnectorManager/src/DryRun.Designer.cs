namespace Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager
{
    partial class DryRun
    {
        private System.ComponentModel.IContainer components = null;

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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DryRun));
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabSummary = new System.Windows.Forms.TabPage();
            this.lbIsolatedTip = new System.Windows.Forms.Label();
            this.pBIsolatedCheck = new System.Windows.Forms.PictureBox();
            this.pnlSummary = new System.Windows.Forms.Panel();
            this.lblRoomsDeleted = new System.Windows.Forms.Label();
            this.pbRoomsDeleted = new System.Windows.Forms.PictureBox();
            this.pbObjectsIsolated = new System.Windows.Forms.PictureBox();
            this.pbDeleteThreshold = new System.Windows.Forms.PictureBox();
            this.pbAdminDeleted = new System.Windows.Forms.PictureBox();
            this.pbObjectsMatched = new System.Windows.Forms.PictureBox();
            this.lblAdminsDeleted = new System.Windows.Forms.Label();
            this.pbObjectAdded = new System.Windows.Forms.PictureBox();
            this.lblUsersDeleted = new System.Windows.Forms.Label();
            this.lblGroupsDeleted = new System.Windows.Forms.Label();
            this.pbGroupDeleted = new System.Windows.Forms.PictureBox();
            this.pbUserDeleted = new System.Windows.Forms.PictureBox();
            this.lblObjectsAdded = new System.Windows.Forms.Label();
            this.lblObjectsIsolated = new System.Windows.Forms.Label();
            this.lblObjectsInCloud = new System.Windows.Forms.Label();
            this.lblDeleteThreshold = new System.Windows.Forms.Label();
            this.pbSummaryTitle = new System.Windows.Forms.PictureBox();
            this.lblSummary = new System.Windows.Forms.Label();
            this.tabAdminsDeleted = new System.Windows.Forms.TabPage();
            this.dgvAdminsDeleted = new System.Windows.Forms.DataGridView();
            this.dgvcAdminsDeletedOt = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvcAdminsDeletedDn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvcAdminsDeletedN = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabUsersDeleted = new System.Windows.Forms.TabPage();
            this.dgvUsersDeleted = new System.Windows.Forms.DataGridView();
            this.dgvcUsersDeletedOt = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvcUsersDeletedDn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvcUsersDeletedN = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabGroupsDeleted = new System.Windows.Forms.TabPage();
            this.dgvGroupsDeleted = new System.Windows.Forms.DataGridView();
            this.dgvcGroupsDeletedOt = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvcGroupsDeletedDn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvcGroupsDeletedN = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabObjectsAdded = new System.Windows.Forms.TabPage();
            this.dgvObjectsAdded = new System.Windows.Forms.DataGridView();
            this.dgvcObjectsAddedOt = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvcObjectsAddedDn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvcObjectsAddedN = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabObjectsInCloud = new System.Windows.Forms.TabPage();
            this.dgvObjectsInCloud = new System.Windows.Forms.DataGridView();
            this.dgvcObjectsInCloudOt = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvcObjectsInCloudDn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvcObjectsInCloudN = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabRoomsDeleted = new System.Windows.Forms.TabPage();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabObjectsIsolated = new System.Windows.Forms.TabPage();
            this.dgvIsolatedObjects = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lbDelete = new System.Windows.Forms.Label();
            this.lbIsolatedMsg = new System.Windows.Forms.Label();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.btnSaveResults = new System.Windows.Forms.Button();
            this.saveDryRunFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.pnlTitle = new GradientPanel.GradientPanel();
            this.lbTitle = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.tabControl.SuspendLayout();
            this.tabSummary.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pBIsolatedCheck)).BeginInit();
            this.pnlSummary.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbRoomsDeleted)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbObjectsIsolated)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbDeleteThreshold)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbAdminDeleted)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbObjectsMatched)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbObjectAdded)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbGroupDeleted)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbUserDeleted)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbSummaryTitle)).BeginInit();
            this.tabAdminsDeleted.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAdminsDeleted)).BeginInit();
            this.tabUsersDeleted.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvUsersDeleted)).BeginInit();
            this.tabGroupsDeleted.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvGroupsDeleted)).BeginInit();
            this.tabObjectsAdded.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvObjectsAdded)).BeginInit();
            this.tabObjectsInCloud.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvObjectsInCloud)).BeginInit();
            this.tabRoomsDeleted.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.tabObjectsIsolated.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvIsolatedObjects)).BeginInit();
            this.pnlTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(712, 616);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(111, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = global::Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager.Properties.Resources.SaveConfiguration;
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.BtnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(848, 616);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = global::Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager.Properties.Resources.Cancel;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // tabControl
            // 
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl.Controls.Add(this.tabSummary);
            this.tabControl.Controls.Add(this.tabAdminsDeleted);
            this.tabControl.Controls.Add(this.tabUsersDeleted);
            this.tabControl.Controls.Add(this.tabGroupsDeleted);
            this.tabControl.Controls.Add(this.tabObjectsAdded);
            this.tabControl.Controls.Add(this.tabObjectsInCloud);
            this.tabControl.Controls.Add(this.tabRoomsDeleted);
            this.tabControl.Controls.Add(this.tabObjectsIsolated);
            this.tabControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabControl.ImageList = this.imageList;
            this.tabControl.Location = new System.Drawing.Point(12, 66);
            this.tabControl.Multiline = true;
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(1026, 531);
            this.tabControl.TabIndex = 2;
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
            // 
            // tabSummary
            // 
            this.tabSummary.Controls.Add(this.lbIsolatedTip);
            this.tabSummary.Controls.Add(this.pBIsolatedCheck);
            this.tabSummary.Controls.Add(this.pnlSummary);
            this.tabSummary.Controls.Add(this.pbSummaryTitle);
            this.tabSummary.Controls.Add(this.lblSummary);
            this.tabSummary.ImageIndex = 11;
            this.tabSummary.Location = new System.Drawing.Point(4, 23);
            this.tabSummary.Name = "tabSummary";
            this.tabSummary.Size = new System.Drawing.Size(1018, 504);
            this.tabSummary.TabIndex = 6;
            this.tabSummary.Text = global::Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager.Properties.Resources.Summary;
            this.tabSummary.UseVisualStyleBackColor = true;
            // 
            // lbIsolatedTip
            // 
            this.lbIsolatedTip.AutoSize = true;
            this.lbIsolatedTip.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbIsolatedTip.Location = new System.Drawing.Point(820, 65);
            this.lbIsolatedTip.Name = "lbIsolatedTip";
            this.lbIsolatedTip.Size = new System.Drawing.Size(132, 15);
            this.lbIsolatedTip.TabIndex = 22;
            this.lbIsolatedTip.Text = "No Mismatched Object";
            // 
            // pBIsolatedCheck
            // 
            this.pBIsolatedCheck.Image = Resource.check_16;
            this.pBIsolatedCheck.Location = new System.Drawing.Point(798, 65);
            this.pBIsolatedCheck.Name = "pBIsolatedCheck";
            this.pBIsolatedCheck.Size = new System.Drawing.Size(16, 16);
            this.pBIsolatedCheck.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pBIsolatedCheck.TabIndex = 21;
            this.pBIsolatedCheck.TabStop = false;
            // 
            // pnlSummary
            // 
            this.pnlSummary.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.pnlSummary.Controls.Add(this.lblRoomsDeleted);
            this.pnlSummary.Controls.Add(this.pbRoomsDeleted);
            this.pnlSummary.Controls.Add(this.pbObjectsIsolated);
            this.pnlSummary.Controls.Add(this.pbDeleteThreshold);
            this.pnlSummary.Controls.Add(this.pbAdminDeleted);
            this.pnlSummary.Controls.Add(this.pbObjectsMatched);
            this.pnlSummary.Controls.Add(this.lblAdminsDeleted);
            this.pnlSummary.Controls.Add(this.pbObjectAdded);
            this.pnlSummary.Controls.Add(this.lblUsersDeleted);
            this.pnlSummary.Controls.Add(this.lblGroupsDeleted);
            this.pnlSummary.Controls.Add(this.pbGroupDeleted);
            this.pnlSummary.Controls.Add(this.pbUserDeleted);
            this.pnlSummary.Controls.Add(this.lblObjectsAdded);
            this.pnlSummary.Controls.Add(this.lblObjectsIsolated);
            this.pnlSummary.Controls.Add(this.lblObjectsInCloud);
            this.pnlSummary.Controls.Add(this.lblDeleteThreshold);
            this.pnlSummary.Location = new System.Drawing.Point(68, 108);
            this.pnlSummary.Name = "pnlSummary";
            this.pnlSummary.Size = new System.Drawing.Size(884, 340);
            this.pnlSummary.TabIndex = 20;
            // 
            // lblRoomsDeleted
            // 
            this.lblRoomsDeleted.AutoSize = true;
            this.lblRoomsDeleted.Location = new System.Drawing.Point(93, 220);
            this.lblRoomsDeleted.Name = "lblRoomsDeleted";
            this.lblRoomsDeleted.Size = new System.Drawing.Size(142, 13);
            this.lblRoomsDeleted.TabIndex = 25;
            this.lblRoomsDeleted.Text = "Room objects will be deleted";
            // 
            // pbRoomsDeleted
            // 
            this.pbRoomsDeleted.Image = Resource.Rooms_Deleted_24;
            this.pbRoomsDeleted.Location = new System.Drawing.Point(36, 209);
            this.pbRoomsDeleted.Name = "pbRoomsDeleted";
            this.pbRoomsDeleted.Size = new System.Drawing.Size(24, 24);
            this.pbRoomsDeleted.TabIndex = 24;
            this.pbRoomsDeleted.TabStop = false;
            // 
            // pbObjectsIsolated
            // 
            this.pbObjectsIsolated.Image = Resource.alert_24;
            this.pbObjectsIsolated.Location = new System.Drawing.Point(36, 245);
            this.pbObjectsIsolated.Name = "pbObjectsIsolated";
            this.pbObjectsIsolated.Size = new System.Drawing.Size(24, 24);
            this.pbObjectsIsolated.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbObjectsIsolated.TabIndex = 23;
            this.pbObjectsIsolated.TabStop = false;
            // 
            // pbDeleteThreshold
            // 
            this.pbDeleteThreshold.Image = Resource.exclamation;
            this.pbDeleteThreshold.InitialImage = null;
            this.pbDeleteThreshold.Location = new System.Drawing.Point(39, 285);
            this.pbDeleteThreshold.Name = "pbDeleteThreshold";
            this.pbDeleteThreshold.Size = new System.Drawing.Size(21, 21);
            this.pbDeleteThreshold.TabIndex = 20;
            this.pbDeleteThreshold.TabStop = false;
            this.pbDeleteThreshold.Visible = false;
            // 
            // pbAdminDeleted
            // 
            this.pbAdminDeleted.Image = Resource.Admins_Deleted_L;
            this.pbAdminDeleted.Location = new System.Drawing.Point(36, 29);
            this.pbAdminDeleted.Name = "pbAdminDeleted";
            this.pbAdminDeleted.Size = new System.Drawing.Size(24, 24);
            this.pbAdminDeleted.TabIndex = 14;
            this.pbAdminDeleted.TabStop = false;
            // 
            // pbObjectsMatched
            // 
            this.pbObjectsMatched.Image = Resource.Cloud_L;
            this.pbObjectsMatched.Location = new System.Drawing.Point(36, 173);
            this.pbObjectsMatched.Name = "pbObjectsMatched";
            this.pbObjectsMatched.Size = new System.Drawing.Size(24, 24);
            this.pbObjectsMatched.TabIndex = 19;
            this.pbObjectsMatched.TabStop = false;
            // 
            // lblAdminsDeleted
            // 
            this.lblAdminsDeleted.AutoSize = true;
            this.lblAdminsDeleted.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAdminsDeleted.Location = new System.Drawing.Point(93, 40);
            this.lblAdminsDeleted.Name = "lblAdminsDeleted";
            this.lblAdminsDeleted.Size = new System.Drawing.Size(143, 13);
            this.lblAdminsDeleted.TabIndex = 1;
            this.lblAdminsDeleted.Text = "Admin objects will be deleted";
            // 
            // pbObjectAdded
            // 
            this.pbObjectAdded.Image = Resource.Objects_Added_L;
            this.pbObjectAdded.Location = new System.Drawing.Point(36, 137);
            this.pbObjectAdded.Name = "pbObjectAdded";
            this.pbObjectAdded.Size = new System.Drawing.Size(24, 24);
            this.pbObjectAdded.TabIndex = 18;
            this.pbObjectAdded.TabStop = false;
            // 
            // lblUsersDeleted
            // 
            this.lblUsersDeleted.AutoSize = true;
            this.lblUsersDeleted.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUsersDeleted.Location = new System.Drawing.Point(93, 76);
            this.lblUsersDeleted.Name = "lblUsersDeleted";
            this.lblUsersDeleted.Size = new System.Drawing.Size(189, 13);
            this.lblUsersDeleted.TabIndex = 7;
            this.lblUsersDeleted.Text = "Non Admin user objects will be deleted";
            // 
            // lblGroupsDeleted
            // 
            this.lblGroupsDeleted.AutoSize = true;
            this.lblGroupsDeleted.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblGroupsDeleted.Location = new System.Drawing.Point(93, 112);
            this.lblGroupsDeleted.Name = "lblGroupsDeleted";
            this.lblGroupsDeleted.Size = new System.Drawing.Size(143, 13);
            this.lblGroupsDeleted.TabIndex = 8;
            this.lblGroupsDeleted.Text = "Group objects will be deleted";
            // 
            // pbGroupDeleted
            // 
            this.pbGroupDeleted.Image = Resource.Groups_Deleted_L;
            this.pbGroupDeleted.Location = new System.Drawing.Point(36, 101);
            this.pbGroupDeleted.Name = "pbGroupDeleted";
            this.pbGroupDeleted.Size = new System.Drawing.Size(24, 24);
            this.pbGroupDeleted.TabIndex = 16;
            this.pbGroupDeleted.TabStop = false;
            // 
            // pbUserDeleted
            // 
            this.pbUserDeleted.Image = Resource.Users_Deleted_24;
            this.pbUserDeleted.Location = new System.Drawing.Point(36, 65);
            this.pbUserDeleted.Name = "pbUserDeleted";
            this.pbUserDeleted.Size = new System.Drawing.Size(24, 24);
            this.pbUserDeleted.TabIndex = 15;
            this.pbUserDeleted.TabStop = false;
            // 
            // lblObjectsAdded
            // 
            this.lblObjectsAdded.AutoSize = true;
            this.lblObjectsAdded.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblObjectsAdded.Location = new System.Drawing.Point(93, 148);
            this.lblObjectsAdded.Name = "lblObjectsAdded";
            this.lblObjectsAdded.Size = new System.Drawing.Size(108, 13);
            this.lblObjectsAdded.TabIndex = 10;
            this.lblObjectsAdded.Text = "Objects will be added";
            // 
            // lblObjectsIsolated
            // 
            this.lblObjectsIsolated.AutoSize = true;
            this.lblObjectsIsolated.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblObjectsIsolated.Location = new System.Drawing.Point(93, 256);
            this.lblObjectsIsolated.Name = "lblObjectsIsolated";
            this.lblObjectsIsolated.Size = new System.Drawing.Size(103, 13);
            this.lblObjectsIsolated.TabIndex = 11;
            this.lblObjectsIsolated.Text = "Mismatched Objects";
            // 
            // lblObjectsInCloud
            // 
            this.lblObjectsInCloud.AutoSize = true;
            this.lblObjectsInCloud.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblObjectsInCloud.Location = new System.Drawing.Point(93, 184);
            this.lblObjectsInCloud.Name = "lblObjectsInCloud";
            this.lblObjectsInCloud.Size = new System.Drawing.Size(88, 13);
            this.lblObjectsInCloud.TabIndex = 11;
            this.lblObjectsInCloud.Text = "Objects Matched";
            // 
            // lblDeleteThreshold
            // 
            this.lblDeleteThreshold.AutoSize = true;
            this.lblDeleteThreshold.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDeleteThreshold.Location = new System.Drawing.Point(93, 292);
            this.lblDeleteThreshold.Name = "lblDeleteThreshold";
            this.lblDeleteThreshold.Size = new System.Drawing.Size(88, 13);
            this.lblDeleteThreshold.TabIndex = 11;
            this.lblDeleteThreshold.Text = "Delete Threshold";
            // 
            // pbSummaryTitle
            // 
            this.pbSummaryTitle.Image = Resource.Summary_Icon_24;
            this.pbSummaryTitle.Location = new System.Drawing.Point(68, 56);
            this.pbSummaryTitle.Name = "pbSummaryTitle";
            this.pbSummaryTitle.Size = new System.Drawing.Size(24, 24);
            this.pbSummaryTitle.TabIndex = 13;
            this.pbSummaryTitle.TabStop = false;
            // 
            // lblSummary
            // 
            this.lblSummary.AutoSize = true;
            this.lblSummary.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSummary.Location = new System.Drawing.Point(101, 58);
            this.lblSummary.Name = "lblSummary";
            this.lblSummary.Size = new System.Drawing.Size(148, 16);
            this.lblSummary.TabIndex = 6;
            this.lblSummary.Text = "Summary of Dry Run";
            // 
            // tabAdminsDeleted
            // 
            this.tabAdminsDeleted.Controls.Add(this.dgvAdminsDeleted);
            this.tabAdminsDeleted.ImageIndex = 2;
            this.tabAdminsDeleted.Location = new System.Drawing.Point(4, 23);
            this.tabAdminsDeleted.Name = "tabAdminsDeleted";
            this.tabAdminsDeleted.Padding = new System.Windows.Forms.Padding(3);
            this.tabAdminsDeleted.Size = new System.Drawing.Size(1018, 504);
            this.tabAdminsDeleted.TabIndex = 0;
            this.tabAdminsDeleted.Text = global::Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager.Properties.Resources.AdminsDeleted;
            this.tabAdminsDeleted.UseVisualStyleBackColor = true;
            // 
            // dgvAdminsDeleted
            // 
            this.dgvAdminsDeleted.AllowUserToAddRows = false;
            this.dgvAdminsDeleted.AllowUserToDeleteRows = false;
            this.dgvAdminsDeleted.AllowUserToOrderColumns = true;
            this.dgvAdminsDeleted.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvAdminsDeleted.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvAdminsDeleted.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgvcAdminsDeletedOt,
            this.dgvcAdminsDeletedDn,
            this.dgvcAdminsDeletedN});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvAdminsDeleted.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvAdminsDeleted.Location = new System.Drawing.Point(0, 0);
            this.dgvAdminsDeleted.Name = "dgvAdminsDeleted";
            this.dgvAdminsDeleted.ReadOnly = true;
            this.dgvAdminsDeleted.RowHeadersVisible = false;
            this.dgvAdminsDeleted.Size = new System.Drawing.Size(1018, 502);
            this.dgvAdminsDeleted.TabIndex = 4;
            // 
            // dgvcAdminsDeletedOt
            // 
            this.dgvcAdminsDeletedOt.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.dgvcAdminsDeletedOt.HeaderText = global::Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager.Properties.Resources.ObjectType;
            this.dgvcAdminsDeletedOt.Name = "dgvcAdminsDeletedOt";
            this.dgvcAdminsDeletedOt.ReadOnly = true;
            this.dgvcAdminsDeletedOt.Width = 90;
            // 
            // dgvcAdminsDeletedDn
            // 
            this.dgvcAdminsDeletedDn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dgvcAdminsDeletedDn.HeaderText = global::Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager.Properties.Resources.DistinguishedName;
            this.dgvcAdminsDeletedDn.Name = "dgvcAdminsDeletedDn";
            this.dgvcAdminsDeletedDn.ReadOnly = true;
            // 
            // dgvcAdminsDeletedN
            // 
            this.dgvcAdminsDeletedN.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dgvcAdminsDeletedN.HeaderText = "Display Name (UID)";
            this.dgvcAdminsDeletedN.Name = "dgvcAdminsDeletedN";
            this.dgvcAdminsDeletedN.ReadOnly = true;
            // 
            // tabUsersDeleted
            // 
            this.tabUsersDeleted.Controls.Add(this.dgvUsersDeleted);
            this.tabUsersDeleted.ImageIndex = 12;
            this.tabUsersDeleted.Location = new System.Drawing.Point(4, 23);
            this.tabUsersDeleted.Name = "tabUsersDeleted";
            this.tabUsersDeleted.Padding = new System.Windows.Forms.Padding(3);
            this.tabUsersDeleted.Size = new System.Drawing.Size(1018, 504);
            this.tabUsersDeleted.TabIndex = 1;
            this.tabUsersDeleted.Text = global::Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager.Properties.Resources.UsersDeleted;
            this.tabUsersDeleted.UseVisualStyleBackColor = true;
            // 
            // dgvUsersDeleted
            // 
            this.dgvUsersDeleted.AllowUserToAddRows = false;
            this.dgvUsersDeleted.AllowUserToDeleteRows = false;
            this.dgvUsersDeleted.AllowUserToOrderColumns = true;
            this.dgvUsersDeleted.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvUsersDeleted.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgvUsersDeleted.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgvcUsersDeletedOt,
            this.dgvcUsersDeletedDn,
            this.dgvcUsersDeletedN});
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvUsersDeleted.DefaultCellStyle = dataGridViewCellStyle4;
            this.dgvUsersDeleted.Location = new System.Drawing.Point(0, 0);
            this.dgvUsersDeleted.Name = "dgvUsersDeleted";
            this.dgvUsersDeleted.ReadOnly = true;
            this.dgvUsersDeleted.RowHeadersVisible = false;
            this.dgvUsersDeleted.Size = new System.Drawing.Size(1018, 502);
            this.dgvUsersDeleted.TabIndex = 4;
            // 
            // dgvcUsersDeletedOt
            // 
            this.dgvcUsersDeletedOt.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.dgvcUsersDeletedOt.HeaderText = global::Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager.Properties.Resources.ObjectType;
            this.dgvcUsersDeletedOt.Name = "dgvcUsersDeletedOt";
            this.dgvcUsersDeletedOt.ReadOnly = true;
            this.dgvcUsersDeletedOt.Width = 90;
            // 
            // dgvcUsersDeletedDn
            // 
            this.dgvcUsersDeletedDn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dgvcUsersDeletedDn.HeaderText = global::Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager.Properties.Resources.DistinguishedName;
            this.dgvcUsersDeletedDn.Name = "dgvcUsersDeletedDn";
            this.dgvcUsersDeletedDn.ReadOnly = true;
            // 
            // dgvcUsersDeletedN
            // 
            this.dgvcUsersDeletedN.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dgvcUsersDeletedN.HeaderText = "Display Name (UID)";
            this.dgvcUsersDeletedN.Name = "dgvcUsersDeletedN";
            this.dgvcUsersDeletedN.ReadOnly = true;
            // 
            // tabGroupsDeleted
            // 
            this.tabGroupsDeleted.Controls.Add(this.dgvGroupsDeleted);
            this.tabGroupsDeleted.ImageIndex = 8;
            this.tabGroupsDeleted.Location = new System.Drawing.Point(4, 23);
            this.tabGroupsDeleted.Name = "tabGroupsDeleted";
            this.tabGroupsDeleted.Size = new System.Drawing.Size(1018, 504);
            this.tabGroupsDeleted.TabIndex = 2;
            this.tabGroupsDeleted.Text = global::Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager.Properties.Resources.GroupsDeleted;
            this.tabGroupsDeleted.UseVisualStyleBackColor = true;
            // 
            // dgvGroupsDeleted
            // 
            this.dgvGroupsDeleted.AllowUserToAddRows = false;
            this.dgvGroupsDeleted.AllowUserToDeleteRows = false;
            this.dgvGroupsDeleted.AllowUserToOrderColumns = true;
            this.dgvGroupsDeleted.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvGroupsDeleted.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle5;
            this.dgvGroupsDeleted.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgvcGroupsDeletedOt,
            this.dgvcGroupsDeletedDn,
            this.dgvcGroupsDeletedN});
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvGroupsDeleted.DefaultCellStyle = dataGridViewCellStyle6;
            this.dgvGroupsDeleted.Location = new System.Drawing.Point(0, 0);
            this.dgvGroupsDeleted.Name = "dgvGroupsDeleted";
            this.dgvGroupsDeleted.ReadOnly = true;
            this.dgvGroupsDeleted.RowHeadersVisible = false;
            this.dgvGroupsDeleted.Size = new System.Drawing.Size(1018, 502);
            this.dgvGroupsDeleted.TabIndex = 4;
            // 
            // dgvcGroupsDeletedOt
            // 
            this.dgvcGroupsDeletedOt.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.dgvcGroupsDeletedOt.HeaderText = global::Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager.Properties.Resources.ObjectType;
            this.dgvcGroupsDeletedOt.Name = "dgvcGroupsDeletedOt";
            this.dgvcGroupsDeletedOt.ReadOnly = true;
            this.dgvcGroupsDeletedOt.Width = 90;
            // 
            // dgvcGroupsDeletedDn
            // 
            this.dgvcGroupsDeletedDn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dgvcGroupsDeletedDn.HeaderText = global::Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager.Properties.Resources.DistinguishedName;
            this.dgvcGroupsDeletedDn.Name = "dgvcGroupsDeletedDn";
            this.dgvcGroupsDeletedDn.ReadOnly = true;
            // 
            // dgvcGroupsDeletedN
            // 
            this.dgvcGroupsDeletedN.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dgvcGroupsDeletedN.HeaderText = "Display Name (UID)";
            this.dgvcGroupsDeletedN.Name = "dgvcGroupsDeletedN";
            this.dgvcGroupsDeletedN.ReadOnly = true;
            // 
            // tabObjectsAdded
            // 
            this.tabObjectsAdded.Controls.Add(this.dgvObjectsAdded);
            this.tabObjectsAdded.ImageIndex = 10;
            this.tabObjectsAdded.Location = new System.Drawing.Point(4, 23);
            this.tabObjectsAdded.Name = "tabObjectsAdded";
            this.tabObjectsAdded.Size = new System.Drawing.Size(1018, 504);
            this.tabObjectsAdded.TabIndex = 4;
            this.tabObjectsAdded.Text = global::Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager.Properties.Resources.ObjectsAdded;
            this.tabObjectsAdded.UseVisualStyleBackColor = true;
            // 
            // dgvObjectsAdded
            // 
            this.dgvObjectsAdded.AllowUserToAddRows = false;
            this.dgvObjectsAdded.AllowUserToDeleteRows = false;
            this.dgvObjectsAdded.AllowUserToOrderColumns = true;
            this.dgvObjectsAdded.AllowUserToResizeRows = false;
            this.dgvObjectsAdded.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle7.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle7.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvObjectsAdded.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle7;
            this.dgvObjectsAdded.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgvcObjectsAddedOt,
            this.dgvcObjectsAddedDn,
            this.dgvcObjectsAddedN});
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle8.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle8.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle8.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle8.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle8.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvObjectsAdded.DefaultCellStyle = dataGridViewCellStyle8;
            this.dgvObjectsAdded.Location = new System.Drawing.Point(0, 0);
            this.dgvObjectsAdded.Name = "dgvObjectsAdded";
            this.dgvObjectsAdded.ReadOnly = true;
            this.dgvObjectsAdded.RowHeadersVisible = false;
            this.dgvObjectsAdded.Size = new System.Drawing.Size(1018, 502);
            this.dgvObjectsAdded.TabIndex = 4;
            // 
            // dgvcObjectsAddedOt
            // 
            this.dgvcObjectsAddedOt.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.dgvcObjectsAddedOt.HeaderText = global::Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager.Properties.Resources.ObjectType;
            this.dgvcObjectsAddedOt.Name = "dgvcObjectsAddedOt";
            this.dgvcObjectsAddedOt.ReadOnly = true;
            this.dgvcObjectsAddedOt.Width = 90;
            // 
            // dgvcObjectsAddedDn
            // 
            this.dgvcObjectsAddedDn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dgvcObjectsAddedDn.HeaderText = global::Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager.Properties.Resources.DistinguishedName;
            this.dgvcObjectsAddedDn.Name = "dgvcObjectsAddedDn";
            this.dgvcObjectsAddedDn.ReadOnly = true;
            // 
            // dgvcObjectsAddedN
            // 
            this.dgvcObjectsAddedN.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dgvcObjectsAddedN.HeaderText = "Display Name (UID)";
            this.dgvcObjectsAddedN.Name = "dgvcObjectsAddedN";
            this.dgvcObjectsAddedN.ReadOnly = true;
            // 
            // tabObjectsInCloud
            // 
            this.tabObjectsInCloud.Controls.Add(this.dgvObjectsInCloud);
            this.tabObjectsInCloud.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabObjectsInCloud.ImageIndex = 4;
            this.tabObjectsInCloud.Location = new System.Drawing.Point(4, 23);
            this.tabObjectsInCloud.Name = "tabObjectsInCloud";
            this.tabObjectsInCloud.Size = new System.Drawing.Size(1018, 504);
            this.tabObjectsInCloud.TabIndex = 5;
            this.tabObjectsInCloud.Text = global::Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager.Properties.Resources.ObjectsMatched;
            this.tabObjectsInCloud.UseVisualStyleBackColor = true;
            // 
            // dgvObjectsInCloud
            // 
            this.dgvObjectsInCloud.AllowUserToAddRows = false;
            this.dgvObjectsInCloud.AllowUserToDeleteRows = false;
            this.dgvObjectsInCloud.AllowUserToOrderColumns = true;
            this.dgvObjectsInCloud.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvObjectsInCloud.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dgvObjectsInCloud.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgvcObjectsInCloudOt,
            this.dgvcObjectsInCloudDn,
            this.dgvcObjectsInCloudN});
            this.dgvObjectsInCloud.Location = new System.Drawing.Point(0, 0);
            this.dgvObjectsInCloud.Name = "dgvObjectsInCloud";
            this.dgvObjectsInCloud.ReadOnly = true;
            this.dgvObjectsInCloud.RowHeadersVisible = false;
            this.dgvObjectsInCloud.Size = new System.Drawing.Size(1018, 502);
            this.dgvObjectsInCloud.TabIndex = 3;
            // 
            // dgvcObjectsInCloudOt
            // 
            this.dgvcObjectsInCloudOt.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.dgvcObjectsInCloudOt.HeaderText = global::Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager.Properties.Resources.ObjectType;
            this.dgvcObjectsInCloudOt.Name = "dgvcObjectsInCloudOt";
            this.dgvcObjectsInCloudOt.ReadOnly = true;
            this.dgvcObjectsInCloudOt.Width = 90;
            // 
            // dgvcObjectsInCloudDn
            // 
            this.dgvcObjectsInCloudDn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dgvcObjectsInCloudDn.HeaderText = global::Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager.Properties.Resources.DistinguishedName;
            this.dgvcObjectsInCloudDn.Name = "dgvcObjectsInCloudDn";
            this.dgvcObjectsInCloudDn.ReadOnly = true;
            // 
            // dgvcObjectsInCloudN
            // 
            this.dgvcObjectsInCloudN.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dgvcObjectsInCloudN.HeaderText = "Display Name (UID)";
            this.dgvcObjectsInCloudN.Name = "dgvcObjectsInCloudN";
            this.dgvcObjectsInCloudN.ReadOnly = true;
            // 
            // tabRoomsDeleted
            // 
            this.tabRoomsDeleted.Controls.Add(this.dataGridView1);
            this.tabRoomsDeleted.ImageIndex = 14;
            this.tabRoomsDeleted.Location = new System.Drawing.Point(4, 23);
            this.tabRoomsDeleted.Name = "tabRoomsDeleted";
            this.tabRoomsDeleted.Size = new System.Drawing.Size(1018, 504);
            this.tabRoomsDeleted.TabIndex = 9;
            this.tabRoomsDeleted.Text = "Rooms Deleted";
            this.tabRoomsDeleted.UseVisualStyleBackColor = true;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToOrderColumns = true;
            this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView1.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle9.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle9.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle9.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle9.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle9.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle9;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn2,
            this.dataGridViewTextBoxColumn3});
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle10.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle10.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle10.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle10.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle10.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView1.DefaultCellStyle = dataGridViewCellStyle10;
            this.dataGridView1.Location = new System.Drawing.Point(0, 1);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle11.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle11.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle11.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle11.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle11.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.RowHeadersDefaultCellStyle = dataGridViewCellStyle11;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.Size = new System.Drawing.Size(1018, 502);
            this.dataGridView1.TabIndex = 4;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.dataGridViewTextBoxColumn1.HeaderText = global::Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager.Properties.Resources.ObjectType;
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Width = 90;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn2.HeaderText = global::Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager.Properties.Resources.DistinguishedName;
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn3.HeaderText = "Display Name (UID)";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            // 
            // tabObjectsIsolated
            // 
            this.tabObjectsIsolated.Controls.Add(this.dgvIsolatedObjects);
            this.tabObjectsIsolated.Controls.Add(this.lbDelete);
            this.tabObjectsIsolated.Controls.Add(this.lbIsolatedMsg);
            this.tabObjectsIsolated.ImageIndex = 16;
            this.tabObjectsIsolated.Location = new System.Drawing.Point(4, 23);
            this.tabObjectsIsolated.Name = "tabObjectsIsolated";
            this.tabObjectsIsolated.Size = new System.Drawing.Size(1018, 504);
            this.tabObjectsIsolated.TabIndex = 8;
            this.tabObjectsIsolated.Text = "Mismatched Objects";
            this.tabObjectsIsolated.UseVisualStyleBackColor = true;
            // 
            // dgvIsolatedObjects
            // 
            this.dgvIsolatedObjects.AllowUserToAddRows = false;
            this.dgvIsolatedObjects.AllowUserToDeleteRows = false;
            this.dgvIsolatedObjects.AllowUserToOrderColumns = true;
            this.dgvIsolatedObjects.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvIsolatedObjects.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle12.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle12.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle12.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle12.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle12.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvIsolatedObjects.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle12;
            this.dgvIsolatedObjects.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn4,
            this.dataGridViewTextBoxColumn5,
            this.dataGridViewTextBoxColumn6});
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle13.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle13.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle13.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle13.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle13.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle13.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvIsolatedObjects.DefaultCellStyle = dataGridViewCellStyle13;
            this.dgvIsolatedObjects.Location = new System.Drawing.Point(0, 51);
            this.dgvIsolatedObjects.Name = "dgvIsolatedObjects";
            this.dgvIsolatedObjects.ReadOnly = true;
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle14.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle14.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle14.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle14.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle14.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle14.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvIsolatedObjects.RowHeadersDefaultCellStyle = dataGridViewCellStyle14;
            this.dgvIsolatedObjects.RowHeadersVisible = false;
            this.dgvIsolatedObjects.Size = new System.Drawing.Size(1018, 453);
            this.dgvIsolatedObjects.TabIndex = 4;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.dataGridViewTextBoxColumn4.HeaderText = global::Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager.Properties.Resources.ObjectType;
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            this.dataGridViewTextBoxColumn4.Width = 90;
            // 
            // dataGridViewTextBoxColumn5
            // 
            this.dataGridViewTextBoxColumn5.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn5.HeaderText = global::Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager.Properties.Resources.DistinguishedName;
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn6
            // 
            this.dataGridViewTextBoxColumn6.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn6.HeaderText = "Display Name (UID)";
            this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
            this.dataGridViewTextBoxColumn6.ReadOnly = true;
            // 
            // lbDelete
            // 
            this.lbDelete.AutoSize = true;
            this.lbDelete.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(4)))), ((int)(((byte)(159)))), ((int)(((byte)(217)))));
            this.lbDelete.Location = new System.Drawing.Point(651, 26);
            this.lbDelete.Name = "lbDelete";
            this.lbDelete.Size = new System.Drawing.Size(88, 13);
            this.lbDelete.TabIndex = 6;
            this.lbDelete.Text = "Delete all objects";
            this.lbDelete.Click += new System.EventHandler(this.ldDeleteIsolated_Click);
            // 
            // lbIsolatedMsg
            // 
            this.lbIsolatedMsg.Location = new System.Drawing.Point(7, 11);
            this.lbIsolatedMsg.Name = "lbIsolatedMsg";
            this.lbIsolatedMsg.Size = new System.Drawing.Size(1008, 37);
            this.lbIsolatedMsg.TabIndex = 5;
            this.lbIsolatedMsg.Text = resources.GetString("lbIsolatedMsg.Text");
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "add_plus_sign_icon.png");
            this.imageList.Images.SetKeyName(1, "Admins_Deleted_L.png");
            this.imageList.Images.SetKeyName(2, "Admins_Deleted_S.png");
            this.imageList.Images.SetKeyName(3, "Cloud_L.png");
            this.imageList.Images.SetKeyName(4, "Cloud_S.png");
            this.imageList.Images.SetKeyName(5, "Contacts_Deleted_L.png");
            this.imageList.Images.SetKeyName(6, "Contacts_Deleted_S.png");
            this.imageList.Images.SetKeyName(7, "Groups_Deleted_L.png");
            this.imageList.Images.SetKeyName(8, "Groups_Deleted_S.png");
            this.imageList.Images.SetKeyName(9, "Objects_Added_L.png");
            this.imageList.Images.SetKeyName(10, "Objects_Added_S.png");
            this.imageList.Images.SetKeyName(11, "Summary_Icon_24.png");
            this.imageList.Images.SetKeyName(12, "Users_Deleted_16.png");
            this.imageList.Images.SetKeyName(13, "Users_Deleted_24.png");
            this.imageList.Images.SetKeyName(14, "Rooms_Deleted_16.png");
            this.imageList.Images.SetKeyName(15, "Rooms_Deleted_24.png");
            this.imageList.Images.SetKeyName(16, "alert_16.png");
            // 
            // btnSaveResults
            // 
            this.btnSaveResults.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSaveResults.Location = new System.Drawing.Point(35, 616);
            this.btnSaveResults.Name = "btnSaveResults";
            this.btnSaveResults.Size = new System.Drawing.Size(132, 23);
            this.btnSaveResults.TabIndex = 2;
            this.btnSaveResults.Text = global::Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager.Properties.Resources.SaveResultsToFile;
            this.btnSaveResults.UseVisualStyleBackColor = true;
            this.btnSaveResults.Click += new System.EventHandler(this.BtnSaveResults_Click);
            // 
            // pnlTitle
            // 
            this.pnlTitle.Controls.Add(this.lbTitle);
            this.pnlTitle.Controls.Add(this.pictureBox1);
            this.pnlTitle.GradientEndColor = System.Drawing.Color.FromArgb(((int)(((byte)(4)))), ((int)(((byte)(159)))), ((int)(((byte)(217)))));
            this.pnlTitle.GradientFillMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.pnlTitle.GradientStartColor = System.Drawing.Color.FromArgb(((int)(((byte)(4)))), ((int)(((byte)(159)))), ((int)(((byte)(217)))));
            this.pnlTitle.Location = new System.Drawing.Point(0, 0);
            this.pnlTitle.Name = "pnlTitle";
            this.pnlTitle.Size = new System.Drawing.Size(1050, 68);
            this.pnlTitle.TabIndex = 4;
            // 
            // lbTitle
            // 
            this.lbTitle.AutoSize = true;
            this.lbTitle.BackColor = System.Drawing.Color.Transparent;
            this.lbTitle.Font = new System.Drawing.Font("CalranexSansTT", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbTitle.ForeColor = System.Drawing.Color.White;
            this.lbTitle.Location = new System.Drawing.Point(70, 17);
            this.lbTitle.Name = "lbTitle";
            this.lbTitle.Size = new System.Drawing.Size(312, 33);
            this.lbTitle.TabIndex = 26;
            this.lbTitle.Text = "Calranex Directory Connector";
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Image = Resource.calranex_logo;
            this.pictureBox1.Location = new System.Drawing.Point(12, 20);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(54, 25);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 25;
            this.pictureBox1.TabStop = false;
            // 
            // DryRun
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1050, 662);
            this.ControlBox = false;
            this.Controls.Add(this.pnlTitle);
            this.Controls.Add(this.btnSaveResults);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "DryRun";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Calranex Directory Connector - Dry Run";
            this.Load += new System.EventHandler(this.DryRun_Load);
            this.tabControl.ResumeLayout(false);
            this.tabSummary.ResumeLayout(false);
            this.tabSummary.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pBIsolatedCheck)).EndInit();
            this.pnlSummary.ResumeLayout(false);
            this.pnlSummary.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbRoomsDeleted)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbObjectsIsolated)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbDeleteThreshold)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbAdminDeleted)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbObjectsMatched)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbObjectAdded)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbGroupDeleted)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbUserDeleted)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbSummaryTitle)).EndInit();
            this.tabAdminsDeleted.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvAdminsDeleted)).EndInit();
            this.tabUsersDeleted.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvUsersDeleted)).EndInit();
            this.tabGroupsDeleted.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvGroupsDeleted)).EndInit();
            this.tabObjectsAdded.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvObjectsAdded)).EndInit();
            this.tabObjectsInCloud.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvObjectsInCloud)).EndInit();
            this.tabRoomsDeleted.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.tabObjectsIsolated.ResumeLayout(false);
            this.tabObjectsIsolated.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvIsolatedObjects)).EndInit();
            this.pnlTitle.ResumeLayout(false);
            this.pnlTitle.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabAdminsDeleted;
        private System.Windows.Forms.TabPage tabUsersDeleted;
        private System.Windows.Forms.TabPage tabGroupsDeleted;
        private System.Windows.Forms.TabPage tabObjectsAdded;
        private System.Windows.Forms.TabPage tabObjectsInCloud;
        private System.Windows.Forms.DataGridView dgvObjectsInCloud;
        private System.Windows.Forms.DataGridView dgvAdminsDeleted;
        private System.Windows.Forms.DataGridView dgvUsersDeleted;
        private System.Windows.Forms.DataGridView dgvGroupsDeleted;
        private System.Windows.Forms.DataGridView dgvObjectsAdded;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.Button btnSaveResults;
        private System.Windows.Forms.SaveFileDialog saveDryRunFileDialog;
        private System.Windows.Forms.TabPage tabSummary;
        private System.Windows.Forms.Label lblGroupsDeleted;
        private System.Windows.Forms.Label lblUsersDeleted;
        private System.Windows.Forms.Label lblSummary;
        private System.Windows.Forms.Label lblAdminsDeleted;
        private System.Windows.Forms.Label lblObjectsInCloud;
        private System.Windows.Forms.Label lblDeleteThreshold;
        private System.Windows.Forms.Label lblObjectsAdded;
        private System.Windows.Forms.PictureBox pbObjectsMatched;
        private System.Windows.Forms.PictureBox pbObjectAdded;
        private System.Windows.Forms.PictureBox pbGroupDeleted;
        private System.Windows.Forms.PictureBox pbUserDeleted;
        private System.Windows.Forms.PictureBox pbAdminDeleted;
        private System.Windows.Forms.PictureBox pbSummaryTitle;
        private System.Windows.Forms.Panel pnlSummary;
        private System.Windows.Forms.PictureBox pbDeleteThreshold;
        private GradientPanel.GradientPanel pnlTitle;
        private System.Windows.Forms.PictureBox pBIsolatedCheck;
        private System.Windows.Forms.Label lbIsolatedTip;
        private System.Windows.Forms.PictureBox pbObjectsIsolated;
        private System.Windows.Forms.Label lblObjectsIsolated;
        private System.Windows.Forms.TabPage tabObjectsIsolated;
        private System.Windows.Forms.Label lbIsolatedMsg;
        private System.Windows.Forms.DataGridView dgvIsolatedObjects;
        private System.Windows.Forms.Label lbDelete;
        private System.Windows.Forms.Label lbTitle;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvcAdminsDeletedOt;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvcAdminsDeletedDn;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvcAdminsDeletedN;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvcUsersDeletedOt;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvcUsersDeletedDn;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvcUsersDeletedN;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvcGroupsDeletedOt;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvcGroupsDeletedDn;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvcGroupsDeletedN;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvcObjectsAddedOt;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvcObjectsAddedDn;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvcObjectsAddedN;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvcObjectsInCloudOt;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvcObjectsInCloudDn;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvcObjectsInCloudN;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
        private System.Windows.Forms.TabPage tabRoomsDeleted;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.Label lblRoomsDeleted;
        private System.Windows.Forms.PictureBox pbRoomsDeleted;
    }
}
