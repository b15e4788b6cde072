/*
 * Parses one directory listing line made of at least nine space-separated fields into an entry
 * holding a directory flag, permission text, link count, owner, group, size, date text and name.
 * GetFromString reads the fixed fields by position, then recovers the name from the raw line.
 */
using System;

namespace FENSALIO
{
    public class FtpDirEntry
    {
        public bool IsDirectory;
        public string AccessRights;
        public int LinkCount;
        public string Owner, Group;
        public long Length;
        public string Date;
        public string Name;

        public FtpDirEntry(bool isDirectory, string accessRights, int linkCount,
            string owner, string group, long length, string date, string name)
        {
            this.IsDirectory = isDirectory;
            this.AccessRights = accessRights;
            this.LinkCount = linkCount;
            this.Owner = owner;
            this.Group = group;
            this.Length = length;
            this.Date = date;
            this.Name = name;
        }

        public static FtpDirEntry GetFromString(string dirLine)
        {
            string[] fields = dirLine.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            // Short lines give null rather than an entry. Non-numeric fields 1 or 4 make Parse
            // throw.
            if (fields.Length < 9)
                return null;

            bool isDirectory = fields[0].StartsWith("d");
            string accessRights = fields[0].Substring(1); // trim off the d/-
            int linkCount = int.Parse(fields[1]);
            string owner = fields[2];
            string group = fields[3];
            long length = long.Parse(fields[4]);
            // Padding rebuilds fixed-width columns, e.g. "Jan", "5", "12:30" becomes "Jan  5
            // 12:30", so that IndexOf can find it in the raw line.
            string date = String.Format("{0} {1} {2}", fields[5], fields[6].PadLeft(2), fields[7].PadLeft(5));

            // the name is taken from the original line so that spaces inside it are kept
            int nameStart = dirLine.IndexOf(date);
            string name = null;
            // If the line's spacing differs from the rebuilt date, the date is not found and the
            // name is left empty. The +1 skips the single space after the date.
            if (nameStart > 0)
                name = dirLine.Substring(nameStart + date.Length + 1);
            else
                name = "";

            return new FtpDirEntry(isDirectory, accessRights,
                linkCount, owner, group, length,
                date, name);
        }
    }
}
