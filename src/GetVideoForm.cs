/*
 * Copies the recording parts of one media file into a single local output file, reading them from
 * a file-system path or over FTP, and shows progress while it runs. The constructor fills the
 * source labels. Load proposes an output name in the last save directory. Start runs GetFiles
 * synchronously on the UI thread, stores the chosen directory and closes the form. Both transfer
 * paths report through UpdateStatus, and the loops keep the window responsive with
 * Application.DoEvents. _transferStart and _ftpByteCount are the shared state used for the rate,
 * the remaining time and the FTP totals.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;


namespace FENSALIO
{
	public partial class GetVideoForm : System.Windows.Forms.Form
	{
		private MediaFile _mf;
		private DateTime _transferStart;
		
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.GroupBox grpTargetfile;
		private System.Windows.Forms.GroupBox grpInfo;
		private System.Windows.Forms.Button btnBrowseOutputfile;
		private System.Windows.Forms.TextBox txtOutputFile;
		private System.Windows.Forms.GroupBox grpStatus;
		private System.Windows.Forms.ProgressBar pbProgress;
		private System.Windows.Forms.Label lblProgress;
		private System.Windows.Forms.Button btnStart;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Label lblSourceInfo;
		private System.Windows.Forms.Label label1;
        private PictureBox pictureBox1;
        private Label label2;
        private Label lblEst;
        private Label lblRate;

        public GetVideoForm(MediaFile mf)
        {
            InitializeComponent();
            BackColor = Common.BackgroundColor;
            TimeSpan dur = mf.EndTime - mf.StartTime;
            lblTitle.Text = mf.Title;
            lblSourceInfo.Text = string.Format("Format: {0} {1}, Laufzeit: {2}", mf.FmtHd ? "HD" : "SD", mf.Fmt16to9 ? "16:9" : "4:3", dur.ToString());
           
            _mf = mf;
        }

		private void GetVideoForm_Load(object sender, System.EventArgs e)
		{
            // Characters not allowed in Windows file names are removed or replaced: a colon
            // becomes a hyphen and a double quote becomes an apostrophe. Then .ts is appended.
            // When no directory has been stored yet, the file goes under C:\.
            txtOutputFile.Text = Path.Combine(Settings.GetSetting("Common", "LastSaveDir", "C:\\"), _mf.Title.Replace(":", "-").Replace("/", "").Replace("\\", "").Replace("\"", "'").Replace("?", "").Replace("*", "").Replace("|", "").Replace("<", "").Replace(">", "")) + ".ts";
		}


		private void btnStart_Click(object sender, System.EventArgs e)
		{
			if (txtOutputFile.Text.Trim().Length == 0)
			{
				MessageBox.Show("Geben Sie ein Ausgabedatei an!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				txtOutputFile.Focus();
				return;
			}



			// Start, Close and the target group are disabled because GetFiles pumps messages with
			// DoEvents. Without this, the user could click again or close the form during the
			// copy.
			btnStart.Enabled = btnClose.Enabled = grpTargetfile.Enabled = false;
			
			GetFiles();


            // This runs after GetFiles returns, including when the FTP branch returned early or
            // broke off after an error. The directory is therefore stored whenever no exception
            // escapes.
            Settings.PutSetting("Common", "LastSaveDir", Path.GetDirectoryName(txtOutputFile.Text));
            
            Close();
		}

		private void GetFiles()
		{
			// Gesamtgröße aller Dateien ermitteln			
			long totalSize = 0;

            if (Settings.CurrentConnection.UseFs)
            {
                // Only files matching the pattern aufnahme??.trp in the recording's ~aufnahme
                // subfolder are copied.
                FileInfo[] files = new DirectoryInfo(Settings.CurrentConnection.FsPath + "\\" + _mf.SubDir + "\\~aufnahme").GetFiles("aufnahme??.trp");
                // Sorted by name, because not every file system lists the parts in order.
                Array.Sort(files, delegate(FileInfo a, FileInfo b) { return string.CompareOrdinal(a.Name, b.Name); });
                foreach (FileInfo fi in files)
                    totalSize += fi.Length;

                pbProgress.Value = 0;
                // The bar counts whole megabytes, so its maximum is the total size divided by
                // Common.ONE_MB. UpdateStatus later sets values derived the same way from the
                // bytes read.
                pbProgress.Maximum = (int)(totalSize / Common.ONE_MB);
                using (FileStream fsOut = new FileStream(txtOutputFile.Text.Trim(), FileMode.Create))
                {
                    long totalRead = 0;
                    int count = 1;

                    _transferStart = DateTime.Now;

                    foreach (FileInfo fi in files)
                    {
                        grpStatus.Text = string.Format("Kopiere {0} ({1}/{2})", Path.GetFileName(fi.FullName), count, files.Length);
                        Application.DoEvents();

                        // totalRead is passed into each call and returned from it, so progress
                        // keeps counting across parts instead of restarting for each file.
                        totalRead = GetFsFile(fsOut, fi.FullName, totalRead, totalSize);
                        count++;
                    }
                }
            }
            else
            {


                // FTP

                FtpConnection ftp = Common.GetFtpConnection(Settings.CurrentConnection.IpAddress, Settings.CurrentConnection.FtpUser, Settings.CurrentConnection.FtpPassword);
                // When no connection is returned, GetFiles ends without creating an output file.
                if (ftp == null) return;
                // Events für Fortschrittsanzeige verknüpfen
                ftp.Progress += new FtpConnection.ProgressDelegate(Ftp_Progress);

                string subPath = Settings.CurrentConnection.FtpPath + "/" + _mf.SubDir + "/~aufnahme";

                try
                {
                    ftp.SetCurrentDirectory(subPath);
                    List<FtpDirEntry> files = ftp.Dir();
                    ArrayList trpfiles = new ArrayList();
                    // Trp-Dateien ermitteln
                    foreach (FtpDirEntry fi in files)
                    {
                        // Only names ending in ".trp" count. They are fetched in the order the
                        // server lists them, while the disk path uses the pattern aufnahme??.trp
                        // in name order.
                        if (fi.Name.EndsWith(".trp"))
                        {
                            TrpFile f = GetFtpFileinfo(fi);
                            trpfiles.Add(f);
                        }
                    }

                    foreach (object tf in trpfiles)
                    {
                        TrpFile f = (TrpFile)tf;
                        totalSize += f.Size;
                    }

                    pbProgress.Value = 0;
                    pbProgress.Maximum = (int)(totalSize / Common.ONE_MB);


                    using (FileStream fsOut = new FileStream(txtOutputFile.Text.Trim(), FileMode.Create))
                    {
                        _transferStart = DateTime.Now;
                        // This is the sum of the sizes of the parts already finished. Ftp_Progress
                        // adds it to the byte count of the current file to get the overall
                        // position.
                        _ftpByteCount = 0;

                        int count = 1;

                        foreach (object tf in trpfiles)
                        {
                            TrpFile f = (TrpFile)tf;

                            grpStatus.Text = string.Format("Lade {0} ({1}/{2})", f.Filename, count, trpfiles.Count);
                            Application.DoEvents();

                            try
                            {
                                // Each part is appended to the same open output stream, so the
                                // parts are joined in list order.
                                ftp.GetStream(subPath + "/" + f.Filename, fsOut, FtpConnection.FtpFileTransferType.Binary);
                            }
                            catch
                            {
                                MessageBox.Show("Fehler beim empfangen per FTP:\n" + ftp.LastError, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                ftp.Close();
                                // On an error the loop stops, and the output keeps whatever was
                                // written so far.
                                break;
                            }

                            _ftpByteCount += f.Size;
                            count++;
                        }
                    }
                }
                finally
                {
                    ftp.Close();
                }
            }
		}

		private void UpdateStatus(int mb)
		{
			// The display is redrawn only when the whole-megabyte value changes, so the many 64 KB
			// blocks within one megabyte cost nothing here.
			if (pbProgress.Value != mb)
			{
				pbProgress.Value = mb;
				lblProgress.Text = string.Format("{0} / {1} MB", mb, pbProgress.Maximum);
                // Rate and remaining time are recomputed only every 10 MB. Example: 100 of 500 MB
                // after 50 seconds gives 2.0 MB/Sek., and 50 / 100 * 400 = 200 seconds, which is
                // shown as 00:03:20.
                if (mb % 10 == 0)
                {
                    TimeSpan dur = DateTime.Now - _transferStart;
                    lblRate.Text = string.Format("{0:N1} MB/Sek.", mb / dur.TotalSeconds);

                    int sec = (int)((double)dur.TotalSeconds / pbProgress.Value * (pbProgress.Maximum-pbProgress.Value));
                    TimeSpan est = TimeSpan.FromSeconds(sec);

                    lblEst.Text = string.Format("Restdauer: {0:D2}:{1:D2}:{2:D2}", est.Hours, est.Minutes, est.Seconds);
                }
				Application.DoEvents();
			}
		}
		
		private long GetFsFile(FileStream fsOut, string trpFile, long totalRead, long totalSize)
		{
			using (FileStream fsIn = File.OpenRead(trpFile))
			{
				// Data is copied in 64 KB blocks, with a report after each block. UpdateStatus
				// receives the running total across all parts, not the count for this file.
				int blockSize = 65536;
				byte[] data = new byte[blockSize];
				int read = 0;

				while ((read = fsIn.Read(data, 0, blockSize)) > 0)
				{
					totalRead += read;
					fsOut.Write(data, 0, read);
					UpdateStatus((int)(totalRead / Common.ONE_MB));
				}
			}
			
			return totalRead;
		}

        long _ftpByteCount = 0;

        private void Ftp_Progress(int countBytes)
        {
            // UpdateStatus receives the total of the finished parts plus countBytes, converted to
            // whole megabytes.
            if (countBytes / Common.ONE_MB != pbProgress.Value)
            {
                UpdateStatus((int)((_ftpByteCount + countBytes) / Common.ONE_MB));
            }
        }

        /// <summary>
        /// Holds the name and size of one FTP part. Both come from the directory listing before the
        /// transfer starts, so the total size is known in advance.
        /// </summary>
        struct TrpFile
        {
            public string Filename;
            public long Size;
        }

        private TrpFile GetFtpFileinfo(FtpDirEntry dir)
        {
            return new TrpFile { Filename = dir.Name, Size = dir.Length };
        }

		private void btnBrowseOutputfile_Click(object sender, System.EventArgs e)
		{
            SaveFileDialog dlg = new SaveFileDialog();

            dlg.Filter = "MPEG-Transportstream (.ts)|*.ts|TRP-Datei (.trp)|*.trp";
            dlg.OverwritePrompt = true;
            dlg.Title = "Video speichern unter...";
            dlg.AddExtension = true;
            // The dialog opens on the folder and file name already in the text box. On Cancel, the
            // text box stays unchanged.
            dlg.InitialDirectory = Path.GetDirectoryName(txtOutputFile.Text);
            dlg.FileName = Path.GetFileName(txtOutputFile.Text);
            if (dlg.ShowDialog() == DialogResult.Cancel) return;

			txtOutputFile.Text = dlg.FileName;
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
