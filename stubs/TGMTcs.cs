// Stand-in for the maker's TGMTcs library (helpers): only the members this program calls,
// written from its callers.
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace TGMTcs
{
    /// <summary>config.ini in the working folder, a key=value a line.</summary>
    public class TGMTini
    {
        static TGMTini m_instance;
        const string FILE = "config.ini";

        public static TGMTini GetInstance()
        {
            if (m_instance == null)
                m_instance = new TGMTini();
            return m_instance;
        }

        List<string> ReadLines()
        {
            return File.Exists(FILE) ? File.ReadAllLines(FILE).ToList() : new List<string>();
        }

        static string KeyOf(string line)
        {
            int i = line.IndexOf('=');
            return i < 0 ? null : line.Substring(0, i).Trim();
        }

        public string ReadString(string key, string fallback)
        {
            foreach (string line in ReadLines())
            {
                if (KeyOf(line) == key)
                    return line.Substring(line.IndexOf('=') + 1).Trim();
            }
            return fallback;
        }

        public int ReadInt(string key, int fallback)
        {
            int value;
            return int.TryParse(ReadString(key, ""), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : fallback;
        }

        public float ReadFloat(string key, float fallback)
        {
            float value;
            return float.TryParse(ReadString(key, ""), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : fallback;
        }

        public bool ReadBool(string key, bool fallback)
        {
            bool value;
            return bool.TryParse(ReadString(key, ""), out value) ? value : fallback;
        }

        /// <summary>Adds or replaces the key's line and saves the file.</summary>
        public void WriteString(string key, string value)
        {
            List<string> lines = ReadLines();
            int index = lines.FindIndex(line => KeyOf(line) == key);
            string newLine = key + "=" + value;
            if (index < 0) lines.Add(newLine);
            else lines[index] = newLine;
            File.WriteAllLines(FILE, lines);
        }
    }

    public class TGMTsqlite
    {
        static TGMTsqlite m_instance;

        /// <summary>The open connection of the last LoadDatabase, for the SQL layer.</summary>
        public SQLiteConnection connection { get; private set; }

        public static TGMTsqlite GetInstance()
        {
            if (m_instance == null)
                m_instance = new TGMTsqlite();
            return m_instance;
        }

        /// <summary>Opens the SQLite file, creating it when missing.</summary>
        public void LoadDatabase(string path)
        {
            if (connection != null)
                connection.Dispose();
            connection = new SQLiteConnection("Data Source=" + path);
            connection.Open();
        }
    }

    /// <summary>
    /// Mail account. The mail server can't be had here: each message is delivered as an .eml
    /// file into the folder mail/ of the working folder.
    /// </summary>
    public class TGMTemail
    {
        string m_sender;
        string m_password;

        public void Init(string sender, string password)
        {
            m_sender = sender;
            m_password = password;
        }

        public Task SendMailAsync(string to, string subject, string body, string attachmentPath)
        {
            string pickupDir = Path.GetFullPath("mail");
            Directory.CreateDirectory(pickupDir);
            return Task.Run(() =>
            {
                using (MailMessage message = new MailMessage(m_sender, to, subject, body))
                using (SmtpClient client = new SmtpClient())
                {
                    if (attachmentPath != "")
                        message.Attachments.Add(new Attachment(attachmentPath));
                    client.Credentials = new NetworkCredential(m_sender, m_password);
                    client.DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory;
                    client.PickupDirectoryLocation = pickupDir;
                    client.Send(message);
                }
            });
        }
    }

    public static class TGMTutil
    {
        static readonly Random m_random = new Random();

        /// <summary>The calling program's assembly version.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetVersion()
        {
            return Assembly.GetCallingAssembly().GetName().Version.ToString();
        }

        public static string RandomString(int length)
        {
            const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
            lock (m_random)
            {
                return new string(Enumerable.Range(0, length).Select(i => chars[m_random.Next(chars.Length)]).ToArray());
            }
        }
    }

    public static class TGMThardware
    {
        public static string GetPCname()
        {
            return Environment.MachineName;
        }
    }

    public static class TGMTthread
    {
        /// <summary>Runs the action on the control's thread; not at all once the control is disposed or has no handle.</summary>
        public static void BeginInvokeSafe(Control control, Action action)
        {
            if (control == null || control.IsDisposed || !control.IsHandleCreated)
                return;
            try
            {
                control.BeginInvoke(new Action(() =>
                {
                    if (!control.IsDisposed)
                        action();
                }));
            }
            catch (InvalidOperationException)
            {
                // the handle went away between the check and the call
            }
        }
    }

    /// <summary>There is no sound device here: a plain stand-in that plays nothing.</summary>
    public static class TGMTsound
    {
        public static void PlaySoundAsync(string file)
        {
        }
    }

    public static class TGMTimage
    {
        public static Bitmap FastClone(Bitmap bmp)
        {
            if (bmp == null)
                return null;
            lock (bmp)
            {
                return bmp.Clone(new Rectangle(0, 0, bmp.Width, bmp.Height), PixelFormat.Format24bppRgb);
            }
        }

        public static Bitmap CropBitmap(Bitmap bmp, Rectangle rect)
        {
            rect.Intersect(new Rectangle(0, 0, bmp.Width, bmp.Height));
            return bmp.Clone(rect, PixelFormat.Format24bppRgb);
        }

        /// <summary>The polygon's bounding box, clipped to the picture, with what lies outside the polygon blacked out.</summary>
        public static Bitmap CropToPolygon(Bitmap bmp, List<Point> points)
        {
            int left = points.Min(p => p.X), top = points.Min(p => p.Y);
            Rectangle box = Rectangle.FromLTRB(left, top, points.Max(p => p.X), points.Max(p => p.Y));
            box.Intersect(new Rectangle(0, 0, bmp.Width, bmp.Height));
            Bitmap result = new Bitmap(Math.Max(box.Width, 1), Math.Max(box.Height, 1), PixelFormat.Format24bppRgb);
            using (Graphics g = Graphics.FromImage(result))
            using (GraphicsPath path = new GraphicsPath())
            {
                g.Clear(Color.Black);
                path.AddPolygon(points.Select(p => new Point(p.X - box.X, p.Y - box.Y)).ToArray());
                g.SetClip(path);
                g.DrawImage(bmp, new Rectangle(0, 0, box.Width, box.Height), box, GraphicsUnit.Pixel);
            }
            return result;
        }

        public static Bitmap ResizeBitmap(Bitmap bmp, int width, int height)
        {
            Bitmap result = new Bitmap(width, height, PixelFormat.Format24bppRgb);
            using (Graphics g = Graphics.FromImage(result))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBilinear;
                g.DrawImage(bmp, 0, 0, width, height);
            }
            return result;
        }

        public static Bitmap ResizeBitmapByWidth(Bitmap bmp, int width)
        {
            return ResizeBitmap(bmp, width, Math.Max(1, bmp.Height * width / bmp.Width));
        }

        /// <summary>Resize, then a 3x3 sharpening pass.</summary>
        public static Bitmap EnlargeSharpenBitmap(Bitmap bmp, int width, int height)
        {
            Bitmap resized = ResizeBitmap(bmp, width, height);
            Bitmap result = new Bitmap(width, height, PixelFormat.Format24bppRgb);
            Rectangle all = new Rectangle(0, 0, width, height);
            BitmapData src = resized.LockBits(all, ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            BitmapData dst = result.LockBits(all, ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
            byte[] input = new byte[src.Stride * height];
            byte[] output = new byte[input.Length];
            System.Runtime.InteropServices.Marshal.Copy(src.Scan0, input, 0, input.Length);
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width * 3; x++)
                {
                    int i = y * src.Stride + x;
                    int value = input[i];
                    if (y > 0 && y < height - 1 && x >= 3 && x < (width - 1) * 3)
                        value = 5 * input[i] - input[i - 3] - input[i + 3] - input[i - src.Stride] - input[i + src.Stride];
                    output[i] = (byte)Math.Max(0, Math.Min(255, value));
                }
            }
            System.Runtime.InteropServices.Marshal.Copy(output, 0, dst.Scan0, output.Length);
            resized.UnlockBits(src);
            result.UnlockBits(dst);
            return result;
        }
    }

    public static class TGMTtransform
    {
        /// <summary>The rectangle scaled by ratio about its centre, clipped to the frame.</summary>
        public static Rectangle Expand(Size frameSize, Rectangle rect, float ratio)
        {
            int width = (int)(rect.Width * ratio), height = (int)(rect.Height * ratio);
            Rectangle result = new Rectangle(rect.X + rect.Width / 2 - width / 2, rect.Y + rect.Height / 2 - height / 2, width, height);
            result.Intersect(new Rectangle(Point.Empty, frameSize));
            return result;
        }
    }

    public static class TGMTshape
    {
        /// <summary>True when the rectangle reaches within padding of the frame's edge.</summary>
        public static bool IsOverlap(Rectangle rect, Rectangle frame, int padding)
        {
            return rect.Left < frame.Left + padding || rect.Top < frame.Top + padding
                || rect.Right > frame.Right - padding || rect.Bottom > frame.Bottom - padding;
        }
    }

    public static class TGMTdraw
    {
        public static void DrawRectangle(Bitmap bmp, Rectangle rect, Color color, bool fill, int thickness)
        {
            using (Graphics g = Graphics.FromImage(bmp))
            using (Pen pen = new Pen(color, thickness))
            using (SolidBrush brush = new SolidBrush(color))
            {
                if (fill) g.FillRectangle(brush, rect);
                else g.DrawRectangle(pen, rect);
            }
        }
    }

    public class AtomicBool
    {
        int m_value;

        public AtomicBool(bool value)
        {
            Set(value);
        }

        public bool Get()
        {
            return Interlocked.CompareExchange(ref m_value, 0, 0) == 1;
        }

        public void Set(bool value)
        {
            Interlocked.Exchange(ref m_value, value ? 1 : 0);
        }
    }
}
