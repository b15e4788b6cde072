/*
 * Shows an uncaught exception as type, message and stack trace in a read-only box and writes that
 * same text to the log at error level when the dialog is built; OK closes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FENSALIO
{
    /// <summary>
    /// Shows an exception that no handler caught.
    /// </summary>
    public class AppError : Form
    {
        private Label lblInfo;
        private TextBox txtError;
        private Button btnOk;
        private System.ComponentModel.IContainer components = null;

        public AppError(Exception ex)
        {
            InitializeComponent();
            BackColor = Common.BackgroundColor;
            txtError.Text = ex.GetType().FullName + ": " + ex.Message + "\r\n\r\n" + ex.StackTrace;
            // Logging happens in the constructor, so the error is recorded even if the dialog is
            // never shown.
            Logger.Log("AppError", LogLevel.Error, txtError.Text);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblInfo = new Label();
            this.txtError = new TextBox();
            this.btnOk = new Button();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.Location = new Point(9, 9);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new Size(500, 30);
            this.lblInfo.Text = "Es ist ein unerwarteter Fehler aufgetreten. Das Programm wird beendet.";
            // 
            // txtError
            // 
            this.txtError.Location = new Point(12, 42);
            this.txtError.Multiline = true;
            this.txtError.Name = "txtError";
            this.txtError.ReadOnly = true;
            this.txtError.ScrollBars = ScrollBars.Both;
            this.txtError.Size = new Size(500, 220);
            this.txtError.TabIndex = 1;
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Location = new Point(437, 270);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "OK";
            // 
            // AppError
            // 
            this.AcceptButton = this.btnOk;
            this.ClientSize = new Size(524, 303);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.txtError);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AppError";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Fehler";
            this.ResumeLayout(false);
        }
    }
}
