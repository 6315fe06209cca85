using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using TGMTcs;

namespace TrackingANPR
{
    public static class Program
    {
        public static bool autoReconnect = true;
        public static bool enableSound = true;
        public static float minQuadScore = 0.5f;
        public static int minLength = 6;
        public static bool showError = false;
        public static int delay = 100;
        public static bool enableCamera0 = true;
        public static bool enableCamera1 = true;
        public static bool enableCamera2 = true;
        public static bool enableCamera3 = true;
        public static string weightPath = "";
        // One class name a line, the plate class first; it ships beside the program.
        public static string classesPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "classes.txt");
        public static int inputWidth = 640;
        public static int inputHeight = 640;
        public static bool enableEmail = false;
        public static string emailSender = "";
        public static string emailReceiver = "";
        public static string passwordSender = "";
        public static List<string> cameras = new List<string> { "", "", "", "" };
        public static List<string> resolutions = new List<string> { "1280x720", "1280x720", "1280x720", "1280x720" };
        public static bool enableCloud = false;
        public static string emailCloud = "";
        public static string secretKey = "";
        public static string parkName = "";
        public static TGMTemail mailer;
        public static bool inited = false;
        public static int totalSession = 0;
        public static float trackThresh = 0.5f;
        public static int trackBuffer = 30;
        public static float matchThresh = 0.8f;
        public static int maxAge = 30;
        public static bool checkMinSize = false;
        public static int minWidth = 40;
        public static int minHeight = 15;
        public static bool enableTracking = true;
        public static bool enableRenderResult = true;
        // The folder under which Recognize writes Camera<N>\yyyy\MM\dd\; empty for the working folder.
        public static string saveDir = "";

        /// <summary>enableCamera0 to enableCamera3, indexed by camera slot.</summary>
        public static bool[] CameraFlags()
        {
            return new[] { enableCamera0, enableCamera1, enableCamera2, enableCamera3 };
        }

        /// <summary>
        /// The mailer exists only when both sender and password are set. SendReport returns early
        /// while it is null.
        /// </summary>
        public static void InitMailer()
        {
            mailer = null;
            if (emailSender != "" && passwordSender != "")
            {
                mailer = new TGMTemail();
                mailer.Init(emailSender, passwordSender);
            }
        }

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(FormMain.GetInstance());
        }
    }
}
