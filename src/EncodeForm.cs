/*
 * Builds a recording from a video file or a DVD title. LoadSource reads the source into a
 * MediaFileInfo held in _mfi and fills the source, audio and format controls, and the audio list
 * edits each stream's Selected and TargetType in that object in place. Start copies the info
 * fields and target format into _mfi and runs Encode, which has mencoder encode the video, ffmpeg
 * mux it with the checked audio streams into a transport stream, TsPatcher set the PIDs and
 * WriteRecording build the output folder. Each external tool runs in a polling loop that pumps
 * messages, so the form keeps painting while its controls are disabled. NeedReload turns true only
 * after an encode succeeds.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace FENSALIO
{
    /// <summary>
    /// Neues Video: turns a video file or a DVD title into a recording on the current connection.
    /// </summary>
    public class EncodeForm : Form
    {
        /// <summary>
        /// Set to true only by a successful Start; nothing in this form resets it.
        /// </summary>
        public bool NeedReload = false;

        /// <summary>
        /// The loaded source; null until LoadSource succeeds, and the audio and encode handlers
        /// read from it.
        /// </summary>
        private MediaFileInfo _mfi;
        /// <summary>
        /// Created on the first encode with the encoding preview setting on, reused for later
        /// encodes and disposed with the form.
        /// </summary>
        private PreviewForm _preview;
        /// <summary>
        /// Last position in seconds parsed from mencoder's output; -1 means none yet.
        /// </summary>
        private double _encodedSeconds = -1;
        /// <summary>
        /// The index into this list is the target video type used throughout: 0 and 1 MPEG-2 SD, 2
        /// and 3 AVC SD, 4 720p, 5 1080i; types 1 and 3 are the 4:3 entries, which
        /// GetMencoderArguments relies on.
        /// </summary>
        private static readonly string[] VideoTypes = new string[] { "MPEG-2 SD 16:9", "MPEG-2 SD 4:3", "AVC SD 16:9", "AVC SD 4:3", "HD 720p (AVC)", "HD 1080i (AVC)" };

        private GroupBox grpSource;
        private Button btnFile;
        private Button btnDvd;
        private Label lblSource;
        private Label lblVideo;
        private CheckedListBox clbAudio;
        private ComboBox cboAudioTarget;
        private GroupBox grpTarget;
        private Label lblFormat;
        private ComboBox cboFormat;
        private CheckBox chkPreviewOnly;
        private CheckBox chkShutdown;
        private GroupBox grpInfo;
        private Label lblTitle;
        private TextBox txtTitle;
        private Label lblListText;
        private TextBox txtListText;
        private Label lblDetailText;
        private TextBox txtDetailText;
        private Label lblCategory;
        private ComboBox cboCategory;
        private Label lblServiceName;
        private ComboBox cboServiceName;
        private ProgressBar pbProgress;
        private Label lblStatus;
        private Button btnStart;
        private Button btnClose;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The service name box stays an editable drop-down, so a name outside programs can also be
        /// typed; the category starts at its first entry.
        /// </summary>
        public EncodeForm(List<string> programs)
        {
            InitializeComponent();
            BackColor = Common.BackgroundColor;
            cboFormat.Items.AddRange(VideoTypes);
            cboAudioTarget.Items.AddRange(Common.AudioTargetTypes);
            cboCategory.Items.AddRange(Common.Categories);
            cboCategory.SelectedIndex = 0;
            cboServiceName.Items.AddRange(programs.ToArray());
            // The check box shows the same PreviewLen that PreviewOption passes to the tools.
            chkPreviewOnly.Text = string.Format("Nur Vorschau ({0} Sek.)", Settings.PreviewLen);
        }

        #region Source

        private void btnFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.CheckFileExists = true;
            ofd.Filter = "Videodateien|*.avi;*.mpeg;*.mpg;*.wmv;*.mkv;*.m2t;*.ts;*.trp;*.divx;*.flv;*.ifo;*.evo|Alle Dateien|*.*";
            // Cancel leaves the current source unchanged.
            if (ofd.ShowDialog() == DialogResult.Cancel) return;
            LoadSource(ofd.FileName, false);
        }

        private void btnDvd_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.Description = "DVD-Laufwerk oder Ordner mit VIDEO_TS auswählen";
            if (fbd.ShowDialog() == DialogResult.Cancel) return;
            LoadSource(fbd.SelectedPath, true);
        }

        /// <summary>
        /// Reads a file, or a DVD and the title chosen in DvdTitleForm, and shows it.
        /// </summary>
        public void LoadSource(string source, bool isDvd)
        {
            Cursor = Cursors.WaitCursor;
            // DoEvents lets the wait cursor appear before the blocking read of the source.
            Application.DoEvents();
            MediaFileInfo mfi = null;
            try
            {
                if (isDvd)
                {
                    mfi = new MediaFileInfo(source, -1);
                    // A DVD without titles goes to the catch below like any unreadable source.
                    if (mfi.DvdTitleCount == 0) throw new IOException("Keine DVD-Titel gefunden");
                    new DvdTitleForm(mfi).ShowDialog();
                    // DvdTitleForm stores the choice in DvdSelectedTitle; a value of 0 or less
                    // drops the source without a message and keeps the earlier one.
                    if (mfi.DvdSelectedTitle > 0) mfi.LoadFromDvdTitle(mfi.DvdSelectedTitle);
                    else mfi = null;
                }
                else mfi = new MediaFileInfo(source);
            }
            catch (Exception ex)
            {
                // Failures from the read or the title dialog are logged at info level and shown,
                // and the earlier source stays.
                Logger.Log("EncodeForm", LogLevel.Info, source + ": " + ex.Message);
                MessageBox.Show("Die Quelle konnte nicht eingelesen werden:\n" + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                mfi = null;
            }
            Cursor = Cursors.Default;
            // _mfi changes only on success, so a failed load keeps the previous source and its
            // audio settings.
            if (mfi == null) return;

            _mfi = mfi;
            lblSource.Text = _mfi.ToString();
            VideoInfo v = _mfi.Video;
            lblVideo.Text = string.Format("{0}, {1}x{2}, {3}, {4} fps", v.Codec, v.ResolutionX, v.ResolutionY, v.AspectRatio, v.FrameRate);
            clbAudio.Items.Clear();
            // Items are added in _mfi.Audio order with their Selected state, so list index i
            // matches _mfi.Audio[i], which the handlers below rely on.
            foreach (AudioInfo a in _mfi.Audio) clbAudio.Items.Add(AudioText(a), a.Selected);
            // Selecting the first stream raises SelectedIndexChanged, which shows its target. The
            // format then follows, for example: width 1920 gives 5, width 1280 gives 4, and a
            // 720-wide 16/9 source gives 0, or 2 with EncodeSDinAVC; an aspect value of 1.33 adds
            // 1.
            if (clbAudio.Items.Count > 0) clbAudio.SelectedIndex = 0;

            // HD by its width, SD by its aspect ratio
            if (v.ResolutionX >= 1800) cboFormat.SelectedIndex = 5;
            else if (v.ResolutionX >= 1200) cboFormat.SelectedIndex = 4;
            else cboFormat.SelectedIndex = (Settings.EncodeSDinAVC ? 2 : 0) + (v.AspectRatio == "16/9" || v.AspectRatioValue > 1.5M ? 0 : 1);
            // The file name becomes the title only when the box is empty, so a typed title
            // survives a new source; a DVD source leaves the box unchanged.
            if (txtTitle.Text.Length == 0 && !isDvd) txtTitle.Text = Path.GetFileNameWithoutExtension(source);
        }

        private static string AudioText(AudioInfo a)
        {
            // The item text includes the target, so it has to be rebuilt whenever TargetType
            // changes.
            return a + " -> " + a.TargetDescription;
        }

        private void clbAudio_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck fires before the check state changes, so NewValue, not the item's current
            // state, is the value to store.
            _mfi.Audio[e.Index].Selected = e.NewValue == CheckState.Checked;
        }

        private void clbAudio_SelectedIndexChanged(object sender, EventArgs e)
        {
            // TargetType is used directly as the index into the AudioTargetTypes entries of
            // cboAudioTarget.
            if (clbAudio.SelectedIndex >= 0) cboAudioTarget.SelectedIndex = _mfi.Audio[clbAudio.SelectedIndex].TargetType;
        }

        private void cboAudioTarget_SelectedIndexChanged(object sender, EventArgs e)
        {
            int i = clbAudio.SelectedIndex;
            // Returns when nothing is highlighted or when the index equals the stored one, as
            // after clbAudio_SelectedIndexChanged shows a stream's target, so the item is not
            // rewritten.
            if (i < 0 || _mfi.Audio[i].TargetType == cboAudioTarget.SelectedIndex) return;
            _mfi.Audio[i].TargetType = cboAudioTarget.SelectedIndex;
            clbAudio.Items[i] = AudioText(_mfi.Audio[i]);
            // The check mark is set again from Selected after the text is replaced, keeping the
            // list and _mfi in step; ItemCheck then writes the same value back.
            clbAudio.SetItemChecked(i, _mfi.Audio[i].Selected);
        }

        #endregion

        #region Encode

        private void btnStart_Click(object sender, EventArgs e)
        {
            if (_mfi == null)
            {
                MessageBox.Show("Bitte eine Quelle (Datei oder DVD) wählen!", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // A title of only spaces counts as empty; the stored title is trimmed.
            if (txtTitle.Text.Trim().Length == 0)
            {
                MessageBox.Show("Bitte einen Titel angeben!", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                txtTitle.Focus();
                return;
            }
            _mfi.InfoTitle = txtTitle.Text.Trim();
            _mfi.InfoListText = txtListText.Text.Trim();
            _mfi.InfoDetailText = txtDetailText.Text.Trim();
            // The category is stored as its index into Common.Categories, not as text.
            _mfi.InfoCategory = cboCategory.SelectedIndex;
            // The text comes from the editable box, so it may be a name outside the programs list.
            _mfi.InfoServiceName = cboServiceName.Text.Trim();
            _mfi.TargetVideoType = cboFormat.SelectedIndex;
            // Resolutions come from Common's tables, indexed by the same video type as VideoTypes.
            _mfi.TargetVideoResX = Common.VideoResX[_mfi.TargetVideoType];
            _mfi.TargetVideoResY = Common.VideoResY[_mfi.TargetVideoType];

            // Inputs and both buttons are disabled for the run because Encode pumps messages with
            // DoEvents and would otherwise accept clicks; the finally block re-enables them even
            // when Encode throws.
            btnStart.Enabled = btnClose.Enabled = grpSource.Enabled = grpTarget.Enabled = grpInfo.Enabled = false;
            try
            {
                // Only a true result closes the form; on false, Failed has already shown its
                // message and the form stays open for another try.
                if (Encode())
                {
                    NeedReload = true;
                    // The shutdown request is taken from the check box only on success.
                    Common.DoShutdown = chkShutdown.Checked;
                    MessageBox.Show("Das Video wurde erstellt.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    Close();
                }
            }
            finally
            {
                btnStart.Enabled = btnClose.Enabled = grpSource.Enabled = grpTarget.Enabled = grpInfo.Enabled = true;
            }
        }

        /// <summary>
        /// The checked audio streams in list order: they go into the recording as 0xA00, 0xA01, ...
        /// </summary>
        private List<AudioInfo> SelectedAudio
        {
            // FindAll returns a new list in list order; Encode takes it once and indexes that
            // list.
            get { return _mfi.Audio.FindAll(delegate(AudioInfo a) { return a.Selected; }); }
        }

        /// <summary>
        /// ffmpeg's options for an output audio stream {0}, by its target (Common.AudioTargetTypes).
        /// </summary>
        private static readonly string[] AudioCodecs = new string[] { "-c:a:{0} copy",
            "-c:a:{0} mp2 -b:a:{0} 192k -ac:a:{0} 2 -ar:a:{0} 48000", "-c:a:{0} ac3 -b:a:{0} 448k -ac:a:{0} 6 -ar:a:{0} 48000",
            "-c:a:{0} ac3 -b:a:{0} 192k -ac:a:{0} 2 -ar:a:{0} 48000" };

        private string TempPath
        {
            // A blank TmpPath setting falls back to the system temp folder.
            get { return Settings.TmpPath.Trim().Length > 0 ? Settings.TmpPath : Path.GetTempPath(); }
        }

        private string MencoderSource
        {
            get { return _mfi.DvdSelectedTitle > 0 ? string.Format("dvd://{0} -dvd-device \"{1}\"", _mfi.DvdSelectedTitle, _mfi.DvdDevice) : "\"" + _mfi.SourceFile + "\""; }
        }

        private string PreviewOption(string option)
        {
            // Empty when unchecked; otherwise the option and PreviewLen with a leading space, for
            // example " -endpos 30" with PreviewLen 30, so callers append it without a separator.
            return chkPreviewOnly.Checked ? " " + option + " " + Settings.PreviewLen : "";
        }

        /// <summary>
        /// mencoder encodes the video; ffmpeg puts it and each checked audio stream, in its
        /// target, into one transport stream, whose PIDs TsPatcher sets. A file's audio streams
        /// are taken from the file by their index, a DVD title's are read by mencoder first.
        /// </summary>
        private bool Encode()
        {
            Directory.CreateDirectory(TempPath);
            string videoFile = Path.Combine(TempPath, "video.ts");
            string encFile = Path.Combine(TempPath, "encode.ts");
            string patchedFile = Path.Combine(TempPath, "patched.ts");
            // Collects the temporary files for ClearTemp; DVD audio files are appended as they are
            // made.
            List<string> files = new List<string>(new string[] { videoFile, encFile, patchedFile });
            // The fixed names are reused by every encode, so earlier output is deleted first and
            // cannot pass the existence checks below.
            File.Delete(videoFile);
            File.Delete(encFile);

            SetStatus("Video wird enkodiert...", 0);
            // The preview gets the source and starts before mencoder runs; RunTool then moves it
            // to each parsed position.
            if (Settings.EncodingPreview)
            {
                if (_preview == null) _preview = new PreviewForm();
                _preview.Show();
                _preview.SetVideo(_mfi);
                _preview.StartPreview();
            }
            // Only the video pass drives the bar from parsed positions; later passes show 0 until
            // the TsPatcher step.
            int exitCode = RunTool("mencoder.exe", GetMencoderArguments(videoFile), true);
            // Once a preview exists it is stopped, its position saved and hidden after the video
            // pass, even if EncodingPreview was turned off since.
            if (_preview != null)
            {
                _preview.StopPreview();
                Settings.PutSetting("WindowPos", "EncodePreviewTop", _preview.Top.ToString());
                Settings.PutSetting("WindowPos", "EncodePreviewLeft", _preview.Left.ToString());
                _preview.Hide();
            }
            // Success needs exit code 0 and a non-empty video file; otherwise the encode ends with
            // the log hint and the temp files stay in place.
            if (exitCode != 0 || !File.Exists(videoFile) || new FileInfo(videoFile).Length == 0) return Failed("Fehler beim Enkodieren (siehe Log.txt)!");

            List<AudioInfo> audio = SelectedAudio;
            List<string> args = new List<string>();
            args.Add(string.Format("-y -i \"{0}\"", videoFile));
            // For a file, the source becomes input 1 and its streams are mapped by their index in
            // _mfi.Audio; with no checked stream it is not added.
            if (_mfi.DvdSelectedTitle == 0 && audio.Count > 0) args.Add(string.Format("-i \"{0}\"", _mfi.SourceFile));
            // For a DVD title, each checked stream is first extracted by mencoder into its own
            // Matroska file, copied for target 0 and as PCM otherwise, and becomes inputs 1, 2,
            // and so on in order; for a file this loop runs zero times.
            for (int i = 0; _mfi.DvdSelectedTitle > 0 && i < audio.Count; i++)
            {
                SetStatus("Audio wird von der DVD gelesen...", 0);
                string audioFile = Path.Combine(TempPath, "audio" + i + ".mkv");
                files.Add(audioFile);
                if (RunTool("mencoder.exe", string.Format("{0} -aid {1} -ovc copy -oac {2}{3} -of lavf -lavfopts format=matroska -o \"{4}\"",
                    MencoderSource, audio[i].Id, audio[i].TargetType == 0 ? "copy" : "pcm", PreviewOption("-endpos"), audioFile), false) != 0)
                    return Failed("Audio konnte nicht gewandelt werden!");
                args.Add(string.Format("-i \"{0}\"", audioFile));
            }
            // Input 0 is the encoded video, copied without re-encoding.
            args.Add("-map 0:v -c:v copy");
            for (int i = 0; i < audio.Count; i++)
            {
                // Example: checked streams 0 and 2 of a file give -map 1:a:0 and -map 1:a:2 as
                // output audio 0 and 1; for a DVD the i-th extracted file gives -map i+1:a:0.
                args.Add(_mfi.DvdSelectedTitle > 0 ? string.Format("-map {0}:a:0", i + 1) : "-map 1:a:" + _mfi.Audio.IndexOf(audio[i]));
                // Output index i fills {0} in the template chosen by TargetType, so target 0
                // copies and the others re-encode at fixed rates and 48000 Hz.
                args.Add(string.Format(AudioCodecs[audio[i].TargetType], i));
            }
            // Trim drops the leading space left when no preview option is added.
            args.Add(string.Format("{0} -f mpegts \"{1}\"", PreviewOption("-t"), encFile).Trim());
            SetStatus("Video und Audio werden zusammengeführt...", 0);
            // Only the exit code and the file's existence are checked here, not its size.
            if (RunTool("ffmpeg.exe", string.Join(" ", args.ToArray()), false) != 0 || !File.Exists(encFile)) return Failed("Audio konnte nicht gewandelt werden!");

            SetStatus("PIDs werden angepasst...", 0);
            // TsPatcher reads encode.ts, writes patched.ts and reports its percentage through the
            // delegate into the bar.
            new TsPatcher(encFile, patchedFile, false, false, -1).PatchTS(delegate(int percent) { SetStatus(null, percent); });

            SetStatus("Aufnahme wird geschrieben...", 0);
            // Exceptions from WriteRecording, such as a missing FTP connection, are not caught
            // here and pass up through btnStart_Click.
            WriteRecording(patchedFile);

            // Temp files are cleared only after the recording is written, so a failed step leaves
            // them in place.
            if (Settings.ClearTemp) ClearTemp(files.ToArray());
            SetStatus("Fertig", 100);
            return true;
        }

        /// <summary>
        /// The mencoder command line for the video alone: lavc mpeg2video or x264 (HD 1080i
        /// interlaced), scaled to the target, at the bitrate of the target's slot and, unless
        /// the source's frame rate is kept, at PAL's 25 frames per second; as a transport stream.
        /// </summary>
        public string GetMencoderArguments(string outputFile)
        {
            int type = _mfi.TargetVideoType;
            // The bitrate is looked up per video type in the normal or high table; for example,
            // type 4 with EncodeHQ reads BitratesHigh[4].
            int bitrate = (Settings.EncodeHQ ? Settings.BitratesHigh : Settings.BitratesNormal)[type];
            // Types 1 and 3 are the 4:3 entries; all others, HD included, are 16/9.
            string aspect = (type == 1 || type == 3) ? "4/3" : "16/9";
            List<string> args = new List<string>();
            args.Add(MencoderSource);
            // Types 0 and 1 use lavc's MPEG-2 encoder, with threads equal to the processor count
            // when multithreading is on; types 2 to 5 use x264 with threads auto or 1.
            if (type <= 1)
                args.Add(string.Format("-ovc lavc -lavcopts vcodec=mpeg2video:vbitrate={0}:vrc_maxrate=9800:vrc_buf_size=1835:keyint=15:aspect={1}{2}",
                    bitrate, aspect, Settings.EncodeMultithreaded ? ":threads=" + Environment.ProcessorCount : ""));
            else
                args.Add(string.Format("-ovc x264 -x264encopts bitrate={0}:threads={1}{2}", bitrate, Settings.EncodeMultithreaded ? "auto" : "1", type == 5 ? ":interlaced" : ""));
            // dsize sets the display aspect alongside the scaled size, and harddup and the scaler
            // setting go in the same argument.
            args.Add(string.Format("-vf scale={0}:{1},dsize={2},harddup -sws {3}", _mfi.TargetVideoResX, _mfi.TargetVideoResY, aspect, Settings.Scaler));
            if (!_mfi.TargetKeepFramerate) args.Add("-ofps 25");
            // Audio is left out because it is muxed later from the source or from extracted files;
            // in preview mode -endpos stops the run after PreviewLen seconds.
            args.Add("-nosound" + PreviewOption("-endpos"));
            args.Add(string.Format("-of lavf -lavfopts format=mpegts -o \"{0}\"", outputFile));
            return string.Join(" ", args.ToArray());
        }

        /// <summary>
        /// Runs ffmpeg.exe or mencoder.exe beside the program at the encoder priority; mencoder's
        /// "Pos: N.Ns" lines drive the progress bar and the preview.
        /// </summary>
        private int RunTool(string tool, string arguments, bool showProgress)
        {
            Logger.Log("EncodeForm", LogLevel.Info, tool + " " + arguments);
            ProcessStartInfo psi = new ProcessStartInfo(Application.StartupPath + "\\" + tool, arguments);
            psi.CreateNoWindow = true;
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            psi.RedirectStandardError = true;
            Process proc = new Process();
            proc.StartInfo = psi;
            // Reset before start so a position from the previous run cannot drive this run's bar.
            _encodedSeconds = -1;
            // stdout carries the Pos lines; non-blank stderr lines go to the log under the tool's
            // name at debug level. Both handlers run off the UI thread.
            proc.OutputDataReceived += delegate(object s, DataReceivedEventArgs e) { ReadPosition(e.Data); };
            proc.ErrorDataReceived += delegate(object s, DataReceivedEventArgs e) { if (e.Data != null && e.Data.Trim().Length > 0) Logger.Log(tool, LogLevel.Debug, e.Data); };
            proc.Start();
            // Setting the priority can fail, for example if the process has already exited; the
            // failure is ignored and the tool keeps its default priority.
            try { proc.PriorityClass = (ProcessPriorityClass)Common.PriorityClassValues[Settings.EncoderPriority]; } catch { }
            // Both streams are read asynchronously so that neither redirected pipe fills up and
            // stalls the tool.
            proc.BeginOutputReadLine();
            proc.BeginErrorReadLine();
            // Progress is measured against PreviewLen in preview mode and against the source play
            // time otherwise; for example, 45 s of a 180 s source gives 25%.
            double total = chkPreviewOnly.Checked ? Settings.PreviewLen : _mfi.PlayTime.TotalSeconds;
            // Polling every 200 ms with DoEvents keeps the form painting and the preview updating
            // while the tool runs.
            while (!proc.WaitForExit(200))
            {
                if (showProgress && _encodedSeconds >= 0)
                {
                    // Capped at 100, and 0 when the total is zero or unknown.
                    SetStatus(null, total > 0 ? (int)Math.Min(100, _encodedSeconds * 100 / total) : 0);
                    if (_preview != null) _preview.SetNewPos((int)_encodedSeconds);
                }
                Application.DoEvents();
            }
            // The parameterless WaitForExit also waits for the asynchronous output handlers to
            // finish.
            proc.WaitForExit();
            return proc.ExitCode;
        }

        private void ReadPosition(string line)
        {
            if (line == null) return;
            int pos = line.IndexOf("Pos:");
            if (pos < 0) return;
            // Example: "Pos:  12.3s   300f" gives value "12.3s   300f", end 4 and 12.3 seconds.
            string value = line.Substring(pos + 4).TrimStart();
            int end = value.IndexOf('s');
            double seconds;
            // Invariant culture reads the dot decimal the same on any system locale; lines that do
            // not parse keep the last position.
            if (end > 0 && double.TryParse(value.Substring(0, end), NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                _encodedSeconds = seconds;
        }

        /// <summary>
        /// Splits the stream into ~aufnahme\aufnahmeNN.trp and writes aufnahme.idx, aufnahme.ifo
        /// and info.xml in a new folder on the current connection.
        /// </summary>
        private void WriteRecording(string tsFile)
        {
            // The patched stream is read again for the play time and stream data that the idx, ifo
            // and xml files need.
            MediaFileInfo result = new MediaFileInfo(tsFile);
            DateTime start = DateTime.Now;
            string title = _mfi.InfoTitle;
            foreach (char c in Path.GetInvalidFileNameChars()) title = title.Replace(c.ToString(), "");
            // Invalid file name characters are removed and a timestamp is appended, so a title
            // "A/B" gives a folder "AB-" followed by the start time as yyyy-MM-ddTHH-mm-ss.
            string folder = title.Replace(":", "-").Replace("\\", "") + "-" + start.ToString("yyyy-MM-ddTHH-mm-ss");
            Connection conn = Settings.CurrentConnection;
            // With file system access the folder is created directly under FsPath; for FTP it is
            // built in TempPath first, then uploaded and deleted.
            string dir = Path.Combine(conn.UseFs ? conn.FsPath : TempPath, folder);
            string recDir = Path.Combine(dir, "~aufnahme");
            Directory.CreateDirectory(recDir);

            byte[] buffer = new byte[65536];
            using (FileStream fsIn = File.OpenRead(tsFile))
            {
                // The part == 0 condition means part 00 is always written, so an empty stream
                // still yields one file; parts are numbered 00, 01 and so on.
                for (int part = 0; fsIn.Position < fsIn.Length || part == 0; part++)
                {
                    using (FileStream fsOut = new FileStream(Path.Combine(recDir, string.Format("aufnahme{0:D2}.trp", part)), FileMode.Create))
                    {
                        long left = Common.MAX_TRP_LEN;
                        int read;
                        // Reads no more than what is left of the part, so a part never exceeds
                        // MAX_TRP_LEN bytes.
                        while (left > 0 && (read = fsIn.Read(buffer, 0, (int)Math.Min(buffer.Length, left))) > 0)
                        {
                            fsOut.Write(buffer, 0, read);
                            left -= read;
                        }
                    }
                }
            }
            // The idx file sits beside the parts in ~aufnahme; the ifo and info.xml go in the
            // folder above.
            Common.MakeIdx(result, Path.Combine(recDir, "aufnahme.idx"));
            Common.MakeIfo(result, Path.Combine(dir, "aufnahme.ifo"));
            // Times use the sortable s format; the end is the start plus the stream's play time in
            // milliseconds.
            Common.MakeXml(result, Path.Combine(dir, "info.xml"), _mfi.InfoTitle, _mfi.InfoListText, _mfi.InfoDetailText, _mfi.InfoCategory, _mfi.InfoServiceName,
                start.ToString("s"), start.AddMilliseconds(result.PlayTimeMSec).ToString("s"), start.ToString("s"));

            if (!conn.UseFs)
            {
                FtpConnection ftp = Common.GetFtpConnection(conn);
                if (ftp == null) throw new IOException("Keine FTP-Verbindung");
                // The handler only pumps messages, so the form keeps painting during uploads.
                ftp.Progress += delegate(int countBytes) { Application.DoEvents(); };
                string target = conn.FtpPath + "/" + folder;
                ftp.MakeDir(target);
                ftp.MakeDir(target + "/~aufnahme");
                ftp.SetCurrentDirectory(target);
                // Top-level files go first, then the parts with a status line each; the local
                // folder is deleted only after every upload and Close.
                foreach (string f in Directory.GetFiles(dir)) ftp.SendFile(f, Path.GetFileName(f), FtpConnection.FtpFileTransferType.Binary);
                ftp.SetCurrentDirectory(target + "/~aufnahme");
                foreach (string f in Directory.GetFiles(recDir))
                {
                    SetStatus("Übertrage " + Path.GetFileName(f) + "...", 0);
                    ftp.SendFile(f, Path.GetFileName(f), FtpConnection.FtpFileTransferType.Binary);
                }
                ftp.Close();
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// Empties the temp folder set in the settings, as its warning says; without one only
        /// this encode's files are deleted from the system's temp folder.
        /// </summary>
        private void ClearTemp(string[] files)
        {
            if (Settings.TmpPath.Trim().Length == 0)
            {
                // Only the listed files are removed here; File.Delete does not fail on a name
                // whose file was never created.
                foreach (string f in files) if (f != null) File.Delete(f);
                return;
            }
            foreach (string f in Directory.GetFiles(Settings.TmpPath)) File.Delete(f);
            foreach (string d in Directory.GetDirectories(Settings.TmpPath)) Directory.Delete(d, true);
        }

        private bool Failed(string message)
        {
            // The message stays in the status line after the box closes, and the bar drops to 0.
            SetStatus(message, 0);
            MessageBox.Show(message, Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return false;
        }

        private void SetStatus(string text, int percent)
        {
            if (text != null) lblStatus.Text = text;
            // The value is clamped to 0 to 100 because ProgressBar.Value throws outside its range;
            // null text changes only the bar.
            pbProgress.Value = Math.Max(0, Math.Min(100, percent));
            Application.DoEvents();
        }

        #endregion

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            // The preview is owned by this form and disposed with it.
            if (disposing && _preview != null) _preview.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.grpSource = new GroupBox();
            this.btnFile = new Button();
            this.btnDvd = new Button();
            this.lblSource = new Label();
            this.lblVideo = new Label();
            this.clbAudio = new CheckedListBox();
            this.cboAudioTarget = new ComboBox();
            this.grpTarget = new GroupBox();
            this.lblFormat = new Label();
            this.cboFormat = new ComboBox();
            this.chkPreviewOnly = new CheckBox();
            this.chkShutdown = new CheckBox();
            this.grpInfo = new GroupBox();
            this.lblTitle = new Label();
            this.txtTitle = new TextBox();
            this.lblListText = new Label();
            this.txtListText = new TextBox();
            this.lblDetailText = new Label();
            this.txtDetailText = new TextBox();
            this.lblCategory = new Label();
            this.cboCategory = new ComboBox();
            this.lblServiceName = new Label();
            this.cboServiceName = new ComboBox();
            this.pbProgress = new ProgressBar();
            this.lblStatus = new Label();
            this.btnStart = new Button();
            this.btnClose = new Button();
            this.grpSource.SuspendLayout();
            this.grpTarget.SuspendLayout();
            this.grpInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpSource
            // 
            this.grpSource.Controls.Add(this.btnFile);
            this.grpSource.Controls.Add(this.btnDvd);
            this.grpSource.Controls.Add(this.lblSource);
            this.grpSource.Controls.Add(this.lblVideo);
            this.grpSource.Controls.Add(this.clbAudio);
            this.grpSource.Controls.Add(this.cboAudioTarget);
            this.grpSource.Location = new Point(9, 6);
            this.grpSource.Name = "grpSource";
            this.grpSource.Size = new Size(520, 170);
            this.grpSource.TabIndex = 0;
            this.grpSource.TabStop = false;
            this.grpSource.Text = "Quelle";
            // 
            // btnFile
            // 
            this.btnFile.Location = new Point(10, 19);
            this.btnFile.Name = "btnFile";
            this.btnFile.Size = new Size(75, 23);
            this.btnFile.TabIndex = 0;
            this.btnFile.Text = "Datei...";
            this.btnFile.Click += new EventHandler(this.btnFile_Click);
            // 
            // btnDvd
            // 
            this.btnDvd.Location = new Point(91, 19);
            this.btnDvd.Name = "btnDvd";
            this.btnDvd.Size = new Size(75, 23);
            this.btnDvd.TabIndex = 1;
            this.btnDvd.Text = "DVD...";
            this.btnDvd.Click += new EventHandler(this.btnDvd_Click);
            // 
            // lblSource
            // 
            this.lblSource.Location = new Point(175, 15);
            this.lblSource.Name = "lblSource";
            this.lblSource.Size = new Size(335, 15);
            this.lblSource.Text = "Keine Quelle gewählt";
            // 
            // lblVideo
            // 
            this.lblVideo.Location = new Point(175, 32);
            this.lblVideo.Name = "lblVideo";
            this.lblVideo.Size = new Size(335, 15);
            // 
            // clbAudio
            // 
            this.clbAudio.CheckOnClick = true;
            this.clbAudio.Location = new Point(10, 50);
            this.clbAudio.Name = "clbAudio";
            this.clbAudio.Size = new Size(500, 79);
            this.clbAudio.TabIndex = 2;
            this.clbAudio.ItemCheck += new ItemCheckEventHandler(this.clbAudio_ItemCheck);
            this.clbAudio.SelectedIndexChanged += new EventHandler(this.clbAudio_SelectedIndexChanged);
            // 
            // cboAudioTarget
            // 
            this.cboAudioTarget.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboAudioTarget.Location = new Point(10, 137);
            this.cboAudioTarget.Name = "cboAudioTarget";
            this.cboAudioTarget.Size = new Size(160, 21);
            this.cboAudioTarget.TabIndex = 3;
            this.cboAudioTarget.SelectedIndexChanged += new EventHandler(this.cboAudioTarget_SelectedIndexChanged);
            // 
            // grpTarget
            // 
            this.grpTarget.Controls.Add(this.lblFormat);
            this.grpTarget.Controls.Add(this.cboFormat);
            this.grpTarget.Controls.Add(this.chkPreviewOnly);
            this.grpTarget.Controls.Add(this.chkShutdown);
            this.grpTarget.Location = new Point(9, 182);
            this.grpTarget.Name = "grpTarget";
            this.grpTarget.Size = new Size(520, 75);
            this.grpTarget.TabIndex = 1;
            this.grpTarget.TabStop = false;
            this.grpTarget.Text = "Ziel";
            // 
            // lblFormat
            // 
            this.lblFormat.AutoSize = true;
            this.lblFormat.Location = new Point(7, 22);
            this.lblFormat.Name = "lblFormat";
            this.lblFormat.Text = "Format:";
            // 
            // cboFormat
            // 
            this.cboFormat.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboFormat.Location = new Point(90, 19);
            this.cboFormat.Name = "cboFormat";
            this.cboFormat.Size = new Size(160, 21);
            this.cboFormat.TabIndex = 0;
            // 
            // chkPreviewOnly
            // 
            this.chkPreviewOnly.AutoSize = true;
            this.chkPreviewOnly.Location = new Point(10, 48);
            this.chkPreviewOnly.Name = "chkPreviewOnly";
            this.chkPreviewOnly.TabIndex = 1;
            // 
            // chkShutdown
            // 
            this.chkShutdown.AutoSize = true;
            this.chkShutdown.Location = new Point(260, 48);
            this.chkShutdown.Name = "chkShutdown";
            this.chkShutdown.TabIndex = 2;
            this.chkShutdown.Text = "PC nach Fertigstellung herunterfahren";
            // 
            // grpInfo
            // 
            this.grpInfo.Controls.Add(this.lblTitle);
            this.grpInfo.Controls.Add(this.txtTitle);
            this.grpInfo.Controls.Add(this.lblListText);
            this.grpInfo.Controls.Add(this.txtListText);
            this.grpInfo.Controls.Add(this.lblDetailText);
            this.grpInfo.Controls.Add(this.txtDetailText);
            this.grpInfo.Controls.Add(this.lblCategory);
            this.grpInfo.Controls.Add(this.cboCategory);
            this.grpInfo.Controls.Add(this.lblServiceName);
            this.grpInfo.Controls.Add(this.cboServiceName);
            this.grpInfo.Location = new Point(9, 263);
            this.grpInfo.Name = "grpInfo";
            this.grpInfo.Size = new Size(520, 185);
            this.grpInfo.TabIndex = 2;
            this.grpInfo.TabStop = false;
            this.grpInfo.Text = "Info";
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Location = new Point(7, 22);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Text = "Titel:";
            // 
            // txtTitle
            // 
            this.txtTitle.Location = new Point(90, 19);
            this.txtTitle.Name = "txtTitle";
            this.txtTitle.Size = new Size(420, 20);
            this.txtTitle.TabIndex = 0;
            // 
            // lblListText
            // 
            this.lblListText.AutoSize = true;
            this.lblListText.Location = new Point(7, 48);
            this.lblListText.Name = "lblListText";
            this.lblListText.Text = "Listentext:";
            // 
            // txtListText
            // 
            this.txtListText.Location = new Point(90, 45);
            this.txtListText.Name = "txtListText";
            this.txtListText.Size = new Size(420, 20);
            this.txtListText.TabIndex = 1;
            // 
            // lblDetailText
            // 
            this.lblDetailText.AutoSize = true;
            this.lblDetailText.Location = new Point(7, 74);
            this.lblDetailText.Name = "lblDetailText";
            this.lblDetailText.Text = "Beschreibung:";
            // 
            // txtDetailText
            // 
            this.txtDetailText.Location = new Point(90, 71);
            this.txtDetailText.Multiline = true;
            this.txtDetailText.Name = "txtDetailText";
            this.txtDetailText.ScrollBars = ScrollBars.Vertical;
            this.txtDetailText.Size = new Size(420, 50);
            this.txtDetailText.TabIndex = 2;
            // 
            // lblCategory
            // 
            this.lblCategory.AutoSize = true;
            this.lblCategory.Location = new Point(7, 130);
            this.lblCategory.Name = "lblCategory";
            this.lblCategory.Text = "Kategorie:";
            // 
            // cboCategory
            // 
            this.cboCategory.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboCategory.Location = new Point(90, 127);
            this.cboCategory.Name = "cboCategory";
            this.cboCategory.Size = new Size(160, 21);
            this.cboCategory.TabIndex = 3;
            // 
            // lblServiceName
            // 
            this.lblServiceName.AutoSize = true;
            this.lblServiceName.Location = new Point(7, 157);
            this.lblServiceName.Name = "lblServiceName";
            this.lblServiceName.Text = "Sender:";
            // 
            // cboServiceName
            // 
            this.cboServiceName.Location = new Point(90, 154);
            this.cboServiceName.Name = "cboServiceName";
            this.cboServiceName.Size = new Size(160, 21);
            this.cboServiceName.TabIndex = 4;
            // 
            // pbProgress
            // 
            this.pbProgress.Location = new Point(9, 474);
            this.pbProgress.Name = "pbProgress";
            this.pbProgress.Size = new Size(520, 18);
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new Point(7, 455);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new Size(520, 15);
            // 
            // btnStart
            // 
            this.btnStart.Location = new Point(373, 500);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new Size(75, 23);
            this.btnStart.TabIndex = 3;
            this.btnStart.Text = "Start";
            this.btnStart.Click += new EventHandler(this.btnStart_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new Point(454, 500);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "Schließen";
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // EncodeForm
            // 
            this.ClientSize = new Size(538, 532);
            this.Controls.Add(this.grpSource);
            this.Controls.Add(this.grpTarget);
            this.Controls.Add(this.grpInfo);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.pbProgress);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EncodeForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Neues Video";
            this.grpSource.ResumeLayout(false);
            this.grpTarget.ResumeLayout(false);
            this.grpTarget.PerformLayout();
            this.grpInfo.ResumeLayout(false);
            this.grpInfo.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
