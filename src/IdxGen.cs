/*
 * Builds a seek index for an MPEG transport stream in one pass. Each time the program clock has
 * advanced at least 90 ms since the last entry, it appends two 64-bit values: milliseconds since
 * the first clock value, and the packet number.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;


namespace FENSALIO
{
    class IdxGen
    {
        private string _filename;
        private string _idxPath;
       

        public IdxGen(string filename, string idxPath)
        {
            _filename = filename;
            _idxPath = idxPath;
          
        }

        public void MakeIdxFromTs()
        {
            FileStream TSFile = File.Open(_filename, FileMode.Open, FileAccess.Read);
            BinaryWriter IdxWriter;

            // Without an index path the index is written beside the input file.
            IdxWriter = new BinaryWriter(File.Open(_idxPath.Length > 0 ? _idxPath : _filename + ".idx", FileMode.Create, FileAccess.Write));
            int BufSize = (int)Common.TS_PACKET_SIZE * 10000;
            // A negative value means no clock has been seen yet. The first clock found becomes the
            // time origin.
            long FirstPTS = -100;
            // This is the clock value at the last written entry, from which the 90 ms step is
            // measured.
            long Start = 0;
            long PlayLength = 0;


            byte[] TSBuffer = new byte[BufSize];
            long ReadPos = 0;
            // ReadPos counts packets, not bytes, so the stored position is a packet number.
            int PacketLen = (int)Common.TS_PACKET_SIZE;
            int Count = 0;
            long PTS = 0;
            int BytesRead;

            DateTime StartTime = DateTime.Now;

            while ((BytesRead = TSFile.Read(TSBuffer, 0, BufSize)) > 0)
            {
                for (int i = 0; i < BytesRead; i+= PacketLen)
                {
                    // Only packets with an adaptation field, a nonzero field length and the PCR
                    // flag carry a clock.
                    if (((TSBuffer[i + 3] & 32) > 0) && ((TSBuffer[i + 4]) > 0) && ((TSBuffer[i + 5] & 16) > 0))  // adapt field len? / // adaptatinoflag = 1: Adaptation Field is present
                    {                                                                                             // adapat field length grösser 0
                                                                                                                  // PCR-Flag gesetzt

                        PTS =  ((long)TSBuffer[i + 6] << 25);      // byte 6
                        PTS += (TSBuffer[i + 7] << 17);            // byte 7
                        PTS += (TSBuffer[i + 8] << 9);             // byte 8
                        PTS += (TSBuffer[i + 9] << 1);             // byte 9
                        PTS += (TSBuffer[i + 10] & 128) >> 7;      // bit 7 byte 10
                        // The 33-bit base counts 90 kHz ticks. Multiplying by 300 and adding the
                        // 9-bit extension gives 27 MHz ticks, so 27000 ticks make one millisecond.
                        PTS *= 300;

                        PTS += (TSBuffer[i + 10] & 1) << 8;          // bit 0 byte 10
                        PTS += TSBuffer[i + 11];


                        // The first clock sets both the origin and the mark, so no entry is
                        // written for it.
                        if (FirstPTS < 0)                                // start
                            FirstPTS = Start = PTS;

                        if ((PTS - Start) >= (27000*90) )
                        {
                            // The time of this packet since the origin; for example, PTS - origin =
                            // 2430000 gives 90 ms.
                            PlayLength = (PTS - FirstPTS) / 27000;
                            TimeSpan TSOffset = System.TimeSpan.FromMilliseconds(PlayLength);
                            Debug.WriteLine("#" + ReadPos.ToString("D8") + "  TS: " + TSOffset.ToString() + "  " + Count);

                            // Each entry is 16 bytes: milliseconds, then packet number.
                            IdxWriter.Write(PlayLength);
                            IdxWriter.Write(ReadPos);

                            Start = PTS;
                            Count++;
                        }

                    }
                    ReadPos++;
                }
            }

            // This is the span in milliseconds from the first clock value to the last one seen.
            Debug.WriteLine("Länge: " + ((PTS - FirstPTS) / 27000).ToString());


            TimeSpan Dauer = DateTime.Now - StartTime;
            Debug.WriteLine("Dauer: " + Dauer.ToString());

            IdxWriter.Close();

            TSFile.Close();
        }



    }
}
