/*
 * Dialog that concatenates the listed files byte for byte, in list order, into one target file.
 * AddFiles merges new names without duplicates and sorts them, which sets the join order. The
 * Start handler checks for input, sums the source sizes to scale a progress bar counted in units
 * of Common.ONE_MB, and then copies each file in turn on the UI thread. Application.DoEvents keeps
 * the window painting during the copy while Start and Close stay disabled.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace FENSALIO
{
    /// <summary>
    /// Extras > Dateien zusammenfügen: joins the parts of a transport stream (aufnahme00.trp,
    /// aufnahme01.trp, ...) into one file.
    /// </summary>
    public class JoinFilesForm : Form
    {
        private ListBox lstFiles;
        private Button btnAdd;
        private Button btnRemove;
        private Label lblTarget;
        private TextBox txtTarget;
        private Button btnBrowseTarget;
        private ProgressBar pbProgress;
        private Button btnStart;
        private Button btnClose;
        private System.ComponentModel.IContainer components = null;

        public JoinFilesForm()
        {
            InitializeComponent();
            BackColor = Common.BackgroundColor;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Multiselect = true;
            ofd.Filter = "Transportstream-Teile (*.trp;*.ts)|*.trp;*.ts|Alle Dateien|*.*";
            // Only Cancel aborts; every other result adds the chosen files.
            if (ofd.ShowDialog() == DialogResult.Cancel) return;
            AddFiles(ofd.FileNames);
        }

        /// <summary>
        /// Adds files once each and keeps the list in name order.
        /// </summary>
        public void AddFiles(string[] files)
        {
            List<string> all = new List<string>();
            foreach (string f in lstFiles.Items) all.Add(f);
            // Duplicates are found by exact path string, so the same file reached through two
            // different spellings is added twice.
            foreach (string f in files) if (!all.Contains(f)) all.Add(f);
            // Ordinal sorting puts numbered parts in order only when they are zero-padded;
            // "teil10.trp" sorts before "teil2.trp" because '1' < '2'.
            all.Sort(StringComparer.Ordinal);
            lstFiles.Items.Clear();
            lstFiles.Items.AddRange(all.ToArray());
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            while (lstFiles.SelectedItems.Count > 0) lstFiles.Items.Remove(lstFiles.SelectedItems[0]);
        }

        private void btnBrowseTarget_Click(object sender, EventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "MPEG-Transportstream (.ts)|*.ts|TRP-Datei (.trp)|*.trp";
            dlg.OverwritePrompt = true;
            if (dlg.ShowDialog() == DialogResult.Cancel) return;
            txtTarget.Text = dlg.FileName;
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            if (lstFiles.Items.Count == 0)
            {
                MessageBox.Show("Bitte Quelldateien hinzufügen!", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            if (txtTarget.Text.Trim().Length == 0)
            {
                MessageBox.Show("Bitte Zieldatei angeben!", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // Both buttons stay disabled during the copy, so the messages handled by DoEvents
            // cannot start a second join or close the form.
            btnStart.Enabled = btnClose.Enabled = false;
            Cursor = Cursors.WaitCursor;

            long totalSize = 0, totalRead = 0;
            // A listed file that no longer exists throws here, before the target is created.
            foreach (string f in lstFiles.Items) totalSize += new FileInfo(f).Length;
            pbProgress.Value = 0;
            // The bar counts whole units of Common.ONE_MB plus one; for example, a total of 5.5
            // units gives Maximum 6, which keeps the value in int range for large totals.
            pbProgress.Maximum = (int)(totalSize / Common.ONE_MB) + 1;
            byte[] data = new byte[65536];
            // FileMode.Create overwrites an existing target; the save dialog already asks before
            // overwriting.
            using (FileStream fsOut = new FileStream(txtTarget.Text.Trim(), FileMode.Create))
            {
                foreach (string f in lstFiles.Items)
                {
                    using (FileStream fsIn = File.OpenRead(f))
                    {
                        int read;
                        while ((read = fsIn.Read(data, 0, data.Length)) > 0)
                        {
                            fsOut.Write(data, 0, read);
                            totalRead += read;
                            int mb = (int)(totalRead / Common.ONE_MB);
                            // The bar and DoEvents are only touched when the count of whole units
                            // changes, not on every 64 KiB chunk.
                            if (mb != pbProgress.Value)
                            {
                                pbProgress.Value = mb;
                                Application.DoEvents();
                            }
                        }
                    }
                }
            }
            // The remainder after the last whole unit never moves the bar, so it is filled
            // explicitly at the end.
            pbProgress.Value = pbProgress.Maximum;
            Cursor = Cursors.Default;
            btnStart.Enabled = btnClose.Enabled = true;
            MessageBox.Show("Dateien wurden zusammengefügt.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lstFiles = new ListBox();
            this.btnAdd = new Button();
            this.btnRemove = new Button();
            this.lblTarget = new Label();
            this.txtTarget = new TextBox();
            this.btnBrowseTarget = new Button();
            this.pbProgress = new ProgressBar();
            this.btnStart = new Button();
            this.btnClose = new Button();
            this.SuspendLayout();
            // 
            // lstFiles
            // 
            this.lstFiles.Location = new Point(9, 9);
            this.lstFiles.Name = "lstFiles";
            this.lstFiles.SelectionMode = SelectionMode.MultiExtended;
            this.lstFiles.Size = new Size(400, 150);
            this.lstFiles.TabIndex = 0;
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new Point(415, 9);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new Size(90, 23);
            this.btnAdd.TabIndex = 1;
            this.btnAdd.Text = "Hinzufügen...";
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.Location = new Point(415, 38);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new Size(90, 23);
            this.btnRemove.TabIndex = 2;
            this.btnRemove.Text = "Entfernen";
            this.btnRemove.Click += new EventHandler(this.btnRemove_Click);
            // 
            // lblTarget
            // 
            this.lblTarget.AutoSize = true;
            this.lblTarget.Location = new Point(7, 172);
            this.lblTarget.Name = "lblTarget";
            this.lblTarget.Text = "Zieldatei:";
            // 
            // txtTarget
            // 
            this.txtTarget.Location = new Point(70, 169);
            this.txtTarget.Name = "txtTarget";
            this.txtTarget.Size = new Size(339, 20);
            this.txtTarget.TabIndex = 3;
            // 
            // btnBrowseTarget
            // 
            this.btnBrowseTarget.Location = new Point(415, 167);
            this.btnBrowseTarget.Name = "btnBrowseTarget";
            this.btnBrowseTarget.Size = new Size(28, 23);
            this.btnBrowseTarget.TabIndex = 4;
            this.btnBrowseTarget.Text = "...";
            this.btnBrowseTarget.Click += new EventHandler(this.btnBrowseTarget_Click);
            // 
            // pbProgress
            // 
            this.pbProgress.Location = new Point(9, 200);
            this.pbProgress.Name = "pbProgress";
            this.pbProgress.Size = new Size(496, 18);
            // 
            // btnStart
            // 
            this.btnStart.Location = new Point(349, 228);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new Size(75, 23);
            this.btnStart.TabIndex = 5;
            this.btnStart.Text = "Start";
            this.btnStart.Click += new EventHandler(this.btnStart_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new Point(430, 228);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.TabIndex = 6;
            this.btnClose.Text = "Schließen";
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // JoinFilesForm
            // 
            this.ClientSize = new Size(514, 260);
            this.Controls.Add(this.lstFiles);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.lblTarget);
            this.Controls.Add(this.txtTarget);
            this.Controls.Add(this.btnBrowseTarget);
            this.Controls.Add(this.pbProgress);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "JoinFilesForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Dateien zusammenfügen";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
