// Stand-in for the maker's native TGMT library (plate detector, tracker and reader). No served
// package does their work and it would outgrow all its callers, so these are plain stand-ins
// computed from the picture: light, plate-shaped regions are the plates, tracks join boxes by
// overlap, and Debian's tesseract reads the text.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace TGMT
{
    public class Polygon
    {
        public Rectangle rect;
        public float confident;
        public int classID;
        public string className;
    }

    public class Segmented
    {
        public Polygon[] polygons;
    }

    public class PlateSegmentor
    {
        const int BRIGHT = 160;
        const int MIN_WIDTH = 20;
        const int MIN_HEIGHT = 8;
        const float MIN_FILL = 0.5f;

        readonly string[] m_classes;

        /// <summary>Reads the class names from classesPath; the stand-in needs no weights.</summary>
        public PlateSegmentor(string weightPath, string classesPath, int inputWidth, int inputHeight)
        {
            m_classes = File.Exists(classesPath) ? File.ReadAllLines(classesPath).Where(l => l.Trim() != "").ToArray() : new string[0];
        }

        /// <summary>The licence can't be had here, so it is always false.</summary>
        public bool IsLicenseActivated
        {
            get { return false; }
        }

        /// <summary>The light, plate-shaped connected regions of the picture.</summary>
        public Segmented Segment(Bitmap bmp)
        {
            int width = bmp.Width, height = bmp.Height;
            bool[] bright = new bool[width * height];
            BitmapData data = bmp.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            byte[] bytes = new byte[data.Stride * height];
            Marshal.Copy(data.Scan0, bytes, 0, bytes.Length);
            bmp.UnlockBits(data);
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    int i = y * data.Stride + x * 3;
                    bright[y * width + x] = (bytes[i] * 114 + bytes[i + 1] * 587 + bytes[i + 2] * 299) / 1000 >= BRIGHT;
                }
            }

            List<Polygon> polygons = new List<Polygon>();
            bool[] seen = new bool[bright.Length];
            Stack<int> stack = new Stack<int>();
            for (int start = 0; start < bright.Length; start++)
            {
                if (!bright[start] || seen[start])
                    continue;
                int left = width, top = height, right = 0, bottom = 0, count = 0;
                seen[start] = true;
                stack.Push(start);
                while (stack.Count > 0)
                {
                    int p = stack.Pop(), x = p % width, y = p / width;
                    count++;
                    left = Math.Min(left, x); right = Math.Max(right, x);
                    top = Math.Min(top, y); bottom = Math.Max(bottom, y);
                    foreach (int q in new[] { x > 0 ? p - 1 : -1, x < width - 1 ? p + 1 : -1, p - width, p + width })
                    {
                        if (q >= 0 && q < bright.Length && bright[q] && !seen[q])
                        {
                            seen[q] = true;
                            stack.Push(q);
                        }
                    }
                }
                Rectangle box = Rectangle.FromLTRB(left, top, right + 1, bottom + 1);
                float fill = (float)count / (box.Width * box.Height);
                if (box.Width > box.Height && box.Width >= MIN_WIDTH && box.Height >= MIN_HEIGHT && fill >= MIN_FILL)
                {
                    polygons.Add(new Polygon
                    {
                        rect = box,
                        confident = fill,
                        classID = 0,
                        className = m_classes.Length > 0 ? m_classes[0] : ""
                    });
                }
            }
            return new Segmented { polygons = polygons.ToArray() };
        }
    }

    public class TrackResultManaged
    {
        public RectangleF box;
        public int id;
        public string className;
    }

    public class YOLOv8BYTETracker
    {
        class Track
        {
            public int id;
            public RectangleF box;
            public int missed;
        }

        readonly float m_trackThresh;
        readonly float m_matchThresh;
        readonly int m_maxAge;
        readonly List<Track> m_tracks = new List<Track>();
        readonly object m_locker = new object();
        int m_nextID = 1;
        string[] m_classes = new string[0];

        public YOLOv8BYTETracker(float trackThresh, int trackBuffer, float matchThresh, int maxAge)
        {
            m_trackThresh = trackThresh;
            m_matchThresh = matchThresh;
            m_maxAge = maxAge;
        }

        public void loadClassesFromFile(string path)
        {
            m_classes = File.ReadAllLines(path).Where(l => l.Trim() != "").ToArray();
        }

        static float IoU(RectangleF a, RectangleF b)
        {
            RectangleF inter = RectangleF.Intersect(a, b);
            float shared = inter.Width * inter.Height;
            return shared <= 0 ? 0 : shared / (a.Width * a.Height + b.Width * b.Height - shared);
        }

        /// <summary>
        /// Each box joins the live track it overlaps most (IoU of at least 1 - matchThresh), else
        /// starts a new track when its confidence reaches trackThresh; a track not seen for maxAge
        /// calls is dropped.
        /// </summary>
        public TrackResultManaged[] Update(RectangleF[] boxes, float[] confidences, string[] classNames, int[] classIDs)
        {
            lock (m_locker)
            {
                List<TrackResultManaged> results = new List<TrackResultManaged>();
                List<Track> matched = new List<Track>();
                for (int i = 0; i < boxes.Length; i++)
                {
                    Track best = m_tracks.Where(t => !matched.Contains(t) && IoU(t.box, boxes[i]) >= 1 - m_matchThresh)
                        .OrderByDescending(t => IoU(t.box, boxes[i])).FirstOrDefault();
                    if (best == null)
                    {
                        if (confidences[i] < m_trackThresh)
                            continue;
                        best = new Track { id = m_nextID++ };
                        m_tracks.Add(best);
                    }
                    best.box = boxes[i];
                    best.missed = 0;
                    matched.Add(best);
                    string name = classNames[i];
                    if (string.IsNullOrEmpty(name) && classIDs[i] >= 0 && classIDs[i] < m_classes.Length)
                        name = m_classes[classIDs[i]];
                    results.Add(new TrackResultManaged { box = boxes[i], id = best.id, className = name });
                }
                foreach (Track track in m_tracks.Where(t => !matched.Contains(t)))
                    track.missed++;
                m_tracks.RemoveAll(t => t.missed >= m_maxAge);
                return results.ToArray();
            }
        }
    }

    public class VehiclePlate
    {
        public string text = "";
        public string alphanumeric = "Notfound";
        public float score;
    }

    /// <summary>Hands the picture to Debian's tesseract (one line of text) and parses its answer.</summary>
    public class PlateReader
    {
        public VehiclePlate Read(Bitmap bmp)
        {
            VehiclePlate plate = new VehiclePlate();
            string path = Path.Combine(Path.GetTempPath(), "plate_" + Guid.NewGuid().ToString("N") + ".png");
            try
            {
                bmp.Save(path, ImageFormat.Png);
                ProcessStartInfo info = new ProcessStartInfo("tesseract", "\"" + path + "\" stdout --psm 7 tsv")
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    CreateNoWindow = true
                };
                List<string> words = new List<string>();
                List<float> confidences = new List<float>();
                using (Process process = Process.Start(info))
                {
                    process.ErrorDataReceived += (sender, e) => { };
                    process.BeginErrorReadLine();
                    string output = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();
                    foreach (string line in output.Split('\n').Skip(1))
                    {
                        string[] columns = line.TrimEnd('\r').Split('\t');
                        float conf;
                        if (columns.Length == 12 && columns[0] == "5" && columns[11].Trim() != ""
                            && float.TryParse(columns[10], NumberStyles.Float, CultureInfo.InvariantCulture, out conf) && conf >= 0)
                        {
                            words.Add(columns[11].Trim());
                            confidences.Add(conf / 100f);
                        }
                    }
                }
                plate.text = string.Join(" ", words);
                string alphanumeric = new string(plate.text.Where(char.IsLetterOrDigit).ToArray()).ToUpperInvariant();
                plate.alphanumeric = alphanumeric == "" ? "Notfound" : alphanumeric;
                plate.score = confidences.Count > 0 ? confidences.Average() : 0;
            }
            finally
            {
                File.Delete(path);
            }
            return plate;
        }
    }
}
