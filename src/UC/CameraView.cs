/*
 * Shows one camera's live stream, finds licence plates in its frames, reads them, saves the images
 * and adds each result to the main form. Start loads the segmentor on a background worker, builds
 * the tracker and camera window, reads this camera's region from ROI.txt, and connects about 100
 * ms later. Each NewFrame has the region and the last boxes drawn on it, and while no pass is
 * running a copy goes to Detect on a task. Detect segments, filters and maps boxes to frame
 * coordinates, publishes them for drawing, feeds the tracker and starts one Recognize task per
 * plate. Recognize crops, reads, drops recent duplicates, saves JPEGs and posts a thumbnail.
 * Passes are serialised through _isReading, and _rects is swapped under _lockerRect.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using TGMTcontrols;
using TGMTcs;
using TGMTplayer.Controls;
using TGMTplayer.Sources;
using TrackingANPR.SQL;

namespace TrackingANPR.UC
{
    public class CameraView : UserControl
    {
        Color pinkColor = Color.FromArgb(255, 1, 228);
        Color limeColor = Color.FromArgb(0, 176, 236);
        List<int> m_IDshowns = new List<int>();
        /// <summary>
        /// Parallel lists: m_centroids[i] holds the latest centres of the track whose id is
        /// m_IDs[i], at most 20 points each; m_IDshowns collects each track id once.
        /// </summary>
        List<int> m_IDs = new List<int>();
        List<List<Point>> m_centroids = new List<List<Point>>();
        object _lockerTrack = new object();
        object _lockerRect = new object();
        /// <summary>
        /// Boxes from the last finished Detect pass, in frame coordinates, drawn onto every
        /// incoming frame until the next pass replaces the list.
        /// </summary>
        List<Rectangle> _rects = new List<Rectangle>();


        /// <summary>
        /// Index into Program.cameras and Program.resolutions and the first field of ROI.txt lines;
        /// the UI and the save folders show it as ID + 1.
        /// </summary>
        public int ID = -1;
        TGMTplayer.Controls.CameraWindow m_cameraWindow;
        /// <summary>
        /// Keeps ConnectCameras from starting a second worker while one runs; cleared when that
        /// worker completes.
        /// </summary>
        bool m_isConnecting = false;
        /// <summary>
        /// This camera's region of interest, or null when ROI.txt has no valid line for ID.
        /// </summary>
        Quad _quad;
        /// <summary>
        /// Set by Stop; NewFrame and Detect then return without work.
        /// </summary>
        bool m_formClosed = false;
        Bitmap m_trackedBmp;
        TGMT.YOLOv8BYTETracker _tracker;
        TGMT.PlateSegmentor _segmentor;

        Pen _penDash = new Pen(Color.Blue, 3)
        {
            DashStyle = DashStyle.Dash
        };

        Pen _penRect = new Pen(Color.Lime, 6);
        Pen _limePen = new Pen(Color.Lime, 6);
        Pen _yellowPen = new Pen(Color.Yellow, 6);
        SolidBrush _pinkBrush = new SolidBrush(Color.FromArgb(255, 1, 228));
        SolidBrush _whiteBrush = new SolidBrush(Color.White);
        int _fontSize = 30;
        /// <summary>
        /// Pixel margin passed to every IsOverlap test against the frame rectangle.
        /// </summary>
        int _PADDING = 10;
        /// <summary>
        /// Factor by which a plate box is grown for the border test in Detect, for the crop in
        /// Recognize and for the outline saved on the frame.
        /// </summary>
        public const float EXPAND_RATIO = 1.5f;
        Font font = new Font("Arial", 30, FontStyle.Bold, GraphicsUnit.Pixel);

        /// <summary>
        /// True while a Detect pass is in progress.
        /// </summary>
        TGMTcs.AtomicBool _isReading = new TGMTcs.AtomicBool(true);
        /// <summary>
        /// Recent plate texts used to skip duplicates; capped at 50 entries, oldest first out.
        /// </summary>
        List<string> _existAlphanumerics = new List<string>();


        public CameraView()
        {
            InitializeComponent();
            // Double buffering with user painting lets the panel repaint each frame without
            // flicker.
            this.DoubleBuffered = true;
            SetStyle(ControlStyles.UserPaint
                    | ControlStyles.AllPaintingInWmPaint
                    | ControlStyles.OptimizedDoubleBuffer, true);
            UpdateStyles();
        }

        /// <summary>
        /// Must be called once, after the control has a handle, because the delayed Invoke below
        /// needs one. An ID with no entry in Program.resolutions or Program.cameras throws here and
        /// is shown in a message box, and then no camera is connected.
        /// </summary>
        public void Start(int id)
        {
            this.ID = id;
            lbl_ID.Text = string.Format("CAMERA {0}", id + 1);
            circle0.Enabled = true;
            workerLoading.RunWorkerAsync();

            // With no classes path no tracker is made; Detect then clears the flag and returns on
            // every frame, so no plate is ever read.
            if (Program.classesPath != "")
            {
                _tracker = new TGMT.YOLOv8BYTETracker(Program.trackThresh, Program.trackBuffer, Program.matchThresh, Program.maxAge);
                Task.Run(() =>
                {
                    _tracker.loadClassesFromFile(Program.classesPath);
                });
            }

            try
            {
                string resolution = Program.resolutions[ID];

                m_cameraWindow = InitCameraWindow(Program.cameras[ID], resolution, pnCamera0);
                LoadQuads();

                
                // ConnectCameras runs on the UI thread about 100 ms later, after the window has
                // been added to the panel.
                Task.Delay(100).ContinueWith(_ =>
                {
                    this.Invoke(new Action(() =>
                    {
                        ConnectCameras();
                    }));
                });
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// An empty URL returns null before the panel or any earlier window is touched. Otherwise
        /// an earlier window is removed from the panel, stopped and disposed before the new one is
        /// added.
        /// </summary>
        public TGMTplayer.Controls.CameraWindow InitCameraWindow(string url, string resolution, Panel panelDisplay)
        {
            if (url == "")
            {
                return null;
            }

            if (m_cameraWindow != null)
            {
                panelDisplay.Controls.Clear();
                m_cameraWindow.Stop(true);
                m_cameraWindow.Dispose();
                m_cameraWindow = null;
            }

            m_cameraWindow = new CameraWindow(url, resolution);
            m_cameraWindow.CamIndex = ID;
            m_cameraWindow.AutoReconnect = Program.autoReconnect;
            m_cameraWindow.parent = panelDisplay;
            panelDisplay.Controls.Add(m_cameraWindow);
            return m_cameraWindow;
        }
        /// <summary>
        /// ROI.txt is read from the working directory; each line is "id x1 y1 x2 y2 x3 y3 x4 y4"
        /// split on single spaces. Lines without exactly nine fields are skipped, the first line
        /// whose id equals ID wins, and a non-numeric field throws. For example "0 10 20 300 20 300
        /// 200 10 200" gives camera 0 a four-point region. _quad is reset first, so deleting the
        /// line clears the region on the next load.
        /// </summary>
        void LoadQuads()
        {
            _quad = null;
            string txtPath = "ROI.txt";
            if (!File.Exists(txtPath))
                return;

            string[] lines = File.ReadAllLines(txtPath);
            if (lines.Length == 0)
                return;

            foreach (string line in lines)
            {
                string[] parts = line.Split(' ');
                if (parts.Length == 9)
                {
                    if (int.Parse(parts[0]) == ID)
                    {
                        int x1 = int.Parse(parts[1]);
                        int y1 = int.Parse(parts[2]);
                        int x2 = int.Parse(parts[3]);
                        int y2 = int.Parse(parts[4]);
                        int x3 = int.Parse(parts[5]);
                        int y3 = int.Parse(parts[6]);
                        int x4 = int.Parse(parts[7]);
                        int y4 = int.Parse(parts[8]);

                        _quad = new Quad(x1, y1, x2, y2, x3, y3, x4, y4);
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Plays a sound, starts the main form's progress bar and opens the camera on a background
        /// worker, so the UI thread never waits for the stream.
        /// </summary>
        void ConnectCameras()
        {
            if (!m_isConnecting)
            {
                TGMTsound.PlaySoundAsync("comedy_pop_finger_in_mouth_001.mp3");
                m_isConnecting = true;
                FormMain.GetInstance().StartProgressbar();
                var worker = new System.ComponentModel.BackgroundWorker
                {
                    WorkerReportsProgress = true
                };
                worker.DoWork += workerLoadCamera_DoWork;
                worker.RunWorkerCompleted += workerLoadCamera_RunWorkerCompleted;
                worker.RunWorkerAsync();
            }
        }
        /// <summary>
        /// Reconnect is switched off before stopping so the stopped window is not reopened; the
        /// window is dropped but not disposed here.
        /// </summary>
        public void Stop()
        {
            m_formClosed = true;
            if (m_cameraWindow != null)
            {
                m_cameraWindow.AutoReconnect = false;
                m_cameraWindow.Stop(true);
            }

            m_cameraWindow = null;
        }
        /// <summary>
        /// Building the segmentor can take time, so it is done off the UI thread; the completion
        /// handler below then opens the gate for frames.
        /// </summary>
        private void workerLoading_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            _segmentor = new TGMT.PlateSegmentor(Program.weightPath, Program.classesPath, Program.inputWidth, Program.inputHeight);
        }

        private void workerLoading_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Only from here on can NewFrame hand frames to Detect.
            _isReading.Set(false);
            circle0.Enabled = false;
            // A missing licence is reported to the main form; frames are still passed to Detect.
            if (!_segmentor.IsLicenseActivated)
            {
                FormMain.GetInstance().OnNoLicense();
            }
        }

        void workerLoadCamera_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Cameras whose flag is off are never started, though their window still exists.
            if (Program.CameraFlags()[ID])
            {
                if (m_cameraWindow != null)
                {
                    // Removing before adding keeps exactly one subscription when the camera is
                    // connected again.
                    m_cameraWindow.NewFrame -= M_cameraWindow_NewFrame;
                    m_cameraWindow.NewFrame += M_cameraWindow_NewFrame;
                    m_cameraWindow.Start();
                }
            }
        }

        void workerLoadCamera_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            this.Invoke(new Action(() =>
            {
                FormMain.GetInstance().PrintMessage("");
                FormMain.GetInstance().StopProgressbar();
            }));
            // Cleared after the UI cleanup, so the next ConnectCameras call can start a new
            // worker.
            m_isConnecting = false;
        }

        /// <summary>
        /// The region and boxes are drawn onto e.Frame in place, after the clean copy is taken, so
        /// the displayed image carries the overlay even for frames that are dropped.
        /// </summary>
        private void M_cameraWindow_NewFrame(object sender, TGMTplayer.Sources.NewFrameEventArgs e)
        {
            if (!Program.inited || m_formClosed)
                return;

            if (e.Frame == null)
                return;

            // Only one Detect runs at a time. Frames that arrive while it is busy are dropped, not
            // queued, so they are not copied. The flag starts true, so every frame is dropped until
            // the segmentor has loaded.
            // Detect gets a copy without the drawings; the window then shows the frame with the
            // region and the plate boxes drawn on it.
            Bitmap bmp = _isReading.Get() ? null : TGMTimage.FastClone(e.Frame);
            // Detect swaps _rects under the same lock, so drawing never sees a half-built list.
            lock (_lockerRect)
            {
                DrawQuadAndPolygons(e.Frame, _rects);
            }

            if (bmp == null)
                return;

            // Set before the task starts, so any frame arriving meanwhile is dropped.
            _isReading.Set(true);

            // The spinner moves one step on the UI thread for each frame that is accepted.
            TGMTthread.BeginInvokeSafe(this, () =>
            {
                 circle0.Next();
            });

            Task.Run(() =>
            {
                try
                {
                    Detect(bmp);
                }
                catch
                {
                    // A pass that throws clears the flag as well, so the next frame is read.
                    _isReading.Set(false);
                    throw;
                }
                finally
                {
                    bmp.Dispose();
                }
            });
        }

        /// <summary>
        /// Runs on a pool task with a private copy of the frame; every exit path clears _isReading
        /// so the next frame can be taken.
        /// </summary>
        void Detect(Bitmap frame)
        {
            if (frame == null || _tracker == null || m_formClosed)
            {
                _isReading.Set(false);
                return;
            }

            Size size = frame.Size;

            // The segmentor reads the region's crop, or a copy of the whole frame when no region
            // is set.
            Bitmap bmp;
            if (_quad != null && _quad.points.Count == 4)
            {
                bmp = TGMTimage.CropToPolygon(frame, _quad.points);
            }
            else
            {
                bmp = TGMTimage.FastClone(frame);
            }


            // Stays 1 when the image is no wider than Program.inputWidth; narrower images are not
            // enlarged.
            double scale = 1;


            Bitmap resizedBmp = bmp;
            if (resizedBmp.Width > Program.inputWidth)
            {
                // Example: a 1920x1080 crop with inputWidth 640 gives scale 3.0 and height 1080 *
                // 640 / 1920 = 360, so the segmentor sees 640x360.
                scale = (double)resizedBmp.Width / Program.inputWidth;
                int height = resizedBmp.Height * Program.inputWidth / resizedBmp.Width;

                Bitmap fullBmp = resizedBmp;
                resizedBmp = TGMTimage.ResizeBitmap(resizedBmp, Program.inputWidth,height);
                // Only the resized copy is used from here; without a resize resizedBmp is the crop
                // itself and is disposed after Segment.
                fullBmp.Dispose();
            }


            TGMT.Segmented segmented = _segmentor.Segment(resizedBmp);
            resizedBmp.Dispose();
            // With no result _rects keeps the previous pass's boxes, so they stay drawn.
            if (segmented == null || segmented.polygons == null)
            {
                _isReading.Set(false);
                return;
            }

            int numQuads = segmented.polygons.Length;

            Rectangle cropRect = new Rectangle(0, 0, frame.Width, frame.Height);
            List<Rectangle> rects = new List<Rectangle>();
            List<RectangleF> quadsBoxes = new List<RectangleF>();
            List<float> confs = new List<float>();
            List<string> classNames = new List<string>();
            List<int> classIDs = new List<int>();
            List<TGMT.Polygon> polygons = new List<TGMT.Polygon>();

            // A box is kept only if it has positive size, its confidence reaches
            // Program.minQuadScore and, when Program.checkMinSize is on, it meets minWidth and
            // minHeight; this size check is in segmentor pixels, before scaling.
            for (int i = 0; i < numQuads; i++)
            {
                TGMT.Polygon localQuad = segmented.polygons[i];
                Rectangle origin = localQuad.rect;
                if (origin.Width > 0 && origin.Height > 0)
                {
                    if (localQuad.confident >= Program.minQuadScore)
                    {
                        bool isValidQuad = true;
                        if (Program.checkMinSize)
                        {
                            if (origin.Width < Program.minWidth || origin.Height < Program.minHeight)
                            {
                                isValidQuad = false;
                            }
                        }

                        if (isValidQuad)
                        {

                            // Maps back to the crop's pixels: with scale 3.0 a box (100, 50, 40,
                            // 20) becomes (300, 150, 120, 60).
                            origin.X = (int)(origin.X*scale);
                            origin.Y = (int)(origin.Y*scale);
                            origin.Width = (int)(origin.Width * scale);
                            origin.Height = (int)(origin.Height * scale);

                            // With a region set, the crop's coordinates are shifted by the
                            // region's bounding corner to land in frame coordinates.
                            if (_quad != null)
                            {
                                Rectangle bounding = _quad.GetBounding();
                                origin.X += bounding.Left;
                                origin.Y += bounding.Top;
                            }
                            _rects.Add(origin);



                            // Only boxes whose expanded box fails IsOverlap with the whole-frame
                            // rectangle go on to tracking and reading; DrawQuadAndPolygons uses
                            // the same test on the raw box to choose yellow over lime.
                            Rectangle expand = TGMTtransform.Expand(size, origin, EXPAND_RATIO);
                            if (!TGMTshape.IsOverlap(expand, cropRect, _PADDING))
                            {

                                quadsBoxes.Add(new RectangleF(origin.X, origin.Y, origin.Width, origin.Height));
                                rects.Add(origin);
                                confs.Add(localQuad.confident);
                                classNames.Add(localQuad.className);
                                classIDs.Add(localQuad.classID);
                                localQuad.rect = origin;
                                polygons.Add(localQuad);
                            }
                        }
                    }
                }
            }
            lock (_lockerRect)
            {
                // The drawing path gets a new list rather than the one this pass filled.
                _rects = new List<Rectangle>(rects);
            }

            if (Program.enableTracking)
            {

                // The tracker sees only the boxes that passed the border test, in frame
                // coordinates.
                var results = _tracker.Update(quadsBoxes.ToArray(), confs.ToArray(), classNames.ToArray(), classIDs.ToArray());


                foreach (TGMT.TrackResultManaged trackResult in results)
                {
                    RectangleF box = trackResult.box;

                    // A new track id starts its centre history with one point; a known id appends
                    // to its own list.
                    if (!m_IDs.Contains(trackResult.id))
                    {
                        m_IDs.Add(trackResult.id);
                        Point c = new Point((int)(box.X + box.Width / 2.0f), (int)(box.Y + box.Height / 2.0f));
                        m_centroids.Add(new List<Point> { c });
                    }
                    else
                    {
                        int index = m_IDs.IndexOf(trackResult.id);
                        Point c = new Point((int)(box.X + box.Width / 2.0f), (int)(box.Y + box.Height / 2.0f));
                        m_centroids[index].Add(c);

                        // Keeps the latest 20 centres: the 21st point drops the oldest.
                        if (m_centroids[index].Count > 20)
                        {
                            m_centroids[index].RemoveAt(0);
                        }
                    }

                    if (!m_IDshowns.Contains(trackResult.id))
                    {
                        m_IDshowns.Add(trackResult.id);
                    }
                }
            }


            foreach(TGMT.Polygon polygon in polygons)
            {
                // Each plate gets its own frame copy, because the Recognize tasks run on after
                // Detect's frame is disposed.
                Bitmap bmp1 = TGMTimage.FastClone(frame);
                Task.Run(() =>
                {
                    Recognize(bmp1, polygon);
                    bmp1.Dispose();
                });
            }

            // The flag stays set during this sleep, so frames are dropped for Program.delay
            // milliseconds after each pass, which limits how often Detect runs.
            Thread.Sleep(Program.delay);
            _isReading.Set(false);
        }


        /// <summary>
        /// Runs on its own pool task for one plate, with a frame copy that the caller's task
        /// disposes once this returns.
        /// </summary>
        void Recognize(Bitmap frame, TGMT.Polygon polygon)
        {
            Size size = frame.Size;
            Rectangle rect = polygon.rect;
            
            Rectangle expand = TGMTtransform.Expand(size, rect, EXPAND_RATIO);
            // The plate is read from the expanded crop, not the tight box.
            Bitmap bmpPlate = CropPlate(frame, expand);

            TGMT.VehiclePlate plate = PlateReaderMgr.GetInstance().Read(bmpPlate);

            string alphanumeric = plate.alphanumeric;
            // Empty and "Notfound" reads skip the duplicate check, so they are always saved and
            // listed. A readable plate already in the list returns before anything is saved.
            // Plates are read on parallel tasks, so the list is checked and changed under its lock.
            lock (_existAlphanumerics)
            {
                if (alphanumeric != "" && alphanumeric != "Notfound" && !alphanumeric.Contains("0123456789"))
                {
                    if (_existAlphanumerics.Contains(alphanumeric))
                    {
                        bmpPlate.Dispose();
                        return;
                    }
                    _existAlphanumerics.Add(alphanumeric);
                }
                // The cap is checked on every call, even when nothing was added; once the list
                // passes 50 entries the oldest is dropped, so that plate can be saved again later.
                if (_existAlphanumerics.Count > 50)
                {
                    _existAlphanumerics.RemoveAt(0);
                }
            }

            DateTime dateTime = DateTime.Now;

            // Files go under Program.saveDir in Camera{ID+1}\year\two-digit month\two-digit day\.
            string dir = string.Format("Camera{0}\\{1}\\{2}\\{3}\\", ID + 1, dateTime.Year, dateTime.ToString("MM"), dateTime.ToString("dd"));

            // Five random characters keep names distinct when two plates are saved within the same
            // second.
            string name = dateTime.ToString("yyyy-MM-dd-HH-mm-ss") + "_" + TGMTutil.RandomString(5);

            string framePath = dir + name + "_frame.jpg";

            Bitmap bmpFrame = TGMTimage.FastClone(frame);
            TGMTdraw.DrawRectangle(bmpFrame, expand, Color.Lime, false, 6);
            // The folder is created before either save; the session stores paths relative to
            // Program.saveDir.
            Directory.CreateDirectory(Program.saveDir + dir);
            bmpFrame.Save(Program.saveDir + framePath, ImageFormat.Jpeg);

            string platePath = dir + name + "_plate.jpg";
            bmpPlate.Save(Program.saveDir + platePath, ImageFormat.Jpeg);

            // Copy of the outlined frame that becomes a 200-pixel-wide thumbnail on the UI thread.
            Bitmap thumb = TGMTimage.FastClone(bmpFrame);

            TrackingANPR.SQL.Session ses = new TrackingANPR.SQL.Session();
            ses.ImagePlatePath = platePath;
            ses.ImageFramePath = framePath;
            ses.CameraID = (ID + 1).ToString();
            ses.Score = polygon.confident;

            // The thumbnail is built on the UI thread and gets the plate and frame bitmaps along
            // with the number of distinct track ids seen so far; this method does not dispose
            // them.
            TGMTthread.BeginInvokeSafe(this, () =>
            {
                UCresultWPF thumbnail = new UCresultWPF();
                thumbnail._session = ses;

                thumbnail.text = plate.text;
                thumbnail.alphanumeric = plate.alphanumeric;
                thumbnail.polygonScore = polygon.confident;
                thumbnail.textScore = plate.score;

                thumb = TGMTimage.ResizeBitmapByWidth(thumb, 200);
                thumbnail.UpdateDetails(thumb, m_IDs.Count, ID, platePath, framePath, bmpPlate, bmpFrame, rect);
                FormMain.GetInstance().AddItem(thumbnail);
            });


        }

        /// <summary>
        /// The plate's crop from the frame as it is read; the Test ANPR dialog crops the same way.
        /// </summary>
        public static Bitmap CropPlate(Bitmap frame, Rectangle expand)
        {
            // The rectangle is the box already grown by EXPAND_RATIO.
            Bitmap bmpPlate = TGMTimage.CropBitmap(frame, expand);

            // Crops narrower than 300 px are enlarged to 300 wide with the same aspect: 150x50
            // gives height 50 / 150 * 300 = 100, so 300x100. Wider crops are returned as cut.
            int minWidth = 300;
            if (bmpPlate.Width < minWidth)
            {
                int height = (int)((float)bmpPlate.Height / bmpPlate.Width * minWidth);

                bmpPlate = TGMTimage.EnlargeSharpenBitmap(bmpPlate, minWidth, height);
            }
            return bmpPlate;
        }

        /// <summary>
        /// Opens the region editor on the current frame for this camera; ShowDialog blocks, so
        /// LoadQuads reads the file only after the dialog closes.
        /// </summary>
        private void btn_crop_Click(object sender, EventArgs e)
        {
            if (m_cameraWindow == null)
            {
                MessageBox.Show("Camera chưa kết nối", "Thông báo", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            Bitmap bmp = m_cameraWindow.GetFrame(null, false);
            if (bmp == null)
            {
                MessageBox.Show("Không đọc được camera", "Thông báo", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            FormROI formROI = new FormROI();
            formROI.ShowDialog(bmp, m_cameraWindow.CamIndex);

            LoadQuads();
        }

        private void btn_takePicture_Click(object sender, EventArgs e)
        {
            DateTime dt = DateTime.Now;
            // The name is stamped to the second, so two shots within one second map to the same
            // path; the input folder is not created here.
            string path = string.Format(@"{0}\input\{1}.jpg", Application.StartupPath, dt.ToString("yyyy-MM-dd__HH-mm-ss"));

            if (m_cameraWindow == null)
            {
                MessageBox.Show("Camera chưa kết nối", "Thông báo", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            Bitmap bmp = m_cameraWindow.GetFrame(null, false);
            if (bmp == null)
            {
                MessageBox.Show("Không đọc được camera", "Thông báo", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            bmp.Save(path, ImageFormat.Jpeg);

            FormMain.GetInstance().PrintSuccess(path);
        }

        /// <summary>
        /// Its button is set invisible in InitializeComponent.
        /// </summary>
        private void btn_option_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Draws in place on the given bitmap: the region as a closed dashed outline of its four
        /// edges, then, when Program.enableRenderResult is on, each box with a "WxH" label on a
        /// pink strip just above it. For a box near the top edge the label's y is negative and is
        /// cut off.
        /// </summary>
        void DrawQuadAndPolygons(Bitmap bmp, List<Rectangle> rects)
        {
            if (bmp == null)
                return;

            Rectangle frameRect = new Rectangle(0, 0, bmp.Width, bmp.Height);

            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.SmoothingMode = SmoothingMode.HighSpeed;
                if (_quad != null && _quad.points.Count == 4)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        g.DrawLine(_penDash, _quad.points[i], _quad.points[i + 1]);
                    }

                    g.DrawLine(_penDash, _quad.points[3], _quad.points[0]);
                }

                if (Program.enableRenderResult)
                {
                    for (int i = 0; i < rects.Count; i++)
                    {
                        Rectangle rect = rects[i];

                        if (TGMTshape.IsOverlap(rect, frameRect, _PADDING))
                        {
                            g.DrawRectangle(_yellowPen, rect);
                        }
                        else
                        {
                            g.DrawRectangle(_limePen, rect);
                        }

                        string text = rect.Width.ToString() + "x" + rect.Height.ToString();
                        SizeF size = g.MeasureString(text, font);
                        PointF textLocation = new PointF(rect.X, rect.Y - size.Height);
                        RectangleF rc = new RectangleF(textLocation.X - 1, textLocation.Y, size.Width, size.Height);
                        g.FillRectangle(_pinkBrush, rc.X - 1, rc.Y, size.Width + 2, size.Height);
                        g.DrawString(text, font, _whiteBrush, textLocation);
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		/// <summary>
		/// A 40-pixel header docked to the top holds the camera label, spinner and buttons; the
		/// filling panel below hosts the camera window. The loading worker's two handlers are wired
		/// here, before Start runs it.
		/// </summary>
		private void InitializeComponent()
		{
            this.pnCamera0 = new System.Windows.Forms.Panel();
            this.workerLoading = new System.ComponentModel.BackgroundWorker();
            this.gradientPanel1 = new TGMTcontrols.GradientPanel();
            this.circle0 = new TGMTcontrols.ProcessingControl();
            this.lbl_ID = new System.Windows.Forms.Label();
            this.btn_option = new TGMTcontrols.DefaultButton();
            this.btn_takePicture = new TGMTcontrols.DefaultButton();
            this.btn_crop = new TGMTcontrols.DefaultButton();
            this.gradientPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnCamera0
            // 
            this.pnCamera0.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.pnCamera0.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnCamera0.Location = new System.Drawing.Point(0, 40);
            this.pnCamera0.Name = "pnCamera0";
            this.pnCamera0.Size = new System.Drawing.Size(271, 135);
            this.pnCamera0.TabIndex = 44;
            // 
            // workerLoading
            // 
            this.workerLoading.DoWork += new System.ComponentModel.DoWorkEventHandler(this.workerLoading_DoWork);
            this.workerLoading.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.workerLoading_RunWorkerCompleted);
            // 
            // gradientPanel1
            // 
            this.gradientPanel1.BorderColor = System.Drawing.Color.DarkGray;
            this.gradientPanel1.BorderThickness = 1;
            this.gradientPanel1.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.gradientPanel1.Color2 = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.gradientPanel1.Controls.Add(this.btn_crop);
            this.gradientPanel1.Controls.Add(this.btn_takePicture);
            this.gradientPanel1.Controls.Add(this.btn_option);
            this.gradientPanel1.Controls.Add(this.circle0);
            this.gradientPanel1.Controls.Add(this.lbl_ID);
            this.gradientPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.gradientPanel1.GradientDirection = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.gradientPanel1.Location = new System.Drawing.Point(0, 0);
            this.gradientPanel1.Name = "gradientPanel1";
            this.gradientPanel1.Padding = new System.Windows.Forms.Padding(1);
            this.gradientPanel1.Size = new System.Drawing.Size(271, 40);
            this.gradientPanel1.TabIndex = 45;
            // 
            // circle0
            // 
            this.circle0.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.circle0.BackColor = System.Drawing.Color.Transparent;
            this.circle0.Enabled = false;
            this.circle0.IndexColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(141)))), ((int)(((byte)(198)))));
            this.circle0.Interval = 50;
            this.circle0.Location = new System.Drawing.Point(154, 0);
            this.circle0.Name = "circle0";
            this.circle0.NCircle = 8;
            this.circle0.Others = System.Drawing.Color.LightGray;
            this.circle0.Radius = 4;
            this.circle0.Size = new System.Drawing.Size(36, 36);
            this.circle0.TabIndex = 1;
            this.circle0.Text = "processingControl1";
            // 
            // lbl_ID
            // 
            this.lbl_ID.AutoSize = true;
            this.lbl_ID.BackColor = System.Drawing.Color.Transparent;
            this.lbl_ID.Font = new System.Drawing.Font("Segoe UI Semibold", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_ID.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(36)))), ((int)(((byte)(82)))), ((int)(((byte)(125)))));
            this.lbl_ID.Location = new System.Drawing.Point(8, 8);
            this.lbl_ID.Name = "lbl_ID";
            this.lbl_ID.Size = new System.Drawing.Size(103, 25);
            this.lbl_ID.TabIndex = 0;
            this.lbl_ID.Text = "CAMERA 1";
            // 
            // btn_option
            // 
            this.btn_option.Active1 = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.btn_option.Active2 = System.Drawing.Color.FromArgb(((int)(((byte)(143)))), ((int)(((byte)(157)))), ((int)(((byte)(174)))));
            this.btn_option.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_option.BackColor = System.Drawing.Color.Transparent;
            this.btn_option.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_option.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.btn_option.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(40)))), ((int)(((byte)(43)))));
            this.btn_option.Icon = global::TrackingANPR.Properties.Resources.cog_24;
            this.btn_option.ImageLocation = new System.Drawing.Point(0, 0);
            this.btn_option.ImageSize = new System.Drawing.Size(20, 20);
            this.btn_option.Inactive1 = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
            this.btn_option.Inactive2 = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(169)))), ((int)(((byte)(181)))));
            this.btn_option.Location = new System.Drawing.Point(115, 4);
            this.btn_option.Name = "btn_option";
            this.btn_option.Radius = 6;
            this.btn_option.Size = new System.Drawing.Size(33, 33);
            this.btn_option.Stroke = 1;
            this.btn_option.StrokeColor = System.Drawing.Color.FromArgb(((int)(((byte)(162)))), ((int)(((byte)(170)))), ((int)(((byte)(177)))));
            this.btn_option.TabIndex = 34;
            this.btn_option.Transparency = false;
            this.btn_option.Visible = false;
            this.btn_option.Click += new System.EventHandler(this.btn_option_Click);
            // 
            // btn_takePicture
            // 
            this.btn_takePicture.Active1 = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.btn_takePicture.Active2 = System.Drawing.Color.FromArgb(((int)(((byte)(143)))), ((int)(((byte)(157)))), ((int)(((byte)(174)))));
            this.btn_takePicture.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_takePicture.BackColor = System.Drawing.Color.Transparent;
            this.btn_takePicture.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_takePicture.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.btn_takePicture.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(40)))), ((int)(((byte)(43)))));
            this.btn_takePicture.Icon = global::TrackingANPR.Properties.Resources.take_photo_icon_32;
            this.btn_takePicture.ImageLocation = new System.Drawing.Point(0, 0);
            this.btn_takePicture.ImageSize = new System.Drawing.Size(22, 22);
            this.btn_takePicture.Inactive1 = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
            this.btn_takePicture.Inactive2 = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(169)))), ((int)(((byte)(181)))));
            this.btn_takePicture.Location = new System.Drawing.Point(234, 3);
            this.btn_takePicture.Name = "btn_takePicture";
            this.btn_takePicture.Radius = 6;
            this.btn_takePicture.Size = new System.Drawing.Size(33, 33);
            this.btn_takePicture.Stroke = 1;
            this.btn_takePicture.StrokeColor = System.Drawing.Color.FromArgb(((int)(((byte)(162)))), ((int)(((byte)(170)))), ((int)(((byte)(177)))));
            this.btn_takePicture.TabIndex = 35;
            this.btn_takePicture.Transparency = false;
            this.btn_takePicture.Click += new System.EventHandler(this.btn_takePicture_Click);
            // 
            // btn_crop
            // 
            this.btn_crop.Active1 = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.btn_crop.Active2 = System.Drawing.Color.FromArgb(((int)(((byte)(143)))), ((int)(((byte)(157)))), ((int)(((byte)(174)))));
            this.btn_crop.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_crop.BackColor = System.Drawing.Color.Transparent;
            this.btn_crop.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_crop.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.btn_crop.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(40)))), ((int)(((byte)(43)))));
            this.btn_crop.Icon = global::TrackingANPR.Properties.Resources.crop_32;
            this.btn_crop.ImageLocation = new System.Drawing.Point(0, 0);
            this.btn_crop.ImageSize = new System.Drawing.Size(22, 22);
            this.btn_crop.Inactive1 = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
            this.btn_crop.Inactive2 = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(169)))), ((int)(((byte)(181)))));
            this.btn_crop.Location = new System.Drawing.Point(196, 3);
            this.btn_crop.Name = "btn_crop";
            this.btn_crop.Radius = 6;
            this.btn_crop.Size = new System.Drawing.Size(33, 33);
            this.btn_crop.Stroke = 1;
            this.btn_crop.StrokeColor = System.Drawing.Color.FromArgb(((int)(((byte)(162)))), ((int)(((byte)(170)))), ((int)(((byte)(177)))));
            this.btn_crop.TabIndex = 36;
            this.btn_crop.Transparency = false;
            this.btn_crop.Click += new System.EventHandler(this.btn_crop_Click);
            // 
            // CameraView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.pnCamera0);
            this.Controls.Add(this.gradientPanel1);
            this.Name = "CameraView";
            this.Size = new System.Drawing.Size(271, 175);
            this.gradientPanel1.ResumeLayout(false);
            this.gradientPanel1.PerformLayout();
            this.ResumeLayout(false);

		}

        private System.ComponentModel.IContainer components;

        private Panel pnCamera0;

        private System.ComponentModel.BackgroundWorker workerLoading;

        private GradientPanel gradientPanel1;

        private ProcessingControl circle0;

        private Label lbl_ID;

        private DefaultButton btn_option;

        private DefaultButton btn_takePicture;

        private DefaultButton btn_crop;

    }
}
