/*
 * Holds the three connection slots and the program's options, and reads and writes them as an
 * INI-style text file. Load parses each [section] header and key=value line into a nested
 * dictionary, then fills the static fields, using defaults for missing or unparsable values. Save
 * copies the fields back into that dictionary and rewrites the whole file, so keys that no field
 * uses survive a load and save. Load must run before the option fields are read, since until then
 * they are null or zero.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace FENSALIO
{
    /// <summary>
    /// One of the three places recordings are listed from: a local folder, or the receiver by
    /// FTP or Telnet.
    /// </summary>
    public class Connection
    {
        /// <summary>
        /// The local folder, used when UseFs is true.
        /// </summary>
        public string FsPath = "";
        /// <summary>
        /// The folder on the receiver for FTP access.
        /// </summary>
        public string FtpPath = "";
        public string IpAddress = "";
        public string FtpUser = "";
        public string FtpPassword = "";
        public bool UseFs = true;
        /// <summary>
        /// Only matters when UseFs is false; it chooses Telnet over FTP.
        /// </summary>
        public bool UseTelnet = false;
        public bool IsActive = false;
        /// <summary>
        /// Not saved by Save; holds the list control shown for this connection.
        /// </summary>
        public ListView List;
        public string StatusText = "";

        /// <summary>
        /// The tab caption: the folder, or the protocol and address of the receiver.
        /// </summary>
        public override string ToString()
        {
            if (UseFs) return FsPath;
            // With UseFs and UseTelnet both false, this gives "FTP " followed by IpAddress.
            return string.Format("{0} {1}", UseTelnet ? "Telnet" : "FTP", IpAddress);
        }
    }

    /// <summary>
    /// The program's settings, kept in Settings.ini beside the program.
    /// </summary>
    public static class Settings
    {
        /// <summary>
        /// Slot 0 is active by default, and Load keeps it active whatever the file says.
        /// </summary>
        public static Connection[] Connections = new Connection[] { new Connection { IsActive = true }, new Connection(), new Connection() };
        /// <summary>
        /// Load resets this to slot 0.
        /// </summary>
        public static Connection CurrentConnection = Connections[0];
        /// <summary>
        /// Set when the file was written by another version of the program, so the settings
        /// dialog shows the settings for review.
        /// </summary>
        public static bool Converted = false;

        // Set by Load, to the stored value or the default.
        public static string VlcPath, TmpPath;
        /// <summary>
        /// Until Load runs, these keep the language defaults (false and 0) and not the defaults
        /// Load uses.
        /// </summary>
        public static bool ClearTemp, EncodingPreview, EncodeMultithreaded, EncodeSDinAVC, EncodeHQ;
        public static int PreviewLen, Scaler, EncoderPriority;
        // Slot order: MPEG-2 16:9, MPEG-2 4:3, AVC 16:9, AVC 4:3, 720p, 1080i.
        public static int[] BitratesNormal, BitratesHigh;
        public static string PlayerDesc1, PlayerPath1, PlayerOptions1;
        public static string PlayerDesc2, PlayerPath2, PlayerOptions2;
        public static string PlayerDesc3, PlayerPath3, PlayerOptions3;

        /// <summary>
        /// Maps section name to key to raw string value; both Load and the Get and Put helpers go
        /// through it.
        /// </summary>
        private static Dictionary<string, Dictionary<string, string>> _values = new Dictionary<string, Dictionary<string, string>>();

        public static string FileName
        {
            // The file sits in the program's startup folder, not in a per-user folder.
            get { return Path.Combine(Application.StartupPath, "Settings.ini"); }
        }

        public static void Load()
        {
            // Cleared first, so keys removed from the file do not linger after a reload.
            _values.Clear();
            string section = "";
            if (File.Exists(FileName))
            {
                foreach (string l in File.ReadAllLines(FileName, Encoding.UTF8))
                {
                    string line = l.Trim();
                    int eq = line.IndexOf('=');
                    // Only the whole line is trimmed; the key and value are split at the first
                    // '=', so "a = b=c" gives key "a " and value " b=c". Lines with no '=', or
                    // with '=' first, are ignored, and keys before any header go into section "".
                    if (line.StartsWith("[") && line.EndsWith("]")) section = line.Substring(1, line.Length - 2);
                    else if (eq > 0) Put(section, line.Substring(0, eq), line.Substring(eq + 1));
                }
                // True when the stored Version is missing or differs; if there is no file, the
                // flag is left as it was.
                Converted = GetSetting("Common", "Version", "") != Application.ProductVersion;
            }

            for (int i = 0; i < Connections.Length; i++)
            {
                Connection c = Connections[i];
                string s = "Connection" + (i + 1);
                c.UseFs = GetBool(s, "UseFs", true);
                c.FsPath = GetSetting(s, "FsPath", "");
                c.FtpPath = GetSetting(s, "FtpPath", "");
                c.IpAddress = GetSetting(s, "IpAddress", "");
                c.FtpUser = GetSetting(s, "FtpUser", "");
                c.FtpPassword = GetSetting(s, "FtpPassword", "");
                c.UseTelnet = GetBool(s, "UseTelnet", false);
                // Slot 0 is always active.
                c.IsActive = i == 0 || GetBool(s, "IsActive", false);
            }
            CurrentConnection = Connections[0];

            VlcPath = GetSetting("Common", "VlcPath", "");
            TmpPath = GetSetting("Encode", "TmpPath", "");
            ClearTemp = GetBool("Encode", "ClearTemp", false);
            PreviewLen = GetInt("Encode", "PreviewLen", 60);
            EncodingPreview = GetBool("Encode", "EncodingPreview", false);
            EncodeMultithreaded = GetBool("Encode", "EncodeMultithreaded", true);
            EncodeSDinAVC = GetBool("Encode", "EncodeSDinAVC", false);
            EncodeHQ = GetBool("Encode", "EncodeHQ", false);
            Scaler = GetInt("Encode", "Scaler", 2);
            EncoderPriority = GetInt("Encode", "EncoderPriority", 1);
            // GetInts accepts only exactly six comma-separated integers; anything else gives these
            // defaults.
            BitratesNormal = GetInts("Encode", "BitratesNormal", new int[] { 6000, 5000, 3000, 2500, 8000, 12000 });
            BitratesHigh = GetInts("Encode", "BitratesHigh", new int[] { 8000, 7000, 4500, 4000, 12000, 16000 });
            PlayerDesc1 = GetSetting("Player", "PlayerDesc1", "");
            PlayerPath1 = GetSetting("Player", "PlayerPath1", "");
            PlayerOptions1 = GetSetting("Player", "PlayerOptions1", "");
            PlayerDesc2 = GetSetting("Player", "PlayerDesc2", "");
            PlayerPath2 = GetSetting("Player", "PlayerPath2", "");
            PlayerOptions2 = GetSetting("Player", "PlayerOptions2", "");
            PlayerDesc3 = GetSetting("Player", "PlayerDesc3", "");
            PlayerPath3 = GetSetting("Player", "PlayerPath3", "");
            PlayerOptions3 = GetSetting("Player", "PlayerOptions3", "");
        }

        public static void Save()
        {
            // Saving marks the settings as reviewed and stamps the current program version.
            Converted = false;
            Put("Common", "Version", Application.ProductVersion);
            for (int i = 0; i < Connections.Length; i++)
            {
                Connection c = Connections[i];
                string s = "Connection" + (i + 1);
                Put(s, "UseFs", c.UseFs.ToString());
                Put(s, "FsPath", c.FsPath);
                Put(s, "FtpPath", c.FtpPath);
                Put(s, "IpAddress", c.IpAddress);
                Put(s, "FtpUser", c.FtpUser);
                Put(s, "FtpPassword", c.FtpPassword);
                Put(s, "UseTelnet", c.UseTelnet.ToString());
                Put(s, "IsActive", c.IsActive.ToString());
            }
            Put("Common", "VlcPath", VlcPath);
            Put("Encode", "TmpPath", TmpPath);
            Put("Encode", "ClearTemp", ClearTemp.ToString());
            Put("Encode", "PreviewLen", PreviewLen.ToString());
            Put("Encode", "EncodingPreview", EncodingPreview.ToString());
            Put("Encode", "EncodeMultithreaded", EncodeMultithreaded.ToString());
            Put("Encode", "EncodeSDinAVC", EncodeSDinAVC.ToString());
            Put("Encode", "EncodeHQ", EncodeHQ.ToString());
            Put("Encode", "Scaler", Scaler.ToString());
            Put("Encode", "EncoderPriority", EncoderPriority.ToString());
            // Comma-joined to match the format GetInts parses.
            Put("Encode", "BitratesNormal", string.Join(",", BitratesNormal));
            Put("Encode", "BitratesHigh", string.Join(",", BitratesHigh));
            Put("Player", "PlayerDesc1", PlayerDesc1);
            Put("Player", "PlayerPath1", PlayerPath1);
            Put("Player", "PlayerOptions1", PlayerOptions1);
            Put("Player", "PlayerDesc2", PlayerDesc2);
            Put("Player", "PlayerPath2", PlayerPath2);
            Put("Player", "PlayerOptions2", PlayerOptions2);
            Put("Player", "PlayerDesc3", PlayerDesc3);
            Put("Player", "PlayerPath3", PlayerPath3);
            Put("Player", "PlayerOptions3", PlayerOptions3);
            Write();
        }

        public static string GetSetting(string section, string key, string defaultValue)
        {
            Dictionary<string, string> keys;
            string value;
            if (_values.TryGetValue(section, out keys) && keys.TryGetValue(key, out value)) return value;
            return defaultValue;
        }

        /// <summary>
        /// Stores one value and writes the file at once.
        /// </summary>
        public static void PutSetting(string section, string key, string value)
        {
            // Writes the dictionary as it stands, so option fields changed since the last Save or
            // Load are not written by this call.
            Put(section, key, value);
            Write();
        }

        private static void Put(string section, string key, string value)
        {
            if (!_values.ContainsKey(section)) _values[section] = new Dictionary<string, string>();
            // A null value is stored as an empty string.
            _values[section][key] = value ?? "";
        }

        private static void Write()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, Dictionary<string, string>> section in _values)
            {
                sb.AppendFormat("[{0}]\r\n", section.Key);
                foreach (KeyValuePair<string, string> kv in section.Value) sb.AppendFormat("{0}={1}\r\n", kv.Key, kv.Value);
            }
            // Encoding.UTF8 writes a byte order mark, which ReadAllLines with UTF-8 skips when
            // loading.
            File.WriteAllText(FileName, sb.ToString(), Encoding.UTF8);
        }

        private static bool GetBool(string section, string key, bool defaultValue)
        {
            bool b;
            // bool.TryParse ignores case, so the "True" and "False" written by ToString read back;
            // a missing or other value gives the default.
            return bool.TryParse(GetSetting(section, key, ""), out b) ? b : defaultValue;
        }

        private static int GetInt(string section, string key, int defaultValue)
        {
            int i;
            return int.TryParse(GetSetting(section, key, ""), out i) ? i : defaultValue;
        }

        private static int[] GetInts(string section, string key, int[] defaultValue)
        {
            string[] parts = GetSetting(section, key, "").Split(',');
            // A missing key yields "", which splits into one part and so returns the default;
            // "6000,5000" likewise has too few parts.
            if (parts.Length != defaultValue.Length) return defaultValue;
            int[] result = new int[parts.Length];
            for (int i = 0; i < parts.Length; i++)
                if (!int.TryParse(parts[i], out result[i])) return defaultValue;
            return result;
        }
    }
}
