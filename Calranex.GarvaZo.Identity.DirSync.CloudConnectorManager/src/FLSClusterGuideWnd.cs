/*
 * Shows a WinForms logon window whose body is a WPF e-mail panel hosted in an ElementHost. When
 * the panel raises its callback, the handler copies the address, builds a connector session
 * through Program.Manager and closes the dialog. The Email property then exposes that address to
 * the caller.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Integration;


using Calranex.GarvaZo.Identity.ConnectorService.Management;

namespace Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager
{
    /// <summary>
    /// Sign-in window: hosts a WPF e-mail input panel and, once an address is entered, opens the
    /// connector session and closes with OK.
    /// </summary>
    public class FLSClusterGuideWnd : Form
    {
        #region Data members

        /// <summary>
        /// Stays null until the input panel reports an address, so Email is only meaningful after
        /// the dialog returns OK.
        /// </summary>
        private string _email = null;

        private IContainer components = null;
        private Panel panel1;
        private PictureBox pictureBox1;
        private Label lblCopyright;
        private BackgroundWorker backgroundLogon;
        private ElementHost elementHost1;
        private FlsEmailInputPanel flsEmailInputPanel;
        private Panel panel2;
        private Label lbTitle;
        private PictureBox pictLogo;
        private Label lblTitle;
        private PictureBox pictBusy;

        #endregion

        #region Constructor

        public FLSClusterGuideWnd()
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        public string Email
        {
            get
            {
                return _email;
            }
        }

        #endregion

        #region Events

        private void FLSClusterGuideWnd_Load(object sender, EventArgs e)
        {
            // Subscribed on Load rather than in the constructor, so the handler is attached once
            // the hosted panel exists in the shown form.
            flsEmailInputPanel.EmailSettedCallback += FlsEmailInputPanel_EmailSettedCallback;
        }

        private void FlsEmailInputPanel_EmailSettedCallback(object sender, EventArgs e)
        {
            // Email reads _email, so this assignment must come before CreateSession(Email);
            // swapping the two lines would pass null.
            _email = flsEmailInputPanel.Email;
            // Session is stored globally before closing, so callers can use
            // Program.ConnectorSession as soon as ShowDialog returns OK.
            Program.ConnectorSession = Program.Manager.CreateSession(Email);
            // Setting DialogResult before Close makes ShowDialog return OK rather than Cancel.
            DialogResult = DialogResult.OK;
            Close();
        }

        #endregion

        #region Component

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it stays null here and only the
            // base disposal runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout stays suspended while the controls are created and placed, then resumes once at
        /// the end. Dpi scaling against a 96 DPI base enlarges these pixel sizes on higher-DPI
        /// screens.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FLSClusterGuideWnd));
            this.panel1 = new Panel();
            this.pictureBox1 = new PictureBox();
            this.lblCopyright = new Label();
            this.backgroundLogon = new BackgroundWorker();
            this.elementHost1 = new ElementHost();
            this.flsEmailInputPanel = new FlsEmailInputPanel();
            this.panel2 = new Panel();
            this.pictLogo = new PictureBox();
            this.lblTitle = new Label();
            this.pictBusy = new PictureBox();
            this.lbTitle = new Label();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel2.SuspendLayout();
            ((ISupportInitialize)(this.pictLogo)).BeginInit();
            ((ISupportInitialize)(this.pictBusy)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.panel1.BackColor = SystemColors.ControlDark;
            this.panel1.Location = new Point(11, 691);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(851, 2);
            this.panel1.TabIndex = 111;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.pictureBox1.Image = (Image)resources.GetObject("pictureBox1.Image");
            this.pictureBox1.Location = new Point(814, 699);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(46, 24);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 110;
            this.pictureBox1.TabStop = false;
            // 
            // lblCopyright
            // 
            this.lblCopyright.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.lblCopyright.AutoSize = true;
            this.lblCopyright.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblCopyright.ForeColor = SystemColors.ControlDark;
            this.lblCopyright.Location = new Point(10, 699);
            this.lblCopyright.Name = "lblCopyright";
            this.lblCopyright.Size = new Size(215, 12);
            this.lblCopyright.TabIndex = 109;
            this.lblCopyright.Text = "© 2019 Calranex Systems, Inc. All Rights Reserved.";
            // 
            // elementHost1
            // 
            this.elementHost1.Location = new Point(0, 69);
            this.elementHost1.Name = "elementHost1";
            this.elementHost1.Size = new Size(872, 615);
            this.elementHost1.TabIndex = 115;
            this.elementHost1.Text = "elementHost1";
            this.elementHost1.Child = this.flsEmailInputPanel;
            // 
            // panel2
            // 
            this.panel2.BackColor = Color.FromArgb(4, 159, 217);
            this.panel2.Controls.Add(this.lbTitle);
            this.panel2.Controls.Add(this.pictLogo);
            this.panel2.Controls.Add(this.lblTitle);
            this.panel2.Controls.Add(this.pictBusy);
            this.panel2.Location = new Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(871, 68);
            this.panel2.TabIndex = 116;
            // 
            // pictLogo
            // 
            this.pictLogo.BackColor = Color.Transparent;
            this.pictLogo.Image = Resource.calranex_logo;
            this.pictLogo.Location = new Point(13, 22);
            this.pictLogo.Name = "pictLogo";
            this.pictLogo.Size = new Size(54, 25);
            this.pictLogo.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictLogo.TabIndex = 18;
            this.pictLogo.TabStop = false;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = Color.Transparent;
            this.lblTitle.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.ForeColor = Color.Moccasin;
            this.lblTitle.Location = new Point(104, 48);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(89, 14);
            this.lblTitle.TabIndex = 19;
            this.lblTitle.Text = "Enter Credentials";
            this.lblTitle.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // pictBusy
            // 
            this.pictBusy.BackColor = Color.Transparent;
            this.pictBusy.Image = Resource.Cloud_S;
            this.pictBusy.Location = new Point(75, 47);
            this.pictBusy.Name = "pictBusy";
            this.pictBusy.Size = new Size(23, 19);
            this.pictBusy.TabIndex = 20;
            this.pictBusy.TabStop = false;
            // 
            // lbTitle
            // 
            this.lbTitle.AutoSize = true;
            this.lbTitle.BackColor = Color.Transparent;
            this.lbTitle.Font = new Font("CalranexSansTT", 18F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lbTitle.ForeColor = Color.White;
            this.lbTitle.Location = new Point(70, 12);
            this.lbTitle.Name = "lbTitle";
            this.lbTitle.Size = new Size(312, 33);
            this.lbTitle.TabIndex = 23;
            this.lbTitle.Text = "Calranex Directory Connector";
            // 
            // FLSClusterGuideWnd
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(871, 724);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.elementHost1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.lblCopyright);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.Name = "FLSClusterGuideWnd";
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Calranex Directory Connector Logon";
            this.Load += new EventHandler(this.FLSClusterGuideWnd_Load);
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((ISupportInitialize)(this.pictLogo)).EndInit();
            ((ISupportInitialize)(this.pictBusy)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
