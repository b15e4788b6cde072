/*
 * Shows a fixed-size Info dialog with the program name, the version read from
 * Application.ProductVersion and a link to the VLC download page, which opens through
 * Process.Start; OK closes it as the accept button.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace FENSALIO
{
    /// <summary>
    /// Extras > Info: name, version and where the VLC media player is downloaded.
    /// </summary>
    public class AboutForm : Form
    {
        /// <summary>
        /// Serves both as the link text and as the target that Process.Start opens, so the shown
        /// text and the opened page stay the same.
        /// </summary>
        public const string VlcDownloadUrl = "https://www.videolan.org/vlc/";

        private Label lblName;
        private Label lblVersion;
        private Label lblVlc;
        private LinkLabel lnkVlc;
        private Button btnOk;
        private System.ComponentModel.IContainer components = null;

        public AboutForm()
        {
            InitializeComponent();
            BackColor = Common.BackgroundColor;
            lblVersion.Text = "Version " + Application.ProductVersion;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        private void lnkVlc_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // A failure to open the page is swallowed, so clicking the link never raises an error
            // in the dialog.
            try { Process.Start(VlcDownloadUrl); } catch { }
        }

        private void InitializeComponent()
        {
            this.lblName = new Label();
            this.lblVersion = new Label();
            this.lblVlc = new Label();
            this.lnkVlc = new LinkLabel();
            this.btnOk = new Button();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Bold);
            this.lblName.Location = new Point(12, 12);
            this.lblName.Name = "lblName";
            this.lblName.Text = "FENSALIO";
            // 
            // lblVersion
            // 
            this.lblVersion.AutoSize = true;
            this.lblVersion.Location = new Point(14, 45);
            this.lblVersion.Name = "lblVersion";
            // 
            // lblVlc
            // 
            this.lblVlc.AutoSize = true;
            this.lblVlc.Location = new Point(14, 75);
            this.lblVlc.Name = "lblVlc";
            this.lblVlc.Text = "Für die Wiedergabe wird der VLC media player benötigt. Download:";
            // 
            // lnkVlc
            // 
            this.lnkVlc.AutoSize = true;
            this.lnkVlc.Location = new Point(14, 95);
            this.lnkVlc.Name = "lnkVlc";
            this.lnkVlc.Text = VlcDownloadUrl;
            this.lnkVlc.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkVlc_LinkClicked);
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Location = new Point(297, 125);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.Text = "OK";
            // 
            // AboutForm
            // 
            this.AcceptButton = this.btnOk;
            this.ClientSize = new Size(384, 160);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.lblVlc);
            this.Controls.Add(this.lnkVlc);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Info";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
