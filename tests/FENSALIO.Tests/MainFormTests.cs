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
            Ui.Recording(root, "Beta", 1, 2);
            Ui.Recording(root, "Alpha", 2, 1);
            Ui.LocalSettings(root);
            using (MainForm form = Ui.StartMainForm())
            {
                ListView list = Ui.Get<ListView>(form, "lvFiles1");
                Assert.Equal(new[] { "Alpha - Teil 2", "Beta - Teil 1" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
                Assert.StartsWith("2 Videos  -  Belegter Speicher:", Settings.Connections[0].StatusText);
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
            Ui.LocalSettings("");
            using (Ui.Dialogs dialogs = Ui.Answer(f =>
            {
                if (!(f is SettingsForm)) return false;
                Ui.Get<TextBox>(f, "txtFsPath").Text = root;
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
            Settings.Connections[1].FsPath = "";
            Settings.BitratesHigh[4] = 0;
            Settings.Load();
            Assert.Equal(root, Settings.Connections[1].FsPath);
            Assert.True(Settings.Connections[1].IsActive);
            Assert.Equal("mplayer", Settings.PlayerDesc2);
            Assert.Equal(11000, Settings.BitratesHigh[4]);
            Assert.Equal(9, Settings.Scaler);
            Assert.True(Settings.EncodeHQ);
            Assert.Same(Settings.Connections[0], Settings.CurrentConnection);
            using (SettingsForm sf = new SettingsForm())
            {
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
                Ui.Get<DateTimePicker>(f, "dtpPlayPosition").Value = DateTime.Today.AddHours(2);
                Ui.Click(f, "btnOk_Click");
                Ui.Get<TextBox>(f, "txtTitle").Text = "Neuer Titel & mehr";
                Ui.Get<DateTimePicker>(f, "dtpPlayPosition").Value = DateTime.Today.AddMinutes(30);
                Ui.Click(f, "btnOk_Click");
                return true;
            }))
            {
                Ui.Call(form, "lvFiles_KeyDown", null, new KeyEventArgs(Keys.Enter));
                Assert.Equal(new[] { "Die Position liegt nach dem Ende!" }, dialogs.Messages);
                Assert.Equal("Neuer Titel & mehr - Teil 1", Ui.Get<ListView>(form, "lvFiles1").Items[0].Text);
                string xml = File.ReadAllText(Path.Combine(dir, "info.xml"));
                Assert.Contains("<Title>Neuer Titel &amp; mehr</Title>", xml);
                Assert.Contains("<PlayPosition>2008-01-02T20:30:00</PlayPosition>", xml);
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
                Assert.Equal(Path.Combine("C:\\", "Film.ts"), output.Text);
                output.Text = Path.Combine(target, "Film.ts");
                Ui.Click(f, "btnStart_Click");
                return true;
            }))
            {
                Ui.Click(form, "tsmGetVideo_Click");
                Assert.Equal(File.ReadAllBytes(Ui.Ts169), File.ReadAllBytes(Path.Combine(target, "Film.ts")));
                MediaFile mf = (MediaFile)Ui.Get<ListView>(form, "lvFiles1").Items[0].Tag;
                using (GetVideoForm again = new GetVideoForm(mf))
                {
                    Ui.Call(again, "GetVideoForm_Load", null, EventArgs.Empty);
                    Assert.Equal(Path.Combine(target, "Film.ts"), Ui.Get<TextBox>(again, "txtOutputFile").Text);
                }
            }
        }
    }
}
