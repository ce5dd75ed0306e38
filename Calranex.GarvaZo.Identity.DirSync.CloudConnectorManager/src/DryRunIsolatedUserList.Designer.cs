using System;
using System.Globalization;

namespace Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager
{
    public class DryRunIsolatedUserList : System.Windows.Forms.Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
                
        public bool IsDeleteFlagChanged
        {
            get { return _isDeleteFlagChanged; }
        }

        public DryRunIsolatedUserList(Calranex.GarvaZo.Identity.ConnectorService.Management.DryRun.IDryRunManager dryrunManger, System.Collections.Generic.List<String[]> isolatedData, int totalCount)
        {
            InitializeComponent();
            SetListData(isolatedData);
            labTitle.Text = labTitle.Text + " (" + totalCount.ToString(CultureInfo.CurrentCulture) + ")";

            _dryRunMgr = dryrunManger;
            _dataCount = totalCount;
        }
        
        private void labExport_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.SaveFileDialog saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            saveFileDialog1.Title = "Export Mismatched Objects";
            saveFileDialog1.FileName = "Mismatched Objects.txt";
            saveFileDialog1.DefaultExt = Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager.Properties.Resources.DryRunFileDialogDefaultExt;
            saveFileDialog1.Filter = Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager.Properties.Resources.DryRunFileDialogFilter;
            saveFileDialog1.OverwritePrompt = true;
            if (saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    string fileName = saveFileDialog1.FileName;
                    string line;

                    using (System.IO.TextWriter tw = new System.IO.StreamWriter(fileName, false))
                    {
                        tw.WriteLine("Action\tObject Type\tDistinguished Name\tDisplay Name (UID)");
                        using (System.IO.TextReader tr = _dryRunMgr.ResultOutput)
                        {
                            while ((line = tr.ReadLine()) != null)
                            {
                                line = line.Trim();

                                System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex("\t");
                                string[] parseString = reg.Split(line);
                                if (!line.StartsWith("#", StringComparison.Ordinal) && parseString[0].Equals("ObjectIsolated"))
                                {
                                    string exportLine = line.Replace("ObjectIsolated", "MismatchedObject");
                                    tw.WriteLine(exportLine);
                                }
                            }
                        }                        
                    }
                }
                catch (Exception exp)
                {
                    System.Windows.Forms.MessageBox.Show(String.Format(CultureInfo.CurrentCulture, "Save mismatched objects failed. Error: {0}", Util.ExceptionToString(exp)),
                        Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager.Properties.Resources.Error, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
            }
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            if (rdYes.Checked)
            {
                string msg;
                if (_dataCount == 1)
                {
                    msg = _dataCount.ToString(CultureInfo.CurrentCulture) + " mismatched object will be deleted. Do you want to continue?";
                }
                else
                {
                    msg = _dataCount.ToString(CultureInfo.CurrentCulture) + " mismatched objects will be deleted. Do you want to continue?";
                }
                if (System.Windows.Forms.MessageBox.Show(msg,
                        "Delete Mismatched Objects", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Exclamation)
                    == System.Windows.Forms.DialogResult.Yes)
                {
                    if (SetDeleteIsolatedFlag(true))
                    {
                        this.DialogResult = System.Windows.Forms.DialogResult.OK;
                        this.Close();
                    }
                }
            }
            else
            {
                if (SetDeleteIsolatedFlag(false))
                {
                    this.DialogResult = System.Windows.Forms.DialogResult.OK;
                    this.Close();
                }
            }            
        }

        private bool SetDeleteIsolatedFlag(bool isDelete)
        {            
            Calranex.GarvaZo.Identity.ConnectorService.Management.ISyncControl syncControl = Util.GetSyncControl();
            if (null == syncControl)
                return false;

            if (syncControl.DeleteIsolated != isDelete)
            {
                syncControl.DeleteIsolated = isDelete;
                _isDeleteFlagChanged = true;
                return Util.SetSyncControl(syncControl);
                
            }

            return true;
        }

        private void SetListData(System.Collections.Generic.List<String[]> data)
        {
            if (null != data)
            {
                foreach (String[] dataItem in data)
                {
                    int dataRow = dgvIsolated.Rows.Add();
                    for (int j = 1; j < dataItem.Length; ++j)
                    {
                        this.dgvIsolated.Rows[dataRow].Cells[j - 1].Value = dataItem[j];
                    }
                }
            }
        }

        #region Windows Form Designer generated code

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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DryRunIsolatedUserList));
            this.pnlTitle = new GradientPanel.GradientPanel();
            this.lbTitle = new System.Windows.Forms.Label();
            this.pictLogo = new System.Windows.Forms.PictureBox();
            this.btnNext = new System.Windows.Forms.Button();
            this.plIsolated = new System.Windows.Forms.Panel();
            this.dgvIsolated = new System.Windows.Forms.DataGridView();
            this.dgvcObjectsInCloudOt = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvcObjectsInCloudDn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvcObjectsInCloudN = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.labExport = new System.Windows.Forms.Label();            
            this.rdNo = new System.Windows.Forms.RadioButton();
            this.rdYes = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.gBar = new System.Windows.Forms.GroupBox();
            this.labTitle = new System.Windows.Forms.Label();
            this.labNote = new System.Windows.Forms.Label();
            this.pnlTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictLogo)).BeginInit();
            this.plIsolated.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvIsolated)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlTitle
            // 
            this.pnlTitle.Controls.Add(this.lbTitle);
            this.pnlTitle.Controls.Add(this.pictLogo);
            this.pnlTitle.GradientEndColor = System.Drawing.Color.FromArgb(((int)(((byte)(4)))), ((int)(((byte)(159)))), ((int)(((byte)(217)))));
            this.pnlTitle.GradientFillMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.pnlTitle.GradientStartColor = System.Drawing.Color.FromArgb(((int)(((byte)(4)))), ((int)(((byte)(159)))), ((int)(((byte)(217)))));
            this.pnlTitle.Location = new System.Drawing.Point(0, 0);
            this.pnlTitle.Name = "pnlTitle";
            this.pnlTitle.Size = new System.Drawing.Size(900, 68);
            this.pnlTitle.TabIndex = 5;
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
            this.lbTitle.TabIndex = 24;
            this.lbTitle.Text = "Calranex Directory Connector";
            // 
            // pictLogo
            // 
            this.pictLogo.BackColor = System.Drawing.Color.Transparent;
            this.pictLogo.Image = Resource.calranex_logo;
            this.pictLogo.Location = new System.Drawing.Point(12, 20);
            this.pictLogo.Name = "pictLogo";
            this.pictLogo.Size = new System.Drawing.Size(54, 25);
            this.pictLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictLogo.TabIndex = 18;
            this.pictLogo.TabStop = false;
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(774, 653);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(75, 23);
            this.btnNext.TabIndex = 7;
            this.btnNext.Text = "Next";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // plIsolated
            // 
            this.plIsolated.Controls.Add(this.dgvIsolated);
            this.plIsolated.Controls.Add(this.labExport);
            this.plIsolated.Controls.Add(this.rdNo);
            this.plIsolated.Controls.Add(this.rdYes);
            this.plIsolated.Controls.Add(this.label1);
            this.plIsolated.Controls.Add(this.gBar);
            this.plIsolated.Controls.Add(this.labTitle);
            this.plIsolated.Location = new System.Drawing.Point(27, 74);
            this.plIsolated.Name = "plIsolated";
            this.plIsolated.Size = new System.Drawing.Size(842, 538);
            this.plIsolated.TabIndex = 8;
            // 
            // dgvIsolated
            // 
            this.dgvIsolated.AllowUserToAddRows = false;
            this.dgvIsolated.AllowUserToDeleteRows = false;
            this.dgvIsolated.AllowUserToOrderColumns = true;
            this.dgvIsolated.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvIsolated.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dgvIsolated.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgvcObjectsInCloudOt,
            this.dgvcObjectsInCloudDn,
            this.dgvcObjectsInCloudN});
            this.dgvIsolated.Location = new System.Drawing.Point(13, 40);
            this.dgvIsolated.Name = "dgvIsolated";
            this.dgvIsolated.ReadOnly = true;
            this.dgvIsolated.RowHeadersVisible = false;
            this.dgvIsolated.Size = new System.Drawing.Size(814, 361);
            this.dgvIsolated.TabIndex = 7;
            // 
            // dgvcObjectsInCloudOt
            // 
            this.dgvcObjectsInCloudOt.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.dgvcObjectsInCloudOt.HeaderText = Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager.Properties.Resources.ObjectType;
            this.dgvcObjectsInCloudOt.Name = "dgvcObjectsInCloudOt";
            this.dgvcObjectsInCloudOt.ReadOnly = true;
            this.dgvcObjectsInCloudOt.Width = 90;
            // 
            // dgvcObjectsInCloudDn
            // 
            this.dgvcObjectsInCloudDn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dgvcObjectsInCloudDn.HeaderText = Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager.Properties.Resources.DistinguishedName;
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
            // labExport
            // 
            this.labExport.AutoSize = true;
            this.labExport.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labExport.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(4)))), ((int)(((byte)(159)))), ((int)(((byte)(217)))));
            this.labExport.Location = new System.Drawing.Point(758, 14);
            this.labExport.Name = "labExport";
            this.labExport.Size = new System.Drawing.Size(64, 15);
            this.labExport.TabIndex = 6;
            this.labExport.Text = "Export List";
            this.labExport.Click += new System.EventHandler(this.labExport_Click);
            // 
            // rdNo
            // 
            this.rdNo.AutoSize = true;
            this.rdNo.Checked = true;
            this.rdNo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rdNo.Location = new System.Drawing.Point(36, 501);
            this.rdNo.Name = "rdNo";
            this.rdNo.Size = new System.Drawing.Size(559, 19);
            this.rdNo.TabIndex = 5;
            this.rdNo.TabStop = true;
            this.rdNo.Text = "No, retain objects. (You can add the user accounts to your Active Directory so the" +
                "y match the cloud.)";
            this.rdNo.UseVisualStyleBackColor = true;
            // 
            // rdYes
            // 
            this.rdYes.AutoSize = true;
            this.rdYes.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rdYes.Location = new System.Drawing.Point(36, 469);
            this.rdYes.Name = "rdYes";
            this.rdYes.Size = new System.Drawing.Size(693, 19);
            this.rdYes.TabIndex = 4;
            this.rdYes.Text = "Yes, delete objects. (This removes the user accounts from the cloud and all associ" +
                "ated space lists and conversation history.)";
            this.rdYes.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(33, 418);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(789, 39);
            this.label1.TabIndex = 3;
            this.label1.Text = resources.GetString("label1.Text");
            // 
            // gBar
            // 
            this.gBar.Location = new System.Drawing.Point(27, 407);
            this.gBar.Name = "gBar";
            this.gBar.Size = new System.Drawing.Size(780, 2);
            this.gBar.TabIndex = 2;
            this.gBar.TabStop = false;
            // 
            // labTitle
            // 
            this.labTitle.AutoSize = true;
            this.labTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labTitle.Location = new System.Drawing.Point(12, 12);
            this.labTitle.Name = "labTitle";
            this.labTitle.Size = new System.Drawing.Size(144, 18);
            this.labTitle.TabIndex = 0;
            this.labTitle.Text = "Mismatched Objects";
            // 
            // labNote
            // 
            this.labNote.AutoSize = true;
            this.labNote.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labNote.Location = new System.Drawing.Point(60, 622);
            this.labNote.Name = "labNote";
            this.labNote.Size = new System.Drawing.Size(727, 13);
            this.labNote.TabIndex = 9;
            this.labNote.Text = "NOTE: We recommend doing a Dry Run before you enable synchronization.If you don\'t" +
                " enable automatic synchronization, you can still do a manual sync.";
            // 
            // DryRunIsolatedUserList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(900, 686);
            this.Controls.Add(this.labNote);
            this.Controls.Add(this.plIsolated);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.pnlTitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));            
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DryRunIsolatedUserList";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Calranex Directory Connector - Dry Run";
            this.pnlTitle.ResumeLayout(false);
            this.pnlTitle.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictLogo)).EndInit();
            this.plIsolated.ResumeLayout(false);
            this.plIsolated.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvIsolated)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Calranex.GarvaZo.Identity.ConnectorService.Management.DryRun.IDryRunManager _dryRunMgr;

        private int _dataCount;

        private bool _isDeleteFlagChanged;
        private GradientPanel.GradientPanel pnlTitle;
        private System.Windows.Forms.PictureBox pictLogo;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Panel plIsolated;
        private System.Windows.Forms.Label labTitle;
        private System.Windows.Forms.RadioButton rdNo;
        private System.Windows.Forms.RadioButton rdYes;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox gBar;
        private System.Windows.Forms.Label labExport;
        private System.Windows.Forms.DataGridView dgvIsolated;
        private System.Windows.Forms.Label lbTitle;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvcObjectsInCloudOt;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvcObjectsInCloudDn;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvcObjectsInCloudN;
        private System.Windows.Forms.Label labNote;
        
    }
}
