/*
 * Holds shared helpers for moving recordings to a remote device and describing them there: lookup
 * tables, FTP and telnet access, and writers for an index file, a binary info file and an XML
 * metadata file. A MediaFileInfo supplies file size, play time and stream details; MakeIdx,
 * MakeIfo and the short MakeXml overload each read it and write one file. The short MakeXml
 * derives its flags and delegates to the full overload. A Connection supplies the address and
 * credentials for both the FTP and telnet paths. The members share no state apart from the public
 * static fields.
 */
namespace FENSALIO
{
	using System;
	using System.IO;
	using System.Text;
	using System.Timers;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Diagnostics;
	using System.Globalization;
	using System.Security.Cryptography;
	using System.Drawing.Printing;
	using QuartzTypeLib;
	using System.Web;

	public class Common
	{
		// ====================================================================================================
		// static fields
		// ====================================================================================================

		public static string[] Categories = new string[] { "Sonstiges", "Spielfilm", "Serie", "Nachrichten", "Unterhaltung", "Sport", "Kinderprogramm", "Musik", "Kunst & Kultur", "Reportage", "Wissen & Bildung", "Freizeit", "Radio" };
		public static bool DoShutdown = false;

		/// <summary>
		/// VideoResX and VideoResY are parallel: the same index gives the width and height of one
		/// resolution, such as 1280 with 720.
		/// </summary>
		public static int[] VideoResX = new int[] { 720, 720, 720, 720, 1280, 1920 };
		public static int[] VideoResY = new int[] { 576, 576, 576, 576, 720, 1080 };
		public static string[] VideoScaler = new string[] { "Fast bilinear", "Bilinear", "Bicubic (gute Qualität)", "Experimental", "Nearest neighbor (schlecht)", "Area", "Luma bicubic / Chroma bilinear", "Gauss", "SincR", "Lanczos", "Natural bicubic spline" };
		public static string[] VideoFrameRates = new string[] { "23.976", "24", "25", "29.970", "30", "50", "59.94", "60" };
		/// <summary>
		/// Parallel to VideoFrameRates by index, so "29.970" pairs with "30000/1001".
		/// </summary>
		public static string[] VideoFrameRatesFraction = new string[] { "24000/1001", "24", "25", "30000/1001", "30", "50", "60000/1001", "60" };
		public static int[] AudioBitRates = new int[] { 192, 224, 256, 320, 384, 448 };


		public static long ONE_MB = 1048576;
		/// <summary>
		/// 1048576 * 1024 = 1073741824 bytes.
		/// </summary>
		public static long ONE_GB = Common.ONE_MB * 1024;
		public static long TS_PACKET_SIZE = 188;
		public static long MAX_TS_PACKETS = 11420672;
		/// <summary>
		/// 188 * 11420672 = 2147086336 bytes, a whole number of packets; MakeIfo divides the file
		/// size by it.
		/// </summary>
		public static long MAX_TRP_LEN = Common.TS_PACKET_SIZE * Common.MAX_TS_PACKETS;

		/// <summary>
		/// AudioTypesMEncoder and AudioTypesMediaInfo are parallel, four entries each, matched by
		/// index.
		/// </summary>
		public static string[] AudioTypesMEncoder = new string[] { "mp2", "ac3", "dts", "lpcm" };
		public static string[] AudioTypesMediaInfo = new string[] { "MPA1L2", "AC3", "DTS", "LPCM" };
		public static string[] AudioTargetTypes = new string[] { "Kopieren", "Stereo (MP2)", "DD 5.1", "DD 2.0" };

		/// <summary>
		/// Ordered from lowest to highest priority and stored as ints.
		/// </summary>
		public static int[] PriorityClassValues = new int[] { (int)ProcessPriorityClass.Idle, (int)ProcessPriorityClass.BelowNormal, (int)ProcessPriorityClass.Normal, (int)ProcessPriorityClass.AboveNormal, (int)ProcessPriorityClass.High };

		public static IFormatProvider GermanCulture = new System.Globalization.CultureInfo("de-DE");



		/// <summary>
		/// Returns an open, logged-in connection, or null after showing a message box; on a failed
		/// login the opened connection is closed first, so callers must check for null and close
		/// only what they receive.
		/// </summary>
		public static FtpConnection GetFtpConnection(string ipAddress, string username, string password)
		{
			FtpConnection ftp = new FtpConnection();
			if (!ftp.Open(ipAddress))
			{
				MessageBox.Show("FTP-Verbindung konnte nicht hergestellt werden:\n" + ftp.LastError, "FTP Verbindung", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return null;
			}
			else if (!ftp.Login(username, password))
			{
				MessageBox.Show("FTP-Anmeldung konnte nicht durchgeführt werden:\n" + ftp.LastError, "FTP Verbindung", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				ftp.Close();
				return null;
			}
			else
				return ftp;
		}


		/// <summary>
		/// Takes the address and FTP credentials from conn.
		/// </summary>
		public static FtpConnection GetFtpConnection(Connection conn)
		{
			return Common.GetFtpConnection(conn.IpAddress, conn.FtpUser, conn.FtpPassword);
		}

		
		/// <summary>
		/// Logs in with the FTP credentials and runs one command at the shell prompt "# ". If
		/// Connect returns false, nothing is sent and no error is raised.
		/// </summary>
		public static void SendTelnetCommand(Connection conn, string command)
		{
			TelnetConnection tc = new TelnetConnection(conn.IpAddress, 23, 30);
			if (tc.Connect())
			{
				try
				{
					// The "ogin: " and "word: " suffixes match the prompt whether or not its first
					// letter is capitalized.
					tc.WaitAndSend("ogin: ", conn.FtpUser);
					tc.WaitAndSend("word: ", conn.FtpPassword);
					tc.WaitFor("# ");
				}
				catch
				{
					// The command is not sent if any login step throws; the caller gets the error.
					tc.Disconnect();
					throw;
				}
				// Waits for the next prompt so the command has finished before the connection is
				// dropped.
				tc.SendAndWait(command, "# ");
				tc.Disconnect();
			}
		}


		public static System.Drawing.Color BackgroundColor
		{
			get
			{
				// Uses the system control color when visual styles are unsupported or turned off;
				// otherwise it uses a fixed light blue.
				if (!System.Windows.Forms.VisualStyles.VisualStyleInformation.IsSupportedByOS || !System.Windows.Forms.VisualStyles.VisualStyleInformation.IsEnabledByUser)
				{
					return SystemColors.Control;
				}
				else
				{
					return System.Drawing.Color.FromArgb(227, 239, 255);
				}
			}
		}


		/// <summary>
		/// Writes pairs of longs, a time in milliseconds and an estimated packet offset, every 100
		/// ms, assuming packets spread evenly over the play time. Example: 188000000 bytes and
		/// 10000 ms give 1000000 packets and 100 packets per ms, so 100 entries and the entry at
		/// 500 ms holds 50000. With a play time of 0 the loop never runs and the file is empty.
		/// </summary>
		public static void MakeIdx(MediaFileInfo mi, string filename)
		{
			BinaryWriter bw = new BinaryWriter(File.Open(filename, FileMode.Create));
			long TsPackets = mi.FileSize / Common.TS_PACKET_SIZE;
			double tsPerMSec = (double)TsPackets / mi.PlayTimeMSec;
			for (long i = 0; i < mi.PlayTimeMSec; i += 100)
			{
				bw.Write(i);
				bw.Write((long)(i * tsPerMSec));
			}
			bw.Close();
		}


		public static void MakeIfo(MediaFileInfo mi, string filename)
		{
			BinaryWriter bw = new BinaryWriter(File.Open(filename, FileMode.Create));
			bw.Write((byte)0xDE);
			bw.Write((byte)0xC0);
			bw.Write((byte)0xCE);
			bw.Write((byte)0xFA);
			bw.Write((byte)0x01);
			bw.Write((byte)0x00);
			bw.Write((byte)0x00);
			bw.Write((byte)0x00);
			// Number of MAX_TRP_LEN-sized parts; any file shorter than MAX_TRP_LEN gives 1.
			bw.Write(mi.FileSize / Common.MAX_TRP_LEN + 1);
			for (int i = 0; i < 31; i++)
				bw.Write((long)0);
			bw.Write(0);
			bw.Write((byte)0x44);
			bw.Write((byte)0x65);
			bw.Write((byte)0x73);
			bw.Write((byte)0x63);
			for (int i = 0; i < 37; i++)
				bw.Write((long)0);
			bw.Write((byte)0xFE);
			bw.Write((byte)0x72);
			bw.Write((byte)0x9B);
			bw.Write((byte)0x47);
			bw.Write((byte)0x01);
			bw.Write((byte)0x00);
			bw.Write((byte)0x00);
			bw.Write((byte)0x00);
			// One entry per audio track, plus the video entry and the closing 16/100 pair; each
			// entry is two ints.
			int audioEntryCount = 2 + mi.Audio.Count;
			bw.Write(audioEntryCount);
			for (int i = 0; i < mi.Audio.Count; i++)
			{
				int value = 0;
				if (mi.Audio[i].Codec == "AC3")
				{
					value = 10;
				}
				else
				{
					value = 4;
				}
				bw.Write(value);
				// Audio stream identifiers start at TsPatcher.FirstAudioPid and follow the order of
				// mi.Audio.
				bw.Write(TsPatcher.FirstAudioPid + i);
			}
			// Writes 0x0B for AVC video and 0x02 for anything else.
			int streamType = (mi.Video.Codec == "AVC") ? 0x0B : 0x02;
			bw.Write(streamType);
			bw.Write(TsPatcher.VideoPid);
			bw.Write(16);
			bw.Write(100);
			// Pads the entry table to 34 ints. Example: two audio tracks give 4 entries, 8 ints
			// written and 26 zero ints of padding. With more than 15 tracks the bound is negative
			// and no padding is written.
			for (int i = 0; i < 34 - audioEntryCount*2; i++)
			{
				bw.Write(0);
			}
			for (int i = 0; i < 8; i++)
				bw.Write((byte)0xFF);
			bw.Close();
		}


		/// <summary>
		/// Only listText, detailText, programName and title are HTML-encoded; audio, the times and
		/// playPosition are written as given. A null listText throws at the Length check.
		/// </summary>
		public static void MakeXml(string audio, bool is169, bool isHd, string filename, string title, string listText, string detailText, int category, string programName, string startTime, string endTime, string playPosition, bool childrenLock)
		{
			StreamWriter sw = new StreamWriter(filename, false, Encoding.UTF8);
			sw.Write("<?xml version=\"1.0\" encoding=\"utf-8\" ?>\n");
			sw.Write("<recording xmlns=\"http://www.kathrein.de/xsd/recording\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xsi:schemaLocation=\"http://www.kathrein.de/xsd/recording recording.xsd\">\n");
			sw.Write("  <!-- id=\"1\" -->\n");
			sw.Write("  <Audio>" + audio + "</Audio>\n");
			sw.Write("  <BlackWhite>false</BlackWhite>\n");
			sw.Write("  <ChildrenLock>" + (childrenLock ? "true" : "false") + "</ChildrenLock>\n");
			string detailTextEnc = HttpUtility.HtmlEncode(detailText);
			// The 1024-character limit applies to the encoded text, so entities count by their
			// escaped length; an entity cut in two is dropped whole.
			if (detailTextEnc.Length > 1024)
			{
				detailTextEnc = detailTextEnc.Substring(0, 1024);
				int amp = detailTextEnc.LastIndexOf('&');
				// Example: if the cut leaves "&am" at the end, the last '&' has no ';' after it,
				// so the text ends just before that '&'.
				if (amp >= 0 && detailTextEnc.IndexOf(';', amp) < 0) detailTextEnc = detailTextEnc.Substring(0, amp);
			}
			sw.Write("  <DetailedText>" + detailTextEnc + "</DetailedText>\n");
			sw.Write("  <End>" + endTime + "</End>\n");			
			sw.Write("  <F16to9>" + (is169 ? "true" : "false") + "</F16to9>\n");
			sw.Write("  <FSK>0</FSK>\n");
			sw.Write("  <Format>0</Format>\n");
			sw.Write("  <HD>" + (isHd ? "true" : "false") + "</HD>\n");
			sw.Write("  <KathreinTopic>" + category.ToString() + "</KathreinTopic>\n");
			if (listText.Length > 0)
			{
				sw.Write("  <ListText>" + HttpUtility.HtmlEncode(listText) + "</ListText>\n");
			}
			else
			{
				// An empty listText writes a placeholder comment instead of an empty element.
				sw.Write("  <!-- ListText -->\n");
			}
			sw.Write("  <PlayPosition>" + playPosition + "</PlayPosition>\n");
			sw.Write("  <!-- SeriesTimerType -->\n");
			sw.Write("  <ServiceName>" + HttpUtility.HtmlEncode(programName) + "</ServiceName>\n");
			sw.Write("  <ServiceType>1</ServiceType>\n");
			sw.Write("  <Start>" + startTime + "</Start>\n");
			sw.Write("  <Subtitle>0</Subtitle>\n");
			sw.Write("  <Tip>false</Tip>\n");
			sw.Write("  <Title>" + HttpUtility.HtmlEncode(title) + "</Title>\n");
			sw.Write("  <Year>0</Year>\n");			
			sw.Write("</recording>\n");
			sw.Close();
		}


		/// <summary>
		/// Audio code is "4" when the first track is AC3, "2" for any other first track and "0"
		/// with no tracks. The HD flag is true exactly when the width exceeds 800, whatever the
		/// codec (1280 gives true, 720 false). 16:9 needs AspectRatio to equal "16/9" exactly, and
		/// childrenLock is always false here.
		/// </summary>
		public static void MakeXml(MediaFileInfo mi, string filename, string title, string listText, string detailText, int category, string programName, string startTime, string endTime, string playPosition)
		{
			Common.MakeXml(
				(mi.Audio.Count > 0 ? ((mi.Audio[0].Codec == "AC3") ? "4" : "2" ) : "0"), 
				(mi.Video.AspectRatio == "16/9"), 
				((mi.Video.Codec == "AVC" && mi.Video.ResolutionX > 800) || mi.Video.ResolutionX > 800),
				filename,
				title,
				listText,
				detailText,
				category,
				programName,
				startTime,
				endTime,
				playPosition,
				false
			);
		}
	}
}
