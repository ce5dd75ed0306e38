/*
 * A modal WinForms dialog for reordering sync domains by priority. On load it fills the list box
 * with the given domains, sorted ascending by Priority and shown by DomainName. Up and Down move
 * the selected entry one place. Save renumbers Priority from 1 in list order, hands the array to
 * Util.SetDomainPriority, and closes with OK only when that returns true. Cancel closes without
 * renumbering.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Calranex.GarvaZo.Identity.ConnectorService.Management;

namespace Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager
{
    public class DomainPrioritySettingDialog : Form
    {
        private IContainer components = null;
        private ListBox domainLstbox;
        private Button btnUp;
        private Button btnDown;
        private Button btnSave;
        private Button btnCancel;

        /// <summary>
        /// The constructor replaces this empty list with the caller's list, which Load then reads.
        /// </summary>
        private IList<ISyncDomain> _domainList = new List<ISyncDomain>();

        public DomainPrioritySettingDialog(IList<ISyncDomain> domains)
        {
            InitializeComponent();
            _domainList = domains;
        }

        private void DomainPrioritySettingDialog_Load(object sender, EventArgs e)
        {
            ISyncDomain[] domains = _domainList.ToArray();
            if (domains != null)
            {
                // Array.Sort is not stable, so domains with equal Priority may appear in any order
                // between them.
                Array.Sort(domains, SortByPriority);
            }
            domainLstbox.DisplayMember = "DomainName";
            foreach (ISyncDomain d in domains)
            {
                domainLstbox.Items.Add(d);
            }
        }

        private static int SortByPriority(ISyncDomain domain1, ISyncDomain domain2)
        {
            return domain1.Priority.CompareTo(domain2.Priority);
        }

        /// <summary>
        /// index is the step: -1 moves the selection up and +1 moves it down.
        /// </summary>
        private static void MoveListboxItem(int index, ListBox listBox)
        {
            // 未选中任何项时，SelectedIndex为-1。
            int selectedListIndex = listBox.SelectedIndex;
            if (selectedListIndex != -1)
            {
                // The move happens only if the target position stays in range. With three items,
                // selecting the last and pressing Down does nothing.
                if ((index < 0 && selectedListIndex > 0) || (index > 0 && selectedListIndex < listBox.Items.Count - 1))
                {
                    ISyncDomain selectedDomain = (ISyncDomain)listBox.SelectedItem;
                    listBox.Items.Remove(selectedDomain);
                    // The insert position is taken after Remove. For A,B,C with B selected, Down
                    // gives A,C and then inserts at 2, giving A,C,B.
                    listBox.Items.Insert(selectedListIndex + index, selectedDomain);
                    // Keeping the moved item selected lets repeated clicks keep moving it.
                    listBox.SelectedIndex = selectedListIndex + index;
                }
            }
        }

        private ISyncDomain[] GetdomainsList()
        {
            ISyncDomain[] domains = new ISyncDomain[domainLstbox.Items.Count];
            int i = 0;
            foreach (object item in domainLstbox.Items)
            {
                ISyncDomain domain = (ISyncDomain)item;
                // Priorities are 1-based, so the top item gets 1.
                domain.Priority = i+1; 
                domains[i] = domain;
                i++;
            }
            return domains;
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            MoveListboxItem(-1, domainLstbox);
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            MoveListboxItem(1, domainLstbox);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            ISyncDomain[] servers = GetdomainsList();
            // If this call fails, the dialog stays open so the user can retry or cancel.
            if (Util.SetDomainPriority(servers))
            {
                DialogResult = DialogResult.OK;
                Close();
            }                       
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DomainPrioritySettingDialog));
            this.domainLstbox = new ListBox();
            this.btnUp = new Button();
            this.btnDown = new Button();
            this.btnSave = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // domainLstbox
            // 
            this.domainLstbox.FormattingEnabled = true;
            this.domainLstbox.HorizontalScrollbar = true;
            this.domainLstbox.Location = new Point(12, 22);
            this.domainLstbox.Name = "domainLstbox";
            this.domainLstbox.Size = new Size(216, 134);
            this.domainLstbox.TabIndex = 0;
            // 
            // btnUp
            // 
            this.btnUp.Location = new Point(242, 31);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new Size(75, 23);
            this.btnUp.TabIndex = 1;
            this.btnUp.Text = "Up";
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Click += new EventHandler(this.btnUp_Click);
            // 
            // btnDown
            // 
            this.btnDown.Location = new Point(242, 60);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new Size(75, 23);
            this.btnDown.TabIndex = 2;
            this.btnDown.Text = "Down";
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new EventHandler(this.btnDown_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new Point(242, 89);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(75, 23);
            this.btnSave.TabIndex = 3;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new Point(242, 118);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // DomainPrioritySettingDialog
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(329, 170);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.btnUp);
            this.Controls.Add(this.domainLstbox);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DomainPrioritySettingDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Calranex Directory Connector : Set Domain Priority";
            this.Load += new EventHandler(this.DomainPrioritySettingDialog_Load);
            this.ResumeLayout(false);
        }
    }
}
