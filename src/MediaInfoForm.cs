/*
 * Read-only dialog that builds a text summary of one video file's container, video stream and
 * audio streams once, in the constructor, from a MediaFileInfo.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace FENSALIO
{
    /// <summary>
    /// Extras > MediaInfo: what MediaFileInfo reads from a video file.
    /// </summary>
    public class MediaInfoForm : Form
    {
        private TextBox txtInfo;
        private Button btnClose;
        private System.ComponentModel.IContainer components = null;

        public MediaInfoForm(string filename)
        {
            InitializeComponent();
            BackColor = Common.BackgroundColor;
            // Only the file name, without its folder, is added to the caption.
            Text += " - " + Path.GetFileName(filename);
            txtInfo.Text = GetInfo(filename);
        }

        private string GetInfo(string filename)
        {
            MediaFileInfo mfi;
            try
            {
                // A constructor failure is logged at Info level and shown in the text box instead
                // of the summary.
                mfi = new MediaFileInfo(filename);
            }
            catch (Exception e)
            {
                Logger.Log("MediaInfoForm", LogLevel.Info, filename + ": " + e.Message);
                return "Die Datei konnte nicht eingelesen werden:\r\n" + e.Message;
            }
            // MediaInfo names no container for what it can't read.
            if (mfi.Container.Length == 0) return "Die Datei konnte nicht eingelesen werden.";
            StringBuilder sb = new StringBuilder();
            // The second line is whatever MediaFileInfo's ToString returns.
            sb.AppendFormat("Datei: {0}\r\n{1}\r\n\r\n", filename, mfi);
            VideoInfo v = mfi.Video;
            sb.AppendFormat("Video: {0}, {1}x{2}, {3}, {4} fps, {5} kbit/s\r\n\r\n", v.Codec, v.ResolutionX, v.ResolutionY, v.AspectRatio, v.FrameRate, v.BitRate);
            // Audio streams are numbered from 1 in the display.
            for (int i = 0; i < mfi.Audio.Count; i++)
                sb.AppendFormat("Audio #{0}: {1}\r\n", i + 1, mfi.Audio[i]);
            return sb.ToString();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.txtInfo = new TextBox();
            this.btnClose = new Button();
            this.SuspendLayout();
            // 
            // txtInfo
            // 
            this.txtInfo.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtInfo.Location = new Point(9, 9);
            this.txtInfo.Multiline = true;
            this.txtInfo.Name = "txtInfo";
            this.txtInfo.ReadOnly = true;
            this.txtInfo.ScrollBars = ScrollBars.Vertical;
            this.txtInfo.Size = new Size(506, 220);
            this.txtInfo.TabIndex = 0;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClose.DialogResult = DialogResult.OK;
            this.btnClose.Location = new Point(440, 236);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Schließen";
            // 
            // MediaInfoForm
            // 
            this.AcceptButton = this.btnClose;
            this.ClientSize = new Size(524, 268);
            this.Controls.Add(this.txtInfo);
            this.Controls.Add(this.btnClose);
            this.Name = "MediaInfoForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "MediaInfo";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
