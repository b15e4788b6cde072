/*
 * Drives MainForm and the dialogs it opens against local recording folders made by Ui.Recording.
 * Ui.LocalSettings points connection 0 at that folder before Ui.StartMainForm runs. A dialog
 * opened by a handler goes to the callback passed to Ui.Answer, which fills and confirms the form
 * it recognises and returns true, while the message texts are collected for comparison. Handlers
 * are reached by name through Ui.Click and Ui.Call instead of real input. Each test then checks
 * the list, the saved settings or the files on disk.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace FENSALIO.Tests
{
    public class MainFormTests
    {
        [Fact]
        public void StartListsTheFolderAndSortsByColumn()
        {
            string root = Ui.Dir("start");
            // The third argument becomes the part number in the list text, and the fourth sets how
            // many .trp parts are written, as the repair and playback tests show.
            Ui.Recording(root, "Beta", 1, 2);
            Ui.Recording(root, "Alpha", 2, 1);
            Ui.LocalSettings(root);
            using (MainForm form = Ui.StartMainForm())
            {
                ListView list = Ui.Get<ListView>(form, "lvFiles1");
                // Items start out sorted by title ascending, so Alpha comes first even though Beta
                // was created first.
                Assert.Equal(new[] { "Alpha - Teil 2", "Beta - Teil 1" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
                // For a local folder the status adds the used storage after the video count.
                Assert.StartsWith("2 Videos  -  Belegter Speicher:", Settings.Connections[0].StatusText);
                // Clicking the column the list is already sorted on reverses the order.
                Ui.Call(form, "lvFiles1_ColumnClick", list, new ColumnClickEventArgs(0));
                Assert.Equal("Beta - Teil 1", list.Items[0].Text);
                Ui.Call(form, "lvFiles1_ColumnClick", list, new ColumnClickEventArgs(3));
                Assert.Equal("Serie", list.Items[0].SubItems[3].Text);
            }
        }

        [Fact]
        public void SettingsAreSavedAndActiveConnectionsBecomeTabs()
        {
            string root = Ui.Dir("settings");
            Ui.Recording(root, "Film", 1, 1);
            // With an empty folder path for connection 0, start-up shows the SettingsForm, which
            // the callback fills in and confirms.
            Ui.LocalSettings("");
            using (Ui.Dialogs dialogs = Ui.Answer(f =>
            {
                if (!(f is SettingsForm)) return false;
                Ui.Get<TextBox>(f, "txtFsPath").Text = root;
                // Activating the second connection on the same folder is what produces the second
                // tab and its one-item list checked below.
                Ui.Get<CheckBox>(f, "chkIsActive2").Checked = true;
                Ui.Get<TextBox>(f, "txtFsPath2").Text = root;
                Ui.Get<TextBox>(f, "txtPlayerDesc2").Text = "mplayer";
                Ui.Get<NumericUpDown>(f, "numBitrateHA720").Value = 11000;
                Ui.Get<ComboBox>(f, "cboScaler").SelectedIndex = 9;
                Ui.Get<CheckBox>(f, "chkEncodeHQ").Checked = true;
                Ui.Click(f, "btnOk_Click");
                return true;
            }))
            using (MainForm form = Ui.StartMainForm())
            {
                Assert.Contains("VLC (\\vlc.exe)\nwurde nicht gefunden!\n\nDownloadadresse ist unter Extras > Info angegeben!", dialogs.Messages);
                TabControl tabs = Ui.Get<TabControl>(form, "tcConnections");
                Assert.Equal(2, tabs.TabPages.Count);
                Assert.Equal(1, Ui.Get<ListView>(form, "lvFiles2").Items.Count);
            }
            // Both values are overwritten in memory before Load, so the checks that follow can
            // only pass with values read back from the saved settings.
            Settings.Connections[1].FsPath = "";
            Settings.BitratesHigh[4] = 0;
            Settings.Load();
            Assert.Equal(root, Settings.Connections[1].FsPath);
            Assert.True(Settings.Connections[1].IsActive);
            Assert.Equal("mplayer", Settings.PlayerDesc2);
            Assert.Equal(11000, Settings.BitratesHigh[4]);
            // The scaler index is stored as it is, and the 720 high-bitrate field maps to
            // BitratesHigh[4].
            Assert.Equal(9, Settings.Scaler);
            Assert.True(Settings.EncodeHQ);
            Assert.Same(Settings.Connections[0], Settings.CurrentConnection);
            using (SettingsForm sf = new SettingsForm())
            {
                // The load handler is called directly to copy the saved settings back into the
                // controls.
                Ui.Call(sf, "SettingsForm_Load", null, EventArgs.Empty);
                Assert.Equal("mplayer", Ui.Get<TextBox>(sf, "txtPlayerDesc2").Text);
                Assert.Equal(11000, Ui.Get<NumericUpDown>(sf, "numBitrateHA720").Value);
            }
        }

        [Fact]
        public void EditRewritesInfoXmlAndRefusesAPositionAfterTheEnd()
        {
            string root = Ui.Dir("edit");
            string dir = Ui.Recording(root, "Film", 1, 1);
            Ui.LocalSettings(root);
            using (MainForm form = Ui.StartMainForm())
            using (Ui.Dialogs dialogs = Ui.Answer(f =>
            {
                if (!(f is InfoEditForm)) return false;
                // Two hours after midnight lies past the recording's end, so this OK is refused
                // with a message and the dialog stays open for the edits below.
                Ui.Get<DateTimePicker>(f, "dtpPlayPosition").Value = DateTime.Today.AddHours(2);
                Ui.Click(f, "btnOk_Click");
                Ui.Get<TextBox>(f, "txtTitle").Text = "Neuer Titel & mehr";
                // Cut at 1024 encoded characters, inside "&amp;".
                Ui.Get<TextBox>(f, "txtDetailedText").Text = new string('x', 1022) + "&";
                Ui.Get<DateTimePicker>(f, "dtpPlayPosition").Value = DateTime.Today.AddMinutes(30);
                Ui.Click(f, "btnOk_Click");
                return true;
            }))
            {
                Ui.Call(form, "lvFiles_KeyDown", null, new KeyEventArgs(Keys.Enter));
                Assert.Equal(new[] { "Die Position liegt nach dem Ende!" }, dialogs.Messages);
                Assert.Equal("Neuer Titel & mehr - Teil 1", Ui.Get<ListView>(form, "lvFiles1").Items[0].Text);
                string xml = File.ReadAllText(Path.Combine(dir, "info.xml"));
                // The ampersand is escaped in the file but shown unescaped in the list.
                Assert.Contains("<Title>Neuer Titel &amp; mehr</Title>", xml);
                Assert.Contains("<PlayPosition>2008-01-02T20:30:00</PlayPosition>", xml);
                Assert.Contains("<DetailedText>" + new string('x', 1022) + "</DetailedText>", xml);
                // LoadXml throws on malformed XML, so this fails the test if the cut left a
                // partial entity.
                new System.Xml.XmlDocument().LoadXml(xml);
            }
        }

        [Fact]
        public void DeleteRemovesTheFolderAfterTheQuestion()
        {
            string root = Ui.Dir("delete");
            string dir = Ui.Recording(root, "Film", 1, 2);
            Ui.LocalSettings(root);
            using (MainForm form = Ui.StartMainForm())
            using (Ui.Dialogs dialogs = Ui.Answer())
            {
                // Delete asks first; the recorded answer lets the deletion go ahead, which removes
                // the whole recording folder and its list item.
                Ui.Call(form, "lvFiles_KeyDown", null, new KeyEventArgs(Keys.Delete));
                Assert.Equal(new[] { "Ausgewählte Videos löschen?" }, dialogs.Messages);
                Assert.False(Directory.Exists(dir));
                Assert.Empty(Ui.Get<ListView>(form, "lvFiles1").Items);
            }
        }

        [Fact]
        public void GetVideoJoinsThePartsAndOffersTheFolderAgain()
        {
            string root = Ui.Dir("getvideo");
            string target = Ui.Dir("getvideo-target");
            Ui.Recording(root, "Film", 1, 3);
            Ui.LocalSettings(root);
            using (MainForm form = Ui.StartMainForm())
            using (Ui.Answer(f =>
            {
                if (!(f is GetVideoForm)) return false;
                TextBox output = Ui.Get<TextBox>(f, "txtOutputFile");
                // Before any output has been chosen, the suggestion is the title under C:\; the
                // path is then replaced so the join lands in the test folder.
                Assert.Equal(Path.Combine("C:\\", "Film.ts"), output.Text);
                output.Text = Path.Combine(target, "Film.ts");
                Ui.Click(f, "btnStart_Click");
                return true;
            }))
            {
                Ui.Click(form, "tsmGetVideo_Click");
                // The three parts joined give back the sample byte for byte.
                Assert.Equal(File.ReadAllBytes(Ui.Ts169), File.ReadAllBytes(Path.Combine(target, "Film.ts")));
                MediaFile mf = (MediaFile)Ui.Get<ListView>(form, "lvFiles1").Items[0].Tag;
                // Characters a Windows file name can't hold are dropped from the title.
                mf.Title = "Film? <A|B>*";
                // A new dialog for the same recording suggests the folder used last, with ?, <, |,
                // > and * removed from the title: "Film? <A|B>*" becomes "Film AB".
                using (GetVideoForm again = new GetVideoForm(mf))
                {
                    Ui.Call(again, "GetVideoForm_Load", null, EventArgs.Empty);
                    Assert.Equal(Path.Combine(target, "Film AB.ts"), Ui.Get<TextBox>(again, "txtOutputFile").Text);
                }
            }
        }
            [Fact]
        public void RepairAnalysesThePartsAndWritesTheFilesAnew()
        {
            string root = Ui.Dir("repair");
            string dir = Ui.Recording(root, "Film", 1, 3);
            Ui.LocalSettings(root);
            string analysis = null;
            using (MainForm form = Ui.StartMainForm())
            using (Ui.Dialogs dialogs = Ui.Answer(f =>
            {
                if (!(f is RepairForm)) return false;
                // info.xml is deleted just before analysis, so the report flags it and the repair
                // writes it again with the title checked below.
                File.Delete(Path.Combine(dir, "info.xml"));
                Ui.Click(f, "btnAnalyse_Click");
                analysis = Ui.Get<TextBox>(f, "txtResult").Text;
                Ui.Click(f, "btnRepair_Click");
                return true;
            }))
            {
                Ui.Click(form, "tsmRepair_Click");
                Assert.Contains("Reparatur durchgeführt!\nViel Glück ;-)", dialogs.Messages);
            }
            // The prefix "0:00:0" accepts any total duration under ten seconds; the size is the
            // sample's length with group separators, spread over three files.
            Assert.StartsWith("Größe: " + new FileInfo(Ui.Ts169).Length.ToString("N0") + " Byte (3 Dateien)\r\nGesamtdauer: 0:00:0", analysis);
            Assert.Contains("info.xml scheint NICHT in Ordnung zu sein.", analysis);
            Assert.Contains("aufnahme.ifo scheint in Ordnung zu sein.", analysis);
            Assert.Contains("aufnahme.idx scheint NICHT in Ordnung zu sein.", analysis);
            Assert.Contains("<Title>Film</Title>", File.ReadAllText(Path.Combine(dir, "info.xml")));
            Assert.Equal(724, new FileInfo(Path.Combine(dir, "aufnahme.ifo")).Length);
            // The rebuilt index is larger than 16 * 50 = 800 bytes.
            Assert.True(new FileInfo(Path.Combine(dir, "~aufnahme", "aufnahme.idx")).Length > 16 * 50);
            // A part that holds no whole packets is named; an index that another reader holds is read.
            string part = Path.Combine(dir, "~aufnahme", "aufnahme00.trp");
            // One extra byte means the part's length is no longer a multiple of 188; the report
            // names that part first and counts the byte in the total.
            File.AppendAllText(part, "x");
            // The index stays open for reading during this analysis, and the report still finds it
            // in order after the repair.
            using (File.OpenRead(Path.Combine(dir, "~aufnahme", "aufnahme.idx")))
            using (RepairForm repair = new RepairForm(dir))
            {
                Ui.Click(repair, "btnAnalyse_Click");
                analysis = Ui.Get<TextBox>(repair, "txtResult").Text;
            }
            Assert.StartsWith("aufnahme00.trp hat falsche Größe! (nicht durch 188 teilbar)\r\nGröße: " + (new FileInfo(Ui.Ts169).Length + 1).ToString("N0"), analysis);
            Assert.Contains("aufnahme.idx scheint in Ordnung zu sein.", analysis);
        }

        [Fact]
        public void PlayWritesThePlaylistAndStartsThePlayer()
        {
            string root = Ui.Dir("play");
            string dir = Ui.Recording(root, "Film", 1, 3);
            Ui.LocalSettings(root);
            string player = Path.Combine(root, "vlc.exe"), args = Path.Combine(root, "args.txt");
            // A shell script named vlc.exe writes its arguments to args.txt, so the test sees
            // exactly how the player was started.
            File.WriteAllText(player, "#!/bin/sh\necho \"$@\" > '" + args + "'\n");
            Ui.Run("chmod", "+x \"" + player + "\"");
            // The playlist is written beside the application, not in the recording folder.
            string playlist = Path.Combine(Application.StartupPath, "play.m3u");
            using (MainForm form = Ui.StartMainForm())
            {
                Settings.VlcPath = root;
                Settings.PlayerDesc1 = "Player";
                Settings.PlayerPath1 = player;
                Settings.PlayerOptions1 = "--fullscreen";
                // Both menu items go through one handler, which picks the player from the sender.
                foreach (string item in new[] { "tsmPlayVLC", "tsmPlayPlayer1" })
                {
                    File.Delete(args);
                    Ui.Call(form, "tsmPlayPlayer_Click", Ui.Get<ToolStripMenuItem>(form, item), EventArgs.Empty);
                    // The player runs as its own process, so the file is polled for up to 50 * 100
                    // ms = 5 seconds.
                    for (int i = 0; i < 50 && !File.Exists(args); i++) System.Threading.Thread.Sleep(100);
                    // VLC gets the playlist alone; the first player gets its options in front of
                    // it.
                    string expected = (item == "tsmPlayVLC" ? "" : "--fullscreen ") + playlist;
                    Assert.Equal(expected, File.ReadAllText(args).Trim());
                }
            }
            string[] parts = File.ReadAllLines(playlist);
            // The playlist has one line per part, in part order, and each line is a path that
            // exists.
            Assert.Equal(3, parts.Length);
            Assert.EndsWith("aufnahme00.trp", parts[0]);
            Assert.True(File.Exists(parts[0]));
            Assert.EndsWith("aufnahme02.trp", parts[2]);
        }

        [Fact]
        public void CopyAndMoveBetweenTwoLocalConnections()
        {
            string root1 = Ui.Dir("copy1"), root2 = Ui.Dir("copy2");
            string dir = Ui.Recording(root1, "Film", 1, 2);
            string name = Path.GetFileName(dir);
            Ui.LocalSettings(root1);
            // Connection 1 is set up and saved before start-up, so the main form opens it as a
            // second tab.
            Settings.Connections[1].IsActive = true;
            Settings.Connections[1].FsPath = root2;
            Settings.Save();
            using (MainForm form = Ui.StartMainForm())
            {
                Ui.ContextMenu(form, "tsmCopyTo2");
                Assert.Equal(File.ReadAllBytes(Path.Combine(dir, "~aufnahme", "aufnahme01.trp")), File.ReadAllBytes(Path.Combine(root2, name, "~aufnahme", "aufnahme01.trp")));
                Assert.True(File.Exists(Path.Combine(root2, name, "info.xml")));
                Assert.Single(Ui.Get<ListView>(form, "lvFiles2").Items);

                // The source is removed first, so the move back must recreate the folder.
                Directory.Delete(dir, true);
                Ui.Get<TabControl>(form, "tcConnections").SelectedIndex = 1;
                // DoEvents processes the tab change, so the context menu then acts on connection
                // 2's list.
                Application.DoEvents();
                Ui.ContextMenu(form, "tsmMoveTo1");
                Assert.False(Directory.Exists(Path.Combine(root2, name)));
                Assert.Equal(3, Directory.GetFiles(Path.Combine(dir, "~aufnahme")).Length);
                Assert.Single(Ui.Get<ListView>(form, "lvFiles1").Items);
                Assert.Empty(Ui.Get<ListView>(form, "lvFiles2").Items);
            }
        }

        [Fact]
        public void InfoShowsTheVersionAndAnUnhandledExceptionShowsAppError()
        {
            string version = null, error = null;
            using (Ui.Answer(f =>
            {
                // The callback only captures the texts and returns false, leaving these forms
                // unhandled by it.
                if (f is AboutForm) version = Ui.Get<Label>(f, "lblVersion").Text;
                if (f is AppError) error = Ui.Get<TextBox>(f, "txtError").Text;
                return false;
            }))
            {
                Ui.LocalSettings(Ui.Dir("info"));
                using (MainForm form = Ui.StartMainForm()) Ui.Click(form, "tsiInfo_Click");
                // The handler is private and static, so it is reached through reflection and
                // called with a null sender.
                Type program = typeof(MainForm).Assembly.GetType("FENSALIO.Program");
                program.GetMethod("CurrentDomain_UnhandledException", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
                    .Invoke(null, new object[] { null, new UnhandledExceptionEventArgs(new InvalidOperationException("kaputt"), false) });
            }
            Assert.Equal("Version 2.1.0", version);
            Assert.StartsWith("System.InvalidOperationException: kaputt", error);
        }
    }
}
