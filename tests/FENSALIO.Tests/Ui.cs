using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FENSALIO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FENSALIO.Tests
{
    /// <summary>
    /// Reaches the forms' private controls and handlers, answers the dialogs they open and makes
    /// the media and recordings the jobs work on.
    /// </summary>
    public static class Ui
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static T Get<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, All).GetValue(o);
        }

        public static object Call(object o, string name, params object[] args)
        {
            MethodInfo m = o.GetType().GetMethods(All).First(x => x.Name == name && x.GetParameters().Length == args.Length);
            try { return m.Invoke(o, args); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        public static void Click(object form, string handler)
        {
            Call(form, handler, null, EventArgs.Empty);
        }

        /// <summary>
        /// While the returned object lives, every modal window that opens is passed to answer;
        /// message boxes are recorded in Messages and answered with Yes or OK
        /// unless answer closes them.
        /// </summary>
        public static Dialogs Answer(Func<Form, bool> answer = null)
        {
            return new Dialogs(answer);
        }

        public class Dialogs : IDisposable
        {
            public List<string> Messages = new List<string>();
            private Timer _timer = new Timer();
            private HashSet<Form> _seen = new HashSet<Form>();

            public Dialogs(Func<Form, bool> answer)
            {
                _timer.Interval = 100;
                _timer.Tick += delegate
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                    {
                        if (!f.Visible || !f.Modal || _seen.Contains(f)) continue;
                        _seen.Add(f);
                        bool box = f.GetType().Name == "MessageBoxForm";
                        if (box) Messages.Add(MessageText(f));
                        // Answered outside the tick, so a dialog that the answer opens is seen too.
                        f.BeginInvoke((Action)delegate
                        {
                            if (answer != null && answer(f)) return;
                            if (box) f.DialogResult = Accept(f);
                            else f.Close();
                        });
                    }
                };
                _timer.Start();
            }

            /// <summary>
            /// The dialogs are disposed here, so none is left to a finalizer.
            /// </summary>
            public void Dispose()
            {
                _timer.Stop();
                _timer.Dispose();
                foreach (Form f in _seen) f.Dispose();
            }
        }

        public static string MessageText(Form box)
        {
            FieldInfo f = box.GetType().GetField("msgbox_text", All);
            return f != null ? (string)f.GetValue(box) : box.Text;
        }

        /// <summary>
        /// Yes where the box asks, else OK.
        /// </summary>
        private static DialogResult Accept(Form box)
        {
            foreach (Control c in box.Controls)
                if (c is Button && ((Button)c).DialogResult == DialogResult.Yes) return DialogResult.Yes;
            return DialogResult.OK;
        }

        public static string Dir(string name)
        {
            string dir = Path.Combine(Path.GetTempPath(), "fensalio-tests", name);
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// A transport stream made with ffmpeg: MPEG-2 video at 25 fps, 16:9, and MP2 audio.
        /// </summary>
        public static string Media(string name, string arguments)
        {
            string dir = Path.Combine(Path.GetTempPath(), "fensalio-media");
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, name);
            if (!File.Exists(file)) Run("ffmpeg", "-loglevel error -y " + arguments + " \"" + file + "\"");
            return file;
        }

        public static string Ts169
        {
            get { return Media("a.ts", "-f lavfi -i testsrc=size=720x576:rate=25 -f lavfi -i sine=frequency=440:sample_rate=48000 -t 6 -c:v mpeg2video -b:v 3000k -aspect 16:9 -c:a mp2 -b:a 192k -f mpegts"); }
        }

        /// <summary>
        /// Codec and PID of each stream, as ffprobe reads them: "mpeg2video,0x9ff mp2,0xa00"; or
        /// the entries asked for.
        /// </summary>
        public static string StreamIds(string file, string entries = "codec_name,id")
        {
            string ids = Run("ffprobe", "-v error -show_entries stream=" + entries + " -of csv=p=0 \"" + file + "\"");
            return string.Join(" ", ids.Split('\n').Select(l => l.Trim(',', ' ')).Where(l => l.Length > 0).Distinct());
        }

        public static string Run(string program, string arguments)
        {
            ProcessStartInfo psi = new ProcessStartInfo(program, arguments) { UseShellExecute = false, RedirectStandardOutput = true };
            Process p = Process.Start(psi);
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return output;
        }

        /// <summary>
        /// A recording as the receiver writes it: info.xml, aufnahme.ifo and ~aufnahme with the
        /// stream cut into parts and aufnahme.idx.
        /// </summary>
        public static string Recording(string root, string title, int category, int parts)
        {
            string dir = Path.Combine(root, title + "-2008-01-0" + (category + 1) + "T20-00-00");
            string rec = Path.Combine(dir, "~aufnahme");
            Directory.CreateDirectory(rec);
            byte[] ts = File.ReadAllBytes(Ts169);
            int part = ts.Length / 188 / parts * 188;
            for (int i = 0; i < parts; i++)
            {
                int length = i == parts - 1 ? ts.Length - i * part : part;
                using (FileStream fs = File.Create(Path.Combine(rec, string.Format("aufnahme{0:D2}.trp", i)))) fs.Write(ts, i * part, length);
            }
            File.WriteAllBytes(Path.Combine(rec, "aufnahme.idx"), new byte[16]);
            File.WriteAllBytes(Path.Combine(dir, "aufnahme.ifo"), new byte[724]);
            string day = "2008-01-0" + (category + 1);
            Common.MakeXml("2", true, false, Path.Combine(dir, "info.xml"), title, "Teil " + category, "Beschreibung", category, "Das Erste",
                day + "T20:00:00", day + "T21:30:00", day + "T20:10:00", false);
            return dir;
        }

        /// <summary>
        /// Connection 1 on a local folder, the others off.
        /// </summary>
        public static void LocalSettings(string path)
        {
            File.Delete(Settings.FileName);
            Settings.Load();
            Settings.Connections[0].FsPath = path;
            Settings.Save();
        }

        /// <summary>
        /// Opens the list's context menu and clicks a Kopieren/Verschieben target.
        /// </summary>
        public static void ContextMenu(MainForm form, string item)
        {
            Call(form, "ctxList_Opening", null, new System.ComponentModel.CancelEventArgs());
            Call(form, "tsmCopyMoveTo_Click", Get<ToolStripMenuItem>(form, item), EventArgs.Empty);
        }

        public static MainForm StartMainForm()
        {
            MainForm form = new MainForm();
            form.Show();
            Application.DoEvents();
            return form;
        }
    }
}
