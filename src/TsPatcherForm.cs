/*
 * Dialog that collects a source file, an optional target file, a patch-in-place flag, a debug flag
 * and a packet limit, then runs TsPatcher on the UI thread until it finishes. PatchTS reports back
 * through Ts_Progress, which updates the bar and label and pumps messages so the form keeps
 * repainting during the blocking run. A PCR button, shown on one machine only, runs IdxGen on the
 * source path.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

#pragma warning disable 1591

namespace FENSALIO
{
	/// <summary>
	/// Summary description for TsPatcherForm.
	/// </summary>
	public class TsPatcherForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox txtInputfile;
		private System.Windows.Forms.Button btnBrowseSource;
		private System.Windows.Forms.Label lblSource;
		private System.Windows.Forms.TextBox txtTargetfile;
		private System.Windows.Forms.Label lblTarget;
		private System.Windows.Forms.Button btnBrowseTarget;
		private System.Windows.Forms.CheckBox chkPatchSource;
		private System.Windows.Forms.CheckBox chkDebug;
		private System.Windows.Forms.Label lblMaxPackets;
		private System.Windows.Forms.TextBox txtMaxPackets;
		private System.Windows.Forms.Button btnGo;
		private System.Windows.Forms.ProgressBar pbProgress;
		private System.Windows.Forms.Label lblPercentComplete;
		private System.Windows.Forms.Button btnGetPcr;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.txtInputfile = new System.Windows.Forms.TextBox();
			this.btnBrowseSource = new System.Windows.Forms.Button();
			this.lblSource = new System.Windows.Forms.Label();
			this.txtTargetfile = new System.Windows.Forms.TextBox();
			this.lblTarget = new System.Windows.Forms.Label();
			this.btnBrowseTarget = new System.Windows.Forms.Button();
			this.chkPatchSource = new System.Windows.Forms.CheckBox();
			this.chkDebug = new System.Windows.Forms.CheckBox();
			this.lblMaxPackets = new System.Windows.Forms.Label();
			this.txtMaxPackets = new System.Windows.Forms.TextBox();
			this.btnGo = new System.Windows.Forms.Button();
			this.pbProgress = new System.Windows.Forms.ProgressBar();
			this.lblPercentComplete = new System.Windows.Forms.Label();
			this.btnGetPcr = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// txtInputfile
			// 
			this.txtInputfile.Location = new System.Drawing.Point(91, 9);
			this.txtInputfile.Name = "txtInputfile";
			this.txtInputfile.Size = new System.Drawing.Size(273, 20);
			this.txtInputfile.TabIndex = 1;
			// 
			// btnBrowseSource
			// 
			this.btnBrowseSource.Location = new System.Drawing.Point(370, 7);
			this.btnBrowseSource.Name = "btnBrowseSource";
			this.btnBrowseSource.Size = new System.Drawing.Size(28, 23);
			this.btnBrowseSource.TabIndex = 2;
			this.btnBrowseSource.Text = "...";
			this.btnBrowseSource.UseVisualStyleBackColor = true;
			this.btnBrowseSource.Click += new System.EventHandler(this.btnBrowseSource_Click);
			// 
			// lblSource
			// 
			this.lblSource.AutoSize = true;
			this.lblSource.Location = new System.Drawing.Point(7, 12);
			this.lblSource.Name = "lblSource";
			this.lblSource.Size = new System.Drawing.Size(57, 13);
			this.lblSource.TabIndex = 0;
			this.lblSource.Text = "Quelldatei:";
			// 
			// txtTargetfile
			// 
			this.txtTargetfile.Location = new System.Drawing.Point(91, 35);
			this.txtTargetfile.Name = "txtTargetfile";
			this.txtTargetfile.Size = new System.Drawing.Size(273, 20);
			this.txtTargetfile.TabIndex = 4;
			// 
			// lblTarget
			// 
			this.lblTarget.AutoSize = true;
			this.lblTarget.Location = new System.Drawing.Point(7, 38);
			this.lblTarget.Name = "lblTarget";
			this.lblTarget.Size = new System.Drawing.Size(50, 13);
			this.lblTarget.TabIndex = 3;
			this.lblTarget.Text = "Zieldatei:";
			// 
			// btnBrowseTarget
			// 
			this.btnBrowseTarget.Location = new System.Drawing.Point(370, 33);
			this.btnBrowseTarget.Name = "btnBrowseTarget";
			this.btnBrowseTarget.Size = new System.Drawing.Size(28, 23);
			this.btnBrowseTarget.TabIndex = 5;
			this.btnBrowseTarget.Text = "...";
			this.btnBrowseTarget.UseVisualStyleBackColor = true;
			this.btnBrowseTarget.Click += new System.EventHandler(this.btnBrowseTarget_Click);
			// 
			// chkPatchSource
			// 
			this.chkPatchSource.AutoSize = true;
			this.chkPatchSource.Location = new System.Drawing.Point(10, 78);
			this.chkPatchSource.Name = "chkPatchSource";
			this.chkPatchSource.Size = new System.Drawing.Size(124, 17);
			this.chkPatchSource.TabIndex = 6;
			this.chkPatchSource.Text = "Quelldatei verändern";
			this.chkPatchSource.UseVisualStyleBackColor = true;
			this.chkPatchSource.CheckedChanged += new System.EventHandler(this.chkPatchSource_CheckedChanged);
			// 
			// chkDebug
			// 
			this.chkDebug.AutoSize = true;
			this.chkDebug.Location = new System.Drawing.Point(10, 101);
			this.chkDebug.Name = "chkDebug";
			this.chkDebug.Size = new System.Drawing.Size(177, 17);
			this.chkDebug.TabIndex = 7;
			this.chkDebug.Text = "Debugmodus (erzeugt Protokoll)";
			this.chkDebug.UseVisualStyleBackColor = true;
			// 
			// lblMaxPackets
			// 
			this.lblMaxPackets.AutoSize = true;
			this.lblMaxPackets.Location = new System.Drawing.Point(7, 132);
			this.lblMaxPackets.Name = "lblMaxPackets";
			this.lblMaxPackets.Size = new System.Drawing.Size(95, 13);
			this.lblMaxPackets.TabIndex = 8;
			this.lblMaxPackets.Text = "Max. Paketanzahl:";
			// 
			// txtMaxPackets
			// 
			this.txtMaxPackets.Location = new System.Drawing.Point(108, 129);
			this.txtMaxPackets.Name = "txtMaxPackets";
			this.txtMaxPackets.Size = new System.Drawing.Size(56, 20);
			this.txtMaxPackets.TabIndex = 9;
			this.txtMaxPackets.Text = "-1";
			// 
			// btnGo
			// 
			this.btnGo.Location = new System.Drawing.Point(10, 165);
			this.btnGo.Name = "btnGo";
			this.btnGo.Size = new System.Drawing.Size(75, 23);
			this.btnGo.TabIndex = 11;
			this.btnGo.Text = "Start";
			this.btnGo.UseVisualStyleBackColor = true;
			this.btnGo.Click += new System.EventHandler(this.btnGo_Click);
			// 
			// pbProgress
			// 
			this.pbProgress.Location = new System.Drawing.Point(168, 164);
			this.pbProgress.Name = "pbProgress";
			this.pbProgress.Size = new System.Drawing.Size(197, 23);
			this.pbProgress.TabIndex = 10;
			// 
			// lblPercentComplete
			// 
			this.lblPercentComplete.AutoSize = true;
			this.lblPercentComplete.Location = new System.Drawing.Point(367, 170);
			this.lblPercentComplete.Name = "lblPercentComplete";
			this.lblPercentComplete.Size = new System.Drawing.Size(24, 13);
			this.lblPercentComplete.TabIndex = 8;
			this.lblPercentComplete.Text = "0 %";
			// 
			// btnGetPcr
			// 
			this.btnGetPcr.Location = new System.Drawing.Point(321, 101);
			this.btnGetPcr.Name = "btnGetPcr";
			this.btnGetPcr.Size = new System.Drawing.Size(75, 23);
			this.btnGetPcr.TabIndex = 12;
			this.btnGetPcr.Text = "PCR";
			this.btnGetPcr.UseVisualStyleBackColor = true;
			this.btnGetPcr.Click += new System.EventHandler(this.btnGetPcr_Click);
			// 
			// TsPatcherForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(408, 199);
			this.Controls.Add(this.btnGetPcr);
			this.Controls.Add(this.pbProgress);
			this.Controls.Add(this.btnGo);
			this.Controls.Add(this.txtMaxPackets);
			this.Controls.Add(this.chkDebug);
			this.Controls.Add(this.chkPatchSource);
			this.Controls.Add(this.lblPercentComplete);
			this.Controls.Add(this.lblMaxPackets);
			this.Controls.Add(this.lblTarget);
			this.Controls.Add(this.lblSource);
			this.Controls.Add(this.btnBrowseTarget);
			this.Controls.Add(this.btnBrowseSource);
			this.Controls.Add(this.txtTargetfile);
			this.Controls.Add(this.txtInputfile);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TsPatcherForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "TsPatcher";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		public TsPatcherForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Visible only when the lowercased machine name equals "dev1xp"; everywhere else the
			// button is hidden.
			btnGetPcr.Visible = (System.Environment.MachineName.ToLower()=="dev1xp");

			this.BackColor = Common.BackgroundColor;
		}

		private void btnBrowseSource_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog dlg = new OpenFileDialog();
			// Cancelling leaves the existing path untouched.
			if (dlg.ShowDialog()==DialogResult.Cancel)return;
			txtInputfile.Text = dlg.FileName;
		}

		private void btnBrowseTarget_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog dlg = new OpenFileDialog();
			// Turned off so the user can name an output file that does not exist yet.
			dlg.CheckFileExists = false;
			if (dlg.ShowDialog()==DialogResult.Cancel)return;
			txtTargetfile.Text = dlg.FileName;

		}

		private void btnGo_Click(object sender, System.EventArgs e)
		{
			int maxPackets;
			// A target is required only when neither source patching nor debug mode is on;
			// whitespace-only text counts as empty.
			if ( (!chkPatchSource.Checked) && (txtTargetfile.Text.Trim().Length==0) && (!chkDebug.Checked) )
			{
				MessageBox.Show("Bitte Zieldatei angeben!",this.Text,MessageBoxButtons.OK,MessageBoxIcon.Warning);
			}
			else if (!int.TryParse(txtMaxPackets.Text, out maxPackets))
			{
				// The field starts as "-1", no limit.
				MessageBox.Show("Bitte eine Zahl als max. Paketanzahl angeben!",this.Text,MessageBoxButtons.OK,MessageBoxIcon.Warning);
			}
			else
			{
				btnGo.Enabled = false;
				// Lets the disabled button repaint before PatchTS blocks the message loop.
				Application.DoEvents();

				TsPatcher patcher = new TsPatcher(txtInputfile.Text,txtTargetfile.Text,chkPatchSource.Checked,chkDebug.Checked,maxPackets);
				patcher.PatchTS(new TsPatcher.TsPatcherProgressDelegate(Ts_Progress));
				MessageBox.Show("Fertig!");
				// Runs only after the user closes the message box, so the bar stays full until
				// then.
				pbProgress.Value = 0;
				btnGo.Enabled = true;

			}
		}

		private void chkPatchSource_CheckedChanged(object sender, System.EventArgs e)
		{
			if (chkPatchSource.Checked)
			{
				txtTargetfile.Text = "";
				// The assignment expression disables both controls; clearing the text means
				// TsPatcher gets an empty target when the source is patched.
				txtTargetfile.Enabled = (btnBrowseTarget.Enabled=false);
			}
			else
			{
				txtTargetfile.Enabled = (btnBrowseTarget.Enabled=true);
			}
		}

		private void Ts_Progress(int percentDone)
		{
			lblPercentComplete.Text = string.Format("{0} %",percentDone);

			// ProgressBar.Value throws outside Minimum..Maximum (0..100 by default), so
			// percentDone must stay in that range.
			pbProgress.Value = percentDone;
			// Without this the window would not redraw until PatchTS returned.
			Application.DoEvents();
		}

		private void btnGetPcr_Click(object sender, System.EventArgs e)
		{
			IdxGen idxGen = new IdxGen(txtInputfile.Text,"");
			idxGen.MakeIdxFromTs();
		}
	}
}
#pragma warning restore 1591
