/*
 * Appends timestamped lines to a single log file. A shared lock keeps concurrent callers from
 * interleaving, and write failures are ignored so that logging never throws.
 */
using System;
using System.IO;
using System.Text;

namespace FENSALIO
{
    /// <summary>
    /// Declaration order sets severity, because Log compares levels with &lt;.
    /// </summary>
    public enum LogLevel
    {
        Debug,
        Info,
        Warning,
        Error
    }

    /// <summary>
    /// Appends lines to the log file; entries below LogLevel are dropped.
    /// </summary>
    public static class Logger
    {
        public static LogLevel LogLevel = LogLevel.Info;
        private static string _logfile = "";
        private static readonly object _lock = new object();

        public static void SetLogfile(string filename)
        {
            _logfile = filename;
        }

        public static void DeleteLogFile()
        {
            // A missing file or a failed delete is ignored.
            try { File.Delete(_logfile); } catch { }
        }

        public static void Log(string source, LogLevel level, string text)
        {
            // Nothing is written until SetLogfile gives a non-empty name; with the default Info
            // level, Debug entries are dropped.
            if (level < LogLevel || _logfile.Length == 0) return;
            lock (_lock)
            {
                try
                {
                    // The level name is padded to seven characters, the length of Warning, so that
                    // the columns line up.
                    File.AppendAllText(_logfile, string.Format("{0:yyyy-MM-dd HH:mm:ss} {1,-7} [{2}] {3}\r\n", DateTime.Now, level, source, text), Encoding.UTF8);
                }
                catch { }
            }
        }
    }
}
