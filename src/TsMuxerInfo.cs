/*
 * Holds one track's properties as separate text fields, all starting empty.
 */
using System;

namespace FENSALIO
{
    public class TsMuxerInfo
    {
        public string TrackId = "";
        public string Type = "";
        public string StreamID = "";
        public string Info = "";
        public string Lang = "";
        public string Delay = "";
    }
}
