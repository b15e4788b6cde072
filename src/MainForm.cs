/*
 * Lists recordings from up to three configured connections, each on its own tab with its own list,
 * reached through a file-system path, FTP or a telnet shell. Loading runs LoadFiles, then
 * LoadByFs, LoadByFtp or LoadByTelnet, then ParseInfoXml, which reads a recording directory's
 * info.xml, adds a row tagged with a MediaFile and collects service names into _programs for the
 * encode and edit dialogs. Each tab's Tag holds its Connection, and lvFiles points at the selected
 * tab's list, so toolbar, keyboard and context-menu actions work on that tab's selection. Delete,
 * copy and move handle whole recording directories, including their ~aufnahme subdirectory, and
 * reload lists afterwards. Status text is stored per connection and shown only for the selected
 * tab.
 */
#region Usings
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Media;
using System.Text;
using System.Web;
using System.Windows.Forms;

using Microsoft.Win32;
#endregion
namespace FENSALIO {
    /// <summary>
    /// The constructor binds Settings.Connections[0..2] one-to-one to lvFiles1..3 and tabConn1..3,
    /// and the handlers below get the current Connection from tcConnections.SelectedTab.Tag.
    /// </summary>
    public class MainForm : Form {

        /// <summary>
        /// One comparer per list. The first ColumnClick call creates it, and MainForm_Load makes
        /// that call for column 0. It is kept so that a repeated click on the same column can flip
        /// the sort direction.
        /// </summary>
        private ListViewItemComparer _listSorter1, _listSorter2, _listSorter3;
        /// <summary>
        /// Distinct service names from every info.xml parsed so far, across all tabs and reloads.
        /// It is only ever added to here, and it is handed to EncodeForm and InfoEditForm.
        /// </summary>
        private List<string> _programs;

        /// <summary>
        /// The selected tab's list. It starts as lvFiles1 and is switched in
        /// tcConnections_SelectedIndexChanged, and delete, edit, play, copy and move act on its
        /// selection.
        /// </summary>
        private ListView lvFiles;

        /// <summary>
        /// Name of the file CopyMove is transferring, paired with the last whole-megabyte count
        /// shown for it. Ftp_Progress uses the pair to update the status at most once per megabyte.
        /// </summary>
        private string _ftpFile;
        private int _ftpMB;
        #region Designer

        /// <summary>
        /// Each of the three lists is assigned to a Connection.List in the constructor, and
        /// ParseInfoXml fills whichever list belongs to the connection being loaded.
        /// </summary>
        private ListView lvFiles1;
        private ColumnHeader colName;
        private ColumnHeader colDuration;
        private ColumnHeader colStart;
        private ToolStrip tsTools;
        private ToolStripButton tsbRefresh;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton tsbNewFile;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton tsbDelete;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel tslStatus;
        /// <summary>
        /// Row icons. ParseInfoXml picks index 0, 1 or 2 from the HD and 16:9 flags.
        /// </summary>
        private ImageList ilList;
        private ColumnHeader colCat;
        private ColumnHeader colServiceName;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton tsbSettings;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripDropDownButton tsbExtras;
        private ToolStripMenuItem tsiMediaInfo;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripButton tsbGetVideo;
        private ToolStripMenuItem tsiInfo;
        private ToolStripButton tsbEdit;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem tsiJoinFiles;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem tsiRepair;
        private ContextMenuStrip ctxList;
        private ToolStripMenuItem tsmEdit;
        private ToolStripSeparator toolStripMenuItem3;
        private ToolStripMenuItem tsmPlay;
        private ToolStripMenuItem tsmPlayVLC;
        private ToolStripMenuItem tsmPlayApp;
        private ToolStripMenuItem tsmPlayPlayer1;
        private ToolStripMenuItem tsmPlayPlayer2;
        private ToolStripMenuItem tsmPlayPlayer3;
        private ToolStripMenuItem tsmGetVideo;
        private ToolStripMenuItem tsmRepair;
        private TabControl tcConnections;
        private TabPage tabConn1;
        private TabPage tabConn2;
        private TabPage tabConn3;
        private ListView lvFiles2;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;
        private ListView lvFiles3;
        private ColumnHeader columnHeader6;
        private ColumnHeader columnHeader7;
        private ColumnHeader columnHeader8;
        private ColumnHeader columnHeader9;
        private ColumnHeader columnHeader10;
        private ToolStripSeparator toolStripMenuItem4;
        private ToolStripMenuItem tsmCopy;
        private ToolStripMenuItem tsmCopyTo1;
        private ToolStripMenuItem tsmCopyTo2;
        private ToolStripMenuItem tsmCopyTo3;
        private ToolStripMenuItem tsmMove;
        private ToolStripMenuItem tsmMoveTo1;
        private ToolStripMenuItem tsmMoveTo2;
        private ToolStripMenuItem tsmMoveTo3;
        /// <summary>
        /// Tab icons set by LoadFiles: 0 while loading, 1 for a file-system success, 2 for a
        /// network success and 3 for a failure.
        /// </summary>
        private ImageList ilTabs;
        private ToolStripMenuItem tsiTsPatch;
        private ToolStripMenuItem tsiTelnet;
        private ToolStripMenuItem tsmOpenFolder;
        private ToolStripSeparator toolStripMenuItem5;

        private System.ComponentModel.IContainer components = null;

        #endregion

        /// <summary>
        /// Settings.Load runs before the bindings below, so the bindings land on the connections it
        /// provides. At least three connections must exist.
        /// </summary>
        public MainForm() {
            InitializeComponent();
            BackColor = Common.BackgroundColor;
            Logger.SetLogfile(Application.StartupPath + @"\Log.txt");
            Logger.DeleteLogFile();
            Logger.LogLevel = LogLevel.Debug;

            // ProductVersion needs at least three dot-separated parts; a.b.c.d appends " Va.b.c"
            // to the title.
            string[] versionParts = Application.ProductVersion.Split('.');

            Text += string.Format(" V{0}.{1}.{2}", versionParts[0], versionParts[1], versionParts[2]);
            _programs = new List<string>();
            Settings.Load();

            // These bindings let LoadFiles, ParseInfoXml and the context menu go from a tab to its
            // Connection and from the Connection to its list.
            Settings.Connections[0].List = lvFiles1;
            Settings.Connections[1].List = lvFiles2;
            Settings.Connections[2].List = lvFiles3;
            tabConn1.Tag = Settings.Connections[0];
            tabConn2.Tag = Settings.Connections[1];
            tabConn3.Tag = Settings.Connections[2];
            
            lvFiles = lvFiles1;
        }

        /// <summary>
        /// The settings dialog opens before the first load when connection 1 has neither a
        /// file-system nor an FTP path, or when Settings.Converted is set. EditSettings calls
        /// CheckTabs itself on OK, so in that case the lists load twice.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e) {
            if ((Settings.Connections[0].FsPath.Length == 0 && Settings.Connections[0].FtpPath.Length == 0) || Settings.Converted) EditSettings();
            // Show makes the window visible before the loads below, which may be slow and which
            // repaint the status bar through Application.DoEvents.
            Show();
            CheckTabs();
            // Calling the column handlers directly creates each list's comparer on column 0.
            // Assigning it as ListViewItemSorter sorts by name in ascending order.
            lvFiles1_ColumnClick(null, new ColumnClickEventArgs(0));
            lvFiles2_ColumnClick(null, new ColumnClickEventArgs(0));
            lvFiles3_ColumnClick(null, new ColumnClickEventArgs(0));
        }

        /// <summary>
        /// Tab 3 is removed before tab 2, and tab 2 is added before tab 3, so the visible order
        /// stays 1, 2, 3 whichever connections are toggled. Tab 1 is reloaded on every call; tabs 2
        /// and 3 are reloaded only while their connection is active. Every reload reads from the
        /// source again, so this also serves as the refresh-all path after settings changes and
        /// after copy or move.
        /// </summary>
        private void CheckTabs() {
            if (!Settings.Connections[2].IsActive && tcConnections.TabPages.Contains(tabConn3)) tcConnections.TabPages.Remove(tabConn3);
            if (!Settings.Connections[1].IsActive && tcConnections.TabPages.Contains(tabConn2)) tcConnections.TabPages.Remove(tabConn2);
            if (Settings.Connections[1].IsActive && !tcConnections.TabPages.Contains(tabConn2)) tcConnections.TabPages.Add(tabConn2);
            if (Settings.Connections[2].IsActive && !tcConnections.TabPages.Contains(tabConn3)) tcConnections.TabPages.Add(tabConn3);
            
            tabConn1.Text = Settings.Connections[0].ToString();
            LoadFiles(tabConn1);
            if (Settings.Connections[1].IsActive) {
                tabConn2.Text = Settings.Connections[1].ToString();
                LoadFiles(tabConn2);
            }
            if (Settings.Connections[2].IsActive) {
                tabConn3.Text = Settings.Connections[2].ToString();
                LoadFiles(tabConn3);
            }
        }

        /// <summary>
        /// Returns true only when the dialog closes with OK, after the tabs have been rebuilt and
        /// reloaded.
        /// </summary>
        private bool EditSettings() {
            if (new SettingsForm().ShowDialog() == DialogResult.OK) {
                CheckTabs();
                return true;
            } else return false;
        }

        /// <summary>
        /// If the dialog set Common.DoShutdown, the main window closes instead of reloading.
        /// Otherwise the selected tab reloads only when the dialog reports NeedReload. Returns true
        /// in both cases.
        /// </summary>
        private bool NewFile() {
            EncodeForm ef = new EncodeForm(_programs);
            ef.ShowDialog();
            if (Common.DoShutdown) Close();
            else {
                if (ef.NeedReload) LoadFiles(tcConnections.SelectedTab);
            }
            return true;
        }

        /// <summary>
        /// Returns false without changes when nothing is selected, the user answers No, or no FTP
        /// connection can be opened. One FTP connection serves all selected items. A failure on one
        /// item shows a message, and the loop goes on with the next item.
        /// </summary>
        private bool DeleteFiles() {
            Connection conn = (Connection) tcConnections.SelectedTab.Tag;
            if (lvFiles.SelectedItems.Count == 0) return false;
            if (MessageBox.Show("Ausgewählte Videos löschen?", "Löschen", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return false;
            Cursor = Cursors.WaitCursor;
            // DoEvents lets the wait cursor appear before the blocking deletes start.
            Application.DoEvents();

            FtpConnection ftp = null;
            if (!conn.UseFs) {
                ftp = Common.GetFtpConnection(conn);
                if (ftp == null) {
                    Cursor = Cursors.Default;
                    return false;
                }
            }

            MediaFile mf;
            foreach (ListViewItem li in lvFiles.SelectedItems) {
                mf = (MediaFile)li.Tag;
                try {
                    // On the file system the whole recording directory, ~aufnahme included, is
                    // removed recursively.
                    if (conn.UseFs) Directory.Delete(conn.FsPath + @"\" + mf.SubDir, true);
                    else DeleteFtpDir(ftp, conn, mf.SubDir);
                } catch {
                    MessageBox.Show("Verzeichnis '" + mf.SubDir + "' konnte nicht gelöscht werden!", "Löschen", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            if (!conn.UseFs) ftp.Close();

            Cursor = Cursors.Default;
            LoadFiles(tcConnections.SelectedTab);
            return true;
        }

        /// <summary>
        /// Works by changing the working directory and leaves the FTP session in conn.FtpPath.
        /// Files go first from ~aufnahme, then from the recording directory. Next ~aufnahme is
        /// removed from inside the recording directory, and last the recording directory from its
        /// parent. Entries that are directories are never deleted one by one. Any FTP error throws
        /// to the caller.
        /// </summary>
        private void DeleteFtpDir(FtpConnection ftp, Connection conn, string subDir) {
            ftp.SetCurrentDirectory(conn.FtpPath + @"/" + subDir + @"/~aufnahme");
            List<FtpDirEntry> recFiles = ftp.Dir();
            foreach (FtpDirEntry f in recFiles) if (!f.IsDirectory) ftp.DeleteFile(f.Name);
            ftp.SetCurrentDirectory(conn.FtpPath + @"/" + subDir);
            List<FtpDirEntry> files = ftp.Dir();
            foreach (FtpDirEntry f in files) if (!f.IsDirectory) ftp.DeleteFile(f.Name);
            ftp.DeleteDirectory(@"~aufnahme");
            ftp.SetCurrentDirectory(conn.FtpPath);
            ftp.DeleteDirectory(subDir);
        }

        /// <summary>
        /// Only the first selected row is edited, even when several are selected. After OK the row
        /// is rebuilt by reloading the whole tab rather than updated in place.
        /// </summary>
        private bool EditFile() {
            if (lvFiles.SelectedItems.Count == 0) return false;
            InfoEditForm ief = new InfoEditForm((MediaFile)lvFiles.SelectedItems[0].Tag, _programs);
            if (ief.ShowDialog() == DialogResult.OK) {
                LoadFiles(tcConnections.SelectedTab);
                return true;
            } else return false;
        }

        /// <summary>
        /// Picks the loader by connection type: the file system, else telnet when UseTelnet is set,
        /// else FTP. The list is cleared first, so a failed load leaves it empty. Afterwards the
        /// first row, if any, is selected.
        /// </summary>
        private void LoadFiles(TabPage tab) {
            Connection conn = (Connection) tab.Tag;
            tab.ImageIndex = 0;
            Cursor = Cursors.WaitCursor;
            Application.DoEvents();
            conn.List.Items.Clear();
            if (conn.UseFs) {
                if (LoadByFs(tab)) tab.ImageIndex = 1; else tab.ImageIndex = 3;
            } else {
                if (conn.UseTelnet) {
                    if (LoadByTelnet(tab)) tab.ImageIndex = 2; else tab.ImageIndex = 3;
                } else {
                    if (LoadByFtp(tab)) tab.ImageIndex = 2; else tab.ImageIndex = 3;
                }
            }
            conn.List.Focus();
            if (conn.List.Items.Count > 0) conn.List.Items[0].Selected = true;
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Storing the text on the Connection keeps a background tab's status for later. The label
        /// changes only when this tab is selected; switching tabs shows the stored text through
        /// ShowStatusText.
        /// </summary>
        private void SetStatusText(TabPage tab, string text) {
            ((Connection)tab.Tag).StatusText = text;
            if (tcConnections.SelectedTab == tab) ShowStatusText(tab);
        }

        private void ShowStatusText(TabPage tab) {
            tslStatus.Text = ((Connection)tab.Tag).StatusText;
            // DoEvents repaints the label while a load or copy loop is still running on the UI
            // thread.
            Application.DoEvents();
        }

        /// <summary>
        /// Wraps s in single quotes for the remote shell and closes and reopens the quotes around
        /// each embedded quote, so a'b becomes 'a'\''b'. Null becomes ''.
        /// </summary>
        private static string ShellQuote(string s) {
            if (s == null) s = "";
            return "'" + s.Replace("'", "'\\''") + "'";
        }

        /// <summary>
        /// Logs in on port 23 with the FTP user and password, waiting for the login prompt, the
        /// password prompt and then the "# " prompt. One find lists every info.xml under FtpPath,
        /// and one cat per file returns its text, which ParseInfoXml searches directly. Returns
        /// false only when connecting or logging in fails; files that can't be parsed are simply
        /// not counted.
        /// </summary>
        private bool LoadByTelnet(TabPage tab) {
            Connection conn = (Connection)tab.Tag;

            SetStatusText(tab, "Verzeichnisstruktur wird per Telnet eingelesen...");

            TelnetConnection tc = new TelnetConnection(conn.IpAddress, 23, 30);

            if (!tc.Connect()) {
                SetStatusText(tab, "Verzeichnis kann nicht gelesen werden, keine Telnetverbindung möglich!");
                return false;
            }
            try {
                tc.WaitAndSend("ogin: ", conn.FtpUser);
                tc.WaitAndSend("word: ", conn.FtpPassword);
                tc.WaitFor("# ");
            } catch {
                SetStatusText(tab, "Verzeichnis kann nicht gelesen werden, keine Anmeldung per Telnet möglich!");
                tc.Disconnect();
                return false;
            }
            // Clearing the log before each command makes SessionLog hold only that command's echo,
            // output and prompt.
            tc.ClearSessionLog();
            tc.SendAndWait("find " + ShellQuote(conn.FtpPath) + " -name info.xml -print", "# ");
            // Removing LF and splitting on CR gives one entry per output line. Only entries
            // starting with '/' are taken as paths, which skips the echoed command and the prompt.
            string[] ret = tc.SessionLog.Replace("\n", "").Split('\r');
            tc.ClearSessionLog();
            string cmd, info, dirName;
            string[] dirParts;
            int count = 0;
            foreach (string fn in ret) {
                if (fn.StartsWith("/")) {
                    cmd = "cat " + ShellQuote(fn);
                    tc.SendAndWait(cmd, "# ");
                    info = tc.SessionLog;
                    tc.ClearSessionLog();
                    dirParts = fn.Split('/');
                    dirName = dirParts[dirParts.Length - 2];
                    Debug.WriteLine(dirName);

                    // The cat output still contains the echoed command and the prompt. GetXmlNode
                    // ignores them because it only looks for tags.
                    if (ParseInfoXml(conn, info, false, dirName)) count++;
                }
            }
            tc.Disconnect();

            SetStatusText(tab, string.Format("{0} Videos", count));
            return true;
        }

        /// <summary>
        /// Returns false when no connection can be opened, or when FtpPath can't be entered (the
        /// second case also shows ftp.LastError in a message box). Otherwise it returns true, even
        /// if some recordings fail. Directories are counted first so the status can show progress
        /// as current/total.
        /// </summary>
        private bool LoadByFtp(TabPage tab) {
            Connection conn = (Connection)tab.Tag;

            SetStatusText(tab, "Verzeichnisstruktur wird per FTP eingelesen...");
            FtpConnection ftp = Common.GetFtpConnection(conn);
            if (ftp == null) {
                Cursor = Cursors.Default;
                return false;
            }

            try {
                ftp.SetCurrentDirectory(conn.FtpPath);
            } catch {
                MessageBox.Show("Verzeichnis kann nicht gelesen werden!\nIst die Platte an den Receiver angeschlossen und bereit?\n" + ftp.LastError, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                ftp.Close();
                return false;
            }
            // Only directory entries of FtpPath count as recordings; plain files there are
            // ignored.
            List<FtpDirEntry> fdl = ftp.Dir();
            int dirCount = 0;
            foreach (FtpDirEntry fe in fdl) if (fe.IsDirectory) dirCount++;
            // count starts at 1 because it is the progress position of the directory being read,
            // so the first one shows (1/12) out of twelve.
            int count = 1;
            int loaded = 0;
            string dir;
            foreach (FtpDirEntry fe in fdl) {
                if (fe.IsDirectory) {
                    dir = fe.Name;
                    SetStatusText(tab, @"FTP Verzeichnisstruktur wird eingelesen (" + count + @"/" + dirCount + ") ...");

                    if (FtpGetInfoXml(conn, ftp, dir)) loaded++;
                    count++;
                }
            }
            ftp.Close();

            // Only the directories whose info.xml was loaded and read count as videos.
            count = loaded;
            // Twelve directories with ten readable ones give "10 Videos - 2 Videos konnten nicht
            // eingelesen werden".
            if (count != dirCount)
                SetStatusText(tab, string.Format("{0} Videos - {1} Videos konnten nicht eingelesen werden", count, (dirCount - count)));
            else
                SetStatusText(tab, string.Format("{0} Videos", dirCount));
            return true;
        }

        /// <summary>
        /// Downloads info.xml in ASCII mode to tmpinfo.xml beside the executable, overwriting the
        /// previous one, and parses it from there. A failed download is logged and returns false,
        /// so the caller counts the directory as not loaded.
        /// </summary>
        private bool FtpGetInfoXml(Connection conn, FtpConnection ftp, string dir) {
            try {
                ftp.GetFile(conn.FtpPath + @"/" + dir + @"/info.xml", Application.StartupPath + @"\tmpinfo.xml", FtpConnection.FtpFileTransferType.ASCII);
            } catch {
                Logger.Log("MAIN", LogLevel.Info, dir + "/info.xml konnte nicht geladen werden!");
                return false;
            }
            return ParseInfoXml(conn, Application.StartupPath + @"\tmpinfo.xml", true, dir);
        }

        /// <summary>
        /// Treats every subdirectory of FsPath as a recording. The status line reports readable and
        /// unreadable counts, the space used by all ~aufnahme files and the free space on the
        /// drive. Returns false only when FsPath itself can't be listed.
        /// </summary>
        private bool LoadByFs(TabPage tab) {
            Connection conn = (Connection)tab.Tag;
            string[] dirs;
            try {
                dirs = Directory.GetDirectories(conn.FsPath);
            } catch {
                SetStatusText(tab, "Zugriff auf " + conn.FsPath + " nicht möglich!");
                return false;
            }
            SetStatusText(tab, "Verzeichnisstruktur wird eingelesen...");

            int count = 0;
            int noInfoCount = 0;
            long fileSize = 0;
            foreach (string dir in dirs) {
                string[] dirParts = Path.GetFileName(dir).Split('\\');
                string dirName = dirParts[dirParts.Length-1];
                try {
                    // Sizes are summed before parsing. A directory without ~aufnahme therefore
                    // throws here and counts as unreadable without its info.xml being parsed,
                    // while a directory whose info.xml fails still adds its sizes.
                    foreach (FileInfo fi in new DirectoryInfo(dir + @"\~aufnahme").GetFiles("*.*")) fileSize += fi.Length;
                    if (ParseInfoXml(conn, dir + @"\info.xml", true, dirName)) count++; else noInfoCount++;
                } catch { noInfoCount++; }
            }
            // Free space stays 0 when the drive root can't be queried, so the status shows zero
            // instead of the load failing.
            long freeBytesAvailable = 0;
            try {
                DriveInfo di = new DriveInfo(Path.GetPathRoot(conn.FsPath));
                freeBytesAvailable = di.TotalFreeSpace;
            } catch {};
            
            // Sizes are shown in GB with two decimals through Common.ONE_GB. The unreadable part
            // appears only when noInfoCount is above zero.
            SetStatusText(tab, string.Format("{0} Videos{1}  -  Belegter Speicher: {2:N2} GB  -  Freier Speicher: {3:N2} GB",
                count,
                noInfoCount > 0 ? " ("+noInfoCount.ToString()+" nicht einlesbar)" : "",
                (decimal)fileSize / Common.ONE_GB,
                (decimal)freeBytesAvailable / Common.ONE_GB));
            return true;
        }

        /// <summary>
        /// Takes either a file path, read as UTF-8 when isFile is set, or the XML text itself, as
        /// telnet supplies it. On success it adds one row to conn.List tagged with the MediaFile
        /// and records the service name. On any exception it logs and returns false.
        /// </summary>
        private bool ParseInfoXml(Connection conn, string xmlOrFilename, bool isFile, string dir) {
            string xml = "";
            try {
                if (isFile) {
                    StreamReader sr = new StreamReader(xmlOrFilename, Encoding.UTF8);
                    xml = sr.ReadToEnd();
                    sr.Close();
                } else 
                    xml = xmlOrFilename;
                // Any missing or malformed field throws and is logged below, so that recording
                // gets no list entry and is not counted. DateTime.Parse("") and int.Parse("") both
                // throw.
                MediaFile mf = new MediaFile();
                mf.SubDir = dir;
                mf.Title = GetXmlNode(xml, "Title");
                mf.ListText = GetXmlNode(xml, "ListText");
                mf.DetailedText = GetXmlNode(xml, "DetailedText");
                mf.Fmt16to9 = GetXmlNode(xml, "F16to9") == "true";
                mf.FmtHd = GetXmlNode(xml, "HD") == "true";
                mf.StartTime = DateTime.Parse(GetXmlNode(xml, "Start"));
                mf.EndTime = DateTime.Parse(GetXmlNode(xml, "End"));
                mf.PlayPosition = DateTime.Parse(GetXmlNode(xml, "PlayPosition"));
                mf.Topic = GetXmlNode(xml, "KathreinTopic");
                mf.ServiceName = GetXmlNode(xml, "ServiceName");
                mf.Audio = GetXmlNode(xml, "Audio");
                mf.ChildrenLock = GetXmlNode(xml, "ChildrenLock") == "true";

                // The duration is End minus Start as TimeSpan text, so a 90-minute recording shows
                // 01:30:00.
                TimeSpan ts = mf.EndTime - mf.StartTime;
                string[] si = new string[5];
                // The name column holds the title, followed by " - " and the list text when that
                // isn't empty.
                si[0] = mf.Title + (mf.ListText.Length > 0 ? " - " + mf.ListText : "");
                si[1] = mf.StartTime.ToString();
                si[2] = ts.ToString();
                // Topic must be an integer index into Common.Categories. A non-number or an
                // out-of-range index throws, and the recording is skipped.
                si[3] = Common.Categories[int.Parse(mf.Topic)];
                si[4] = mf.ServiceName;
                // HD wins over 16:9, and anything else gets the third image, so a recording
                // flagged both HD and 16:9 gets icon 0.
                ListViewItem li = new ListViewItem(si, mf.FmtHd ? 0 : (mf.Fmt16to9 ? 1 : 2));
                li.Tag = mf;

                if (mf.ChildrenLock) li.BackColor = Color.LemonChiffon;

                conn.List.Items.Add(li);
                // Each service name is added once, however many recordings or tabs contain it.
                if (!_programs.Contains(mf.ServiceName)) _programs.Add(mf.ServiceName);
                return true;
            } catch (Exception e) {
                Logger.Log("MAIN", LogLevel.Info, "info.xml (" + dir + ") konnte nicht eingelesen werden\n" + e.Message + "\n" + e.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Finds the first "&lt;tag&gt;" and the first "&lt;/tag&gt;" by plain text search, so a
        /// tag with attributes or inner whitespace isn't matched and yields "". The text between is
        /// HTML-decoded, and any &amp;apos; left after decoding becomes a quote. In
        /// &lt;Title&gt;A&amp;amp;B&lt;/Title&gt;, tagOpen is 0, content starts at 0+5+2=7,
        /// tagClose is 14 and the length is 14-0-7=7, giving A&amp;amp;B, which decodes to A&amp;B.
        /// </summary>
        private string GetXmlNode(string xml, string nodeTag) {
            int tagOpen = xml.IndexOf("<" + nodeTag + ">");
            int tagClose = xml.IndexOf("</" + nodeTag + ">");
            if (tagOpen >= 0 && tagClose >= 0) 
                return HttpUtility.HtmlDecode(xml.Substring(tagOpen + nodeTag.Length + 2, tagClose - tagOpen - (nodeTag.Length + 2))).Replace("&apos;", "'");
            else
                return "";
        }

        #region Ctl Events

        /// <summary>
        /// The first call creates the comparer, and assigning it sorts the list. Later calls set
        /// Column, which flips the direction when the same column is clicked again and resets to
        /// ascending for a new column, and then sort again.
        /// </summary>
        private void lvFiles1_ColumnClick(object sender, ColumnClickEventArgs e) {
            // Create a comparer.
            if (_listSorter1 == null)
            {
                _listSorter1 = new ListViewItemComparer(lvFiles1, e.Column);

                // Set the ListViewItemSorter property to a new ListViewItemComparer
                // object.
                lvFiles1.ListViewItemSorter = _listSorter1;
            } else
	        {
                _listSorter1.Column = e.Column;
                lvFiles1.Sort();
	        }            
        }

        /// <summary>
        /// Same steps as lvFiles1_ColumnClick, for the second tab's list and comparer.
        /// </summary>
        private void lvFiles2_ColumnClick(object sender, ColumnClickEventArgs e) {
            // Create a comparer.
            if (_listSorter2 == null)
            {
                _listSorter2 = new ListViewItemComparer(lvFiles2, e.Column);

                // Set the ListViewItemSorter property to a new ListViewItemComparer
                // object.
                lvFiles2.ListViewItemSorter = _listSorter2;
            } else
	        {
                _listSorter2.Column = e.Column;
                lvFiles2.Sort();
	        }            
        }

        /// <summary>
        /// Same steps as lvFiles1_ColumnClick, for the third tab's list and comparer.
        /// </summary>
        private void lvFiles3_ColumnClick(object sender, ColumnClickEventArgs e) {
            // Create a comparer.
            if (_listSorter3 == null)
            {
                _listSorter3 = new ListViewItemComparer(lvFiles3, e.Column);

                // Set the ListViewItemSorter property to a new ListViewItemComparer
                // object.
                lvFiles3.ListViewItemSorter = _listSorter3;
            } else
	        {
                _listSorter3.Column = e.Column;
                lvFiles3.Sort();
	        }            
        }

        /// <summary>
        /// All three lists share this handler. Delete and Enter act on lvFiles, the selected tab's
        /// list, and are marked handled.
        /// </summary>
        private void lvFiles_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Delete) {
                e.Handled = true;
                DeleteFiles();
            }
            if (e.KeyCode == Keys.Enter) {
                e.Handled = true;
                EditFile();
            }
        }

        #region Toolstrips

        /// <summary>
        /// One handler serves every toolbar button, dispatched by item identity. Loading a video
        /// needs exactly one selected row.
        /// </summary>
        private void tsTools_ItemClicked(object sender, ToolStripItemClickedEventArgs e) {
            if (e.ClickedItem == tsbSettings) EditSettings();
            if (e.ClickedItem == tsbNewFile) NewFile();
            if (e.ClickedItem == tsbGetVideo) {
                if (lvFiles.SelectedItems.Count == 1) 
                    new GetVideoForm((MediaFile)lvFiles.SelectedItems[0].Tag).ShowDialog();
                else
                    MessageBox.Show("Wählen Sie ein zu ladendes Video!", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            if (e.ClickedItem == tsbEdit) EditFile();
            if (e.ClickedItem == tsbDelete) DeleteFiles();
            // Refresh reloads only the selected tab.
            if (e.ClickedItem == tsbRefresh) LoadFiles(tcConnections.SelectedTab);
        }

        /// <summary>
        /// Repair is offered only for file-system connections, checked again each time the menu
        /// opens.
        /// </summary>
        private void tsbExtras_DropDownOpening(object sender, EventArgs e) {
            tsiRepair.Enabled = ((Connection)tcConnections.SelectedTab.Tag).UseFs;
        }

        private void tsiMediaInfo_Click(object sender, EventArgs e) {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.CheckFileExists = true;
            ofd.Filter = "Videodateien|*.avi;*.mpeg;*.mpg;*.wmv;*.mkv;*.m2t;*.ts;*.trp;*.divx;*.flv;*.ifo;*.evo|Alle Dateien|*.*";
            if (ofd.ShowDialog() == DialogResult.Cancel) return;
            new MediaInfoForm(ofd.FileName).ShowDialog();
        }

        private void tsiJoinFiles_Click(object sender, EventArgs e) {
            new JoinFilesForm().ShowDialog();
        }

        private void tsiRepair_Click(object sender, EventArgs e) {
            // RepairForm gets an empty path here, while the context-menu repair passes the
            // selected recording's directory. OK reloads the selected tab.
            if (new RepairForm("").ShowDialog() == DialogResult.OK) LoadFiles(tcConnections.SelectedTab);
        }

        private void tsiTsPatch_Click(object sender, EventArgs e) {
            new TsPatcherForm().ShowDialog();
        }

        private void tsiTelnet_Click(object sender, EventArgs e) {
            new BoxInfoForm().ShowDialog();
        }

        private void tsiInfo_Click(object sender, EventArgs e) {
            new AboutForm().ShowDialog();
        }

        #endregion

        private void lvFiles_ItemActivate(object sender, EventArgs e) {
            EditFile();
        }        
        #endregion

        #region ContextMenu

        private void tsmEdit_Click(object sender, EventArgs e) {
            EditFile();
        }

        /// <summary>
        /// Exactly one selected row is required.
        /// </summary>
        private void tsmGetVideo_Click(object sender, EventArgs e) {
            if (lvFiles.SelectedItems.Count != 1) return;
            new GetVideoForm((MediaFile)lvFiles.SelectedItems[0].Tag).ShowDialog();
        }

        /// <summary>
        /// The path is built from FsPath with backslashes, so it only fits file-system connections.
        /// ctxList_Opening enables this item only there.
        /// </summary>
        private void tsmRepair_Click(object sender, EventArgs e) {
            if (lvFiles.SelectedItems.Count != 1) return;
            Connection conn = (Connection)tcConnections.SelectedTab.Tag;
            MediaFile mf = (MediaFile)lvFiles.SelectedItems[0].Tag;
            string subDir = conn.FsPath + @"\" + mf.SubDir;
            if (new RepairForm(subDir).ShowDialog() == DialogResult.OK) LoadFiles(tcConnections.SelectedTab);
        }

        /// <summary>
        /// Writes every .trp part from the recording's ~aufnahme directory, sorted by name, into
        /// play.m3u beside the executable, overwriting it each time, and then starts a player on
        /// it. Nothing starts when there are no parts.
        /// </summary>
        private void tsmPlayPlayer_Click(object sender, EventArgs e) {
            if (lvFiles.SelectedItems.Count != 1) return;

            Connection conn = (Connection)tcConnections.SelectedTab.Tag;
            MediaFile mf = (MediaFile)lvFiles.SelectedItems[0].Tag;
            // Built with Path.Combine, because the paths go to other programs.
            string subDir = Path.Combine(Path.Combine(conn.FsPath, mf.SubDir), "~aufnahme");
            string[] parts = Directory.GetFiles(subDir, "*.trp");
            Array.Sort<string>(parts);
            if (parts.Length == 0) return;
            string playListName = Path.Combine(Application.StartupPath, "play.m3u");
            StreamWriter sw = new StreamWriter(playListName, false, Encoding.Default);
            foreach (string s in parts) sw.WriteLine(s);
            sw.Close();

            // The clicked entry chooses the program: tsmPlayVLC uses the executable under
            // Settings.VlcPath, the three player entries use their configured path and options,
            // and tsmPlayApp sets neither.
            string playPath = "", playOptions = "", tmpfile = "";
            if (sender == tsmPlayVLC) {
                playPath = Settings.VlcPath + @"\vlc.exe";
                tmpfile = playListName;
            }
            if (sender == tsmPlayApp) {
                tmpfile = playListName;
            }
            if (sender == tsmPlayPlayer1) {
                playPath = Settings.PlayerPath1;
                playOptions = Settings.PlayerOptions1;
                tmpfile = playListName;
            }
            if (sender == tsmPlayPlayer2) {
                playPath = Settings.PlayerPath2;
                playOptions = Settings.PlayerOptions2;
                tmpfile = playListName;
            }
            if (sender == tsmPlayPlayer3) {
                playPath = Settings.PlayerPath3;
                playOptions = Settings.PlayerOptions3;
                tmpfile = playListName;
            }
            // With neither a path nor options, the playlist itself is started, and the shell opens
            // it with its associated program. This covers tsmPlayApp and any player whose path and
            // options are both empty. Otherwise the quoted playlist goes after the options, so
            // options -f give -f "...\play.m3u".
            if (playPath.Length == 0 && playOptions.Length == 0) {
                Process.Start(tmpfile);
            } else
                Process.Start(playPath, playOptions.Trim().Length > 0 ? playOptions + " \"" + tmpfile + "\"" : "\"" + tmpfile + "\"");
        }

        /// <summary>
        /// Cancels the menu when nothing is selected. Play, repair and open folder need one row on
        /// a file-system connection, edit and get video need one row, and copy and move need any
        /// selection.
        /// </summary>
        private void ctxList_Opening(object sender, CancelEventArgs e) {
            if (lvFiles.SelectedItems.Count == 0) {
                e.Cancel = true;
                return;
            }
            Connection conn = (Connection) tcConnections.SelectedTab.Tag;
            tsmPlay.Enabled = tsmRepair.Enabled = tsmOpenFolder.Enabled = lvFiles.SelectedItems.Count == 1 && conn.UseFs;
            tsmEdit.Enabled = tsmGetVideo.Enabled = lvFiles.SelectedItems.Count == 1;
            tsmCopy.Enabled = tsmMove.Enabled = lvFiles.SelectedItems.Count >= 1;
            
            // Each player entry shows only when its description is configured.
            tsmPlayPlayer1.Visible = Settings.PlayerDesc1.Length > 0;
            tsmPlayPlayer1.Text = "Wiedergabe mit " + Settings.PlayerDesc1;
            tsmPlayPlayer2.Visible = Settings.PlayerDesc2.Length > 0;
            tsmPlayPlayer2.Text = "Wiedergabe mit " + Settings.PlayerDesc2;
            tsmPlayPlayer3.Visible = Settings.PlayerDesc3.Length > 0;
            tsmPlayPlayer3.Text = "Wiedergabe mit " + Settings.PlayerDesc3;

            // Copy and move targets hide the current tab and inactive connections. Each item's Tag
            // carries the target Connection that tsmCopyMoveTo_Click reads.
            tsmCopyTo1.Visible = tsmMoveTo1.Visible = lvFiles != lvFiles1 && Settings.Connections[0].IsActive;
            tsmCopyTo2.Visible = tsmMoveTo2.Visible = lvFiles != lvFiles2 && Settings.Connections[1].IsActive;
            tsmCopyTo3.Visible = tsmMoveTo3.Visible = lvFiles != lvFiles3 && Settings.Connections[2].IsActive;

            tsmCopyTo1.Text = tsmMoveTo1.Text = tabConn1.Text;
            tsmCopyTo2.Text = tsmMoveTo2.Text = tabConn2.Text;
            tsmCopyTo3.Text = tsmMoveTo3.Text = tabConn3.Text;
            tsmCopyTo1.Tag = tsmMoveTo1.Tag = Settings.Connections[0];
            tsmCopyTo2.Tag = tsmMoveTo2.Tag = Settings.Connections[1];
            tsmCopyTo3.Tag = tsmMoveTo3.Tag = Settings.Connections[2];
        }
        #endregion

        /// <summary>
        /// Keeps lvFiles and Settings.CurrentConnection in step with the selected tab, and shows
        /// that tab's stored status.
        /// </summary>
        private void tcConnections_SelectedIndexChanged(object sender, EventArgs e) {
            lvFiles = ((Connection)tcConnections.SelectedTab.Tag).List;
            Settings.CurrentConnection = ((Connection)tcConnections.SelectedTab.Tag); 
            lvFiles.Focus();
            ShowStatusText(tcConnections.SelectedTab);
        }

        /// <summary>
        /// Opens the recording's directory through the shell. The item is enabled only for one row
        /// on a file-system connection.
        /// </summary>
        private void tsmOpenFolder_Click(object sender, EventArgs e) {
            Connection conn = ((Connection)tcConnections.SelectedTab.Tag);
            ListViewItem li = lvFiles.SelectedItems[0];
            MediaFile mf = (MediaFile)li.Tag;
            Process.Start(conn.FsPath + @"\" + mf.SubDir);
        }

        /// <summary>
        /// Copying between two network connections is refused, which matches CopyMove holding only
        /// one FTP connection. Move or copy is decided by the prefix of the clicked item's Name.
        /// Afterwards the status label is restored, and CheckTabs reloads every active tab, source
        /// and target included.
        /// </summary>
        private void tsmCopyMoveTo_Click(object sender, EventArgs e) {
            Connection source = (Connection)tcConnections.SelectedTab.Tag;
            Connection target = (Connection)((ToolStripMenuItem)sender).Tag;
            if (!source.UseFs && !target.UseFs) {
                MessageBox.Show("Kopieren/Verschieben zwischen zwei Netzwerkverbindungen nicht möglich!", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            bool move = ((ToolStripMenuItem)sender).Name.StartsWith("tsmMove");
            Cursor = Cursors.WaitCursor;
            Application.DoEvents();
            string origStatusText = tslStatus.Text;
            foreach (ListViewItem li in lvFiles.SelectedItems) {
                MediaFile mf = (MediaFile)li.Tag;
                CopyMove(source, target, mf, move);
            }
            tslStatus.Text = origStatusText;
            CheckTabs();
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Copies the recording directory's top-level files and then its ~aufnahme files into a
        /// same-named directory on the target, creating both directories first. File-system pairs
        /// use File.Copy with overwrite; file system to FTP uploads and FTP to file system
        /// downloads, both in binary mode. For a move, the source is deleted only after every
        /// transfer; an exception skips the delete, and finally still closes the connection.
        /// </summary>
        private void CopyMove(Connection source, Connection target, MediaFile mf, bool move) {
            string sFullPath;
            if (source.UseFs)
                sFullPath = source.FsPath + @"\" + mf.SubDir;
            else
                sFullPath = source.FtpPath + @"/" + mf.SubDir;

            string tFullPath;
            if (target.UseFs)
                tFullPath = target.FsPath + @"\" + mf.SubDir;
            else
                tFullPath = target.FtpPath + @"/" + mf.SubDir;

            FtpConnection ftp = null;
            // Only one side is FTP at this point, so ftp is that side's connection.
            if (!source.UseFs) ftp = Common.GetFtpConnection(source);
            if (!target.UseFs) ftp = Common.GetFtpConnection(target);
            try {
                if (target.UseFs) {
                    Directory.CreateDirectory(tFullPath);
                    Directory.CreateDirectory(tFullPath + @"\~aufnahme");
                } else {
                    // MakeDir errors are ignored, so an existing target directory is reused.
                    try { ftp.MakeDir(tFullPath); } catch { }
                    try { ftp.MakeDir(tFullPath + @"/~aufnahme"); } catch { }
                }
                if (ftp != null) ftp.Progress += new FtpConnection.ProgressDelegate(Ftp_Progress);

                string[] files;
                if (source.UseFs) {
                    files = Directory.GetFiles(sFullPath);
                } else {
                    ftp.SetCurrentDirectory(sFullPath);
                    files = ftp.GetFilelist();
                }

                // Uploads are sent under bare file names, so the FTP working directory is set to
                // the target first. Downloads name the file relative to the current source
                // directory.
                if (!target.UseFs) ftp.SetCurrentDirectory(tFullPath);

                foreach (string file in files) {
                    string fn = Path.GetFileName(file);
                    if (source.UseFs && target.UseFs) {
                        SetStatusText(tcConnections.SelectedTab, "Kopiere " + fn);
                        File.Copy(file, tFullPath + @"\" + fn, true);
                    }
                    if (source.UseFs && !target.UseFs) {
                        SetFtpStatus(fn);
                        ftp.SendFile(file, fn, FtpConnection.FtpFileTransferType.Binary);
                    }
                    if (!source.UseFs && target.UseFs) {
                        SetFtpStatus(fn);
                        ftp.GetFile(fn, tFullPath + @"\" + fn, FtpConnection.FtpFileTransferType.Binary);
                    }
                }

                // Second pass over the same three cases, for the ~aufnahme subdirectory.
                if (source.UseFs) {
                    files = Directory.GetFiles(sFullPath + @"\~aufnahme");
                } else {
                    ftp.SetCurrentDirectory(sFullPath + @"/~aufnahme");
                    files = ftp.GetFilelist();
                }

                if (!target.UseFs) ftp.SetCurrentDirectory(tFullPath + @"/~aufnahme");

                foreach (string file in files) {
                    string fn = Path.GetFileName(file);
                    if (source.UseFs && target.UseFs) {
                        SetStatusText(tcConnections.SelectedTab, "Kopiere " + fn);
                        File.Copy(file, tFullPath + @"\~aufnahme\" + fn, true);
                    }
                    if (source.UseFs && !target.UseFs) {
                        SetFtpStatus(fn);
                        ftp.SendFile(file, fn, FtpConnection.FtpFileTransferType.Binary);
                    }
                    if (!source.UseFs && target.UseFs) {
                        SetFtpStatus(fn);
                        ftp.GetFile(fn, tFullPath + @"\~aufnahme\" + fn, FtpConnection.FtpFileTransferType.Binary);
                    }
                }
                if (move) {
                    if (source.UseFs) Directory.Delete(sFullPath, true);
                    else DeleteFtpDir(ftp, source, mf.SubDir);
                }
            } finally {
                if (ftp != null) ftp.Close();
            }
        }

        /// <summary>
        /// Resetting the counter to -1 makes the first progress callback, at 0 MB, already show the
        /// new file.
        /// </summary>
        private void SetFtpStatus(string file) {
            _ftpFile = file;
            _ftpMB = -1;
        }
        /// <summary>
        /// Integer division drops partial megabytes, and the label changes only when the
        /// whole-megabyte count changes, so every callback within the same megabyte shares one
        /// update.
        /// </summary>
        void Ftp_Progress(int countBytes) {
            int countMB = countBytes / (int)Common.ONE_MB;
            if (countMB == _ftpMB) return;
            _ftpMB = countMB;
            SetStatusText(tcConnections.SelectedTab, string.Format("Übertrage {0} ({1} MB)", _ftpFile, _ftpMB));
        }

        #region Designer

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing) {
            // Disposes the designer's component container, which holds the image lists and the
            // context menu.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.lvFiles1 = new System.Windows.Forms.ListView();
            this.colName = new System.Windows.Forms.ColumnHeader();
            this.colStart = new System.Windows.Forms.ColumnHeader();
            this.colDuration = new System.Windows.Forms.ColumnHeader();
            this.colCat = new System.Windows.Forms.ColumnHeader();
            this.colServiceName = new System.Windows.Forms.ColumnHeader();
            this.ctxList = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmGetVideo = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmRepair = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmPlay = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmPlayVLC = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmPlayApp = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmPlayPlayer1 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmPlayPlayer2 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmPlayPlayer3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmCopyTo1 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmCopyTo2 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmCopyTo3 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmMove = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmMoveTo1 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmMoveTo2 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmMoveTo3 = new System.Windows.Forms.ToolStripMenuItem();
            this.ilList = new System.Windows.Forms.ImageList(this.components);
            this.tsTools = new System.Windows.Forms.ToolStrip();
            this.tsbRefresh = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbNewFile = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbGetVideo = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbEdit = new System.Windows.Forms.ToolStripButton();
            this.tsbDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbExtras = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsiMediaInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsiJoinFiles = new System.Windows.Forms.ToolStripMenuItem();
            this.tsiRepair = new System.Windows.Forms.ToolStripMenuItem();
            this.tsiTsPatch = new System.Windows.Forms.ToolStripMenuItem();
            this.tsiTelnet = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsiInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbSettings = new System.Windows.Forms.ToolStripButton();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.tslStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.tcConnections = new System.Windows.Forms.TabControl();
            this.tabConn1 = new System.Windows.Forms.TabPage();
            this.tabConn2 = new System.Windows.Forms.TabPage();
            this.lvFiles2 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.tabConn3 = new System.Windows.Forms.TabPage();
            this.lvFiles3 = new System.Windows.Forms.ListView();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
            this.ilTabs = new System.Windows.Forms.ImageList(this.components);
            this.tsmOpenFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
            this.ctxList.SuspendLayout();
            this.tsTools.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.tcConnections.SuspendLayout();
            this.tabConn1.SuspendLayout();
            this.tabConn2.SuspendLayout();
            this.tabConn3.SuspendLayout();
            this.SuspendLayout();
            // 
            // lvFiles1
            // 
            this.lvFiles1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvFiles1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvFiles1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colName,
            this.colStart,
            this.colDuration,
            this.colCat,
            this.colServiceName});
            this.lvFiles1.ContextMenuStrip = this.ctxList;
            this.lvFiles1.FullRowSelect = true;
            this.lvFiles1.HideSelection = false;
            this.lvFiles1.Location = new System.Drawing.Point(0, 0);
            this.lvFiles1.Margin = new System.Windows.Forms.Padding(0);
            this.lvFiles1.Name = "lvFiles1";
            this.lvFiles1.ShowItemToolTips = true;
            this.lvFiles1.Size = new System.Drawing.Size(784, 463);
            this.lvFiles1.SmallImageList = this.ilList;
            this.lvFiles1.TabIndex = 0;
            this.lvFiles1.UseCompatibleStateImageBehavior = false;
            this.lvFiles1.View = System.Windows.Forms.View.Details;
            this.lvFiles1.ItemActivate += new System.EventHandler(this.lvFiles_ItemActivate);
            this.lvFiles1.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvFiles1_ColumnClick);
            this.lvFiles1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvFiles_KeyDown);
            // 
            // colName
            // 
            this.colName.Text = "Name";
            this.colName.Width = 340;
            // 
            // colStart
            // 
            this.colStart.Text = "Start";
            this.colStart.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.colStart.Width = 115;
            // 
            // colDuration
            // 
            this.colDuration.Text = "Dauer";
            this.colDuration.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.colDuration.Width = 55;
            // 
            // colCat
            // 
            this.colCat.Text = "Kategorie";
            this.colCat.Width = 120;
            // 
            // colServiceName
            // 
            this.colServiceName.Text = "Programm";
            this.colServiceName.Width = 120;
            // 
            // ctxList
            // 
            this.ctxList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmEdit,
            this.tsmGetVideo,
            this.tsmRepair,
            this.toolStripMenuItem3,
            this.tsmPlay,
            this.toolStripMenuItem4,
            this.tsmOpenFolder,
            this.toolStripMenuItem5,
            this.tsmCopy,
            this.tsmMove});
            this.ctxList.Name = "ctxList";
            this.ctxList.Size = new System.Drawing.Size(170, 198);
            this.ctxList.Opening += new System.ComponentModel.CancelEventHandler(this.ctxList_Opening);
            // 
            // tsmEdit
            // 
            this.tsmEdit.Image = ((System.Drawing.Image)(resources.GetObject("tsmEdit.Image")));
            this.tsmEdit.Name = "tsmEdit";
            this.tsmEdit.Size = new System.Drawing.Size(169, 22);
            this.tsmEdit.Text = "Bearbeiten...";
            this.tsmEdit.Click += new System.EventHandler(this.tsmEdit_Click);
            // 
            // tsmGetVideo
            // 
            this.tsmGetVideo.Image = ((System.Drawing.Image)(resources.GetObject("tsmGetVideo.Image")));
            this.tsmGetVideo.Name = "tsmGetVideo";
            this.tsmGetVideo.Size = new System.Drawing.Size(169, 22);
            this.tsmGetVideo.Text = "Video laden...";
            this.tsmGetVideo.Click += new System.EventHandler(this.tsmGetVideo_Click);
            // 
            // tsmRepair
            // 
            this.tsmRepair.Image = ((System.Drawing.Image)(resources.GetObject("tsmRepair.Image")));
            this.tsmRepair.Name = "tsmRepair";
            this.tsmRepair.Size = new System.Drawing.Size(169, 22);
            this.tsmRepair.Text = "Reparieren...";
            this.tsmRepair.Click += new System.EventHandler(this.tsmRepair_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(166, 6);
            // 
            // tsmPlay
            // 
            this.tsmPlay.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmPlayVLC,
            this.tsmPlayApp,
            this.tsmPlayPlayer1,
            this.tsmPlayPlayer2,
            this.tsmPlayPlayer3});
            this.tsmPlay.Image = ((System.Drawing.Image)(resources.GetObject("tsmPlay.Image")));
            this.tsmPlay.Name = "tsmPlay";
            this.tsmPlay.Size = new System.Drawing.Size(169, 22);
            this.tsmPlay.Text = "Wiedergabe";
            // 
            // tsmPlayVLC
            // 
            this.tsmPlayVLC.Image = ((System.Drawing.Image)(resources.GetObject("tsmPlayVLC.Image")));
            this.tsmPlayVLC.Name = "tsmPlayVLC";
            this.tsmPlayVLC.Size = new System.Drawing.Size(280, 22);
            this.tsmPlayVLC.Text = "Wiedergabe mit VLC media Player";
            this.tsmPlayVLC.Click += new System.EventHandler(this.tsmPlayPlayer_Click);
            // 
            // tsmPlayApp
            // 
            this.tsmPlayApp.Image = ((System.Drawing.Image)(resources.GetObject("tsmPlayApp.Image")));
            this.tsmPlayApp.Name = "tsmPlayApp";
            this.tsmPlayApp.Size = new System.Drawing.Size(280, 22);
            this.tsmPlayApp.Text = "Wiedergabe mit verknüpfter Anwendung";
            this.tsmPlayApp.Click += new System.EventHandler(this.tsmPlayPlayer_Click);
            // 
            // tsmPlayPlayer1
            // 
            this.tsmPlayPlayer1.Image = ((System.Drawing.Image)(resources.GetObject("tsmPlayPlayer1.Image")));
            this.tsmPlayPlayer1.Name = "tsmPlayPlayer1";
            this.tsmPlayPlayer1.Size = new System.Drawing.Size(280, 22);
            this.tsmPlayPlayer1.Text = "Wiedergabe mit @1";
            this.tsmPlayPlayer1.Click += new System.EventHandler(this.tsmPlayPlayer_Click);
            // 
            // tsmPlayPlayer2
            // 
            this.tsmPlayPlayer2.Image = ((System.Drawing.Image)(resources.GetObject("tsmPlayPlayer2.Image")));
            this.tsmPlayPlayer2.Name = "tsmPlayPlayer2";
            this.tsmPlayPlayer2.Size = new System.Drawing.Size(280, 22);
            this.tsmPlayPlayer2.Text = "Wiedergabe mit @2";
            this.tsmPlayPlayer2.Click += new System.EventHandler(this.tsmPlayPlayer_Click);
            // 
            // tsmPlayPlayer3
            // 
            this.tsmPlayPlayer3.Image = ((System.Drawing.Image)(resources.GetObject("tsmPlayPlayer3.Image")));
            this.tsmPlayPlayer3.Name = "tsmPlayPlayer3";
            this.tsmPlayPlayer3.Size = new System.Drawing.Size(280, 22);
            this.tsmPlayPlayer3.Text = "Wiedergabe mit @3";
            this.tsmPlayPlayer3.Click += new System.EventHandler(this.tsmPlayPlayer_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(166, 6);
            // 
            // tsmCopy
            // 
            this.tsmCopy.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmCopyTo1,
            this.tsmCopyTo2,
            this.tsmCopyTo3});
            this.tsmCopy.Image = ((System.Drawing.Image)(resources.GetObject("tsmCopy.Image")));
            this.tsmCopy.Name = "tsmCopy";
            this.tsmCopy.Size = new System.Drawing.Size(169, 22);
            this.tsmCopy.Text = "Kopieren nach";
            // 
            // tsmCopyTo1
            // 
            this.tsmCopyTo1.Name = "tsmCopyTo1";
            this.tsmCopyTo1.Size = new System.Drawing.Size(148, 22);
            this.tsmCopyTo1.Text = "Verbindung 1";
            this.tsmCopyTo1.Click += new System.EventHandler(this.tsmCopyMoveTo_Click);
            // 
            // tsmCopyTo2
            // 
            this.tsmCopyTo2.Name = "tsmCopyTo2";
            this.tsmCopyTo2.Size = new System.Drawing.Size(148, 22);
            this.tsmCopyTo2.Text = "Verbindung 2";
            this.tsmCopyTo2.Click += new System.EventHandler(this.tsmCopyMoveTo_Click);
            // 
            // tsmCopyTo3
            // 
            this.tsmCopyTo3.Name = "tsmCopyTo3";
            this.tsmCopyTo3.Size = new System.Drawing.Size(148, 22);
            this.tsmCopyTo3.Text = "Verbindung 3";
            this.tsmCopyTo3.Click += new System.EventHandler(this.tsmCopyMoveTo_Click);
            // 
            // tsmMove
            // 
            this.tsmMove.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmMoveTo1,
            this.tsmMoveTo2,
            this.tsmMoveTo3});
            this.tsmMove.Image = ((System.Drawing.Image)(resources.GetObject("tsmMove.Image")));
            this.tsmMove.Name = "tsmMove";
            this.tsmMove.Size = new System.Drawing.Size(169, 22);
            this.tsmMove.Text = "Verschieben nach";
            // 
            // tsmMoveTo1
            // 
            this.tsmMoveTo1.Name = "tsmMoveTo1";
            this.tsmMoveTo1.Size = new System.Drawing.Size(148, 22);
            this.tsmMoveTo1.Text = "Verbindung 1";
            this.tsmMoveTo1.Click += new System.EventHandler(this.tsmCopyMoveTo_Click);
            // 
            // tsmMoveTo2
            // 
            this.tsmMoveTo2.Name = "tsmMoveTo2";
            this.tsmMoveTo2.Size = new System.Drawing.Size(148, 22);
            this.tsmMoveTo2.Text = "Verbindung 2";
            this.tsmMoveTo2.Click += new System.EventHandler(this.tsmCopyMoveTo_Click);
            // 
            // tsmMoveTo3
            // 
            this.tsmMoveTo3.Name = "tsmMoveTo3";
            this.tsmMoveTo3.Size = new System.Drawing.Size(148, 22);
            this.tsmMoveTo3.Text = "Verbindung 3";
            this.tsmMoveTo3.Click += new System.EventHandler(this.tsmCopyMoveTo_Click);
            // 
            // ilList
            // 
            this.ilList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilList.ImageStream")));
            this.ilList.TransparentColor = System.Drawing.Color.Transparent;
            this.ilList.Images.SetKeyName(0, "hd.ico");
            this.ilList.Images.SetKeyName(1, "f169.ico");
            this.ilList.Images.SetKeyName(2, "f43.ico");
            this.ilList.Images.SetKeyName(3, "hourglass.ico");
            this.ilList.Images.SetKeyName(4, "folder.ico");
            this.ilList.Images.SetKeyName(5, "folder_network.ico");
            // 
            // tsTools
            // 
            this.tsTools.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbRefresh,
            this.toolStripSeparator1,
            this.tsbNewFile,
            this.toolStripSeparator5,
            this.tsbGetVideo,
            this.toolStripSeparator2,
            this.tsbEdit,
            this.tsbDelete,
            this.toolStripSeparator3,
            this.tsbExtras,
            this.toolStripSeparator4,
            this.tsbSettings});
            this.tsTools.Location = new System.Drawing.Point(0, 0);
            this.tsTools.Name = "tsTools";
            this.tsTools.Size = new System.Drawing.Size(792, 25);
            this.tsTools.TabIndex = 3;
            this.tsTools.Text = "toolStrip1";
            this.tsTools.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.tsTools_ItemClicked);
            // 
            // tsbRefresh
            // 
            this.tsbRefresh.Image = ((System.Drawing.Image)(resources.GetObject("tsbRefresh.Image")));
            this.tsbRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbRefresh.Name = "tsbRefresh";
            this.tsbRefresh.Size = new System.Drawing.Size(88, 22);
            this.tsbRefresh.Text = "Aktualisieren";
            this.tsbRefresh.ToolTipText = "Aktualisieren";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbNewFile
            // 
            this.tsbNewFile.Image = ((System.Drawing.Image)(resources.GetObject("tsbNewFile.Image")));
            this.tsbNewFile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbNewFile.Name = "tsbNewFile";
            this.tsbNewFile.Size = new System.Drawing.Size(86, 22);
            this.tsbNewFile.Text = "Neues Video";
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbGetVideo
            // 
            this.tsbGetVideo.Image = ((System.Drawing.Image)(resources.GetObject("tsbGetVideo.Image")));
            this.tsbGetVideo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbGetVideo.Name = "tsbGetVideo";
            this.tsbGetVideo.Size = new System.Drawing.Size(82, 22);
            this.tsbGetVideo.Text = "Video laden";
            this.tsbGetVideo.ToolTipText = "Ausgewähltes Video von externer Platte/Receiver laden";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbEdit
            // 
            this.tsbEdit.Image = ((System.Drawing.Image)(resources.GetObject("tsbEdit.Image")));
            this.tsbEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbEdit.Name = "tsbEdit";
            this.tsbEdit.Size = new System.Drawing.Size(79, 22);
            this.tsbEdit.Text = "Bearbeiten";
            this.tsbEdit.ToolTipText = "Informationen bearbeiten";
            // 
            // tsbDelete
            // 
            this.tsbDelete.Image = ((System.Drawing.Image)(resources.GetObject("tsbDelete.Image")));
            this.tsbDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbDelete.Name = "tsbDelete";
            this.tsbDelete.Size = new System.Drawing.Size(66, 22);
            this.tsbDelete.Text = "Löschen";
            this.tsbDelete.ToolTipText = "Ausgewähltes Video löschen";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbExtras
            // 
            this.tsbExtras.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsiMediaInfo,
            this.toolStripMenuItem1,
            this.tsiJoinFiles,
            this.tsiRepair,
            this.tsiTsPatch,
            this.tsiTelnet,
            this.toolStripMenuItem2,
            this.tsiInfo});
            this.tsbExtras.Image = ((System.Drawing.Image)(resources.GetObject("tsbExtras.Image")));
            this.tsbExtras.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbExtras.Name = "tsbExtras";
            this.tsbExtras.Size = new System.Drawing.Size(67, 22);
            this.tsbExtras.Text = "Extras";
            this.tsbExtras.DropDownOpening += new System.EventHandler(this.tsbExtras_DropDownOpening);
            // 
            // tsiMediaInfo
            // 
            this.tsiMediaInfo.Image = ((System.Drawing.Image)(resources.GetObject("tsiMediaInfo.Image")));
            this.tsiMediaInfo.Name = "tsiMediaInfo";
            this.tsiMediaInfo.Size = new System.Drawing.Size(260, 22);
            this.tsiMediaInfo.Text = "MediaInfo...";
            this.tsiMediaInfo.Click += new System.EventHandler(this.tsiMediaInfo_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(257, 6);
            // 
            // tsiJoinFiles
            // 
            this.tsiJoinFiles.Image = ((System.Drawing.Image)(resources.GetObject("tsiJoinFiles.Image")));
            this.tsiJoinFiles.Name = "tsiJoinFiles";
            this.tsiJoinFiles.Size = new System.Drawing.Size(260, 22);
            this.tsiJoinFiles.Text = "Dateien zusammenfügen...";
            this.tsiJoinFiles.Click += new System.EventHandler(this.tsiJoinFiles_Click);
            // 
            // tsiRepair
            // 
            this.tsiRepair.Image = ((System.Drawing.Image)(resources.GetObject("tsiRepair.Image")));
            this.tsiRepair.Name = "tsiRepair";
            this.tsiRepair.Size = new System.Drawing.Size(260, 22);
            this.tsiRepair.Text = "Beschädigte Aufnahme reparieren...";
            this.tsiRepair.Click += new System.EventHandler(this.tsiRepair_Click);
            // 
            // tsiTsPatch
            // 
            this.tsiTsPatch.Image = ((System.Drawing.Image)(resources.GetObject("tsiTsPatch.Image")));
            this.tsiTsPatch.Name = "tsiTsPatch";
            this.tsiTsPatch.Size = new System.Drawing.Size(260, 22);
            this.tsiTsPatch.Text = "Transportstream Patcher";
            this.tsiTsPatch.Click += new System.EventHandler(this.tsiTsPatch_Click);
            // 
            // tsiTelnet
            // 
            this.tsiTelnet.Image = ((System.Drawing.Image)(resources.GetObject("tsiTelnet.Image")));
            this.tsiTelnet.Name = "tsiTelnet";
            this.tsiTelnet.Size = new System.Drawing.Size(260, 22);
            this.tsiTelnet.Text = "Telnetbefehle ausführen...";
            this.tsiTelnet.Click += new System.EventHandler(this.tsiTelnet_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(257, 6);
            // 
            // tsiInfo
            // 
            this.tsiInfo.Image = ((System.Drawing.Image)(resources.GetObject("tsiInfo.Image")));
            this.tsiInfo.Name = "tsiInfo";
            this.tsiInfo.Size = new System.Drawing.Size(260, 22);
            this.tsiInfo.Text = "Info";
            this.tsiInfo.Click += new System.EventHandler(this.tsiInfo_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbSettings
            // 
            this.tsbSettings.Image = ((System.Drawing.Image)(resources.GetObject("tsbSettings.Image")));
            this.tsbSettings.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSettings.Name = "tsbSettings";
            this.tsbSettings.Size = new System.Drawing.Size(90, 22);
            this.tsbSettings.Text = "Einstellungen";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tslStatus});
            this.statusStrip1.Location = new System.Drawing.Point(0, 515);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.ManagerRenderMode;
            this.statusStrip1.Size = new System.Drawing.Size(792, 22);
            this.statusStrip1.TabIndex = 4;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // tslStatus
            // 
            this.tslStatus.Name = "tslStatus";
            this.tslStatus.Size = new System.Drawing.Size(39, 17);
            this.tslStatus.Text = "Bereit.";
            // 
            // tcConnections
            // 
            this.tcConnections.Controls.Add(this.tabConn1);
            this.tcConnections.Controls.Add(this.tabConn2);
            this.tcConnections.Controls.Add(this.tabConn3);
            this.tcConnections.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcConnections.ImageList = this.ilTabs;
            this.tcConnections.Location = new System.Drawing.Point(0, 25);
            this.tcConnections.Name = "tcConnections";
            this.tcConnections.SelectedIndex = 0;
            this.tcConnections.Size = new System.Drawing.Size(792, 490);
            this.tcConnections.TabIndex = 5;
            this.tcConnections.SelectedIndexChanged += new System.EventHandler(this.tcConnections_SelectedIndexChanged);
            // 
            // tabConn1
            // 
            this.tabConn1.Controls.Add(this.lvFiles1);
            this.tabConn1.Location = new System.Drawing.Point(4, 23);
            this.tabConn1.Name = "tabConn1";
            this.tabConn1.Padding = new System.Windows.Forms.Padding(3);
            this.tabConn1.Size = new System.Drawing.Size(784, 463);
            this.tabConn1.TabIndex = 0;
            this.tabConn1.Text = "Verbindung 1";
            this.tabConn1.UseVisualStyleBackColor = true;
            // 
            // tabConn2
            // 
            this.tabConn2.Controls.Add(this.lvFiles2);
            this.tabConn2.Location = new System.Drawing.Point(4, 23);
            this.tabConn2.Name = "tabConn2";
            this.tabConn2.Padding = new System.Windows.Forms.Padding(3);
            this.tabConn2.Size = new System.Drawing.Size(784, 463);
            this.tabConn2.TabIndex = 1;
            this.tabConn2.Text = "Verbindung 2";
            this.tabConn2.UseVisualStyleBackColor = true;
            // 
            // lvFiles2
            // 
            this.lvFiles2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvFiles2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvFiles2.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5});
            this.lvFiles2.ContextMenuStrip = this.ctxList;
            this.lvFiles2.FullRowSelect = true;
            this.lvFiles2.HideSelection = false;
            this.lvFiles2.Location = new System.Drawing.Point(0, 0);
            this.lvFiles2.Margin = new System.Windows.Forms.Padding(0);
            this.lvFiles2.Name = "lvFiles2";
            this.lvFiles2.ShowItemToolTips = true;
            this.lvFiles2.Size = new System.Drawing.Size(784, 463);
            this.lvFiles2.SmallImageList = this.ilList;
            this.lvFiles2.TabIndex = 1;
            this.lvFiles2.UseCompatibleStateImageBehavior = false;
            this.lvFiles2.View = System.Windows.Forms.View.Details;
            this.lvFiles2.ItemActivate += new System.EventHandler(this.lvFiles_ItemActivate);
            this.lvFiles2.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvFiles2_ColumnClick);
            this.lvFiles2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvFiles_KeyDown);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Name";
            this.columnHeader1.Width = 340;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Start";
            this.columnHeader2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader2.Width = 115;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Dauer";
            this.columnHeader3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader3.Width = 55;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Kategorie";
            this.columnHeader4.Width = 120;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Programm";
            this.columnHeader5.Width = 120;
            // 
            // tabConn3
            // 
            this.tabConn3.Controls.Add(this.lvFiles3);
            this.tabConn3.Location = new System.Drawing.Point(4, 23);
            this.tabConn3.Name = "tabConn3";
            this.tabConn3.Padding = new System.Windows.Forms.Padding(3);
            this.tabConn3.Size = new System.Drawing.Size(784, 463);
            this.tabConn3.TabIndex = 2;
            this.tabConn3.Text = "Verbindung 3";
            this.tabConn3.UseVisualStyleBackColor = true;
            // 
            // lvFiles3
            // 
            this.lvFiles3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvFiles3.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvFiles3.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader6,
            this.columnHeader7,
            this.columnHeader8,
            this.columnHeader9,
            this.columnHeader10});
            this.lvFiles3.ContextMenuStrip = this.ctxList;
            this.lvFiles3.FullRowSelect = true;
            this.lvFiles3.HideSelection = false;
            this.lvFiles3.Location = new System.Drawing.Point(0, 0);
            this.lvFiles3.Margin = new System.Windows.Forms.Padding(0);
            this.lvFiles3.Name = "lvFiles3";
            this.lvFiles3.ShowItemToolTips = true;
            this.lvFiles3.Size = new System.Drawing.Size(784, 463);
            this.lvFiles3.SmallImageList = this.ilList;
            this.lvFiles3.TabIndex = 1;
            this.lvFiles3.UseCompatibleStateImageBehavior = false;
            this.lvFiles3.View = System.Windows.Forms.View.Details;
            this.lvFiles3.ItemActivate += new System.EventHandler(this.lvFiles_ItemActivate);
            this.lvFiles3.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvFiles3_ColumnClick);
            this.lvFiles3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvFiles_KeyDown);
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Name";
            this.columnHeader6.Width = 340;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "Start";
            this.columnHeader7.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader7.Width = 115;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "Dauer";
            this.columnHeader8.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader8.Width = 55;
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "Kategorie";
            this.columnHeader9.Width = 120;
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "Programm";
            this.columnHeader10.Width = 120;
            // 
            // ilTabs
            // 
            this.ilTabs.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilTabs.ImageStream")));
            this.ilTabs.TransparentColor = System.Drawing.Color.Transparent;
            this.ilTabs.Images.SetKeyName(0, "hourglass.png");
            this.ilTabs.Images.SetKeyName(1, "folder.png");
            this.ilTabs.Images.SetKeyName(2, "folder_network.png");
            this.ilTabs.Images.SetKeyName(3, "folder_forbidden.png");
            // 
            // tsmOpenFolder
            // 
            this.tsmOpenFolder.Image = ((System.Drawing.Image)(resources.GetObject("tsmOpenFolder.Image")));
            this.tsmOpenFolder.Name = "tsmOpenFolder";
            this.tsmOpenFolder.Size = new System.Drawing.Size(169, 22);
            this.tsmOpenFolder.Text = "Ordner öffnen...";
            this.tsmOpenFolder.Click += new System.EventHandler(this.tsmOpenFolder_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(166, 6);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.ClientSize = new System.Drawing.Size(792, 537);
            this.Controls.Add(this.tcConnections);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.tsTools);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(400, 250);
            this.Name = "MainForm";
            this.Text = "Kathrein UFS-910 Video Manager";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.ctxList.ResumeLayout(false);
            this.tsTools.ResumeLayout(false);
            this.tsTools.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.tcConnections.ResumeLayout(false);
            this.tabConn1.ResumeLayout(false);
            this.tabConn2.ResumeLayout(false);
            this.tabConn3.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #endregion

        /// <summary>
        /// Compares rows by the text of one column and reshapes that text by the column's
        /// alignment, so right-aligned and centered columns sort by value rather than by raw text.
        /// </summary>
        private class ListViewItemComparer : IComparer {
            private ListView _lv;
            private int _col;
            private int _prevCol;
            /// <summary>
            /// _prevCol remembers the last column, so a repeated click can toggle _ascending.
            /// </summary>
            private bool _ascending = true;

            public ListViewItemComparer(ListView lv, int column) {
                _lv = lv;
                _prevCol = _col = column;
            }

            /// <summary>
            /// Setting the same column again flips the direction; a different column starts
            /// ascending.
            /// </summary>
            public int Column {
                get { return _col; }
                set { 
                    if (value == _prevCol) _ascending = !_ascending; else _ascending = true;
                    _prevCol = _col = value; }
            }    

            /// <summary>
            /// Descending order swaps the arguments instead of negating the result.
            /// </summary>
            public int Compare(object x, object y) {
                string s1 = GetItemText((ListViewItem)x);
                string s2 = GetItemText((ListViewItem)y);
                if (_ascending) return string.Compare(s1, s2);
                else return string.Compare(s2, s1);
            }

            /// <summary>
            /// The alignment is read from the list's own column header, so the rules below follow
            /// the designer's TextAlign settings. Left-aligned columns compare their raw text.
            /// </summary>
            private string GetItemText(ListViewItem li) {
                HorizontalAlignment halign = _lv.Columns[_col].TextAlign;
                string s = li.SubItems[_col].Text;
                // The right-aligned duration column is left-padded to 20 characters, so shorter
                // text sorts first: a duration with a day prefix sorts after plain hh:mm:ss.
                if (halign == HorizontalAlignment.Right) return s.PadLeft(20);
                // The centered start column, when exactly 19 characters long, is rebuilt from
                // positions 6-9, 3-4, 0-1, 11-12, 14-15 and 17-18. This turns a dd.MM.yyyy
                // HH:mm:ss layout into yyyyMMddHHmmss, and any other length sorts as 00000000.
                if (halign == HorizontalAlignment.Center) {
                    if (s.Length == 19) {
                        return s.Substring(6, 4) + s.Substring(3, 2) + s.Substring(0, 2) + s.Substring(11, 2) + s.Substring(14, 2) + s.Substring(17, 2);
                    } else return "00000000";                    
                }
                return s;
            }
        }
            
    }
}
