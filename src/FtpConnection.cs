/*
 * Speaks FTP to a receiver over a control connection on port 21, and uses a passive data
 * connection for each listing or file transfer. Open reads the greeting. Login sends USER and then
 * PASS. Every command goes through Command, which writes one CRLF-terminated line and reads the
 * reply through ReadReply. ReadReply stores the reply text in LastError and returns its code. A
 * transfer sets the type, opens a data socket via PASV, copies through it and then expects the 226
 * completion reply, with Expect turning any other code into an IOException. Open must succeed
 * before other calls, since it sets _stream and _reader.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace FENSALIO
{
    /// <summary>
    /// FTP client for the receiver (port 21, passive mode). Failures throw; LastError holds the
    /// server's last reply or what failed.
    /// </summary>
    public class FtpConnection
    {
        public enum FtpFileTransferType
        {
            ASCII,
            Binary
        }

        /// <summary>
        /// Receives a running total for the current Copy, which restarts at zero for each file.
        /// </summary>
        public delegate void ProgressDelegate(int countBytes);

        /// <summary>
        /// Raised during a transfer with the bytes of the current file so far.
        /// </summary>
        public event ProgressDelegate Progress;

        /// <summary>
        /// Every reply read overwrites this field, so after a successful call it holds that reply's
        /// text, not an error; OpenData also parses the PASV reply out of it.
        /// </summary>
        public string LastError = "";

        /// <summary>
        /// Owns the control socket; Close disposes it and sets it to null.
        /// </summary>
        private TcpClient _control;
        /// <summary>
        /// Wraps the same network stream as _stream; replies are read through its buffer, while
        /// commands are written to _stream directly.
        /// </summary>
        private StreamReader _reader;
        private Stream _stream;
        /// <summary>
        /// One UTF-8 encoding without a byte order mark, shared by command bytes, replies and
        /// listings.
        /// </summary>
        private static readonly Encoding _encoding = new UTF8Encoding(false);

        public bool Open(string ipAddress)
        {
            try
            {
                _control = new TcpClient(ipAddress, 21);
                _stream = _control.GetStream();
                _reader = new StreamReader(_stream, _encoding);
                // Only the 220 greeting counts as connected; connect or read errors go to
                // LastError and return false instead of throwing.
                return ReadReply() == 220;
            }
            catch (Exception e)
            {
                LastError = e.Message;
                return false;
            }
        }

        public bool Login(string user, string password)
        {
            try
            {
                int code = Command("USER " + user);
                // 331 asks for a password; a server that answers USER with 230 is logged in
                // without PASS, and any other code returns false with the reply in LastError.
                if (code == 331) code = Command("PASS " + password);
                return code == 230;
            }
            catch (Exception e)
            {
                LastError = e.Message;
                return false;
            }
        }

        public void Close()
        {
            // Errors from QUIT, including a connection that is already gone, are swallowed so that
            // the socket still gets closed.
            try { Command("QUIT"); } catch { }
            if (_control != null) _control.Close();
            _control = null;
        }

        public void SetCurrentDirectory(string path)
        {
            Expect(Command("CWD " + path), 250);
        }

        public List<FtpDirEntry> Dir()
        {
            List<FtpDirEntry> list = new List<FtpDirEntry>();
            foreach (string line in ReadLines("LIST"))
            {
                FtpDirEntry entry = FtpDirEntry.GetFromString(line);
                // Lines for which GetFromString returns null are left out of the result.
                if (entry != null) list.Add(entry);
            }
            return list;
        }

        /// <summary>
        /// The names of the plain files in the current directory; the callers copy them one by
        /// one.
        /// </summary>
        public string[] GetFilelist()
        {
            List<string> names = new List<string>();
            foreach (FtpDirEntry entry in Dir())
                if (!entry.IsDirectory) names.Add(entry.Name);
            return names.ToArray();
        }

        public void GetFile(string remoteFile, string localFile, FtpFileTransferType type)
        {
            // FileMode.Create creates or truncates the local file, so it exists even when the
            // transfer then fails.
            using (FileStream fs = new FileStream(localFile, FileMode.Create))
                GetStream(remoteFile, fs, type);
        }

        public void GetStream(string remoteFile, Stream stream, FtpFileTransferType type)
        {
            SetType(type);
            // The data socket is closed by the using block before the final reply is read,
            // matching the server's order of ending the data stream and then sending 226.
            using (TcpClient data = OpenData("RETR " + remoteFile))
                Copy(data.GetStream(), stream);
            Expect(ReadReply(), 226);
        }

        public void SendFile(string localFile, string remoteFile, FtpFileTransferType type)
        {
            SetType(type);
            // For STOR, closing the data socket is what marks the end of the file, so the 226
            // reply can only be read after this using block ends.
            using (FileStream fs = File.OpenRead(localFile))
            using (TcpClient data = OpenData("STOR " + remoteFile))
                Copy(fs, data.GetStream());
            Expect(ReadReply(), 226);
        }

        public void DeleteFile(string remoteFile)
        {
            Expect(Command("DELE " + remoteFile), 250);
        }

        public void DeleteDirectory(string remoteDir)
        {
            Expect(Command("RMD " + remoteDir), 250);
        }

        public void MakeDir(string remoteDir)
        {
            Expect(Command("MKD " + remoteDir), 257);
        }

        private void SetType(FtpFileTransferType type)
        {
            // The listing in ReadLines always uses TYPE A; file transfers use whichever type the
            // caller passes.
            Expect(Command(type == FtpFileTransferType.ASCII ? "TYPE A" : "TYPE I"), 200);
        }

        private List<string> ReadLines(string command)
        {
            // Listings are fetched as text; ReadLine accepts CRLF or LF endings, and empty lines
            // are dropped.
            SetType(FtpFileTransferType.ASCII);
            List<string> lines = new List<string>();
            using (TcpClient data = OpenData(command))
            using (StreamReader sr = new StreamReader(data.GetStream(), _encoding))
            {
                string line;
                while ((line = sr.ReadLine()) != null)
                    if (line.Length > 0) lines.Add(line);
            }
            Expect(ReadReply(), 226);
            return lines;
        }

        /// <summary>
        /// Opens a passive data connection and sends the transfer command on it.
        /// </summary>
        private TcpClient OpenData(string command)
        {
            Expect(Command("PASV"), 227);
            // 227 Entering Passive Mode (h1,h2,h3,h4,p1,p2)
            int open = LastError.IndexOf('('), close = LastError.IndexOf(')');
            // The six comma-separated numbers between the parentheses are split out; for example
            // the last two, 19 and 137, give port 19*256+137 = 5001.
            string[] parts = LastError.Substring(open + 1, close - open - 1).Split(',');
            // The first four numbers joined with dots form the host address for the data
            // connection.
            string host = string.Join(".", parts, 0, 4);
            int port = int.Parse(parts[4]) * 256 + int.Parse(parts[5]);
            // The data socket is connected before the transfer command is sent.
            TcpClient data = new TcpClient(host, port);
            int code = Command(command);
            // 125 and 150 both mean the transfer is starting; for any other code the socket is
            // closed, and Expect then always throws with the reply text.
            if (code != 150 && code != 125)
            {
                data.Close();
                Expect(code, 150);
            }
            return data;
        }

        private void Copy(Stream from, Stream to)
        {
            byte[] buffer = new byte[65536];
            int read, total = 0;
            while ((read = from.Read(buffer, 0, buffer.Length)) > 0)
            {
                to.Write(buffer, 0, read);
                total += read;
                // Reports the cumulative count, for example 65536 after the first full chunk and
                // 66536 after a following 1000-byte read.
                if (Progress != null) Progress(total);
            }
        }

        private int Command(string command)
        {
            // FTP commands end in CRLF.
            byte[] bytes = _encoding.GetBytes(command + "\r\n");
            _stream.Write(bytes, 0, bytes.Length);
            return ReadReply();
        }

        /// <summary>
        /// Reads one reply, multi-line ones included, into LastError and returns its code.
        /// </summary>
        private int ReadReply()
        {
            string line = _reader.ReadLine();
            // Both a closed stream and a line too short to hold a code throw, and the fixed
            // message is also stored in LastError.
            if (line == null || line.Length < 3) throw new IOException(LastError = "Die FTP-Verbindung wurde getrennt");
            string code = line.Substring(0, 3);
            StringBuilder reply = new StringBuilder(line);
            // A hyphen after the code starts a multi-line reply, which runs up to the line that
            // begins with the same code and a space, such as "230-" through "230 "; if the stream
            // ends before then, the lines read so far are kept.
            if (line.Length > 3 && line[3] == '-')
            {
                while ((line = _reader.ReadLine()) != null)
                {
                    reply.Append("\n").Append(line);
                    if (line.StartsWith(code + " ")) break;
                }
            }
            LastError = reply.ToString();
            // int.Parse throws if the first three characters are not digits.
            return int.Parse(code);
        }

        private void Expect(int code, int expected)
        {
            // The exception message is the last reply text, so callers can show the server's own
            // words.
            if (code != expected) throw new IOException(LastError);
        }
    }
}
