/*
 * A Windows Forms dialog that runs one shell command over Telnet on the first configured
 * connection and shows its printed output. Pressing Enter in the command box, picking a list
 * entry, or clicking the button all go through btnRead_Click. That handler connects on port 23,
 * logs in with the connection's FTP credentials, trims the description, and passes the command to
 * GetTelnetOutput.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;

namespace FENSALIO
{
    public class BoxInfoForm : Form
    {
        private TextBox txtOutput;
        private Button btnRead;
        private ComboBox cboCmd;
        private Label lblCmd;
        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(BoxInfoForm));
            this.txtOutput = new TextBox();
            this.btnRead = new Button();
            this.cboCmd = new ComboBox();
            this.lblCmd = new Label();
            this.SuspendLayout();
            // 
            // txtOutput
            // 
            this.txtOutput.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtOutput.Font = new Font("Courier New", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtOutput.Location = new Point(7, 33);
            this.txtOutput.Multiline = true;
            this.txtOutput.Name = "txtOutput";
            this.txtOutput.ScrollBars = ScrollBars.Vertical;
            this.txtOutput.Size = new Size(748, 427);
            this.txtOutput.TabIndex = 3;
            // 
            // btnRead
            // 
            this.btnRead.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnRead.Location = new Point(680, 5);
            this.btnRead.Name = "btnRead";
            this.btnRead.Size = new Size(75, 23);
            this.btnRead.TabIndex = 2;
            this.btnRead.Text = "Ausführen";
            this.btnRead.UseVisualStyleBackColor = true;
            this.btnRead.Click += new EventHandler(this.btnRead_Click);
            // 
            // cboCmd
            // 
            this.cboCmd.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.cboCmd.FormattingEnabled = true;
            this.cboCmd.Items.AddRange(new object[] {
                "ps (Laufende Prozesse)",
                "mount (Angemeldete Partitionen)",
                "df (Freier Speicherplatz)",
                "ifconfig (Netzwerkinformationen)"});
            this.cboCmd.Location = new Point(50, 6);
            this.cboCmd.Name = "cboCmd";
            this.cboCmd.Size = new Size(624, 21);
            this.cboCmd.TabIndex = 1;
            this.cboCmd.SelectedIndexChanged += new EventHandler(this.cboCmd_SelectedIndexChanged);
            this.cboCmd.KeyPress += new KeyPressEventHandler(this.cboCmd_KeyPress);
            // 
            // lblCmd
            // 
            this.lblCmd.AutoSize = true;
            this.lblCmd.Location = new Point(4, 11);
            this.lblCmd.Name = "lblCmd";
            this.lblCmd.Size = new Size(40, 13);
            this.lblCmd.TabIndex = 0;
            this.lblCmd.Text = "Befehl:";
            // 
            // BoxInfoForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(762, 469);
            this.Controls.Add(this.lblCmd);
            this.Controls.Add(this.cboCmd);
            this.Controls.Add(this.btnRead);
            this.Controls.Add(this.txtOutput);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "BoxInfoForm";
            this.Text = "Telnetbefehle ausführen";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public BoxInfoForm()
        {
            InitializeComponent();
        }

        private void btnRead_Click(object sender, EventArgs e)
        {
            // Typed commands are kept in the list so they can be picked again later.
            if (!cboCmd.Items.Contains(cboCmd.Text))
                cboCmd.Items.Add(cboCmd.Text);
            btnRead.Enabled = false;
            txtOutput.Text = "";
            this.Cursor = Cursors.WaitCursor;
            // Lets the cleared box and wait cursor paint before the blocking connect and login.
            Application.DoEvents();

            Connection cn = Settings.Connections[0];       // first connection only!
            TelnetConnection tc = new TelnetConnection(cn.IpAddress, 23, 30);
            if (!tc.Connect())                              // Telnet port fix 23
            {
                MessageBox.Show("Keine Telnetverbindung möglich!");
                btnRead.Enabled = true;
                this.Cursor = Cursors.Default;
                return;
            }
            try
            {
                tc.WaitAndSend("ogin: ", cn.FtpUser);       // gelegentlich kein "l" am Anfang
                tc.WaitAndSend("word: ", cn.FtpPassword);
                tc.WaitFor("# ");
            }
            catch
            {
                MessageBox.Show("Keine Anmeldung per Telnet möglich!");
                tc.Disconnect();
                btnRead.Enabled = true;
                this.Cursor = Cursors.Default;
                return;
            }

            // The login dialogue must be gone from the log, since GetTelnetOutput slices it by
            // position.
            tc.ClearSessionLog();
            string command = cboCmd.Text;
            // For "df (Freier Speicherplatz)" pos is 3 and Substring(0, 2) gives "df", also
            // dropping the space before the parenthesis.
            int pos = command.IndexOf("(");
            if (pos > 0)
                command = command.Substring(0, pos - 1);
            txtOutput.Text += GetTelnetOutput(tc, command);

            tc.Disconnect();
            btnRead.Enabled = true;
            this.Cursor = Cursors.Default;
        }

        private string GetTelnetOutput(TelnetConnection tc, string command)
        {
            tc.SendAndWait(command, "# ");
            // Cuts the echoed command plus two following characters from the front and two
            // characters from the end. Example: command "df" with a 50-character log gives
            // Substring(4, 44).
            string op = tc.SessionLog.Substring(command.Length + 2, tc.SessionLog.Length - command.Length - 4);
            tc.ClearSessionLog();
            return op;
        }

        private void cboCmd_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Character 13 is the Enter key.
            if (e.KeyChar == 13)
            {
                e.Handled = true;
                btnRead_Click(null, EventArgs.Empty);
            }
        }

        private void cboCmd_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Choosing an entry runs it at once.
            btnRead_Click(null, EventArgs.Empty);
        }
    }
}
