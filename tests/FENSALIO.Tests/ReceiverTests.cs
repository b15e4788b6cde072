/*
 * Runs the FTP and Telnet jobs against a receiver on the local machine. Its video folder is a
 * local directory that the tests fill directly and hand to the receiver user with chown. Receiver
 * points a connection at that folder over FTP, and ReceiverSettings saves such a connection as
 * connection 0 so that a following Ui.StartMainForm lists it. The tests cover listing in both
 * modes, a failed login, editing, fetching and deleting over FTP, copying and moving between a
 * local folder and the receiver, the folder search in the settings, and Telnet commands. Results
 * are read back from the files on disk.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace FENSALIO.Tests
{
    /// <summary>
    /// The jobs over FTP and Telnet, against the receiver stand-in (stubs/receiver.sh) on
    /// 127.0.0.1.
    /// </summary>
    public class ReceiverTests
    {
        /// <summary>
        /// The receiver's video folder, which the tests also read and write directly as a local
        /// path.
        /// </summary>
        const string Video = "/tmp/usb/sda1/brilavel/video";

        public static string EmptyReceiver()
        {
            // Removes every recording folder so that each test starts with an empty receiver.
            foreach (string d in Directory.GetDirectories(Video)) Directory.Delete(d, true);
            return Video;
        }

        static void Own()
        {
            // Hands the folders the tests created to the receiver user, so that edits, moves and
            // deletes over FTP can change them.
            Ui.Run("chown", "-R receiver " + Video);
        }

        static void Receiver(Connection c, string password = "receiver")
        {
            // With UseFs off, the connection goes over FTP instead of a file system path.
            c.UseFs = false;
            c.IpAddress = "127.0.0.1";
            c.FtpUser = "receiver";
            c.FtpPassword = password;
            c.FtpPath = Video;
        }

        public static void ReceiverSettings(bool telnet = false, string password = "receiver")
        {
            // Starts from local settings with no folder, replaces connection 0 with the receiver
            // and saves, so that start-up reads it.
            Ui.LocalSettings("");
            Receiver(Settings.Connections[0], password);
            Settings.Connections[0].UseTelnet = telnet;
            Settings.Save();
        }

        [Fact]
        public void FindFolderFillsThePathOrAsksForTheConnection()
        {
            // A drive without brilavel/video, listed before sda1, is passed over.
            Directory.CreateDirectory("/tmp/usb/sda0/andere");
            Ui.LocalSettings("");
            using (SettingsForm form = new SettingsForm())
            using (Ui.Dialogs dialogs = Ui.Answer())
            {
                // The sender selects the second connection's fields; while they are empty, only
                // the request for connection settings appears.
                Ui.Call(form, "btnFtpBrowse_Click", Ui.Get<Button>(form, "btnFtpBrowse2"), EventArgs.Empty);
                Assert.Equal(new[] { "Bitte erst die Verbindungseinstellungen eingeben!" }, dialogs.Messages);
                Ui.Get<TextBox>(form, "txtIpAdress2").Text = "127.0.0.1";
                Ui.Get<TextBox>(form, "txtFtpUser2").Text = "receiver";
                Ui.Get<TextBox>(form, "txtFtpPassword2").Text = "receiver";
                Ui.Call(form, "btnFtpBrowse_Click", Ui.Get<Button>(form, "btnFtpBrowse2"), EventArgs.Empty);
                // The search fills the path field and adds no message.
                Assert.Equal(Video, Ui.Get<TextBox>(form, "txtFtpPath2").Text);
                Assert.Single(dialogs.Messages);
                // A receiver without /tmp/usb.
                Directory.Move("/tmp/usb", "/tmp/usb-weg");
                // The finally puts the folder back even if the handler throws, so later tests
                // still find it.
                try { Ui.Call(form, "btnFtpBrowse_Click", Ui.Get<Button>(form, "btnFtpBrowse2"), EventArgs.Empty); }
                finally { Directory.Move("/tmp/usb-weg", "/tmp/usb"); }
                Assert.Equal("Verzeichnis konnte nicht ermittelt werden!", dialogs.Messages.Last());
                // After the failure the wait cursor is reset.
                Assert.Equal(Cursors.Default, form.Cursor);
            }
        }

        [Fact]
        public void ListByFtpAndByTelnet()
        {
            string root = EmptyReceiver();
            // A space and a quote in the folder name: the FTP listing and the shell must keep them.
            Ui.Recording(root, "Peter's Film", 1, 1);
            Ui.Recording(root, "Alpha", 2, 2);
            Own();
            // Each mode starts from freshly saved settings and a new main form.
            foreach (bool telnet in new[] { false, true })
            {
                ReceiverSettings(telnet);
                using (Ui.Dialogs dialogs = Ui.Answer())
                using (MainForm form = Ui.StartMainForm())
                {
                    Assert.Empty(dialogs.Messages);
                    ListView list = Ui.Get<ListView>(form, "lvFiles1");
                    Assert.Equal(new[] { "Alpha - Teil 2", "Peter's Film - Teil 1" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
                    // For the receiver the status holds only the count, without the storage figure
                    // shown for local folders.
                    Assert.Equal("2 Videos", Settings.Connections[0].StatusText);
                    // Image 2 is set after a successful listing, and image 3 after the failed
                    // login in the test below.
                    Assert.Equal(2, Ui.Get<TabControl>(form, "tcConnections").TabPages[0].ImageIndex);
                }
            }
        }

        [Fact]
        public void WrongPasswordListsNothingAndShowsTheFailure()
        {
            ReceiverSettings(false, "falsch");
            using (Ui.Dialogs dialogs = Ui.Answer())
            using (MainForm form = Ui.StartMainForm())
            {
                // The FTP server's reply is appended to the message.
                Assert.Equal(new[] { "FTP-Anmeldung konnte nicht durchgeführt werden:\n530 Login incorrect." }, dialogs.Messages);
                Assert.Empty(Ui.Get<ListView>(form, "lvFiles1").Items);
                Assert.Equal(3, Ui.Get<TabControl>(form, "tcConnections").TabPages[0].ImageIndex);
            }
        }

        [Fact]
        public void EditGetVideoAndDeleteOverFtp()
        {
            string root = EmptyReceiver();
            string dir = Ui.Recording(root, "Film", 1, 3);
            Own();
            ReceiverSettings();
            string target = Path.Combine(Ui.Dir("ftp-getvideo"), "Film.ts");
            using (MainForm form = Ui.StartMainForm())
            using (Ui.Dialogs dialogs = Ui.Answer(f =>
            {
                if (f is InfoEditForm)
                {
                    Ui.Get<TextBox>(f, "txtTitle").Text = "Per FTP";
                    // Without a connection the dialog stays open with the edits.
                    Settings.CurrentConnection.FtpPassword = "falsch";
                    Ui.Click(f, "btnOk_Click");
                    Assert.NotEqual(DialogResult.OK, f.DialogResult);
                    Settings.CurrentConnection.FtpPassword = "receiver";
                    Ui.Click(f, "btnOk_Click");
                    return true;
                }
                if (f is GetVideoForm)
                {
                    Ui.Get<TextBox>(f, "txtOutputFile").Text = target;
                    Ui.Click(f, "btnStart_Click");
                    return true;
                }
                return false;
            }))
            {
                Ui.Click(form, "tsmEdit_Click");
                // The edit reached the receiver's info.xml.
                Assert.Contains("<Title>Per FTP</Title>", File.ReadAllText(Path.Combine(dir, "info.xml")));
                Assert.Equal("Per FTP - Teil 1", Ui.Get<ListView>(form, "lvFiles1").Items[0].Text);

                Ui.Click(form, "tsmGetVideo_Click");
                Assert.Equal(File.ReadAllBytes(Ui.Ts169), File.ReadAllBytes(target));

                Ui.Call(form, "lvFiles_KeyDown", null, new KeyEventArgs(Keys.Delete));
                Assert.False(Directory.Exists(dir));
                Assert.Empty(Ui.Get<ListView>(form, "lvFiles1").Items);
                // The only login message is the one from the deliberate wrong password, and it
                // comes before the delete question.
                Assert.Equal(new[] { "FTP-Anmeldung konnte nicht durchgeführt werden:\n530 Login incorrect.", "Ausgewählte Videos löschen?" }, dialogs.Messages);
            }
        }

        [Fact]
        public void CopyAndMoveBetweenAFolderAndTheReceiver()
        {
            string remote = EmptyReceiver();
            string local = Ui.Dir("ftp-copy");
            string dir = Ui.Recording(local, "Film", 1, 2);
            string name = Path.GetFileName(dir);
            Own();
            Ui.LocalSettings(local);
            // Connection 1 is the local folder, while connections 2 and 3 both point at the
            // receiver.
            Settings.Connections[1].IsActive = Settings.Connections[2].IsActive = true;
            Receiver(Settings.Connections[1]);
            Receiver(Settings.Connections[2]);
            Settings.Save();
            using (Ui.Dialogs dialogs = Ui.Answer())
            using (MainForm form = Ui.StartMainForm())
            {
                // Copying to connection 2 uploads the whole folder, parts and info.xml included.
                Ui.ContextMenu(form, "tsmCopyTo2");
                Assert.Equal(File.ReadAllBytes(Path.Combine(dir, "~aufnahme", "aufnahme01.trp")), File.ReadAllBytes(Path.Combine(remote, name, "~aufnahme", "aufnahme01.trp")));
                Assert.True(File.Exists(Path.Combine(remote, name, "info.xml")));
                Assert.Single(Ui.Get<ListView>(form, "lvFiles2").Items);

                Directory.Delete(dir, true);
                Ui.Get<TabControl>(form, "tcConnections").SelectedIndex = 1;
                Application.DoEvents();
                // With the receiver tab selected, a copy to the other receiver connection is
                // refused.
                Ui.ContextMenu(form, "tsmCopyTo3");
                Assert.Equal(new[] { "Kopieren/Verschieben zwischen zwei Netzwerkverbindungen nicht möglich!" }, dialogs.Messages);

                // The handler is called with the menu item as sender, which names the target
                // connection.
                Ui.Call(form, "tsmCopyMoveTo_Click", Ui.Get<ToolStripMenuItem>(form, "tsmMoveTo1"), EventArgs.Empty);
                Assert.False(Directory.Exists(Path.Combine(remote, name)));
                // The parts moved back add up to the length of a.ts beside the sample.
                Assert.Equal(File.ReadAllBytes(Path.Combine(Path.GetDirectoryName(Ui.Ts169), "a.ts")).Length,
                    Directory.GetFiles(Path.Combine(dir, "~aufnahme"), "*.trp").Sum(f => new FileInfo(f).Length));
                Assert.Single(Ui.Get<ListView>(form, "lvFiles1").Items);
            }
        }

        [Fact]
        public void TelnetCommandsShowTheirOutput()
        {
            ReceiverSettings();
            using (Ui.Dialogs dialogs = Ui.Answer())
            using (BoxInfoForm form = new BoxInfoForm())
            {
                ComboBox cmd = Ui.Get<ComboBox>(form, "cboCmd");
                TextBox output = Ui.Get<TextBox>(form, "txtOutput");
                // The command comes from the combo box text, here one of its described entries;
                // the df output starts with its header.
                cmd.Text = "df (Freier Speicherplatz)";
                Ui.Click(form, "btnRead_Click");
                Assert.StartsWith("Filesystem", output.Text);
                cmd.Text = "echo hallo";
                Ui.Click(form, "btnRead_Click");
                Assert.Equal("hallo", output.Text.Trim());
                // A typed command is added to the combo box list after it runs.
                Assert.Contains("echo hallo", cmd.Items.Cast<string>());
                Assert.Empty(dialogs.Messages);
            }
        }
    }
}
