/*
 * Checks a recording folder and rewrites its metadata files from the recording data itself. The
 * user picks the folder; btnAnalyse_Click reads every .trp file in its ~aufnahme subfolder into
 * _infos, sums sizes and play times and runs size and content heuristics on info.xml, aufnahme.ifo
 * and aufnahme.idx, ticking the box of each file that fails. btnRepair_Click, enabled only after a
 * complete analysis, folds the totals into the first entry of _infos and has Common regenerate the
 * ticked files from it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace FENSALIO
{
	public class RepairForm : Form
	{
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// One entry per recording file in ordinal name order; filled by the analysis and emptied
		/// at the start of each new one.
		/// </summary>
		private List<MediaFileInfo> _infos;
		#region Controls
		private Label lblDir;
		private TextBox txtDir;
		private Button btnBrowse;
		private Button btnAnalyse;
		private TextBox txtResult;
		private Button btnRepair;
		private CheckBox chkXml;
		private CheckBox chkIfo;
		private CheckBox chkIdx;
		private Label label1;
		private Label label2;
		#endregion

		#region Initialisierung
		public RepairForm(string dir)
		{
			InitializeComponent();

			#region Layout
			BackColor = Common.BackgroundColor;
			#endregion
		
			_infos = new List<MediaFileInfo>();

			txtDir.Text = dir;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		private void btnBrowse_Click(object sender, EventArgs e)
		{
			FolderBrowserDialog fbd = new FolderBrowserDialog();
			fbd.Description = "Ordner des beschädigten Films auswählen";
			fbd.SelectedPath = Settings.CurrentConnection.FsPath;

			if (fbd.ShowDialog() == DialogResult.Cancel) return;
			txtDir.Text = fbd.SelectedPath;
		}

		private void btnAnalyse_Click(object sender, EventArgs e)
		{
			// Clearing and disabling repair first means an aborted or failed analysis leaves
			// nothing to repair.
			_infos.Clear();
			btnRepair.Enabled = false;

			if (txtDir.Text.Trim().Length == 0) return;

			string path = txtDir.Text + "\\";
			txtResult.Text = "";

			if (!Directory.Exists(path + "~aufnahme"))
			{
				txtResult.Text = "Aufnahmeordner (~aufnahme) existiert nicht!";
				return;
			}
			string[] files = Directory.GetFiles(path + "~aufnahme", "*.trp");
			// Ordinal sorting puts the files in name order, so the first entry of _infos is the
			// lowest-named recording file.
			Array.Sort(files, StringComparer.Ordinal);
			if (files.Length == 0)
			{
				txtResult.Text = "Keine Aufnahmedateien (aufnahme00.trp, ...) vorhanden!";
				return;
			}
			long totsize = 0;
			long totplaytime = 0;

			btnAnalyse.Enabled = false;
			Cursor = Cursors.WaitCursor;
			// Lets the wait cursor and disabled button show before the blocking loop.
			Application.DoEvents();

			foreach (string file in files)
			{
				try
				{
					MediaFileInfo mfi = new MediaFileInfo(file);
					_infos.Add(mfi);
					totsize += mfi.FileSize;
					totplaytime += mfi.PlayTimeMSec;
					// Each file must hold whole 188-byte transport stream packets.
					if (mfi.FileSize % Common.TS_PACKET_SIZE != 0)
					{
						txtResult.Text += System.IO.Path.GetFileName(file) + " hat falsche Größe! (nicht durch 188 teilbar)\r\n";
					}
				}
				catch
				{
					// A single unreadable file aborts the whole analysis, replacing the text so
					// far, and leaves repair disabled.
					txtResult.Text = System.IO.Path.GetFileName(file) + " kann nicht eingelesen werden!";
					Cursor = Cursors.Default;
					btnAnalyse.Enabled = true;
					return;
				}
			}

			Cursor = Cursors.Default;
			Application.DoEvents();

			// Only hours, minutes, seconds and milliseconds are shown, so 3,723,456 ms prints as
			// 1:02:03.456.
			TimeSpan ts = TimeSpan.FromMilliseconds(totplaytime);

			#region Anzeige
			txtResult.Text += string.Format(
				"Größe: {0} Byte ({1} Datei{2})\r\nGesamtdauer: {3}:{4:D2}:{5:D2}.{6:D3}\r\n",
				totsize.ToString("N0"), files.Length, files.Length > 1 ?"en" : "",
				ts.Hours, ts.Minutes, ts.Seconds, ts.Milliseconds);
			#endregion

			#region Überprüfen auf Integrität der Metadaten
			bool okXml = false;
			string xmlFile = path + "info.xml";
			if (File.Exists(xmlFile))
			{
				FileInfo fi = new FileInfo(xmlFile);

				// Counts as intact only if longer than 500 bytes and containing both an XML
				// declaration and the closing recording tag.
				if (fi.Length > 500)
				{
					StreamReader reader = new StreamReader(xmlFile);
					string content = reader.ReadToEnd();
					reader.Close();

					if (content.IndexOf("<?xml") >= 0 && content.IndexOf("</recording>") >= 0)
					{
						okXml = true;
					}
				}
			}
			txtResult.Text += string.Format("info.xml scheint {0}in Ordnung zu sein.\r\n", okXml ? "" : "NICHT ");

			bool okIfo = false;
			string ifoFile = path + "aufnahme.ifo";
			if (File.Exists(ifoFile))
			{
				FileInfo fi = new FileInfo(ifoFile);
				if (fi.Length == 724) okIfo = true;
			}
			txtResult.Text += string.Format("aufnahme.ifo scheint {0}in Ordnung zu sein.\r\n", okIfo ? "" : "NICHT ");

			bool okIdx = false;
			string idxFile = path + @"~aufnahme\aufnahme.idx";
			if (File.Exists(idxFile))
			{
				BinaryReader read = new BinaryReader(File.OpenRead(idxFile));

				// An index of 16 bytes or less is treated as damaged.
				if (read.BaseStream.Length > 16)
				{
					// The last entry is two Int64 values, its time and its packet number; only the
					// packet number is used.
					read.BaseStream.Seek(-16, SeekOrigin.End);
					long lastTime = read.ReadInt64();
					long lastPacket = read.ReadInt64();

					long idxSize = lastPacket * Common.TS_PACKET_SIZE;
					// Accepts a total size within about 10% of the index's count. For example,
					// lastPacket 1,000,000 gives 188,000,000 bytes and limits of 169,200,000 to
					// 206,800,000.
					long limit1 = idxSize - (idxSize/100 * 10);
					long limit2 = idxSize + (idxSize/100 * 10);

					// Both limits are exclusive.
					if (totsize > limit1 && totsize < limit2) okIdx = true;
				}

				read.Close();
			}
			txtResult.Text += string.Format("aufnahme.idx scheint {0}in Ordnung zu sein.\r\n", okIdx ? "" : "NICHT ");

			// Each file that failed its check is pre-ticked for repair; the user can still change
			// the selection.
			chkXml.Checked = !okXml;
			chkIfo.Checked = !okIfo;
			chkIdx.Checked = !okIdx;
			btnAnalyse.Enabled = true;
			btnRepair.Enabled = true;
			#endregion
		}

		private void btnRepair_Click(object sender, EventArgs e)
		{
			// Nothing happens before a successful analysis.
			if (_infos.Count == 0) return;

			if (!chkXml.Checked && !chkIfo.Checked && !chkIdx.Checked)
			{
				MessageBox.Show("Bitte angeben, welche Reparaturen durchgeführt werden sollen!", Text,
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			long totplaytime = 0;
			long totfilesize = 0;
			for (int i = 0; i < _infos.Count; i++)
			{
				totplaytime += _infos[i].PlayTimeMSec;
				totfilesize += _infos[i].FileSize;
			}
			// The first entry is changed in place to carry the totals of all files, and every
			// generator below reads only that entry.
			_infos[0].PlayTimeMSec = totplaytime;
			_infos[0].FileSize = totfilesize;

			string dir = txtDir.Text + "\\";

			if (chkXml.Checked)
			{
				FileInfo fi = new FileInfo(dir + @"~aufnahme\aufnahme00.trp");
				// Start time is the UTC creation time of aufnahme00.trp in sortable format, and
				// the end time adds the total play time to it.
				string starttime = fi.CreationTimeUtc.ToString("s");
				string endtime = fi.CreationTimeUtc.AddMilliseconds(_infos[0].PlayTimeMSec).ToString("s");
				// Dropping the trailing backslash makes GetFileName return the folder's own name.
				string title = System.IO.Path.GetFileName(dir.Substring(0, dir.Length-1));

				// The title is cut before the first of these year markers found, checked in this
				// order; a marker at position 0 or no marker keeps the full name, so a folder
				// named Krimi-2009-x gives Krimi.
				int pos = title.IndexOf("-2007-");
				if (pos == -1) pos = title.IndexOf("-2008-");
				if (pos == -1) pos = title.IndexOf("-2009-");
				if (pos == -1) pos = title.IndexOf("-2010-");
				if (pos > 0)
				{
					title = title.Substring(0, pos);
				}

				Common.MakeXml(_infos[0], dir+"info.xml",
							   title, "", "", 0, "Repariert",
							   starttime, endtime, starttime);
			}

			if (chkIfo.Checked)
			{
				Common.MakeIfo(_infos[0], dir+"aufnahme.ifo");
			}

			if (chkIdx.Checked)
			{
				Common.MakeIdx(_infos[0], dir+@"~aufnahme\aufnahme.idx");
			}

			MessageBox.Show("Reparatur durchgeführt!\nViel Glück ;-)", Text,
				MessageBoxButtons.OK, MessageBoxIcon.Information);
			// Hands OK back to the caller when the form was shown as a dialog.
			DialogResult = DialogResult.OK;
			Close();
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RepairForm));
			this.lblDir = new System.Windows.Forms.Label();
			this.txtDir = new System.Windows.Forms.TextBox();
			this.btnBrowse = new System.Windows.Forms.Button();
			this.btnAnalyse = new System.Windows.Forms.Button();
			this.txtResult = new System.Windows.Forms.TextBox();
			this.btnRepair = new System.Windows.Forms.Button();
			this.chkXml = new System.Windows.Forms.CheckBox();
			this.chkIfo = new System.Windows.Forms.CheckBox();
			this.chkIdx = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblDir
			// 
			this.lblDir.AutoSize = true;
			this.lblDir.Location = new System.Drawing.Point(7, 16);
			this.lblDir.Name = "lblDir";
			this.lblDir.Size = new System.Drawing.Size(58, 13);
			this.lblDir.TabIndex = 0;
			this.lblDir.Text = "Filmordner:";
			// 
			// txtDir
			// 
			this.txtDir.Location = new System.Drawing.Point(78, 13);
			this.txtDir.Name = "txtDir";
			this.txtDir.Size = new System.Drawing.Size(368, 20);
			this.txtDir.TabIndex = 1;
			// 
			// btnBrowse
			// 
			this.btnBrowse.Location = new System.Drawing.Point(452, 11);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new System.Drawing.Size(25, 23);
			this.btnBrowse.TabIndex = 2;
			this.btnBrowse.Text = "...";
			this.btnBrowse.UseVisualStyleBackColor = true;
			this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			// 
			// btnAnalyse
			// 
			this.btnAnalyse.Location = new System.Drawing.Point(78, 40);
			this.btnAnalyse.Name = "btnAnalyse";
			this.btnAnalyse.Size = new System.Drawing.Size(131, 23);
			this.btnAnalyse.TabIndex = 3;
			this.btnAnalyse.Text = "Struktur überprüfen";
			this.btnAnalyse.UseVisualStyleBackColor = true;
			this.btnAnalyse.Click += new System.EventHandler(this.btnAnalyse_Click);
			// 
			// txtResult
			// 
			this.txtResult.Location = new System.Drawing.Point(78, 70);
			this.txtResult.Multiline = true;
			this.txtResult.Name = "txtResult";
			this.txtResult.ReadOnly = true;
			this.txtResult.Size = new System.Drawing.Size(399, 90);
			this.txtResult.TabIndex = 4;
			// 
			// btnRepair
			// 
			this.btnRepair.Enabled = false;
			this.btnRepair.Location = new System.Drawing.Point(78, 198);
			this.btnRepair.Name = "btnRepair";
			this.btnRepair.Size = new System.Drawing.Size(131, 23);
			this.btnRepair.TabIndex = 3;
			this.btnRepair.Text = "Reparatur durchführen";
			this.btnRepair.UseVisualStyleBackColor = true;
			this.btnRepair.Click += new System.EventHandler(this.btnRepair_Click);
			// 
			// chkXml
			// 
			this.chkXml.AutoSize = true;
			this.chkXml.Location = new System.Drawing.Point(78, 167);
			this.chkXml.Name = "chkXml";
			this.chkXml.Size = new System.Drawing.Size(61, 17);
			this.chkXml.TabIndex = 5;
			this.chkXml.Text = "info.xml";
			this.chkXml.UseVisualStyleBackColor = true;
			// 
			// chkIfo
			// 
			this.chkIfo.AutoSize = true;
			this.chkIfo.Location = new System.Drawing.Point(155, 167);
			this.chkIfo.Name = "chkIfo";
			this.chkIfo.Size = new System.Drawing.Size(87, 17);
			this.chkIfo.TabIndex = 5;
			this.chkIfo.Text = "aufnahme.ifo";
			this.chkIfo.UseVisualStyleBackColor = true;
			// 
			// chkIdx
			// 
			this.chkIdx.AutoSize = true;
			this.chkIdx.Location = new System.Drawing.Point(258, 167);
			this.chkIdx.Name = "chkIdx";
			this.chkIdx.Size = new System.Drawing.Size(89, 17);
			this.chkIdx.TabIndex = 5;
			this.chkIdx.Text = "aufnahme.idx";
			this.chkIdx.UseVisualStyleBackColor = true;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(7, 73);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(47, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Analyse:";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(7, 168);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(62, 13);
			this.label2.TabIndex = 0;
			this.label2.Text = "Reparieren:";
			// 
			// RepairForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(489, 233);
			this.Controls.Add(this.chkIdx);
			this.Controls.Add(this.chkIfo);
			this.Controls.Add(this.chkXml);
			this.Controls.Add(this.txtResult);
			this.Controls.Add(this.btnRepair);
			this.Controls.Add(this.btnAnalyse);
			this.Controls.Add(this.btnBrowse);
			this.Controls.Add(this.txtDir);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lblDir);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RepairForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Beschädigte Aufnahme reparieren";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
