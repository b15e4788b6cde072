/*
 * Gathers source media properties for a conversion job, either from a container file or from a
 * DVD, and holds them alongside the chosen target, subtitle and transcoding settings. For files,
 * LoadFile queries the MediaInfo library. It falls back to parsing ffmpeg's console output when
 * duration, width, frame rate or aspect ratio are missing. With several audio tracks it also asks
 * mencoder for stream ids. For DVDs, the scanning constructor reads title count, chapters and
 * lengths through mencoder, and LoadFromDvdTitle must follow it to read one title's video, audio
 * and subtitles. Both paths give each audio track a target type that depends on the already parsed
 * video frame rate, then make sure one track is selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Globalization;
using System.Diagnostics;
using System.Windows.Forms;

namespace FENSALIO
{
    public class MediaFileInfo : ICloneable
    {
        /// <summary>
        /// Holds a file path, or the DVD device once LoadDvdTitles has found titles.
        /// </summary>
        public string SourceFile = "";
        public string OutputFile = "";
        public string Container = "";
        public long FileSize = 0;
        /// <summary>
        /// Kept in step with PlayTime by every loader; values under 100 make LoadFile try ffmpeg
        /// for the duration.
        /// </summary>
        public long PlayTimeMSec = 0;
        public TimeSpan PlayTime;
        public DateTime StartTime = DateTime.MinValue;
        public int TargetVideoType = 0;
        public int TargetVideoResX = 0;
        public int TargetVideoResY = 0;
        public bool TargetAddBorders = false;
        public bool TargetHighQuality = true;
        public bool TargetUseStartPos = false;
        public TimeSpan TargetStartPos;
        public bool TargetUseEndPos = false;
        public TimeSpan TargetEndPos;
        public bool TargetCopyVideo = false;
        public bool TargetEncode2Pass = false;
        public bool TargetKeepFramerate = false;
        public bool TargetNoiseReduction = false;
        public bool TargetNeedsPatch = false;
        public string InfoTitle = "";
        public string InfoListText = "";
        public string InfoDetailText = "";
        public int InfoCategory = 0;
        public string InfoServiceName = "";
        
        // DVD Infos
        public int DvdTitleCount = 0;
        public string DvdDevice = "";
        public int DvdSelectedTitle = 0;
        /// <summary>
        /// Both arrays have DvdTitleCount entries and are indexed by title number minus one, so
        /// title 1 is at index 0.
        /// </summary>
        public int[] DvdTitleChapters;
        public TimeSpan[] DvdTitleLengths;
        public int SourceSubtitle = 0; // can only be set after loading title!
        public bool SubtitleForced = false;
        public int SubtitleType = 0; // 0 - none, 1 - from file, otherwise a source subtitle
        public string SubtitleFile = "";
        public decimal SubScale = 2.5M;
        public decimal SubPos = 85;

        // Transcodings
        public int TargetTranscodeAudio = 0; // 0 - no transcoding, 1 - eac3to, 2 - MEncoder
        public int TargetTranscodePadding = 0; // ms

        // Output Conversion Type
        public ConversionType Conversion = ConversionType.Encode;

        // private props
        private VideoInfo _video = null;
        private List<AudioInfo> _audio = null;
        /// <summary>
        /// Filled only by LoadFromDvdTitle and only when at least one subtitle line was found;
        /// otherwise it stays null.
        /// </summary>
        private string[] _subtitles = null;
        public string ErrorMessage = "";

        #region Constructors

        /// <summary>
        /// Leaves every field at its default; Clone uses it as the starting point of a copy.
        /// </summary>
        public MediaFileInfo()
        {
        }

        // ctor by container based file (mp4, mkv, avi, mpg/vob)
        public MediaFileInfo(string filename)
        {
            // All probing happens inside the constructor, so creating the object may start ffmpeg
            // and mencoder processes.
            LoadFile(filename);
        }

        // ctor by DVD device and titleNo (-1 means Scan for file info)
        public MediaFileInfo(string dvdDevice, int titleNo)
        {
            // Only -1 loads anything; any other title number leaves the object with defaults and
            // an empty DvdDevice, which LoadFromDvdTitle needs set.
            if (titleNo == -1)
            {
                LoadDvdTitles(dvdDevice);
            }
        }

        #endregion

        #region Load from container

        // Loads a MediaInfo from File
        private void LoadFile(string filename)
        {
            // MediaInfo
            MediaInfo mi = new MediaInfo();
            // Opened before the try so the finally below only closes a handle that was opened.
            mi.Open(filename);
            try
            {
                Logger.Log("MediaFileInfo", LogLevel.Info, "Inputfile=" + filename);

                // Get values from MediaInfo
                string container = mi.Get(StreamKind.General, 0, "Format");
                // Each value comes back as text and may be empty, so the parsing below prefixes
                // "0" before converting.
                string mi_filesize = mi.Get(StreamKind.General, 0, "Filesize");
                string mi_playtime = mi.Get(StreamKind.General, 0, "Playtime");
                string mi_vBitRate = mi.Get(StreamKind.Video, 0, "BitRate");
                string mi_vCodec = mi.Get(StreamKind.Video, 0, "Codec");
                string mi_vResX = mi.Get(StreamKind.Video, 0, "Width");
                string mi_vResY = mi.Get(StreamKind.Video, 0, "Height");
                // The "/String" key gives the display form of the ratio, the plain key its numeric
                // value; both are kept.
                string mi_vAspectR = mi.Get(StreamKind.Video, 0, "DisplayAspectRatio/String");
                string mi_vAspectRVal = mi.Get(StreamKind.Video, 0, "DisplayAspectRatio");
                string mi_vFramerate = mi.Get(StreamKind.Video, 0, "FrameRate");

                SourceFile = filename;
                try
                {
                    // The size comes from the file system, not MediaInfo; an unreadable file
                    // yields 0, which ToString shows as unknown.
                    FileSize = new FileInfo(filename).Length;
                }
                catch
                {
                    FileSize = 0;
                }
                Container = container;

                // parse into Video
                int vBitRate = 0;
                int vResX = 0;
                int vResY = 0;
                decimal vAspectRVal = 0;
                // The bit rate is divided by 1000 and rounded away from zero, so "1500500" gives
                // 1500.5 and then 1501. The dot is swapped for a comma to parse with
                // Common.GermanCulture; any parse failure leaves 0.
                try { vBitRate = (int)Math.Round(decimal.Parse("0" + mi_vBitRate.Replace(".", ","), Common.GermanCulture) / 1000M, 0, MidpointRounding.AwayFromZero); } catch { }
                try { vResX = int.Parse("0" + mi_vResX); } catch { }
                try { vResY = int.Parse("0" + mi_vResY); } catch { }
                try { vAspectRVal = decimal.Parse("0" + mi_vAspectRVal.Replace(".", ","), Common.GermanCulture); } catch { }
                // Trims only when a dot follows at least one character: "25.000" becomes "25." and
                // then "25", while "23.976" stays as is. GetAudioTargetType compares against
                // exactly "25".
                if (mi_vFramerate.IndexOf(".") > 0)
                {
                    while (mi_vFramerate.EndsWith("0")) mi_vFramerate = mi_vFramerate.Substring(0, mi_vFramerate.Length - 1);    // remove trailing 0's
                    if (mi_vFramerate.EndsWith(".")) mi_vFramerate = mi_vFramerate.Substring(0, mi_vFramerate.Length - 1);      // remove trailing .
                }
                _video = new VideoInfo(mi_vCodec, vBitRate, vResX, vResY, mi_vAspectR, vAspectRVal, mi_vFramerate);

                // parse playtime
                try { PlayTimeMSec = (long)decimal.Parse("0" + mi_playtime.Replace(".", ","), Common.GermanCulture); } catch { }

                // fallback using ffmpeg
                if (PlayTimeMSec < 100 || _video.ResolutionX == 0 || _video.FrameRate.Length == 0 || _video.AspectRatio.Length == 0)
                {
                    GetFileInfoByFfmpeg();
                }

                // Derived only after the fallback, so it also reflects a duration found by ffmpeg.
                PlayTime = TimeSpan.FromMilliseconds(PlayTimeMSec);


                // Audio
                int streamsAudio = mi.Count_Get(StreamKind.Audio);

                // Logs the values after the ffmpeg fallback, so it shows the merged result.
                Logger.Log("MediaFileInfo", LogLevel.Debug, string.Format("Video: Format={0} (Container: {1}), {2}x{3}, {4}fps, {5}, {6}:{7:D2}:{8:D2}, {9} audío streams", _video.Codec, Container, _video.ResolutionX, _video.ResolutionY, _video.FrameRate, _video.AspectRatio, PlayTime.Hours, PlayTime.Minutes, PlayTime.Seconds, streamsAudio));

                _audio = new List<AudioInfo>();
                for (int ia = 0; ia < streamsAudio; ia++)
                {
                    string mi_aCodec = mi.Get(StreamKind.Audio, ia, "Codec");
                    string mi_aChannels = mi.Get(StreamKind.Audio, ia, "Channels");
                    string mi_aBitrate = mi.Get(StreamKind.Audio, ia, "BitRate");
                    string mi_aSamplingrate = mi.Get(StreamKind.Audio, ia, "SamplingRate");
                    string mi_aLanguage = mi.Get(StreamKind.Audio, ia, "Language");
                    string mi_aTitle = mi.Get(StreamKind.Audio, ia, "Language_More");     // Title of Audio Stream

                    // These defaults remain when MediaInfo reports no language.
                    string language = "Deutsch";
                    string languageShort = "ger";
                    // retrieve long language name
                    CultureInfo cultureInfo = null;
                    // An empty code builds the invariant culture, whose display name starts with
                    // "Invar", so it is rejected below. A code such as "en" gives its display name
                    // and "eng" as the short form.
                    try { cultureInfo = new CultureInfo(mi_aLanguage); } catch{}
                    if (cultureInfo != null && !cultureInfo.DisplayName.StartsWith("Invar"))
                    {
                        language = cultureInfo.DisplayName;
                        languageShort = cultureInfo.ThreeLetterISOLanguageName;
                    }
                    else
                    {
                        // An unknown code is kept as the display name while the short form stays
                        // at its default.
                        language = mi_aLanguage.Length > 0 ? mi_aLanguage : language;
                    }

                    Logger.Log("MediaFileInfo", LogLevel.Debug, string.Format("Audio #{0}: Codec={1}, Channels={2}, Bitrate={3}, Samplingrate={4}, Language={5} {6}", ia, mi_aCodec, mi_aChannels, mi_aBitrate, mi_aSamplingrate, language, mi_aTitle));


                    int aChannels = 0;
                    int aBitrate = 0;
                    int aSamplingrate = 0;
                    try { aChannels = int.Parse("0" + mi_aChannels); } catch { }
                    // Integer division drops the remainder, so "192000" becomes 192; a value with
                    // a decimal point fails to parse and leaves 0.
                    try { aBitrate = int.Parse("0" + mi_aBitrate) / 1000; } catch { }
                    try { aSamplingrate = int.Parse("0" + mi_aSamplingrate); } catch { }
                    // With a stream title the language becomes the raw code plus the title, for
                    // example "de - Commentary". Such a track no longer equals "Deutsch" when
                    // CheckAudio looks for a default track.
                    if (mi_aTitle.Trim().Length > 0)
                    {
                        // Mark title as Audio class in Language
                        language = mi_aLanguage + " - " + mi_aTitle;
                    }

                    // Relies on _video being set above, since the result depends on the frame
                    // rate.
                    int AudioTargetType = GetAudioTargetType(mi_aCodec, aChannels);
                    _audio.Add(new AudioInfo(mi_aCodec, aChannels, aBitrate, aSamplingrate, language, languageShort, 0, false, AudioTargetType));
                }

                // set mencoder audio id value
                if (streamsAudio > 1) GetMencoderAudioIds();

                // check if any audio stream is set
                CheckAudio();
            }
            finally
            {
                // close MediaInfo, also when reading fails
                mi.Close();
            }
        }

        // loads ffmpeg infos if MediaInfo failed
        private void GetFileInfoByFfmpeg()
        {
            // ffmpeg given only an input file prints the stream description to standard error, so
            // only that stream is redirected.
            ProcessStartInfo psi = new ProcessStartInfo();
            psi.FileName = Application.StartupPath + "\\ffmpeg.exe";
            psi.Arguments = string.Format("-i \"{0}\"", SourceFile);
            psi.CreateNoWindow = true;
            psi.WindowStyle = ProcessWindowStyle.Hidden;
            psi.RedirectStandardError = true;
            psi.UseShellExecute = false;
            Process proc = Process.Start(psi);
            // Whatever was printed is read after the wait even if the process is still running
            // after five seconds.
            proc.WaitForExit(5 * 1000); // wait max 5 sec. for response
            string result = proc.StandardError.ReadToEnd(); // read StandardError
            proc.Close();
            int pos = 0;
            int end = 0;

            // read playtime if needed
            if (PlayTimeMSec < 100)
            {
                // The text after "Duration: " (10 characters) up to the next comma is taken, so
                // "Duration: 01:30:00.00, start" yields "01:30:00.00", which TimeSpan.Parse reads
                // as 1 h 30 min.
                pos = result.IndexOf("Duration:");
                if (pos >= 0)
                {
                    end = result.IndexOf(",", pos);
                    string dur = result.Substring(pos + 10, end - pos - 10);
                    if (dur != "N/A")
                    {
                        try
                        {
                            PlayTime = TimeSpan.Parse(dur);
                            PlayTimeMSec = (long)PlayTime.TotalMilliseconds;
                        }
                        catch { }
                    }
                }
            }

            // read video properties (ResX, ResY, Aspect Ratio, Framerate) if needed
            if (_video.ResolutionX == 0 || _video.FrameRate.Length == 0 || _video.AspectRatio.Length == 0)
            {
                // Splitting on '\r' and stripping '\n' handles both CRLF and CR line endings.
                string[] lines = result.Split('\r');
                foreach (string line_ in lines)
                {
                    string line = line_.Replace("\n", "");
                    int pos1 = line.IndexOf("Stream #");
                    int pos2 = line.IndexOf("Video:");
                    // Only the first line naming both a stream and "Video:" is examined; the break
                    // after the token loop ends the search there.
                    if (pos1 >= 0 && pos2 >= 0)
                    {
                        string[] parts = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        for (int i = 0; i < parts.Length; i++)
                        {
                            // check for Resolution
                            try
                            {
                                // A token like "720x576" or "720x576," starts with a digit and
                                // has an 'x' after the first character; tokens such as "0x31"
                                // can match too, and failed parses are ignored.
                                if (Char.IsDigit(parts[i][0]) && parts[i].IndexOf("x") > 0)
                                {
                                    string[] res = parts[i].TrimEnd(',').Split('x');
                                    _video.ResolutionX = int.Parse(res[0]);
                                    _video.ResolutionY = int.Parse(res[1]);
                                }
                            }
                            catch { }

                            // check for Aspect Ratio
                            if (parts[i] == "DAR")
                            {
                                try
                                {
                                    // The token after "DAR", such as "16:9]," becomes "16/9" and
                                    // maps to 1.778. Other ratios are parsed as a number; a ratio
                                    // still containing "/" fails that parse, so the string is
                                    // updated but AspectRatioValue is not.
                                    _video.AspectRatio = parts[i + 1].Replace(":", "/").Replace("]", "").Replace(",", "");
                                    switch (_video.AspectRatio)
                                    {
                                        case "4/3": _video.AspectRatioValue = 1.333M; break;
                                        case "5/4": _video.AspectRatioValue = 1.25M; break;
                                        case "16/9": _video.AspectRatioValue = 1.778M; break;
                                        default: _video.AspectRatioValue = decimal.Parse("0" + _video.AspectRatio.Replace(".", ","), Common.GermanCulture); break;
                                    }
                                }
                                catch { }
                            }

                            // check for Framerate (new ffmpeg)
                            if (parts[i] == "tb(r)")
                            {
                                try
                                {
                                    // The token before "tb(r)", such as "25.00", loses ".00" and
                                    // commas; "23.98" is then expanded to "23.976" so it matches
                                    // MediaInfo's spelling.
                                    _video.FrameRate = parts[i - 1].Replace(".00", "").Replace(",", "");

                                    if (_video.FrameRate == "23.98") _video.FrameRate = "23.976";
                                }
                                catch { }
                            }
                        }

                        break;   // leave for loop
                    }
                }
            }
        }

        // reads the Audio IDs to be used by MEncoder
        // MediaInfo per Audio CmdLine does not return the correct ID (based on all 16 possible Audiostreams)
        private void GetMencoderAudioIds()
        {
            ProcessStartInfo psi = new ProcessStartInfo();
            psi.FileName = Application.StartupPath + "\\mencoder.exe";
            // "-frames 0" with copy codecs and output to nul makes mencoder only identify the
            // file, printing ID_ lines.
            psi.Arguments = string.Format("-msglevel identify=4 -frames 0 -ovc copy -oac copy -o nul \"{0}\"", SourceFile);
            psi.CreateNoWindow = true;
            psi.WindowStyle = ProcessWindowStyle.Hidden;
            psi.RedirectStandardOutput = true;
            psi.UseShellExecute = false;
            Process proc = Process.Start(psi);
            proc.WaitForExit(30 * 1000); // wait max 30 sec. for response
            string result = proc.StandardOutput.ReadToEnd(); // read StandardOut
            proc.Close();

            int ctr = 0;
            foreach (string line_ in result.Split('\r'))
            {
                string line = line_.Replace("\n", "");
                // The id after "ID_AUDIO_ID=" (12 characters) is assigned by position: the n-th
                // such line goes to the n-th entry in Audio.
                int pos = line.IndexOf("ID_AUDIO_ID=");
                if (pos >= 0)
                {
                    int id = int.Parse(line.Substring(pos + 12));
                    Audio[ctr].Id = id;
                    System.Diagnostics.Debug.WriteLine("Audio #" + ctr.ToString() + " Id=" + id);
                    ctr++;
                }

                // Stops once every audio entry has an id, ignoring any further ID lines.
                if (ctr == this.Audio.Count) break;
            }
        }


        // Defines a Target Codec/Transcoding settings to one audio stream
        private int GetAudioTargetType(string audioCodec, int audioChannels)
        {
            int AudioTargetType = 1; // default MP2
            // DTS is checked first, so it maps to 2 at any frame rate.
            if (audioCodec == "DTS")
            {
                // DTS audiotrack found!
                AudioTargetType = 2;
            }
            // AC3 needs to be transcoded using Eac3To, except for framerate 25 (PAL)
            else if (_video.FrameRate == "25" && (audioCodec == "MPA1L2" || audioCodec.IndexOf("AC3") >= 0))
            {
                // MP2 or AC3 audio and framerate 25 scenario
                AudioTargetType = 0;
            }
            else if (_video.FrameRate != "25" && audioCodec == "MPA1L2")
            {
                AudioTargetType = 1; // MP2 audio
            }
            else if (_video.FrameRate != "25" && audioCodec.IndexOf("AC3") >= 0)
            {
                // With a frame rate other than 25, six-channel AC3 maps to 2 and any other channel
                // count to 3. Codec names are matched by substring, so any name containing "AC3"
                // counts. Codecs matching no branch, including "?", keep the default.
                AudioTargetType = audioChannels == 6 ? 2 : 3;
            }
            return AudioTargetType;
        }

        // Check if atleast one (german) audiostream is chosen and make sure 
        // that mp2/mp3 is preferred if no other format available
        private void CheckAudio()
        {
            int ix;
            for (ix = 0; ix < _audio.Count; ix++)
            {
                // Only the first track with the display name "Deutsch" and codec MPA1L2 or AC3 is
                // marked; entries already selected elsewhere are left as they are.
                if (_audio[ix].Language == "Deutsch" && (_audio[ix].Codec == "MPA1L2" || _audio[ix].Codec == "AC3"))
                {
                    _audio[ix].Selected = true; break;
                }
            }

            // check if any selected
            bool anySelected = false;
            for (ix = 0; ix < _audio.Count; ix++)
            {
                if (_audio[ix].Selected)
                {
                    anySelected = true; break;
                }
            }
            // An empty list leaves nothing selected; otherwise the first track becomes the
            // fallback choice.
            if (!anySelected && _audio.Count > 0) _audio[0].Selected = true;
        }

        #endregion

        #region Load from DVD
        // Loads all Titles of a DVD and retrieves Infos about VideoResolution, Audio, Length
        private void LoadDvdTitles(string dvdDevice)
        {
            ProcessStartInfo psi = new ProcessStartInfo();
            psi.FileName = Application.StartupPath + "\\mencoder.exe";
            // Identify output for title 1 also lists every title on the disc, which is why only
            // this one run is needed.
            psi.Arguments = string.Format("dvd://1 -dvd-device {0} -msglevel identify=6 -frames 0 -ovc copy -oac copy -o nul", dvdDevice);
            psi.CreateNoWindow = true;
            psi.WindowStyle = ProcessWindowStyle.Hidden;
            psi.RedirectStandardOutput = true;
            psi.UseShellExecute = false;
            Process proc = Process.Start(psi);
            proc.WaitForExit(15 * 1000); // wait max 15 sec. for response
            string result = proc.StandardOutput.ReadToEnd(); // read StandardOut
            proc.Close();

            string[] lines = result.Split('\r');
            // parse DVD titles; without a title count line (no disc) the "0" gives no titles
            DvdTitleCount = int.Parse("0" + GetValueFromText(lines, 0, "ID_DVD_TITLES"));
            // DvdDevice and SourceFile stay empty when no titles are found, so the object holds
            // nothing about a disc.
            if (DvdTitleCount == 0) return;  // no DVD?!

            DvdDevice = SourceFile = dvdDevice;

            DvdTitleChapters = new int[DvdTitleCount];
            DvdTitleLengths = new TimeSpan[DvdTitleCount];
            for (int no = 0; no < DvdTitleCount; no++)
            {
                // Keys are 1-based, for example "ID_DVD_TITLE_1_CHAPTERS" fills index 0.
                DvdTitleChapters[no] = int.Parse(GetValueFromText(lines, 0, "ID_DVD_TITLE_" + (no + 1) + "_CHAPTERS"));
                string tLength = GetValueFromText(lines, 0, "ID_DVD_TITLE_" + (no + 1) + "_LENGTH");
                // Lengths are in seconds: "5400.500" becomes "5400,500" for Common.GermanCulture,
                // giving 01:30:00.5.
                DvdTitleLengths[no] = TimeSpan.FromSeconds(double.Parse(tLength.Replace(".", ","), Common.GermanCulture));
                System.Diagnostics.Debug.WriteLine("Title #" + (no + 1).ToString() + " Chapters=" + DvdTitleChapters[no] + "  Len=" + DvdTitleLengths[no].ToString());
            }
        }

        /// <summary>
        /// Expects LoadDvdTitles to have set DvdDevice and DvdTitleLengths, with titleNo 1-based.
        /// It replaces video, audio and subtitle info with that title's streams.
        /// </summary>
        public void LoadFromDvdTitle(int titleNo)
        {
            ProcessStartInfo psi = new ProcessStartInfo();
            psi.FileName = Application.StartupPath + "\\mencoder.exe";
            psi.Arguments = string.Format("dvd://{0} -dvd-device {1} -msglevel identify=6 -frames 0 -ovc copy -oac copy -o nul", titleNo, DvdDevice);
            psi.CreateNoWindow = true;
            psi.WindowStyle = ProcessWindowStyle.Hidden;
            psi.RedirectStandardOutput = true;
            psi.UseShellExecute = false;
            Process proc = Process.Start(psi);
            proc.WaitForExit(30 * 1000); // wait max 30 sec. for response
            string result = proc.StandardOutput.ReadToEnd(); // read StandardOut
            proc.Close();

            string[] lines = result.Split('\r');
            // read Length
            PlayTime = DvdTitleLengths[titleNo - 1];
            PlayTimeMSec = (long)PlayTime.TotalMilliseconds;

            // parse VMPEG
            for (int no = 0; no < lines.Length; no++)
            {
                string line = lines[no].Replace("\n", "");
                if (line.StartsWith("VIDEO: "))
                {
                    // Tokens are used by position: 0 format, 1 width x height, 3 aspect code, 4
                    // frame rate, 6 bit rate. If several VIDEO lines appear, the last one wins.
                    string[] tokens = line.Substring(6).Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    string mType = (tokens[0] == "MPEG2" ? "MPEG-2V" : "MPEG-1V");
                    string[] res = tokens[1].Split('x');
                    int vResX = int.Parse(res[0]);
                    int vResY = int.Parse(res[1]);
                    // An aspect token starting with "3" is treated as 16/9, anything else as 4/3.
                    string vAspect = (tokens[3].StartsWith("3") ? "16/9" : "4/3");
                    decimal vAspectVal = (tokens[3].StartsWith("3") ? 1.778M : 1.333M);
                    string vFrameRate = tokens[4];
                    if (vFrameRate.IndexOf(".") > 0)
                    {
                        while (vFrameRate.EndsWith("0")) vFrameRate = vFrameRate.Substring(0, vFrameRate.Length - 1);    // remove trailing 0's
                        if (vFrameRate.EndsWith(".")) vFrameRate = vFrameRate.Substring(0, vFrameRate.Length - 1);      // remove trailing .
                    }
                    // The cast truncates any fraction of the bit rate.
                    int vBitRate = (int)decimal.Parse(tokens[6].Replace(".", ","), Common.GermanCulture);
                    _video = new VideoInfo(mType, vBitRate, vResX, vResY, vAspect, vAspectVal, vFrameRate);
                }
            }

            // parse audio
            _audio = new List<AudioInfo>();
            for (int no = 0; no < lines.Length; no++)
            {
                string line = lines[no].Replace("\n", "");
                if (line.StartsWith("audio stream: "))
                {
                    // Token 2 is the mencoder format name, token 3 the channel layout; "audio
                    // stream: " is 14 characters.
                    string[] tokens = line.Substring(14).Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    string aCodec = "?";
                    // The two Common arrays are parallel, so a mencoder name is translated to the
                    // MediaInfo codec name at the same index. GetAudioTargetType and CheckAudio
                    // then see the same names as for files; an unknown name stays "?".
                    for (int i = 0; i < Common.AudioTypesMEncoder.Length; i++)
                    {
                        if (Common.AudioTypesMEncoder[i] == tokens[2])
                        {
                            aCodec = Common.AudioTypesMediaInfo[i];
                            break;
                        }
                    }
                    int aChannels = (tokens[3] == "(5.1)" ? 6 : 2);
                    string aLanguageID = "";
                    string aLanguageName = "Deutsch";
                    string aLanguageShort = "ger";
                    // Holds the index of the aid token: 7 when the line has a language (8 tokens),
                    // otherwise 6.
                    int aIdToken = 7;
                    // Only an 8-token line has a language code at token 5; other lines keep the
                    // default language name and short form.
                    if (tokens.Length == 8)
                    {
                        aLanguageID = tokens[5];

                        // retrieve long language name
                        CultureInfo cultureInfo = null;
                        try
                        {
                            cultureInfo = new CultureInfo(aLanguageID);
                        }
                        catch { }
                        if (cultureInfo != null && !cultureInfo.DisplayName.StartsWith("Invar"))
                        {
                            aLanguageName = cultureInfo.DisplayName;
                            aLanguageShort = cultureInfo.ThreeLetterISOLanguageName;
                        }
                        else
                        {
                            aLanguageName = aLanguageID.Length > 0 ? aLanguageID : aLanguageName;
                        }
                    }
                    else
                    {
                        aIdToken = 6;
                    }
                    // The dot that ends the line is removed, so "128." becomes 128.
                    int aId = int.Parse(tokens[aIdToken].Replace(".", ""));
                    int AudioTargetType = GetAudioTargetType(aCodec, aChannels);

                    // Bit rate and sampling rate are not read here; the aid is the stream's Id.
                    _audio.Add(new AudioInfo(aCodec, aChannels, 0, 0, aLanguageName, aLanguageShort, aId, false, AudioTargetType));
                }
            }

            // check if any audio stream is set
            CheckAudio();

            // read subtitles
            List<string> titles = new List<string>();

            for (int no = 0; no < lines.Length; no++)
            {
                string line = lines[no].Replace("\n", "");
                // "subtitle ( sid ): " is 18 characters; token 0 is the numeric id and token 2 the
                // language code.
                if (line.StartsWith("subtitle ( sid ): "))
                {
                    string[] tokens = line.Substring(18).Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    int sid = int.Parse(tokens[0]);
                    string language = tokens[2];
                    CultureInfo cultureInfo = null;
                    try
                    {
                        cultureInfo = new CultureInfo(language);
                    }
                    catch { }
                    // Any code that builds a culture contributes its display name; other codes are
                    // listed as written. List order is the index that SourceSubtitle selects.
                    if (cultureInfo != null)
                    {
                        titles.Add(cultureInfo.DisplayName);
                    }
                    else
                    {
                        titles.Add(language);
                    }
                }
            }
            if (titles.Count > 0)
            {
                _subtitles = titles.ToArray();
            }
        }

        /// <summary>
        /// Returns the text after "searchText=" on the first matching line from startIndex, or ""
        /// when no line matches.
        /// </summary>
        private string GetValueFromText(string[] lines, int startIndex, string searchText)
        {
            string result = "";
            for (int no = startIndex; no < lines.Length; no++)
            {
                string line = lines[no].Replace("\n", "");
                int pos = line.IndexOf(searchText + "=");
                if (pos >= 0)
                {
                    // Skips the key and its '=' sign, so "ID_DVD_TITLES=5" yields "5".
                    result = line.Substring(pos + searchText.Length + 1);
                    break;
                }
            }
            return result;
        }
        #endregion

        #region Accessor Methods
        public VideoInfo Video
        {
            get { return _video; }
            set { _video = value; }
        }

        public List<AudioInfo> Audio
        {
            get { return _audio; }
            set { _audio = value; }
        }

        public string[] Subtitles
        {
            get { return _subtitles; }
        }

        /// <summary>
        /// A single stream is described by its own ToString; any other count, zero included,
        /// reports totals and how many are selected.
        /// </summary>
        public string AudioInformation
        {
            get
            {
                int audioCount = _audio.Count;
                if (audioCount == 1) return _audio[0].ToString();
                else
                {
                    int selected = 0;
                    foreach (AudioInfo audio in _audio)
                        if (audio.Selected) selected++;
                    return string.Format("{0} Audiostreams, {1} ausgewählt", audioCount, selected);
                }
            }
        }

        public string SubtitleInformation
        {
            get
            {
                // SubtitleType 0 means none and 1 means an external file; any other value reads
                // Subtitles at SourceSubtitle, which needs a DVD title with subtitles loaded.
                if (SubtitleType == 0)
                {
                    return "Keine Untertitel";
                }
                else if (SubtitleType == 1)
                {
                    return "Aus Datei " + SubtitleFile;
                }
                else
                {
                    return Subtitles[SourceSubtitle];
                }
            }
        }

        #endregion

        #region ToString + Interfaces
        public override string ToString()
        {
            // DvdSelectedTitle 0 means a file; a non-zero value is a 1-based index into
            // DvdTitleLengths.
            if (DvdSelectedTitle == 0)
            {
                return string.Format("{0}, Dauer: {1}, {2} MB",
                                     Container,
                                     PlayTimeMSec > 0 ? string.Format("{0}:{1:D2}:{2:D2}", PlayTime.Hours, PlayTime.Minutes, PlayTime.Seconds) : "<unbekannt>",
                                     FileSize > 0 ? (FileSize / Common.ONE_MB).ToString() : "<unbekannt>"
                                    );
            }
            else
            {
                return string.Format("DVD Titel #{0}, Dauer: {1:D}:{2:D2}:{3:D2}",
                                     DvdSelectedTitle,
                                     DvdTitleLengths[DvdSelectedTitle - 1].Hours,
                                     DvdTitleLengths[DvdSelectedTitle - 1].Minutes,
                                     DvdTitleLengths[DvdSelectedTitle - 1].Seconds);
            }
        }

        //Interfaces
        public object Clone()
        {
            // Only the fields listed are copied; target, subtitle and transcoding settings keep
            // their defaults in the copy.
            MediaFileInfo copy = new MediaFileInfo();
            copy.SourceFile = this.SourceFile;
            copy.Container = this.Container;
            copy.FileSize = this.FileSize;
            copy.PlayTimeMSec = this.PlayTimeMSec;
            copy.PlayTime = this.PlayTime;
            copy.TargetVideoType = this.TargetVideoType;
            copy.InfoTitle = this.InfoTitle;
            copy.InfoListText = this.InfoListText;
            copy.InfoDetailText = this.InfoDetailText;
            copy.InfoCategory = this.InfoCategory;
            copy.InfoServiceName = this.InfoServiceName;
            copy.Conversion = this.Conversion;
            copy.DvdTitleCount = this.DvdTitleCount;
            copy.DvdDevice = this.DvdDevice;
            copy.DvdSelectedTitle = this.DvdSelectedTitle;
            // The DVD arrays are assigned by reference, so the copy and this instance share them.
            copy.DvdTitleChapters = this.DvdTitleChapters;
            copy.DvdTitleLengths = this.DvdTitleLengths;
            // Video and audio entries are cloned, so changes to the copy's tracks leave this
            // instance unchanged. A DVD whose title is not loaded yet has neither.
            if (this.Video != null) copy.Video = (VideoInfo)this.Video.Clone();
            if (this.Audio != null)
            {
                copy.Audio = new List<AudioInfo>(this.Audio.Count);
                foreach (AudioInfo audio in this.Audio) copy.Audio.Add((AudioInfo)audio.Clone());
            }
            return copy;
        }
        #endregion
    }
}
