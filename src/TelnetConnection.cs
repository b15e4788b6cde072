/*
 * Keeps one TCP session to a telnet server and drives it as a scripted dialogue. Connect opens the
 * socket, and WaitFor, Send and their pairings then alternate between waiting for a prompt and
 * sending a line. Every byte read goes through Receive, which removes telnet command sequences,
 * refuses negotiation, decodes the rest as UTF-8 and appends it both to the session log and to the
 * pending text. WaitFor consumes pending text up to and including the awaited string, so each wait
 * only matches text that came after the previous match. The waits and sends use the client and
 * stream directly, so Connect must have returned true first.
 */
using System;
using System.Net.Sockets;
using System.Text;

namespace FENSALIO
{
    /// <summary>
    /// Telnet client for the receiver's shell. Every option the server offers or asks for is
    /// refused, so the session stays a plain text stream.
    /// </summary>
    public class TelnetConnection
    {
        /// <summary>
        /// Telnet command bytes: IAC starts a command, DO/DONT/WILL/WONT are followed by one option
        /// byte, and SB ... IAC SE encloses a subnegotiation.
        /// </summary>
        private const byte IAC = 255, DONT = 254, DO = 253, WONT = 252, WILL = 251, SB = 250, SE = 240;

        private string _ipAddress;
        private int _port;
        private int _timeoutSeconds;
        private TcpClient _client;
        private NetworkStream _stream;
        private StringBuilder _sessionLog = new StringBuilder();
        // Text received but not yet passed by a WaitFor.
        private StringBuilder _pending = new StringBuilder();
        /// <summary>
        /// One decoder is kept across reads, so a multi-byte UTF-8 character split between two
        /// reads is completed on the next call.
        /// </summary>
        private Decoder _decoder = Encoding.UTF8.GetDecoder();

        public TelnetConnection(string ipAddress, int port, int timeoutSeconds)
        {
            _ipAddress = ipAddress;
            _port = port;
            _timeoutSeconds = timeoutSeconds;
        }

        /// <summary>
        /// All text received since the last ClearSessionLog.
        /// </summary>
        public string SessionLog
        {
            get { return _sessionLog.ToString(); }
        }

        public void ClearSessionLog()
        {
            _sessionLog.Length = 0;
        }

        /// <summary>
        /// Returns false instead of throwing when the host cannot be reached; the connect is
        /// synchronous and _timeoutSeconds does not limit it.
        /// </summary>
        public bool Connect()
        {
            try
            {
                _client = new TcpClient(_ipAddress, _port);
                _stream = _client.GetStream();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Calling it again, or before Connect, does nothing.
        /// </summary>
        public void Disconnect()
        {
            if (_client != null) _client.Close();
            _client = null;
        }

        /// <summary>
        /// Reads until the text arrives; throws when it does not come within the timeout.
        /// </summary>
        public void WaitFor(string text)
        {
            // The deadline covers the whole wait, not each read: with a 10 s timeout and 4 s used
            // by earlier reads, the next read gets a ReceiveTimeout of about 6000 ms.
            DateTime end = DateTime.Now.AddSeconds(_timeoutSeconds);
            byte[] buffer = new byte[4096];
            int pos;
            // The check runs before any read, so text already pending from an earlier read
            // satisfies the wait without touching the socket.
            while ((pos = _pending.ToString().IndexOf(text)) < 0)
            {
                int left = (int)(end - DateTime.Now).TotalMilliseconds;
                if (left <= 0) throw new TimeoutException("Telnet: '" + text + "' wurde nicht empfangen");
                _client.ReceiveTimeout = left;
                int read;
                // An expired ReceiveTimeout surfaces as an IOException and is reported like the
                // deadline check.
                try { read = _stream.Read(buffer, 0, buffer.Length); }
                catch (System.IO.IOException) { throw new TimeoutException("Telnet: '" + text + "' wurde nicht empfangen"); }
                // A read of zero bytes means the server closed the connection.
                if (read == 0) throw new System.IO.IOException("Telnet: Verbindung wurde getrennt");
                Receive(buffer, read);
            }
            // Drops the text up to and including the match: with pending "login: abc",
            // WaitFor("login: ") leaves "abc" for the next wait.
            _pending.Remove(0, pos + text.Length);
        }

        public void WaitAndSend(string waitFor, string send)
        {
            WaitFor(waitFor);
            Send(send);
        }

        public void SendAndWait(string send, string waitFor)
        {
            Send(send);
            WaitFor(waitFor);
        }

        private void Send(string line)
        {
            // Every line ends with CR LF, the telnet end of line.
            byte[] bytes = Encoding.UTF8.GetBytes(line + "\r\n");
            _stream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// Answers option negotiation with a refusal and keeps the text.
        /// </summary>
        private void Receive(byte[] buffer, int count)
        {
            // Each input byte is either copied once or dropped, so count bytes always suffice.
            byte[] text = new byte[count];
            int length = 0;
            for (int i = 0; i < count; i++)
            {
                if (buffer[i] != IAC)
                {
                    text[length++] = buffer[i];
                    continue;
                }
                if (++i >= count) break;
                // IAC IAC stands for a data byte 255 and is kept once below.
                byte cmd = buffer[i];
                if ((cmd == DO || cmd == DONT || cmd == WILL || cmd == WONT) && i + 1 < count)
                {
                    byte option = buffer[++i];
                    // IAC DO 24 is answered with IAC WONT 24 and IAC WILL 1 with IAC DONT 1; DONT
                    // and WONT are consumed without a reply.
                    if (cmd == DO) _stream.Write(new byte[] { IAC, WONT, option }, 0, 3);
                    if (cmd == WILL) _stream.Write(new byte[] { IAC, DONT, option }, 0, 3);
                }
                else if (cmd == SB)
                {
                    while (i + 1 < count && !(buffer[i] == IAC && buffer[i + 1] == SE)) i++;
                    // The scan stops on the IAC of IAC SE; this step moves onto SE, which the
                    // loop's increment then passes.
                    i++;
                }
                else if (cmd == IAC)
                    text[length++] = IAC;
            }
            // The array is sized by the decoder first; bytes of an unfinished character may be
            // held back until the next call.
            char[] chars = new char[_decoder.GetCharCount(text, 0, length)];
            _decoder.GetChars(text, 0, length, chars, 0);
            _sessionLog.Append(chars);
            _pending.Append(chars);
        }
    }
}
