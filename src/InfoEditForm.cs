/*
 * Lets the user edit a recording's metadata and writes it back as info.xml in the recording's
 * folder. The constructor fills the category and program lists and keeps the MediaFile, and the
 * Load handler copies its values into the controls and fixes the recording length. On OK the play
 * position is built from the start time plus the picker's time of day and checked against the end.
 * It is then written to a temporary XML file in the startup folder and copied to the recording's
 * folder on a file share or by FTP. The end picker is disabled and follows the start picker, so
 * moving the start keeps the length.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace FENSALIO
{
    public partial class InfoEditForm : Form
    {
        private MediaFile _mf;
        /// <summary>
        /// Recording length taken in the Load handler; until then it is zero.
        /// </summary>
        private TimeSpan _duration;

        public InfoEditForm(MediaFile mf, System.Collections.Generic.List<string> programs)
        {
            InitializeComponent();
            this.BackColor = Common.BackgroundColor;
            cboCategory.Items.AddRange(Common.Categories);
            cboServicename.Items.AddRange(programs.ToArray());

            _mf = mf;

            this.Text = this.Text + " - " + mf.SubDir;
        }

        private void InfoEditForm_Load(object sender, EventArgs e)
        {
            txtTitle.Text = _mf.Title;
            txtListText.Text = _mf.ListText;
            txtDetailedText.Text = _mf.DetailedText;
            // The stored topic is the index into Common.Categories as text, matching the
            // SelectedIndex written back on save.
            cboCategory.SelectedIndex = Int32.Parse(_mf.Topic);
            cboServicename.Text = _mf.ServiceName;
            chkChildrenLock.Checked = _mf.ChildrenLock;

            // Setting the start can raise dtpStart_ValueChanged while _duration is still zero, so
            // the end must be assigned after it to overwrite that value.
            dtpStart.Value = _mf.StartTime;
            dtpEnd.Value = _mf.EndTime;
            TimeSpan tspp = _mf.PlayPosition - _mf.StartTime;
            try
            {
                // Only the hour, minute and second parts are kept, so an offset of a day or more
                // wraps. A negative offset makes the constructor throw, and the position is then
                // set to the start.
                dtpPlayPosition.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, tspp.Hours, tspp.Minutes, tspp.Seconds);
            }
            catch { btnResetPlayPosition_Click(null, EventArgs.Empty); }

            // Taken last so that from now on a start change moves the end by the stored length.
            _duration = _mf.EndTime - _mf.StartTime;
        }

        private void btnResetPlayPosition_Click(object sender, EventArgs e)
        {
            dtpPlayPosition.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Only the picker's time of day counts. For example, start 20:15:00 and picker
            // 01:30:10 give 21:45:10.
            DateTime ppTime = dtpStart.Value;
            ppTime = ppTime.AddHours(dtpPlayPosition.Value.Hour);
            ppTime = ppTime.AddMinutes(dtpPlayPosition.Value.Minute);
            ppTime = ppTime.AddSeconds(dtpPlayPosition.Value.Second);

            // A position at or after the end is refused and the dialog stays open.
            if (ppTime >= dtpEnd.Value)
            {
                MessageBox.Show("Die Position liegt nach dem Ende!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // Writing must come first because CopyToTarget reads the same temporary file; if
            // copying fails the dialog stays open, though the temporary file is already written.
            WriteInfoXml(ppTime);
            if (!CopyToTarget()) return;

            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void WriteInfoXml(DateTime ppTime)
        {
            // The "s" format gives sortable local times such as 2020-01-31T20:15:00.
            string recordingStart = dtpStart.Value.ToString("s");
            string recordingEnd = dtpEnd.Value.ToString("s");
            string playPosition = ppTime.ToString("s");

            string title = txtTitle.Text.Trim();
            string text = txtListText.Text.Trim();
            string detailedText = txtDetailedText.Text.Trim();
            string serviceName = cboServicename.Text.Trim();
            bool childrenLock = chkChildrenLock.Checked;
            int topic = cboCategory.SelectedIndex;
            string infoPath = Application.StartupPath + @"\tmpinfo.xml";

            Common.MakeXml(_mf.Audio, _mf.Fmt16to9, _mf.FmtHd, infoPath, title, text, detailedText, topic, serviceName,
                           recordingStart, recordingEnd, playPosition, childrenLock);
        }

        private bool CopyToTarget()
        {
            if (Settings.CurrentConnection.UseFs)
            {
                // Overwrites an existing info.xml in the recording's folder.
                File.Copy(Application.StartupPath + @"\tmpinfo.xml", Settings.CurrentConnection.FsPath + @"\" + _mf.SubDir + @"\info.xml", true);
            }
            else
            {
                FtpConnection ftpConn = Common.GetFtpConnection(Settings.CurrentConnection.IpAddress, Settings.CurrentConnection.FtpUser, Settings.CurrentConnection.FtpPassword);
                // When no FTP connection can be made, the dialog stays open with the edits.
                if (ftpConn == null)
                    return false;

                try
                {
                    ftpConn.SetCurrentDirectory(Settings.CurrentConnection.FtpPath + "/" + _mf.SubDir);
                    ftpConn.SendFile(Application.StartupPath + @"\tmpinfo.xml", "info.xml", FtpConnection.FtpFileTransferType.Binary);
                }
                finally
                {
                    // Closed even when changing directory or sending throws; the exception still
                    // reaches the OK handler.
                    ftpConn.Close();
                }
            }
            return true;
        }

        private void dtpStart_ValueChanged(object sender, EventArgs e)
        {
            dtpEnd.Value = dtpStart.Value.Add(_duration);
        }
    }
}
