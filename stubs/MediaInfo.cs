// Replacement for the MediaInfo wrapper the program was built with: the members its callers use,
// over Debian's libmediainfo (libmediainfo.so.0) through P/Invoke. The "Legacy" option gives the
// codec names of the program's time (MPEG-2V, AVC, MPA1L2, AC3), and the display aspect ratio
// string is given as "16/9", the form MediaFileInfo's ffmpeg fallback converts to.
using System;
using System.Runtime.InteropServices;

namespace FENSALIO
{
    public enum StreamKind
    {
        General,
        Video,
        Audio,
        Text,
        Other,
        Image,
        Menu
    }

    public class MediaInfo
    {
        private const string Lib = "libmediainfo.so.0";

        [DllImport(Lib)] private static extern IntPtr MediaInfoA_New();
        [DllImport(Lib)] private static extern void MediaInfoA_Delete(IntPtr handle);
        [DllImport(Lib)] private static extern IntPtr MediaInfoA_Open(IntPtr handle, byte[] fileName);
        [DllImport(Lib)] private static extern void MediaInfoA_Close(IntPtr handle);
        [DllImport(Lib)] private static extern IntPtr MediaInfoA_Get(IntPtr handle, IntPtr streamKind, IntPtr streamNumber, byte[] parameter, IntPtr kindOfInfo, IntPtr kindOfSearch);
        [DllImport(Lib)] private static extern IntPtr MediaInfoA_Count_Get(IntPtr handle, IntPtr streamKind, IntPtr streamNumber);
        [DllImport(Lib)] private static extern IntPtr MediaInfoA_Option(IntPtr handle, byte[] option, byte[] value);

        private IntPtr _handle;

        public MediaInfo()
        {
            _handle = MediaInfoA_New();
            MediaInfoA_Option(_handle, Utf8("CharSet"), Utf8("UTF-8"));
            MediaInfoA_Option(_handle, Utf8("Legacy"), Utf8("1"));
        }

        ~MediaInfo()
        {
            if (_handle != IntPtr.Zero) MediaInfoA_Delete(_handle);
        }

        public int Open(string fileName)
        {
            // The program builds paths with backslashes, which the library does not map.
            return (int)MediaInfoA_Open(_handle, Utf8(fileName.Replace('\\', System.IO.Path.DirectorySeparatorChar)));
        }

        public void Close()
        {
            MediaInfoA_Close(_handle);
        }

        public string Get(StreamKind streamKind, int streamNumber, string parameter)
        {
            // Kind of info 1 is the value itself, kind of search 0 the parameter's name.
            string value = FromUtf8(MediaInfoA_Get(_handle, (IntPtr)streamKind, (IntPtr)streamNumber, Utf8(parameter), (IntPtr)1, IntPtr.Zero));
            return parameter == "DisplayAspectRatio/String" ? value.Replace(":", "/") : value;
        }

        public int Count_Get(StreamKind streamKind)
        {
            return (int)MediaInfoA_Count_Get(_handle, (IntPtr)streamKind, (IntPtr)(-1));
        }

        private static byte[] Utf8(string s)
        {
            return System.Text.Encoding.UTF8.GetBytes(s + "\0");
        }

        private static string FromUtf8(IntPtr p)
        {
            if (p == IntPtr.Zero) return "";
            int len = 0;
            while (Marshal.ReadByte(p, len) != 0) len++;
            byte[] bytes = new byte[len];
            Marshal.Copy(p, bytes, 0, len);
            return System.Text.Encoding.UTF8.GetString(bytes);
        }
    }
}
