// Stand-in for DirectShow's filter graph (quartz.dll), which PreviewForm renders the encoding
// preview with. There is no DirectShow here: the graph keeps what it is given (file, window,
// position, volume, state) and draws nothing.
namespace QuartzTypeLib
{
    public interface IBasicAudio { int Volume { get; set; } }

    public interface IVideoWindow
    {
        int Owner { get; set; }
        int WindowStyle { get; set; }
        int Visible { get; set; }
        void SetWindowPosition(int left, int top, int width, int height);
    }

    public interface IMediaEvent { }

    public interface IMediaEventEx : IMediaEvent
    {
        void GetEvent(out int lEventCode, out int lParam1, out int lParam2, int msTimeout);
        void FreeEventParams(int lEventCode, int lParam1, int lParam2);
        void SetNotifyWindow(int hwnd, int lMsg, int lInstanceData);
    }

    public interface IMediaPosition
    {
        double Duration { get; }
        double CurrentPosition { get; set; }
    }

    public interface IMediaControl
    {
        void Run();
        void Pause();
        void Stop();
    }

    public class FilgraphManager : IBasicAudio, IVideoWindow, IMediaEventEx, IMediaPosition, IMediaControl
    {
        public string FileName = "";
        public string State = "Stopped";
        public int NotifyWindow, NotifyMessage;
        private double _position;

        public void RenderFile(string filename)
        {
            if (!System.IO.File.Exists(filename)) throw new System.IO.FileNotFoundException(filename);
            FileName = filename;
        }

        public int Volume { get; set; }
        public int Owner { get; set; }
        public int WindowStyle { get; set; }
        public int Visible { get; set; }
        public int Left, Top, Width, Height;

        public void SetWindowPosition(int left, int top, int width, int height)
        {
            Left = left; Top = top; Width = width; Height = height;
        }

        /// <summary>
        /// Returns event code 0 at once whatever msTimeout is; DirectShow's GetEvent waits up to
        /// msTimeout and fails with E_ABORT when no event arrives.
        /// </summary>
        public void GetEvent(out int lEventCode, out int lParam1, out int lParam2, int msTimeout)
        {
            lEventCode = lParam1 = lParam2 = 0;
        }

        public void FreeEventParams(int lEventCode, int lParam1, int lParam2) { }

        public void SetNotifyWindow(int hwnd, int lMsg, int lInstanceData)
        {
            NotifyWindow = hwnd; NotifyMessage = lMsg;
        }

        /// <summary>
        /// Stays 0 unless set; DirectShow reports the rendered file's length.
        /// </summary>
        public double Duration { get; set; }

        public double CurrentPosition
        {
            get { return _position; }
            set { _position = value; }
        }

        public void Run() { State = "Running"; }
        public void Pause() { State = "Paused"; }
        public void Stop() { State = "Stopped"; }
    }
}
