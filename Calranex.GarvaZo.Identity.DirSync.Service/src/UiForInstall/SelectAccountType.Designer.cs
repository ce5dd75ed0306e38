namespace Calranex.GarvaZo.Identity.DirSync.Service.UiForInstall
{
    partial class SelectAccountType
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

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rbAccountLocalSystem = new System.Windows.Forms.RadioButton();
            this.rbAccountUser = new System.Windows.Forms.RadioButton();
            this.button1 = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(12, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(306, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "Select the account to run DirSync Service:";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.rbAccountUser);
            this.panel1.Controls.Add(this.rbAccountLocalSystem);
            this.panel1.Location = new System.Drawing.Point(16, 58);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(294, 53);
            this.panel1.TabIndex = 1;
            // 
            // rbAccountLocalSystem
            // 
            this.rbAccountLocalSystem.AutoSize = true;
            this.rbAccountLocalSystem.Checked = true;
            this.rbAccountLocalSystem.Location = new System.Drawing.Point(3, 3);
            this.rbAccountLocalSystem.Name = "rbAccountLocalSystem";
            this.rbAccountLocalSystem.Size = new System.Drawing.Size(88, 17);
            this.rbAccountLocalSystem.TabIndex = 0;
            this.rbAccountLocalSystem.TabStop = true;
            this.rbAccountLocalSystem.Text = "Local System";
            this.rbAccountLocalSystem.UseVisualStyleBackColor = true;
            // 
            // rbAccountUser
            // 
            this.rbAccountUser.AutoSize = true;
            this.rbAccountUser.Location = new System.Drawing.Point(3, 26);
            this.rbAccountUser.Name = "rbAccountUser";
            this.rbAccountUser.Size = new System.Drawing.Size(193, 17);
            this.rbAccountUser.TabIndex = 1;
            this.rbAccountUser.Text = "User (AD LDS must select this type)";
            this.rbAccountUser.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(235, 138);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 2;
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // SelectAccountType
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(331, 173);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "SelectAccountType";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Select Account Type";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton rbAccountUser;
        private System.Windows.Forms.RadioButton rbAccountLocalSystem;
        private System.Windows.Forms.Button button1;
    }
}
