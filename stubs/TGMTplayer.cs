// Stand-in for the maker's TGMTplayer library (the camera player). A camera is a device that
// can't be had here: a camera's address is a local picture file or a folder of pictures, played
// in name order and looped, a few frames a second, on the window's own thread.
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using TGMTcs;
using TGMTplayer.Sources;

namespace TGMTplayer.Sources
{
    public class NewFrameEventArgs : EventArgs
    {
        public NewFrameEventArgs(Bitmap frame)
        {
            Frame = frame;
        }

        public Bitmap Frame { get; private set; }
    }
}

namespace TGMTplayer.Controls
{
    public class CameraWindow : Control
    {
        static readonly string[] EXTENSIONS = { ".jpg", ".jpeg", ".png", ".bmp", ".gif" };

        readonly string m_url;
        readonly Size m_resolution;
        readonly System.Windows.Forms.Timer m_timer = new System.Windows.Forms.Timer();
        readonly SynchronizationContext m_context;
        int m_next;
        Bitmap m_lastFrame;
        Bitmap m_shownFrame;

        public int CamIndex { get; set; }
        public bool AutoReconnect { get; set; }
        public Panel parent { get; set; }
        public event EventHandler<NewFrameEventArgs> NewFrame;

        public CameraWindow(string url, string resolution)
        {
            m_url = url;
            string[] parts = (resolution ?? "").ToLowerInvariant().Split('x');
            int width, height;
            if (parts.Length == 2 && int.TryParse(parts[0], out width) && int.TryParse(parts[1], out height) && width > 0 && height > 0)
                m_resolution = new Size(width, height);
            Dock = DockStyle.Fill;
            BackColor = Color.Black;
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            m_context = SynchronizationContext.Current;
            m_timer.Interval = 200;
            m_timer.Tick += (sender, e) => PlayNextFrame();
        }

        /// <summary>Starts playing; callable from any thread, the frames come on the window's own thread.</summary>
        public void Start()
        {
            RunOnOwnThread(() => m_timer.Start());
        }

        public void Stop(bool wait)
        {
            RunOnOwnThread(() => m_timer.Stop());
        }

        void RunOnOwnThread(Action action)
        {
            if (m_context == null || SynchronizationContext.Current == m_context)
                action();
            else
                m_context.Post(state => action(), null);
        }

        /// <summary>A copy of the last frame, or null before the first.</summary>
        public Bitmap GetFrame(object option, bool drawn)
        {
            Bitmap frame = drawn ? m_shownFrame : m_lastFrame;
            return TGMTimage.FastClone(frame);
        }

        string NextPicturePath()
        {
            if (File.Exists(m_url))
                return m_url;
            if (!Directory.Exists(m_url))
                return null;
            string[] files = Directory.GetFiles(m_url)
                .Where(f => EXTENSIONS.Contains(Path.GetExtension(f).ToLowerInvariant()))
                .OrderBy(f => f, StringComparer.Ordinal).ToArray();
            if (files.Length == 0)
                return null;
            return files[m_next++ % files.Length];
        }

        void PlayNextFrame()
        {
            Bitmap frame = null;
            try
            {
                string path = NextPicturePath();
                if (path != null)
                {
                    using (Bitmap picture = new Bitmap(path))
                        frame = m_resolution.IsEmpty ? TGMTimage.FastClone(picture) : TGMTimage.ResizeBitmap(picture, m_resolution.Width, m_resolution.Height);
                }
            }
            catch (Exception)
            {
                frame = null;
            }

            if (frame == null)
            {
                // the address can't be read: keep trying while AutoReconnect is set, else stop
                if (!AutoReconnect)
                    m_timer.Stop();
                return;
            }

            Bitmap oldLast = m_lastFrame, oldShown = m_shownFrame;
            m_lastFrame = TGMTimage.FastClone(frame);
            NewFrame?.Invoke(this, new NewFrameEventArgs(frame));
            m_shownFrame = frame;
            oldLast?.Dispose();
            oldShown?.Dispose();
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Bitmap frame = m_shownFrame;
            if (frame == null)
                return;
            float scale = Math.Min((float)Width / frame.Width, (float)Height / frame.Height);
            int width = (int)(frame.Width * scale), height = (int)(frame.Height * scale);
            lock (frame)
                e.Graphics.DrawImage(frame, (Width - width) / 2, (Height - height) / 2, width, height);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                m_timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
