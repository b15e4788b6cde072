using System;

namespace FENSALIO
{
    /// <summary>
    /// One recording as its info.xml describes it; SubDir is its folder below the connection's
    /// path.
    /// </summary>
    public class MediaFile
    {
        public string SubDir = "";
        public string Title = "";
        public string ListText = "";
        public string DetailedText = "";
        public bool Fmt16to9;
        public bool FmtHd;
        public DateTime StartTime;
        public DateTime EndTime;
        public DateTime PlayPosition;
        public string Topic = "0";
        public string ServiceName = "";
        public string Audio = "";
        public bool ChildrenLock;
    }
}
