/*
 * Exercises three tool forms on their own, without the main window. It checks the media info
 * form's text for the sample recording, for a generated file with two audio tracks and for a
 * missing path. It checks how the join form orders files, drops duplicates and reports missing
 * input. The Patch helper drives the transport stream patcher by filling the form's fields and
 * calling its start handler. Results are checked through output bytes, lengths, stream ids or the
 * log, and dialog messages are compared in the order they appear.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace FENSALIO.Tests
{
    /// <summary>
    /// Extras: MediaInfo, joining files and the transport stream patcher.
    /// </summary>
    public class ExtrasTests
    {
        /// <summary>
        /// Built on each access from ffmpeg-style arguments: five seconds of 640x480 MPEG-2 at
        /// 24000/1001 frames per second (the 23.976 fps expected below), plus two sine tracks
        /// encoded as MP2 and AC3 and tagged with the languages shown later as German and English.
        /// </summary>
        public static string TwoAudio
        {
            get { return Ui.Media("two.mkv", "-f lavfi -i testsrc=size=640x480:rate=24000/1001 -f lavfi -i sine=frequency=440:sample_rate=48000 -f lavfi -i sine=frequency=880:sample_rate=48000 -t 5 -map 0 -map 1 -map 2 -c:v mpeg2video -aspect 4:3 -c:a:0 mp2 -c:a:1 ac3 -metadata:s:a:0 language=deu -metadata:s:a:1 language=eng"); }
        }

        [Fact]
        public void MediaInfoShowsContainerVideoAndEachAudioStream()
        {
            using (MediaInfoForm form = new MediaInfoForm(Ui.Ts169))
            {
                string text = Ui.Get<TextBox>(form, "txtInfo").Text;
                Assert.Contains("MPEG-TS, Dauer: 0:00:06, 0 MB", text);
                Assert.Contains("Video: MPEG-2V, 720x576, 16/9, 25 fps", text);
                Assert.Contains("Audio #1: MP2 (MPA1L2), 192k, 48000Hz, 1 Kanäle", text);
            }
            using (MediaInfoForm form = new MediaInfoForm(TwoAudio))
            {
                string text = Ui.Get<TextBox>(form, "txtInfo").Text;
                Assert.Contains("Video: V_MPEG2, 640x480, 4/3, 23.976 fps", text);
                // The bitrate depends on the encoder, so only its digits are matched; the language
                // name and the stream ID end each line, followed by CRLF.
                Assert.Matches("Audio #1: MP2 \\(MPA1L2\\), \\d+k, 48000Hz, 1 Kanäle \\(German\\), ID: 0\r\n", text);
                Assert.Matches("Audio #2: DD 2.0 \\(AC3\\), \\d+k, 48000Hz, 1 Kanäle \\(English\\), ID: 1\r\n", text);
            }
            // A path that does not exist gives the fixed failure text in the box, and the
            // constructor lets no exception escape.
            using (MediaInfoForm form = new MediaInfoForm("/nicht/da.ts"))
                Assert.Equal("Die Datei konnte nicht eingelesen werden.", Ui.Get<TextBox>(form, "txtInfo").Text);
        }

        [Fact]
        public void JoinFilesJoinsThePartsInNameOrder()
        {
            string dir = Ui.Dir("join");
            byte[] ts = File.ReadAllBytes(Ui.Ts169);
            string[] parts = new string[3];
            for (int i = 0; i < 3; i++)
            {
                parts[i] = Path.Combine(dir, "aufnahme0" + i + ".trp");
                // Cuts the sample on 188-byte packet boundaries: parts 0 and 1 get 188 * 1000 =
                // 188000 bytes each, starting at 0 and 188000, and part 2 takes the rest from
                // 376000 on, so the three joined in name order equal the sample.
                int start = i * 188 * 1000, length = i < 2 ? 188 * 1000 : ts.Length - start;
                File.WriteAllBytes(parts[i], ts.Skip(start).Take(length).ToArray());
            }
            using (Ui.Dialogs dialogs = Ui.Answer())
            using (JoinFilesForm form = new JoinFilesForm())
            {
                // With an empty list this first click only yields the request for source files.
                Ui.Click(form, "btnStart_Click");
                // The files are added out of order and parts[0] twice; the list check below shows
                // duplicates are dropped and entries are sorted by name.
                form.AddFiles(new[] { parts[2], parts[0] });
                form.AddFiles(new[] { parts[1], parts[0] });
                Assert.Equal(parts, Ui.Get<ListBox>(form, "lstFiles").Items.Cast<string>());
                Ui.Click(form, "btnStart_Click");
                Ui.Get<TextBox>(form, "txtTarget").Text = Path.Combine(dir, "film.ts");
                Ui.Click(form, "btnStart_Click");
                Assert.Equal(new[] { "Bitte Quelldateien hinzufügen!", "Bitte Zieldatei angeben!", "Dateien wurden zusammengefügt." }, dialogs.Messages);
            }
            // Byte equality shows the join kept name order and added nothing.
            Assert.Equal(ts, File.ReadAllBytes(Path.Combine(dir, "film.ts")));
        }

        /// <summary>
        /// The form is disposed as soon as the start handler returns, so its output file and
        /// messages are complete by then.
        /// </summary>
        static void Patch(string input, string target, bool inPlace, bool debug, string maxPackets, Ui.Dialogs dialogs)
        {
            using (TsPatcherForm form = new TsPatcherForm())
            {
                Ui.Get<TextBox>(form, "txtInputfile").Text = input;
                Ui.Get<CheckBox>(form, "chkPatchSource").Checked = inPlace;
                Ui.Get<TextBox>(form, "txtTargetfile").Text = target;
                Ui.Get<CheckBox>(form, "chkDebug").Checked = debug;
                Ui.Get<TextBox>(form, "txtMaxPackets").Text = maxPackets;
                Ui.Click(form, "btnGo_Click");
            }
        }

        [Fact]
        public void TsPatcherGivesTheRecordingsPids()
        {
            string dir = Ui.Dir("patch");
            string source = Path.Combine(dir, "source.ts"), copy = Path.Combine(dir, "copy.ts"), target = Path.Combine(dir, "target.ts");
            File.Copy(Ui.Ts169, source);
            File.Copy(Ui.Ts169, copy);
            // Before patching, the sample carries video on PID 0x100 and audio on 0x101.
            Assert.Equal("mpeg2video,0x100 mp2,0x101", Ui.StreamIds(source));
            using (Ui.Dialogs dialogs = Ui.Answer())
            {
                // Neither a target nor the in-place option is given, so this run is refused; the
                // next run writes a new file, and the one after it patches the copy in place.
                Patch(source, "", false, false, "-1", dialogs);
                Patch(source, target, false, false, "-1", dialogs);
                Patch(copy, "", true, false, "-1", dialogs);
                Assert.Equal(new[] { "Bitte Zieldatei angeben!", "Fertig!", "Fertig!" }, dialogs.Messages);
            }
            Assert.Equal("mpeg2video,0x9ff mp2,0xa00", Ui.StreamIds(target));
            // A new target and an in-place patch give identical bytes, and the length stays that
            // of the source, so packets are rewritten one for one.
            Assert.Equal(File.ReadAllBytes(target), File.ReadAllBytes(copy));
            Assert.Equal(new FileInfo(source).Length, new FileInfo(target).Length);
            // ffmpeg decodes the patched stream without a complaint, so the PMT's CRC is right.
            Assert.Equal("", Ui.Run("ffmpeg", "-v error -i \"" + target + "\" -f null -").Trim());
        }

        [Fact]
        public void TsPatcherDebugModeAnalysesAndStopsAfterMaxPackets()
        {
            string dir = Ui.Dir("patch-debug");
            string source = Path.Combine(dir, "source.ts"), target = Path.Combine(dir, "target.ts");
            File.Copy(Ui.Ts169, source);
            using (Ui.Dialogs dialogs = Ui.Answer())
            {
                // Debug mode only analyses: the source stays byte-identical, and a .log beside it
                // names the PMT PID and each planned remapping.
                Patch(source, "", false, true, "-1", dialogs);
                Assert.Equal(File.ReadAllBytes(Ui.Ts169), File.ReadAllBytes(source));
                string log = File.ReadAllText(source + ".log");
                Assert.Contains("PMT PID: 0x1000", log);
                Assert.Contains("PID 0x100 -> 0x9FF", log);
                Assert.Contains("PID 0x101 -> 0xA00", log);
                // A limit of 100 stops after 100 * 188 = 18800 bytes, while "-1" above gave a
                // full-length copy.
                Patch(source, target, false, false, "100", dialogs);
                Assert.Equal(100 * 188, new FileInfo(target).Length);
                // An empty limit is not a number and is refused with the message checked next.
                Patch(source, target, false, false, "", dialogs);
                Assert.Equal("Bitte eine Zahl als max. Paketanzahl angeben!", dialogs.Messages.Last());
            }
        }
    }
}
