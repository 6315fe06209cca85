using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using TrackingANPR.UC;
using Xunit;

namespace TrackingANPR.Tests
{
    /// <summary>
    /// The camera path from the player's frames to the saved plate. CameraView.Start ends in calls
    /// to FormMain, which can't load under Mono, so the view is set up here as Start sets it up.
    /// </summary>
    public class CameraViewTests : InTempFolder
    {
        static readonly BindingFlags PRIVATE = BindingFlags.NonPublic | BindingFlags.Instance;

        static void Set(CameraView view, string field, object value)
        {
            typeof(CameraView).GetField(field, PRIVATE | BindingFlags.Public).SetValue(view, value);
        }

        /// <summary>Slot 1 plays the folder "gate", a picture with one plate, inside the given region.</summary>
        static CameraView PlayGate(string region, out TGMTplayer.Controls.CameraWindow window)
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            Program.inited = true;
            Program.enableCamera0 = false;
            Program.enableCamera1 = true;
            Program.saveDir = "";
            Directory.CreateDirectory("gate");
            using (Bitmap picture = new Bitmap(800, 600))
            {
                using (Graphics g = Graphics.FromImage(picture))
                {
                    g.Clear(Color.FromArgb(40, 40, 40));
                    DrawPlate(g, new Rectangle(250, 260, 300, 80), "51G-123.45");
                }
                picture.Save(Path.Combine("gate", "1.png"));
            }

            CameraView view = new CameraView();
            Set(view, "ID", 1);
            Set(view, "_segmentor", new TGMT.PlateSegmentor(Program.weightPath, Program.classesPath, Program.inputWidth, Program.inputHeight));
            Set(view, "_tracker", new TGMT.YOLOv8BYTETracker(Program.trackThresh, Program.trackBuffer, Program.matchThresh, Program.maxAge));
            ((TGMTcs.AtomicBool)typeof(CameraView).GetField("_isReading", PRIVATE).GetValue(view)).Set(false);
            LoadRegion(view, region);
            window = view.InitCameraWindow(Path.GetFullPath("gate"), "800x600", new Panel());
            Set(view, "m_cameraWindow", window);
            typeof(CameraView).GetMethod("workerLoadCamera_DoWork", PRIVATE).Invoke(view, new object[] { null, null });
            return view;
        }

        static void LoadRegion(CameraView view, string region)
        {
            File.WriteAllText("ROI.txt", "1 " + region + "\n");
            typeof(CameraView).GetMethod("LoadQuads", PRIVATE).Invoke(view, null);
        }

        static void WaitFor(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        static bool Saved()
        {
            return Directory.GetFiles(".", "*_plate.jpg", SearchOption.AllDirectories).Length > 0;
        }

        [Fact]
        public void CameraInSlot1IsPlayedDetectedInItsRegionReadAndDrawnWhileSlot0IsOff()
        {
            // the region of interest lies around the plate, so boxes found in the crop are shifted back
            TGMTplayer.Controls.CameraWindow window;
            CameraView view = PlayGate("200 200 600 200 600 420 200 420", out window);

            Func<bool> drawn = () =>
            {
                Bitmap shown = window.GetFrame(null, true);
                return shown != null && Enumerable.Range(240, 20).Any(x => shown.GetPixel(x, 300).ToArgb() == Color.Lime.ToArgb());
            };
            WaitFor(() => Saved() && drawn());
            view.Stop();
            Assert.True(Saved(), "no plate saved");
            Assert.True(drawn(), "no plate box on the tile");
            // the day's folder did not exist before the first plate
            Assert.True(Directory.Exists(string.Format("Camera2\\{0:yyyy}\\{0:MM}\\{0:dd}\\", DateTime.Now)), "no folder for the day's pictures");
        }

        [Fact]
        public void PlatesAreReadAgainAfterAPassThatFails()
        {
            // four clicks along one line: the flat region can't be scaled to the detector's input
            TGMTplayer.Controls.CameraWindow window;
            CameraView view = PlayGate("100 300 799 300 799 300 100 300", out window);
            WaitFor(() => window.GetFrame(null, true) != null);
            Thread.Sleep(500);

            LoadRegion(view, "200 200 600 200 600 420 200 420");
            WaitFor(Saved);
            view.Stop();
            Assert.True(Saved(), "no plate read after the region was picked again");
        }
    }
}
