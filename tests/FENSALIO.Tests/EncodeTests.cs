/*
 * xUnit tests that run Neues Video end to end. Each test points the settings at a fresh folder,
 * starts the main form and calls NewVideo, whose dialog handler fills in the encode dialog and
 * presses Start. The test then checks the recording on disk: the codecs and PIDs of aufnahme00.trp
 * through Ui.StreamIds, the audio entries of aufnahme.ifo and info.xml, and the repair dialog's
 * analysis. Settings and Common.DoShutdown are static, so a test that changes them affects later
 * tests in the same run unless it resets them.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace FENSALIO.Tests
{
    /// <summary>
    /// Neues Video: a video file or a DVD title turned into a recording.
    /// </summary>
    public class EncodeTests
    {
        /// <summary>
        /// Neues Video from the toolbar: prepare loads the source and fills in the dialog, Start
        /// runs; the messages shown are returned.
        /// </summary>
        static string[] NewVideo(MainForm form, Action<EncodeForm> prepare, Action<Form> chooseDvdTitle = null)
        {
            // The handler answers the title dialog when a chooser is given, and the encode dialog;
            // for any other form it returns false. The messages shown meanwhile are collected in
            // dialogs.
            using (Ui.Dialogs dialogs = Ui.Answer(f =>
            {
                if (f is DvdTitleForm && chooseDvdTitle != null)
                {
                    chooseDvdTitle(f);
                    return true;
                }
                EncodeForm ef = f as EncodeForm;
                if (ef == null) return false;
                prepare(ef);
                Ui.Click(ef, "btnStart_Click");
                // An encode dialog still open after Start, as after a refused input, is closed
                // here instead of being left open.
                if (ef.Visible) ef.Close();
                return true;
            }))
            {
                // Simulates a click on the toolbar's new-file button by raising its ItemClicked
                // handler directly.
                Ui.Call(form, "tsTools_ItemClicked", null, new ToolStripItemClickedEventArgs(Ui.Get<ToolStripButton>(form, "tsbNewFile")));
                return dialogs.Messages.ToArray();
            }
        }

        static string Analysis(string dir)
        {
            using (RepairForm repair = new RepairForm(dir))
            {
                Ui.Click(repair, "btnAnalyse_Click");
                return Ui.Get<TextBox>(repair, "txtResult").Text;
            }
        }

        /// <summary>
        /// The audio entries of a recording's aufnahme.ifo, type:PID, and info.xml's Audio.
        /// </summary>
        static string AudioEntries(string dir)
        {
            using (BinaryReader ifo = new BinaryReader(File.OpenRead(Path.Combine(dir, "aufnahme.ifo"))))
            {
                ifo.BaseStream.Position = 576;
                string entries = "";
                // Reads a count followed by Int32 pairs printed as "type:0xpid "; count − 2 pairs
                // are read, so a count of 3 gives one pair such as "4:0xa00 ", and a count of 2 or
                // less gives none.
                for (int i = ifo.ReadInt32() - 2; i > 0; i--) entries += string.Format("{0}:0x{1:x} ", ifo.ReadInt32(), ifo.ReadInt32());
                // Without the Singleline option the Audio element must sit on one line; only the
                // first match is used.
                return entries + System.Text.RegularExpressions.Regex.Match(File.ReadAllText(Path.Combine(dir, "info.xml")), "<Audio>.*</Audio>").Value;
            }
        }

        [Fact]
        public void NewVideoFromAFileBecomesARecording()
        {
            string root = Ui.Dir("encode");
            Ui.LocalSettings(root);
            int format = -1;
            using (MainForm form = Ui.StartMainForm())
            {
                string[] messages = NewVideo(form, ef =>
                {
                    ef.LoadSource(Ui.Ts169, false);
                    format = Ui.Get<ComboBox>(ef, "cboFormat").SelectedIndex;
                    Ui.Get<TextBox>(ef, "txtTitle").Text = "Neuer Film";
                    Ui.Get<ComboBox>(ef, "cboCategory").SelectedIndex = 2;
                });
                Assert.Equal(new[] { "Das Video wurde erstellt." }, messages);
                Assert.Equal("Neuer Film", Ui.Get<ListView>(form, "lvFiles1").Items[0].Text);
            }
            // The format is read right after LoadSource, so index 0 is the default chosen for this
            // file.
            Assert.Equal(0, format);
            string dir = Directory.GetDirectories(root).Single();
            // The folder is the title followed by a timestamp with hyphens in place of colons; "/"
            // matches the separator of the Linux path.
            Assert.Matches("/Neuer Film-\\d{4}-\\d\\d-\\d\\dT\\d\\d-\\d\\d-\\d\\d$", dir);
            // 0x9ff and 0xa00 are TsPatcher.VideoPid and FirstAudioPid.
            Assert.Equal("mpeg2video,0x9ff mp2,0xa00", Ui.StreamIds(Path.Combine(dir, "~aufnahme", "aufnahme00.trp")));
            Assert.Equal("4:0xa00 <Audio>2</Audio>", AudioEntries(dir));
            string analysis = Analysis(dir);
            Assert.Contains("(1 Datei)\r\nGesamtdauer: 0:00:0", analysis);
            Assert.DoesNotContain("NICHT", analysis);
            string xml = File.ReadAllText(Path.Combine(dir, "info.xml"));
            Assert.Contains("<F16to9>true</F16to9>", xml);
            Assert.Contains("<KathreinTopic>2</KathreinTopic>", xml);
            using (IfoInfo ifo = new IfoInfo(Path.Combine(dir, "aufnahme.ifo")))
            {
                ifo.Show();
                // The viewer's labels are compared in order; A00 and 9FF are the same PIDs as in
                // the stream, and Anz:3 is the count AudioEntries reads.
                Assert.Equal(new[] { Path.GetFileName(dir), "Anz:3", "AT:4", "AP:A00", "VT:2", "VP:9FF", "X1:10", "X2:64" }, ifo.Controls.Cast<Control>().Select(c => c.Text));
            }
        }

        /// <summary>
        /// A 23.976 fps 4:3 file with an MP2 and an AC3 stream, both checked: the MP2 copied, the
        /// AC3 as DD 5.1, in list order; HD 1080i, interlaced at 25 fps.
        /// </summary>
        [Fact]
        public void PreviewOfBothAudioStreamsIn1080i()
        {
            string root = Ui.Dir("encode-ac3");
            Ui.LocalSettings(root);
            int format = -1;
            bool checkedWithTarget = false;
            using (MainForm form = Ui.StartMainForm())
            {
                // These static settings apply to the next encode; the duration check below expects
                // a preview of about 2 seconds.
                Settings.PreviewLen = 2;
                Settings.EncodeSDinAVC = true;
                Settings.EncodingPreview = true;
                string[] messages = NewVideo(form, ef =>
                {
                    ef.LoadSource(ExtrasTests.TwoAudio, false);
                    format = Ui.Get<ComboBox>(ef, "cboFormat").SelectedIndex;
                    // Index 5 replaces the default this file gets (3, checked below) with HD
                    // 1080i.
                    Ui.Get<ComboBox>(ef, "cboFormat").SelectedIndex = 5;
                    CheckedListBox audio = Ui.Get<CheckedListBox>(ef, "clbAudio");
                    audio.SetItemChecked(0, true);
                    audio.SetItemChecked(1, true);
                    audio.SelectedIndex = 0;
                    Ui.Get<ComboBox>(ef, "cboAudioTarget").SelectedIndex = 0;
                    // The target combo acts on the selected list item: item 0 gets target 0 and
                    // item 1 gets target 2, and checkedWithTarget shows that choosing a target
                    // leaves the item checked.
                    audio.SelectedIndex = 1;
                    Ui.Get<ComboBox>(ef, "cboAudioTarget").SelectedIndex = 2;
                    checkedWithTarget = audio.GetItemChecked(1);
                    Ui.Get<TextBox>(ef, "txtTitle").Text = "Vorschau";
                    Ui.Get<CheckBox>(ef, "chkPreviewOnly").Checked = true;
                });
                Assert.Equal(new[] { "Das Video wurde erstellt." }, messages);
            }
            Assert.Equal(3, format);
            Assert.True(checkedWithTarget);
            string dir = Directory.GetDirectories(root).Single();
            string trp = Path.Combine(dir, "~aufnahme", "aufnahme00.trp");
            // ffprobe's "tt" field order is top field first; the 25/1 rate shows that the 23.976
            // fps source was converted, and the audio PIDs follow list order.
            Assert.Equal("h264,tt,0x9ff,25/1 mp2,1,0xa00,0/0 ac3,6,0xa01,0/0", Ui.StreamIds(trp, "codec_name,channels,field_order,id,r_frame_rate"));
            // Parsed with the invariant culture because ffprobe prints a decimal point.
            double seconds = double.Parse(Ui.Run("ffprobe", "-v error -show_entries format=duration -of csv=p=0 \"" + trp + "\""), System.Globalization.CultureInfo.InvariantCulture);
            Assert.InRange(seconds, 1.5, 3.5);
            Assert.Equal("4:0xa00 10:0xa01 <Audio>2</Audio>", AudioEntries(dir));
            Assert.Contains("<HD>true</HD>", File.ReadAllText(Path.Combine(dir, "info.xml")));
            // The user's close hides the preview for the next encode; the application's exit closes it.
            using (PreviewForm preview = new PreviewForm())
            {
                // Both closings go to the same form: the user's close is cancelled, the
                // application's exit is not.
                FormClosingEventArgs user = new FormClosingEventArgs(CloseReason.UserClosing, false), exit = new FormClosingEventArgs(CloseReason.ApplicationExitCall, false);
                Ui.Call(preview, "PreviewForm_FormClosing", null, user);
                Ui.Call(preview, "PreviewForm_FormClosing", null, exit);
                Assert.True(user.Cancel);
                Assert.False(exit.Cancel);
            }
        }

        [Fact]
        public void AnEmptyTitleIsRefused()
        {
            string root = Ui.Dir("encode-notitle");
            Ui.LocalSettings(root);
            using (MainForm form = Ui.StartMainForm())
            {
                string[] messages = NewVideo(form, ef =>
                {
                    Ui.Click(ef, "btnStart_Click");
                    // A folder without a DVD has no titles.
                    ef.LoadSource(root, true);
                    ef.LoadSource(Ui.Ts169, false);
                    Ui.Get<TextBox>(ef, "txtTitle").Text = " ";
                });
                // The three refusals in order: Start without a source, the folder without a DVD,
                // and a title of only a space, which counts as empty.
                Assert.Equal(new[] { "Bitte eine Quelle (Datei oder DVD) wählen!", "Die Quelle konnte nicht eingelesen werden:\nKeine DVD-Titel gefunden", "Bitte einen Titel angeben!" }, messages);
            }
            // No refused attempt creates a recording folder.
            Assert.Empty(Directory.GetDirectories(root));
        }

        /// <summary>
        /// No audio stream checked: a recording without audio, uploaded by FTP.
        /// </summary>
        [Fact]
        public void NewVideoIsUploadedToTheReceiver()
        {
            // The recording goes into the empty receiver's folder that this helper returns, not
            // into a local root.
            string video = ReceiverTests.EmptyReceiver();
            ReceiverTests.ReceiverSettings();
            using (MainForm form = Ui.StartMainForm())
            {
                string[] messages = NewVideo(form, ef =>
                {
                    ef.LoadSource(Ui.Ts169, false);
                    // Unchecking the only audio stream leaves no audio entries, so AudioEntries
                    // returns only the Audio element.
                    Ui.Get<CheckedListBox>(ef, "clbAudio").SetItemChecked(0, false);
                    Ui.Get<TextBox>(ef, "txtTitle").Text = "Hochgeladen";
                });
                Assert.Equal(new[] { "Das Video wurde erstellt." }, messages);
                Assert.Equal("Hochgeladen", Ui.Get<ListView>(form, "lvFiles1").Items[0].Text);
            }
            string dir = Directory.GetDirectories(video).Single();
            Assert.Equal("mpeg2video,0x9ff", Ui.StreamIds(Path.Combine(dir, "~aufnahme", "aufnahme00.trp")));
            Assert.Equal("<Audio>0</Audio>", AudioEntries(dir));
            Assert.DoesNotContain("NICHT", Analysis(dir));
        }

        /// <summary>
        /// The title dialog's Vorschau plays the title (the vlc.exe launcher's mplayer, set to dump
        /// its video); the title's AC3 goes into the recording as DD 2.0.
        /// </summary>
        [Fact]
        public void DvdTitleIsEncodedAndTheShutdownAsked()
        {
            string dvd = Path.Combine(Path.GetTempPath(), "fensalio-media", "dvd");
            // The DVD is built once under the temp folder and reused while VIDEO_TS exists.
            if (!Directory.Exists(Path.Combine(dvd, "VIDEO_TS")))
            {
                // Four seconds of PAL test pattern and sine tone from ffmpeg's lavfi sources,
                // marked 16:9; dvdauthor -T then writes the table of contents for the title.
                string mpg = Ui.Media("dvd.mpg", "-f lavfi -i testsrc=size=720x576:rate=25 -f lavfi -i sine=sample_rate=48000 -t 4 -target pal-dvd -aspect 16:9");
                Ui.Run("sh", "-c \"VIDEO_FORMAT=PAL dvdauthor -o '" + dvd + "' -t '" + mpg + "' && VIDEO_FORMAT=PAL dvdauthor -o '" + dvd + "' -T\"");
            }
            string root = Ui.Dir("encode-dvd");
            Ui.LocalSettings(root);
            string home = Ui.Dir("mplayer"), dump = Path.Combine(home, "title.m2v");
            // mplayer reads this config from MPLAYER_HOME, so the title dialog's playback dumps
            // the video to title.m2v, and that file is checked at the end.
            File.WriteAllText(Path.Combine(home, "config"), "really-quiet=yes\ndumpvideo=yes\ndumpfile=" + dump + "\n");
            Environment.SetEnvironmentVariable("MPLAYER_HOME", home);
            int titles = 0;
            // The form is not in a using block because the shutdown request disposes it, as
            // checked below.
            MainForm form = Ui.StartMainForm();
            string[] messages = NewVideo(form, ef =>
            {
                ef.LoadSource(dvd, true);
                Ui.Get<CheckedListBox>(ef, "clbAudio").SelectedIndex = 0;
                Ui.Get<ComboBox>(ef, "cboAudioTarget").SelectedIndex = 3;
                Ui.Get<TextBox>(ef, "txtTitle").Text = "DVD";
                Ui.Get<CheckBox>(ef, "chkShutdown").Checked = true;
            }, f =>
            {
                titles = Ui.Get<ListView>(f, "lvTitles").Items.Count;
                // Points VlcPath at the test's startup folder, which holds the vlc.exe launcher.
                Settings.VlcPath = Application.StartupPath;
                Ui.Click(f, "btnTest_Click");
                Ui.Click(f, "btnOk_Click");
            });
            Assert.Equal(new[] { "Das Video wurde erstellt." }, messages);
            Assert.Equal(1, titles);
            Assert.True(Common.DoShutdown);
            Assert.True(form.IsDisposed);
            // Reset because the flag is static and would otherwise carry into later tests.
            Common.DoShutdown = false;
            string dir = Directory.GetDirectories(root).Single();
            Assert.Equal("mpeg2video,0x9ff ac3,2,0xa00", Ui.StreamIds(Path.Combine(dir, "~aufnahme", "aufnahme00.trp"), "codec_name,channels,id"));
            Assert.Equal("10:0xa00 <Audio>4</Audio>", AudioEntries(dir));
            // A copy of the DVD's titles, before a title is loaded, is still the DVD's.
            MediaFileInfo scan = new MediaFileInfo(dvd, -1);
            scan.DvdSelectedTitle = 1;
            Assert.Equal("DVD Titel #1, Dauer: 0:00:04", ((MediaFileInfo)scan.Clone()).ToString());
            // The player runs on its own, so this waits up to 100 × 100 ms = 10 s for a non-empty
            // dump.
            for (int i = 0; i < 100 && !(File.Exists(dump) && new FileInfo(dump).Length > 0); i++) System.Threading.Thread.Sleep(100);
            // The variable is cleared before the assert, so a failed check does not leave it set.
            Environment.SetEnvironmentVariable("MPLAYER_HOME", null);
            Assert.True(File.Exists(dump) && new FileInfo(dump).Length > 0);
        }
    }
}
