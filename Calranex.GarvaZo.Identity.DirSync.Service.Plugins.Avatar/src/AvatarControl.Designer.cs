namespace Calranex.GarvaZo.Identity.DirSync.Service.Plugins.Avatar
{
    partial class AvatarControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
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
            this.cbEnabled = new System.Windows.Forms.CheckBox();
            this.lblType = new System.Windows.Forms.Label();
            this.cbbType = new System.Windows.Forms.ComboBox();
            this.lblPattern = new System.Windows.Forms.Label();
            this.tbPattern = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // cbEnabled
            // 
            this.cbEnabled.AutoSize = true;
            this.cbEnabled.Location = new System.Drawing.Point(12, 12);
            this.cbEnabled.Name = "cbEnabled";
            this.cbEnabled.TabIndex = 0;
            this.cbEnabled.Text = "Synchronize user avatars";
            this.cbEnabled.UseVisualStyleBackColor = true;
            this.cbEnabled.CheckedChanged += new System.EventHandler(this.Setting_Changed);
            // 
            // lblType
            // 
            this.lblType.AutoSize = true;
            this.lblType.Location = new System.Drawing.Point(12, 44);
            this.lblType.Name = "lblType";
            this.lblType.Text = "Avatar source";
            // 
            // cbbType
            // 
            this.cbbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbType.Enabled = false;
            this.cbbType.Location = new System.Drawing.Point(120, 41);
            this.cbbType.Name = "cbbType";
            this.cbbType.Size = new System.Drawing.Size(200, 21);
            this.cbbType.TabIndex = 1;
            this.cbbType.SelectedIndexChanged += new System.EventHandler(this.Setting_Changed);
            // 
            // lblPattern
            // 
            this.lblPattern.AutoSize = true;
            this.lblPattern.Location = new System.Drawing.Point(12, 74);
            this.lblPattern.Name = "lblPattern";
            this.lblPattern.Text = "Pattern";
            // 
            // tbPattern
            // 
            this.tbPattern.Enabled = false;
            this.tbPattern.Location = new System.Drawing.Point(120, 71);
            this.tbPattern.Name = "tbPattern";
            this.tbPattern.Size = new System.Drawing.Size(400, 20);
            this.tbPattern.TabIndex = 2;
            this.tbPattern.TextChanged += new System.EventHandler(this.Setting_Changed);
            // 
            // AvatarControl
            // 
            this.Controls.Add(this.cbEnabled);
            this.Controls.Add(this.lblType);
            this.Controls.Add(this.cbbType);
            this.Controls.Add(this.lblPattern);
            this.Controls.Add(this.tbPattern);
            this.Name = "AvatarControl";
            this.Size = new System.Drawing.Size(540, 110);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.CheckBox cbEnabled;
        private System.Windows.Forms.Label lblType;
        private System.Windows.Forms.ComboBox cbbType;
        private System.Windows.Forms.Label lblPattern;
        private System.Windows.Forms.TextBox tbPattern;
    }
}
