/*
 * Drives the program's dialogs through their named controls, each test in a fresh working folder.
 * The settings form is filled in and then saved or cancelled, and config.ini and Program's fields
 * are checked. The region picker gets clicks and ROI.txt is read back. The diagnosis form reads
 * plates from drawn pictures, the history form lists stored sessions for a picked day, and the
 * about box shows the assembly version. Program's static fields are set first, because the forms
 * read and write that shared state.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TGMTcs;
using Xunit;

namespace TrackingANPR.Tests
{
    public class DialogTests : InTempFolder
    {
        [Fact]
        public void SettingsSaveWritesConfigAndProgram()
        {
            // Four empty slots make index 2, checked after the save, exist. enableCamera3 starts
            // true, so a false afterwards shows that the save wrote the checkbox back.
            Program.cameras = new System.Collections.Generic.List<string> { "", "", "", "" };
            Program.enableCamera3 = true;
            using (FormOption form = new FormOption())
            {
                form.Show();
                Find<TextBox>(form, "txt_camera2").Text = "cameras/gate";
                Find<TextBox>(form, "txt_resolution2").Text = "640x480";
                Find<CheckBox>(form, "chk_enableCamera3").Checked = false;
                Find<CheckBox>(form, "chk_enableEmail").Checked = true;
                Find<TextBox>(form, "txt_emailSender").Text = "sender@example.com";
                Find<TextBox>(form, "txt_passwordSender").Text = "secret";
                Find<TextBox>(form, "txt_emailReceiver").Text = "boss@example.com";
                Find<Button>(form, "btn_save").PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }

            // Both the ini file and Program's fields are checked, so the save must update both. A
            // non-null mailer shows that turning on email also built the sender from the new
            // address and password.
            TGMTini ini = TGMTini.GetInstance();
            Assert.Equal("cameras/gate", ini.ReadString("camera2", ""));
            Assert.Equal("640x480", ini.ReadString("resolution2", ""));
            Assert.False(ini.ReadBool("enableCamera3", true));
            Assert.True(ini.ReadBool("enableEmail", false));
            Assert.Equal("sender@example.com", ini.ReadString("emailSender", ""));
            Assert.Equal("secret", ini.ReadString("passwordSender", ""));
            Assert.Equal("boss@example.com", ini.ReadString("emailReceiver", ""));
            Assert.Equal("cameras/gate", Program.cameras[2]);
            Assert.Equal("640x480", Program.resolutions[2]);
            Assert.False(Program.enableCamera3);
            Assert.True(Program.enableEmail);
            Assert.Equal("boss@example.com", Program.emailReceiver);
            Assert.NotNull(Program.mailer);
        }

        [Fact]
        public void SettingsCancelChangesNothing()
        {
            // The file's exact text is compared afterwards, so any rewrite, even with the same
            // values, would fail the test.
            File.WriteAllText("config.ini", "camera0=gate.jpg\n");
            Program.cameras = new System.Collections.Generic.List<string> { "gate.jpg", "", "", "" };
            using (FormOption form = new FormOption())
            {
                form.Show();
                Find<TextBox>(form, "txt_camera0").Text = "other.jpg";
                Find<Button>(form, "btn_cancel").PerformClick();
            }
            Assert.Equal("camera0=gate.jpg\n", File.ReadAllText("config.ini"));
            Assert.Equal("gate.jpg", Program.cameras[0]);
        }

        /// <summary>
        /// Clicks are sent by calling Control's protected OnMouseDown on pic_frame through
        /// reflection, which raises MouseDown as a real click would. This runs in Shown, after the
        /// form is laid out and while ShowDialog's modal loop runs. Close then ends ShowDialog.
        /// </summary>
        static void PickRegion(Bitmap frame, int camID, params Point[] clicks)
        {
            using (FormROI form = new FormROI())
            {
                form.Shown += (sender, e) =>
                {
                    PictureBox picture = Find<PictureBox>(form, "pic_frame");
                    MethodInfo onMouseDown = typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance);
                    foreach (Point p in clicks)
                        onMouseDown.Invoke(picture, new object[] { new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0) });
                    Find<Button>(form, "btn_save").PerformClick();
                    form.Close();
                };
                form.ShowDialog(frame, camID);
            }
        }

        [Fact]
        public void RegionIsSavedInFramePixels()
        {
            // A line for camera 0 is already there, so the saves below show that picking camera
            // 1's region keeps other cameras' lines.
            File.WriteAllLines("ROI.txt", new[] { "0 1 2 3 4 5 6 7 8" });
            using (Bitmap frame = new Bitmap(1920, 1080))
            {
                // shown at half size
                PickRegion(frame, 1, new Point(100, 50), new Point(500, 50), new Point(500, 300), new Point(100, 300));
                // The 1920x1080 frame is shown at half size, so click (100,50) maps to (200,100)
                // in the frame. The saved line is the camera ID followed by the four corners, each
                // doubled.
                Assert.Equal(new[] { "0 1 2 3 4 5 6 7 8", "1 200 100 1000 100 1000 600 200 600" }, File.ReadAllLines("ROI.txt"));

                PickRegion(frame, 1, new Point(10, 10), new Point(20, 10), new Point(20, 20), new Point(10, 20));
                // A second pick replaces camera 1's line instead of adding another one.
                Assert.Equal(new[] { "0 1 2 3 4 5 6 7 8", "1 20 20 40 20 40 40 20 40" }, File.ReadAllLines("ROI.txt"));

                PickRegion(frame, 1, new Point(10, 10), new Point(20, 10));
                // With only two clicks the region is incomplete and the file stays as it was.
                Assert.Equal(new[] { "0 1 2 3 4 5 6 7 8", "1 20 20 40 20 40 40 20 40" }, File.ReadAllLines("ROI.txt"));
            }
        }

        /// <summary>
        /// Each plate sits 300 px right of and 250 px below the one before. Two plates land at
        /// (100,120) and (400,370) and do not overlap on 800x600. The picture is saved under a
        /// unique name, and its full path is returned.
        /// </summary>
        static string DrawPicture(params string[] plates)
        {
            using (Bitmap bmp = new Bitmap(800, 600))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.FromArgb(40, 40, 40));
                    for (int i = 0; i < plates.Length; i++)
                        DrawPlate(g, new Rectangle(100 + 300 * i, 120 + 250 * i, 300, 80), plates[i]);
                }
                string path = Path.GetFullPath(Guid.NewGuid().ToString("N") + ".png");
                bmp.Save(path);
                return path;
            }
        }

        [Fact]
        public void TestAnprListsEveryPlateOfAPicture()
        {
            FormDiag form = FormDiag.GetInstance();
            form.Show();
            // The list holds one line per plate found, each starting with the plate's text, in no
            // fixed order.
            form.LoadImage(DrawPicture("51G-123.45", "30A-678.90"));
            string[] results = Find<ListBox>(form, "lst_result").Items.Cast<string>().ToArray();
            Assert.Equal(2, results.Length);
            Assert.Contains(results, r => r.StartsWith("51G-123.45"));
            Assert.Contains(results, r => r.StartsWith("30A-678.90"));

            // A picture with no plate clears the earlier results and sets the message label.
            form.LoadImage(DrawPicture());
            Assert.Empty(Find<ListBox>(form, "lst_result").Items);
            Assert.Equal("Không tìm thấy biển số", Find<Label>(form, "lbl_message").Text);
            form.Hide();
        }

        [Fact]
        public void HistoryListsThePickedDay()
        {
            TGMTsqlite.GetInstance().LoadDatabase("db.sqlite3");
            Program.saveDir = "";
            using (Bitmap frame = new Bitmap(64, 36)) frame.Save("frame.jpg");
            // Today's session points to a frame that exists. Yesterday's points to a file that was
            // never written, so selecting it must leave the picture empty instead of failing.
            SessionTests.Store("51G-123.45", DateTime.Now, "frame.jpg");
            SessionTests.Store("30A-999.99", DateTime.Today.AddDays(-1).AddHours(9), "gone.jpg");

            FormHistory form = FormHistory.GetInstance();
            form.Show();
            ListView list = Find<ListView>(form, "lv_sessions");
            PictureBox picture = Find<PictureBox>(form, "pic_frame");
            // Only today's plate is listed at first; the third column holds the plate text.
            Assert.Equal(new[] { "51G-123.45" }, list.Items.Cast<ListViewItem>().Select(item => item.SubItems[2].Text));
            list.Items[0].Selected = true;
            Assert.NotNull(picture.Image);

            // Setting the date reloads the list with no other step.
            Find<DateTimePicker>(form, "dtp_date").Value = DateTime.Today.AddDays(-1);
            Assert.Equal(new[] { "30A-999.99" }, list.Items.Cast<ListViewItem>().Select(item => item.SubItems[2].Text));
            list.Items[0].Selected = true;
            Assert.Null(picture.Image);
            form.Hide();
        }

        [Fact]
        public void AboutShowsTheProgramVersion()
        {
            FormAbout form = FormAbout.GetInstance();
            form.Show();
            Assert.Contains(typeof(FormAbout).Assembly.GetName().Version.ToString(), Find<Label>(form, "lbl_version").Text);
            form.Hide();
        }
    }
}
