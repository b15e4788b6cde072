/*
 * Rewrites the PIDs of a transport stream packet by packet, into a new file, back into the source,
 * or nowhere when neither is set. PatchTS reads blocks of up to 1000 packets and hands each packet
 * to PatchPacket. The first PAT start that names a program sets the PMT PID, and the first PMT
 * section with a video or audio stream builds the PID map. That map then renames the PMT's stream
 * entries and PCR PID and the header PID of every packet that follows. The map is never rebuilt,
 * so later PMT sections get the same mapping and a recomputed CRC; an instance therefore handles
 * one file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace FENSALIO
{
    /// <summary>
    /// Gives a transport stream the PIDs of a recording (see Common.MakeIfo): the video stream
    /// 2559 (0x9FF), the n-th audio stream 2560 + n. The PMT is rewritten to match, CRC included.
    /// No packet changes its length, so the source can be patched in place.
    /// </summary>
    public class TsPatcher
    {
        public delegate void TsPatcherProgressDelegate(int percentDone);

        public const int VideoPid = 2559;
        public const int FirstAudioPid = 2560;

        private string _inputFile;
        private string _targetFile;
        private bool _patchSource;
        private bool _debug;
        private int _maxPackets;
        /// <summary>
        /// Stays -1 until a PAT names a program; once set, no further PAT is read.
        /// </summary>
        private int _pmtPid = -1;
        /// <summary>
        /// Maps source PIDs to new PIDs; it is filled from a single PMT and then kept.
        /// </summary>
        private Dictionary<int, int> _pidMap = new Dictionary<int, int>();
        private StringBuilder _log = new StringBuilder();

        public TsPatcher(string inputFile, string targetFile, bool patchSource, bool debug, int maxPackets)
        {
            _inputFile = inputFile;
            _targetFile = targetFile.Trim();
            _patchSource = patchSource;
            _debug = debug;
            _maxPackets = maxPackets;
        }

        public void PatchTS(TsPatcherProgressDelegate progress)
        {
            int size = (int)Common.TS_PACKET_SIZE;
            // With neither patchSource nor a target, packets are still parsed (which fills the
            // debug log), but nothing is written.
            bool write = _patchSource || _targetFile.Length > 0;
            using (FileStream input = new FileStream(_inputFile, FileMode.Open, _patchSource ? FileAccess.ReadWrite : FileAccess.Read))
            using (FileStream output = (!_patchSource && write) ? new FileStream(_targetFile, FileMode.Create) : null)
            {
                // Integer division leaves out a trailing partial packet; a _maxPackets of zero or
                // less means no limit.
                long total = input.Length / size;
                if (_maxPackets > 0 && _maxPackets < total) total = _maxPackets;
                byte[] buffer = new byte[size * 1000];
                long done = 0;
                int percent = -1;
                while (done < total)
                {
                    int packets = (int)Math.Min(1000, total - done);
                    // The position is kept so that in-place patching can seek back and overwrite
                    // exactly the bytes just read.
                    long position = input.Position;
                    int read = input.Read(buffer, 0, packets * size);
                    // A short read is trimmed to whole packets, and zero whole packets ends the
                    // loop.
                    packets = read / size;
                    if (packets == 0) break;
                    for (int i = 0; i < packets; i++) PatchPacket(buffer, i * size);
                    if (_patchSource)
                    {
                        input.Position = position;
                        input.Write(buffer, 0, packets * size);
                    }
                    else if (output != null)
                        output.Write(buffer, 0, packets * size);
                    done += packets;
                    // Progress fires only when the whole percentage changes, e.g. 2500 of 10000
                    // packets gives 25; with a total of 0 the loop never runs, so there is no
                    // division by zero.
                    int p = (int)(done * 100 / total);
                    if (p != percent && progress != null) progress(percent = p);
                }
            }
            if (_debug)
            {
                _log.AppendFormat("PMT PID: 0x{0:X}\r\n", _pmtPid);
                foreach (KeyValuePair<int, int> kv in _pidMap) _log.AppendFormat("PID 0x{0:X} -> 0x{1:X}\r\n", kv.Key, kv.Value);
                File.WriteAllText(_inputFile + ".log", _log.ToString());
            }
        }

        private void PatchPacket(byte[] buf, int offset)
        {
            // Packets without the 0x47 sync byte pass through unchanged.
            if (buf[offset] != 0x47) return;
            // The PID is 13 bits, the low 5 bits of byte 1 and all of byte 2: bytes 0x41 0x00 give
            // PID 0x100 with the payload-unit-start bit 0x40 set.
            int pid = ((buf[offset + 1] & 0x1F) << 8) | buf[offset + 2];
            bool start = (buf[offset + 1] & 0x40) != 0;
            int payload = offset + 4;
            // Bit 0x20 of byte 3 marks an adaptation field, which is skipped as its length byte
            // plus that many bytes.
            if ((buf[offset + 3] & 0x20) != 0) payload += 1 + buf[offset + 4];
            // A packet that starts a section carries a pointer field: one byte giving how many
            // bytes to skip before the section begins.
            if (start && payload < offset + Common.TS_PACKET_SIZE) payload += 1 + buf[payload]; // pointer field

            // The PAT is always on PID 0.
            if (pid == 0 && start && _pmtPid < 0) ReadPat(buf, payload);
            else if (pid == _pmtPid && start) PatchPmt(buf, payload, offset + (int)Common.TS_PACKET_SIZE);

            int newPid;
            // The header PID is rewritten for any mapped stream; the PAT, the PMT and unmapped
            // streams keep theirs.
            if (_pidMap.TryGetValue(pid, out newPid)) WritePid(buf, offset + 1, newPid);
        }

        private void ReadPat(byte[] buf, int p)
        {
            // section_length is 12 bits and counts the bytes after itself, CRC included.
            int sectionLength = ((buf[p + 1] & 0x0F) << 8) | buf[p + 2];
            // program entries follow the 8-byte header and stop before the 4-byte CRC
            for (int e = p + 8; e + 4 <= p + 3 + sectionLength - 4; e += 4)
            {
                // Program number 0 points to the network PID, not to a PMT, so it is skipped.
                int program = (buf[e] << 8) | buf[e + 1];
                if (program == 0) continue;
                _pmtPid = ((buf[e + 2] & 0x1F) << 8) | buf[e + 3];
                _log.AppendFormat("PAT: Programm {0}, PMT PID 0x{1:X}\r\n", program, _pmtPid);
                return;
            }
        }

        private void PatchPmt(byte[] buf, int p, int packetEnd)
        {
            // Table id 2 marks a PMT section.
            if (buf[p] != 0x02) return;
            int sectionLength = ((buf[p + 1] & 0x0F) << 8) | buf[p + 2];
            int end = p + 3 + sectionLength - 4; // start of the CRC
            // A section that runs past this packet is left untouched, since only this one packet
            // is in hand.
            if (end + 4 > packetEnd) return;
            // The program descriptors are skipped to reach the stream entries.
            int programInfoLength = ((buf[p + 10] & 0x0F) << 8) | buf[p + 11];
            bool mapped = _pidMap.Count > 0;
            int audio = 0;
            // Each stream entry is 5 bytes plus its ES descriptors.
            for (int e = p + 12 + programInfoLength; e + 5 <= end; )
            {
                int streamType = buf[e];
                int pid = ((buf[e + 1] & 0x1F) << 8) | buf[e + 2];
                int esInfoLength = ((buf[e + 3] & 0x0F) << 8) | buf[e + 4];
                if (!mapped)
                {
                    // Only the first video stream gets 0x9FF; a second video stream fails the
                    // audio test and stays unmapped. Audio streams are numbered in PMT order:
                    // 0xA00, 0xA01, and so on.
                    if (IsVideo(streamType) && !_pidMap.ContainsValue(VideoPid)) _pidMap[pid] = VideoPid;
                    else if (IsAudio(streamType, buf, e + 5, esInfoLength)) _pidMap[pid] = FirstAudioPid + audio++;
                    _log.AppendFormat("PMT: Stream Typ 0x{0:X2}, PID 0x{1:X}\r\n", streamType, pid);
                }
                int newPid;
                if (_pidMap.TryGetValue(pid, out newPid)) WritePid(buf, e + 1, newPid);
                e += 5 + esInfoLength;
            }
            // The PCR PID sits in bytes 8–9; when it is a mapped stream's PID, it follows that
            // stream.
            int pcrPid = ((buf[p + 8] & 0x1F) << 8) | buf[p + 9], newPcrPid;
            if (_pidMap.TryGetValue(pcrPid, out newPcrPid)) WritePid(buf, p + 8, newPcrPid);

            // The CRC spans from the table id to the last stream entry and is stored big-endian in
            // the four bytes that follow.
            uint crc = Crc32(buf, p, end - p);
            buf[end] = (byte)(crc >> 24);
            buf[end + 1] = (byte)(crc >> 16);
            buf[end + 2] = (byte)(crc >> 8);
            buf[end + 3] = (byte)crc;
        }

        private static bool IsVideo(int streamType)
        {
            // MPEG-1 and MPEG-2 video, MPEG-4 part 2 and H.264.
            return streamType == 0x01 || streamType == 0x02 || streamType == 0x10 || streamType == 0x1B;
        }

        /// <summary>
        /// MPEG audio, AAC and AC3; private data (0x06), in which mencoder writes copied audio,
        /// counts as audio unless it carries a teletext or subtitle descriptor.
        /// </summary>
        private static bool IsAudio(int streamType, byte[] buf, int descriptors, int length)
        {
            if (streamType == 0x03 || streamType == 0x04 || streamType == 0x0F || streamType == 0x11 || streamType == 0x81) return true;
            if (streamType != 0x06) return false;
            // Descriptors are tag, length, data, so each step jumps 2 + length bytes; tags 0x56
            // and 0x59 are the DVB teletext and subtitling descriptors.
            for (int d = descriptors; d + 2 <= descriptors + length; d += 2 + buf[d + 1])
                if (buf[d] == 0x56 || buf[d] == 0x59) return false;
            return true;
        }

        /// <summary>
        /// Writes a 13-bit PID behind the 3 bits before it, which are kept.
        /// </summary>
        private static void WritePid(byte[] buf, int offset, int pid)
        {
            // The MemoryStream is a 2-byte window onto buf, so the flush writes straight into the
            // packet; 3 + 13 bits fill both bytes exactly.
            OutputBitStream bs = new OutputBitStream(new MemoryStream(buf, offset, 2));
            bs.Write((ulong)(buf[offset] >> 5), 3);
            bs.Write((ulong)pid, 13);
            bs.Flush();
        }

        /// <summary>
        /// CRC32 of MPEG-2 sections: polynomial 0x04C11DB7, start 0xFFFFFFFF, not reflected.
        /// </summary>
        public static uint Crc32(byte[] data, int offset, int count)
        {
            // With this start value and no final XOR, running over a whole section including its
            // stored CRC yields 0 when the CRC is correct.
            uint crc = 0xFFFFFFFF;
            for (int i = offset; i < offset + count; i++)
            {
                // Each byte enters at the top 8 bits and is shifted out most significant bit
                // first.
                crc ^= (uint)data[i] << 24;
                for (int b = 0; b < 8; b++)
                    crc = (crc & 0x80000000) != 0 ? (crc << 1) ^ 0x04C11DB7 : crc << 1;
            }
            return crc;
        }
    }
}
