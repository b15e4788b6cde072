namespace FENSALIO
{
	partial class GetVideoForm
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

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GetVideoForm));
			this.lblTitle = new System.Windows.Forms.Label();
			this.grpTargetfile = new System.Windows.Forms.GroupBox();
			this.btnBrowseOutputfile = new System.Windows.Forms.Button();
			this.txtOutputFile = new System.Windows.Forms.TextBox();
			this.grpInfo = new System.Windows.Forms.GroupBox();
			this.lblSourceInfo = new System.Windows.Forms.Label();
			this.grpStatus = new System.Windows.Forms.GroupBox();
			this.pbProgress = new System.Windows.Forms.ProgressBar();
			this.lblEst = new System.Windows.Forms.Label();
			this.lblRate = new System.Windows.Forms.Label();
			this.lblProgress = new System.Windows.Forms.Label();
			this.btnStart = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.grpTargetfile.SuspendLayout();
			this.grpInfo.SuspendLayout();
			this.grpStatus.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// lblTitle
			// 
			this.lblTitle.Location = new System.Drawing.Point(6, 16);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(415, 16);
			this.lblTitle.TabIndex = 0;
			// 
			// grpTargetfile
			// 
			this.grpTargetfile.Controls.Add(this.btnBrowseOutputfile);
			this.grpTargetfile.Controls.Add(this.txtOutputFile);
			this.grpTargetfile.Location = new System.Drawing.Point(11, 127);
			this.grpTargetfile.Name = "grpTargetfile";
			this.grpTargetfile.Size = new System.Drawing.Size(429, 46);
			this.grpTargetfile.TabIndex = 1;
			this.grpTargetfile.TabStop = false;
			this.grpTargetfile.Text = "Ausgabedatei";
			// 
			// btnBrowseOutputfile
			// 
			this.btnBrowseOutputfile.Location = new System.Drawing.Point(395, 16);
			this.btnBrowseOutputfile.Name = "btnBrowseOutputfile";
			this.btnBrowseOutputfile.Size = new System.Drawing.Size(26, 21);
			this.btnBrowseOutputfile.TabIndex = 4;
			this.btnBrowseOutputfile.Text = "...";
			this.btnBrowseOutputfile.UseVisualStyleBackColor = true;
			this.btnBrowseOutputfile.Click += new System.EventHandler(this.btnBrowseOutputfile_Click);
			// 
			// txtOutputFile
			// 
			this.txtOutputFile.Location = new System.Drawing.Point(9, 16);
			this.txtOutputFile.Name = "txtOutputFile";
			this.txtOutputFile.Size = new System.Drawing.Size(380, 20);
			this.txtOutputFile.TabIndex = 3;
			// 
			// grpInfo
			// 
			this.grpInfo.Controls.Add(this.lblSourceInfo);
			this.grpInfo.Controls.Add(this.lblTitle);
			this.grpInfo.Location = new System.Drawing.Point(11, 63);
			this.grpInfo.Name = "grpInfo";
			this.grpInfo.Size = new System.Drawing.Size(429, 58);
			this.grpInfo.TabIndex = 1;
			this.grpInfo.TabStop = false;
			this.grpInfo.Text = "Quelle";
			// 
			// lblSourceInfo
			// 
			this.lblSourceInfo.Location = new System.Drawing.Point(5, 32);
			this.lblSourceInfo.Name = "lblSourceInfo";
			this.lblSourceInfo.Size = new System.Drawing.Size(415, 16);
			this.lblSourceInfo.TabIndex = 0;
			// 
			// grpStatus
			// 
			this.grpStatus.Controls.Add(this.pbProgress);
			this.grpStatus.Controls.Add(this.lblEst);
			this.grpStatus.Controls.Add(this.lblRate);
			this.grpStatus.Controls.Add(this.lblProgress);
			this.grpStatus.Location = new System.Drawing.Point(11, 210);
			this.grpStatus.Name = "grpStatus";
			this.grpStatus.Size = new System.Drawing.Size(429, 66);
			this.grpStatus.TabIndex = 10;
			this.grpStatus.TabStop = false;
			this.grpStatus.Text = "Status";
			// 
			// pbProgress
			// 
			this.pbProgress.Location = new System.Drawing.Point(8, 34);
			this.pbProgress.Name = "pbProgress";
			this.pbProgress.Size = new System.Drawing.Size(412, 23);
			this.pbProgress.TabIndex = 2;
			// 
			// lblEst
			// 
			this.lblEst.Location = new System.Drawing.Point(282, 16);
			this.lblEst.Name = "lblEst";
			this.lblEst.Size = new System.Drawing.Size(138, 16);
			this.lblEst.TabIndex = 1;
			this.lblEst.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblRate
			// 
			this.lblRate.Location = new System.Drawing.Point(153, 16);
			this.lblRate.Name = "lblRate";
			this.lblRate.Size = new System.Drawing.Size(123, 16);
			this.lblRate.TabIndex = 1;
			this.lblRate.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// lblProgress
			// 
			this.lblProgress.Location = new System.Drawing.Point(6, 16);
			this.lblProgress.Name = "lblProgress";
			this.lblProgress.Size = new System.Drawing.Size(134, 16);
			this.lblProgress.TabIndex = 1;
			// 
			// btnStart
			// 
			this.btnStart.Location = new System.Drawing.Point(11, 181);
			this.btnStart.Name = "btnStart";
			this.btnStart.Size = new System.Drawing.Size(75, 23);
			this.btnStart.TabIndex = 11;
			this.btnStart.Text = "Start";
			this.btnStart.UseVisualStyleBackColor = true;
			this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(368, 181);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(72, 23);
			this.btnClose.TabIndex = 12;
			this.btnClose.Text = "Schließen";
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(11, 12);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(32, 32);
			this.pictureBox1.TabIndex = 1;
			this.pictureBox1.TabStop = false;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(49, 4);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(389, 29);
			this.label1.TabIndex = 0;
			this.label1.Text = "Mit dieser Funktion werden Videodateien (.trp) von der externen Platte oder per F" +
				"TP auf die lokale Platte kopiert und zu einer Datei zusammengefügt.";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(49, 32);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(389, 29);
			this.label2.TabIndex = 0;
			this.label2.Text = "Diese Datei kann dann mit Videobearbeitungsprogrammen weiterverarbeitet werden.";
			// 
			// GetVideoForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
			this.ClientSize = new System.Drawing.Size(450, 287);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.grpStatus);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.btnStart);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.grpInfo);
			this.Controls.Add(this.grpTargetfile);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "GetVideoForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Datei von externer Platte/Receiver laden";
			this.Load += new System.EventHandler(this.GetVideoForm_Load);
			this.grpTargetfile.ResumeLayout(false);
			this.grpTargetfile.PerformLayout();
			this.grpInfo.ResumeLayout(false);
			this.grpStatus.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
