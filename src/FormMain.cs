/*
 * Loads settings into static Program fields and shows the window. It then runs startup work
 * (database, mailer, directories) on a BackgroundWorker while a timer animates the status-bar
 * progress bar. When that work completes, it sets Program.inited, starts the directory and report
 * timers and starts each configured camera view in turn. UpdateUI arranges the four camera views
 * either as a 2x2 grid or, when exactly one camera is active, as one full-width view. AddItem
 * numbers each result and hands it to the WPF list hosted in panelResult. SendReport runs off the
 * UI thread on the report timer, exports an hourly Excel file and emails it.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using TGMTcs;
using TrackingANPR.SQL;

namespace TrackingANPR {
    public class FormMain : System.Windows.Forms.Form {
        /// <summary>
        /// Filled lazily by GetInstance; the constructor is public, so other instances can still be
        /// created directly.
        /// </summary>
        private static FormMain m_instance;
        /// <summary>
        /// If set, it is closed in FormClosing before the cameras are stopped.
        /// </summary>
        private System.Windows.Forms.Form activeForm;

        /// <summary>
        /// Checked and set by SendReport so that a tick arriving while a report is being exported
        /// and mailed returns early.
        /// </summary>
        private bool m_isSending = false;
        /// <summary>
        /// Running total of results passed to AddItem since start; it begins at 0, so the first
        /// item is numbered 1.
        /// </summary>
        int _count = 0;
        bool _inited = false;

        /// <summary>
        /// Created in the constructor and hosted in panelResult; adding, searching and clearing
        /// highlights all go through it.
        /// </summary>
        TrackingANPR.UC.WpfResultList _wpfResultList;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel lblMessage;
        private System.Windows.Forms.Panel panelCamera;
        private System.Windows.Forms.Timer timerLoading;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem testANPRToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem btn_history;
        private System.Windows.Forms.ToolStripMenuItem càiĐặtToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem giớiThiệuToolStripMenuItem;
        private System.Windows.Forms.ToolStripProgressBar progressBar1;
        private System.Windows.Forms.Timer timerDirectory;
        private System.Windows.Forms.Timer timerReport;
        private TGMTcontrols.GradientPanel panelTop;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.PictureBox pictureBox1;
        private TGMTcontrols.GradientPanel panelSearch;
        private TGMTcontrols.DefaultButton btn_search;
        private TGMTcontrols.RoundedTextBox txt_search;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lbl_count;
        public System.Windows.Forms.Panel panelRight;
        private TrackingANPR.UC.CameraView pnCamera3;
        private TrackingANPR.UC.CameraView pnCamera2;
        private TrackingANPR.UC.CameraView pnCamera1;
        private TrackingANPR.UC.CameraView pnCamera0;
        private System.Windows.Forms.Integration.ElementHost panelResult;

        /// <summary>
        /// The WPF list is attached only after InitializeComponent, because the designer code sets
        /// panelResult.Child to null and would otherwise detach it.
        /// </summary>
        public FormMain() {
            InitializeComponent();
            this.DoubleBuffered = true;
            this.SetStyle(System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(System.Windows.Forms.ControlStyles.UserPaint, true);
            this.UpdateStyles();

            _wpfResultList = new UC.WpfResultList();
            panelResult.Child = _wpfResultList;
        }

        // get FormMain's instance
        public static FormMain GetInstance() {
            // The first call constructs the form; every later call returns that same object.
            if (m_instance == null) {
                m_instance = new FormMain();
            }
            return m_instance;
        }

        /// <summary>
        /// Settings are read synchronously here, including the no-camera message box; only the
        /// slower startup steps go to the worker.
        /// </summary>
        private void FormMain_Load(object sender, EventArgs e) {
            LoadConfiguration();
            this.Show();
            // Processes pending messages so the window paints before the worker starts its slow
            // loading.
            System.Windows.Forms.Application.DoEvents();

            StartProgressbar();
            PrintMessage("Initializing...");

            // The worker is created on the UI thread, so its ProgressChanged and
            // RunWorkerCompleted handlers run there and may touch controls.
            System.ComponentModel.BackgroundWorker worker = new System.ComponentModel.BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.DoWork += new System.ComponentModel.DoWorkEventHandler(workerLoading_DoWork);
            worker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(workerLoading_ProgressChanged);
            worker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(workerLoading_RunWorkerCompleted);
            worker.RunWorkerAsync();
        }

        private void FormMain_SizeChanged(object sender, EventArgs e) {
            // Resizes during startup are ignored; LoadConfiguration has already laid the views out
            // once.
            if (!Program.inited)
                return;
            UpdateUI();
        }

        private void FormMain_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e) {
            DisconnectCameras();
        }

        // private methods
        private void LoadConfiguration() {
            // Most reads pass the current Program value as the default, so a missing key keeps the
            // earlier value; the email keys fall back to false or empty instead.
            Program.autoReconnect = TGMTini.GetInstance().ReadBool("autoReconnect", Program.autoReconnect);
            Program.enableSound = TGMTini.GetInstance().ReadBool("enableSound", Program.enableSound);
            Program.minQuadScore = TGMTini.GetInstance().ReadFloat("minScore", Program.minQuadScore);
            // Clamps the score to the range 0..1, e.g. 1.5 becomes 1 and -0.2 becomes 0.
            if (Program.minQuadScore > 1) Program.minQuadScore = 1;
            else if (Program.minQuadScore < 0) Program.minQuadScore = 0;
            Program.minLength = TGMTini.GetInstance().ReadInt("minLength", Program.minLength);
            Program.showError = TGMTini.GetInstance().ReadBool("showError", Program.showError);
            Program.delay = TGMTini.GetInstance().ReadInt("delay", Program.delay);
            Program.enableCamera0 = TGMTini.GetInstance().ReadBool("enableCamera0", Program.enableCamera0);
            Program.enableCamera1 = TGMTini.GetInstance().ReadBool("enableCamera1", Program.enableCamera1);
            Program.enableCamera2 = TGMTini.GetInstance().ReadBool("enableCamera2", Program.enableCamera2);
            Program.enableCamera3 = TGMTini.GetInstance().ReadBool("enableCamera3", Program.enableCamera3);
            Program.weightPath = TGMTini.GetInstance().ReadString("weightPath", Program.weightPath);
            Program.classesPath = TGMTini.GetInstance().ReadString("classesPath", Program.classesPath);
            Program.inputWidth = TGMTini.GetInstance().ReadInt("inputWidth", Program.inputWidth);
            Program.inputHeight = TGMTini.GetInstance().ReadInt("inputHeight", Program.inputHeight);
            Program.enableEmail = TGMTini.GetInstance().ReadBool("enableEmail", false);
            Program.emailSender = TGMTini.GetInstance().ReadString("emailSender", "");
            Program.emailReceiver = TGMTini.GetInstance().ReadString("emailReceiver", "");
            Program.passwordSender = TGMTini.GetInstance().ReadString("passwordSender", "");

            // Always four entries, indexed by camera slot, with double quotes stripped; an empty
            // string marks the slot as unconfigured for CountCamera, StartCamera and UpdateUI.
            Program.cameras = new System.Collections.Generic.List<string>();
            Program.cameras.Add(TGMTini.GetInstance().ReadString("camera0", "").Replace("\"", ""));
            Program.cameras.Add(TGMTini.GetInstance().ReadString("camera1", "").Replace("\"", ""));
            Program.cameras.Add(TGMTini.GetInstance().ReadString("camera2", "").Replace("\"", ""));
            Program.cameras.Add(TGMTini.GetInstance().ReadString("camera3", "").Replace("\"", ""));

            Program.resolutions = new System.Collections.Generic.List<string>();
            Program.resolutions.Add(TGMTini.GetInstance().ReadString("resolution0", "1280x720"));
            Program.resolutions.Add(TGMTini.GetInstance().ReadString("resolution1", "1280x720"));
            Program.resolutions.Add(TGMTini.GetInstance().ReadString("resolution2", "1280x720"));
            Program.resolutions.Add(TGMTini.GetInstance().ReadString("resolution3", "1280x720"));

            Program.enableCloud = TGMTini.GetInstance().ReadBool("enableCloud", Program.enableCloud);
            Program.emailCloud = TGMTini.GetInstance().ReadString("emailCloud", "");
            Program.secretKey = TGMTini.GetInstance().ReadString("secretKey", "");
            // Falls back to the machine name from TGMThardware.GetPCname when the key is absent.
            Program.parkName = TGMTini.GetInstance().ReadString("parkName", TGMThardware.GetPCname());

            // Both paths are relative to the working directory; File.Create returns an open
            // stream, so Close releases it and leaves an empty ROI.txt.
            System.IO.Directory.CreateDirectory("input");
            if (!System.IO.File.Exists("ROI.txt")) { System.IO.File.Create("ROI.txt").Close(); }
            // Runs before Program.inited is set, so this is the layout used until the first resize
            // after startup.
            UpdateUI();

            if (CountCamera() == 0) {
                System.Windows.Forms.MessageBox.Show("Vui lòng cài đặt camera trong menu Cài đặt.", "Thông báo", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Runs on a worker thread and touches no controls; it only reports progress, with the
        /// status text carried as UserState.
        /// </summary>
        private void workerLoading_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e) {
            System.ComponentModel.BackgroundWorker worker = sender as System.ComponentModel.BackgroundWorker;
            // The percentages are never shown, because the handler reads only UserState while
            // timerLoading drives the bar.
            worker?.ReportProgress(10, "Loading database...");
            TGMTsqlite.GetInstance().LoadDatabase("db.sqlite3");

            worker?.ReportProgress(30, "Initializing services...");
            Program.InitMailer();

            worker?.ReportProgress(50, "Creating directories...");
            Util.CreateTodayDir();
            // Util.CreateTodayDir is called again every minute by timerDirectory with the argument
            // 1.
            Directory.CreateDirectory("report");
        }

        private void workerLoading_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e) {
            // A report without text shows "Loading...".
            PrintMessage(e.UserState == null ? "Loading..." : e.UserState.ToString());
        }

        /// <summary>
        /// Program.inited is set before the timers and cameras start, so resizes from then on
        /// trigger UpdateUI.
        /// </summary>
        private void workerLoading_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e) {
            StopProgressbar();
            // The title is rebuilt from scratch here, with the version from TGMTutil.GetVersion.
            this.Text = "Tracking ANPR [CPU] ";
            this.Text += TGMTutil.GetVersion();
            this.Text += " | Phần mềm nhận diện biển số tự động";

            Program.inited = true;
            PrintMessage("");

            this.timerDirectory.Start();
            this.timerReport.Start();
            StartCamera();
        }

        /// <summary>
        /// Print error to message
        /// </summary>
        /// <param name="message">Message</param>
        public void PrintError(string message) {
            // The three Print methods differ only in colour. An empty message clears the label.
            // The "hh" format is a 12-hour clock with no AM/PM, so 14:05:09 shows "(02:05:09)",
            // and the message follows with no space.
            lblMessage.ForeColor = System.Drawing.Color.Red;
            if (message == "") {
                lblMessage.Text = "";
                return;
            }
            lblMessage.Text = DateTime.Now.ToString("(hh:mm:ss)") + message;
        }

        /// <summary>
        /// Print success to message
        /// </summary>
        /// <param name="message">Message</param>
        public void PrintSuccess(string message) {
            lblMessage.ForeColor = System.Drawing.Color.Green;
            if (message == "") {
                lblMessage.Text = "";
                return;
            }
            lblMessage.Text = DateTime.Now.ToString("(hh:mm:ss)") + message;
        }

        /// <summary>
        /// Print system message to message
        /// </summary>
        /// <param name="message">Message</param>
        public void PrintMessage(string message) {
            lblMessage.ForeColor = System.Drawing.Color.Black;
            if (message == "") {
                lblMessage.Text = "";
                return;
            }
            lblMessage.Text = DateTime.Now.ToString("(hh:mm:ss)") + message;
        }

        /// <summary>
        /// Start Progress bar
        /// </summary>
        public void StartProgressbar() {
            // timerLoading ticks every 10 ms, and each tick advances the bar by one step.
            timerLoading.Start();
        }

        /// <summary>
        /// Stop Progress bar
        /// </summary>
        public void StopProgressbar() {
            timerLoading.Stop();
            // Leaves the bar empty once loading is over.
            progressBar1.Value = progressBar1.Minimum;
        }

        private void timerLoading_Tick(object sender, EventArgs e) {
            // Wraps before incrementing, so with a 0..100 range the value runs 1..100, then 0 and
            // back to 1.
            if (progressBar1.Value >= progressBar1.Maximum) progressBar1.Value = progressBar1.Minimum;
            progressBar1.Value += 1;
        }

        private void FormMain_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e) {
            // Closes any tracked child form first; FormClosed also calls DisconnectCameras.
            if (this.activeForm != null)
                this.activeForm.Close();
            DisconnectCameras();
        }

        private void ShowFormOption() {
            FormOption option = new FormOption();
            // Cameras are restarted and re-laid out only when the dialog returns OK; Cancel leaves
            // the running views as they are.
            if (option.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                StartCamera();
                UpdateUI();
            }
        }

        private void càiĐặtToolStripMenuItem_Click(object sender, EventArgs e) {
            ShowFormOption();
        }

        private void testANPRToolStripMenuItem_Click(object sender, EventArgs e) {
            // These menu items open singleton dialogs modally.
            FormDiag.GetInstance().ShowDialog();
        }

        private void btn_history_Click(object sender, EventArgs e) {
            FormHistory.GetInstance().ShowDialog();
        }

        private void giớiThiệuToolStripMenuItem_Click(object sender, EventArgs e) {
            FormAbout.GetInstance().ShowDialog();
        }

        private void txt_search_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
            // Enter searches in the same way as the button.
            if (e.KeyCode == System.Windows.Forms.Keys.Enter) SearchItem();
        }

        private void txt_search_TextChanged(object sender, EventArgs e) {
            // Clearing the box removes the highlight; non-empty text searches only on Enter or a
            // button click.
            if (this.txt_search.Text == "") {
                _wpfResultList.ClearHighlight();
            }
        }

        private void btn_search_Click(object sender, EventArgs e) {
            SearchItem();
        }

        private void timerDirectory_Tick(object sender, EventArgs e) {
            // Fires every 60 s (interval set in InitializeComponent).
            Util.CreateTodayDir(1);
        }

        private void timerReport_Tick(object sender, EventArgs e) {
            // Runs on the thread pool so that the Excel export and mail sending do not block the
            // UI.
            Task.Run(() => SendReport());
        }

        /// <summary>
        /// A pool thread starts each enabled slot that has a source, marshalling Start onto the UI
        /// thread with Invoke. It waits 500 ms after each start before checking the next slot, and
        /// the slot index passed to Start matches the Program.cameras index.
        /// </summary>
        private void StartCamera() {
            Task.Run(async () => {
                if (Program.enableCamera0 && Program.cameras[0] != "") {
                    this.pnCamera0.Invoke(new Action(() => {
                        pnCamera0.Start(0);
                    }));
                    await Task.Delay(500);
                }
                if (Program.enableCamera1 && Program.cameras[1] != "") {
                    this.pnCamera1.Invoke(new Action(() => {
                        pnCamera1.Start(1);
                    }));
                    await Task.Delay(500);
                }
                if (Program.enableCamera2 && Program.cameras[2] != "") {
                    this.pnCamera2.Invoke(new Action(() => {
                        pnCamera2.Start(2);
                    }));
                    await Task.Delay(500);

                }
                if (Program.enableCamera3 && Program.cameras[3] != "") {
                    this.pnCamera3.Invoke(new Action(() => {
                        pnCamera3.Start(3);
                    }));
                }
            });
        }

        private void SendReport() {
            // Returns early if email is off, no mailer exists or a send is in progress. It also
            // returns outside hours 6 to 19 inclusive, so 19:45 still sends and 05:59 does not.
            if (!Program.enableEmail) return;
            if (Program.mailer == null) { return; }
            if (m_isSending) return;
            if (DateTime.Now.Hour < 6 || DateTime.Now.Hour > 19) return;
            // The name includes the hour, e.g. a tick at 14:30 targets
            // report/danh_sach_bien_so_yyyy-MM-dd-14.xlsx; once that file exists, later ticks in
            // the same hour return here.
            string filePath = "report/danh_sach_bien_so_" + DateTime.Now.ToString("yyyy-MM-dd-HH") + ".xlsx";
            if (File.Exists(filePath)) {
                return;
            }


            m_isSending = true;
            string subject = "Báo cáo Camera ANPR ngày " + DateTime.Now.ToString("dd/MM/yyyy");
            // Exports with the current time as both range arguments. On success it mails the file
            // as an attachment; otherwise it sends a failure notice without one.
            if (SessionMgr.ExportExcel(filePath, DateTime.Now, DateTime.Now)) {
                Program.mailer.SendMailAsync(Program.emailReceiver, subject, "", filePath);
            }
            else {
                Program.mailer.SendMailAsync(Program.emailReceiver, "Báo cáo Tracking ANPR thất bại", "Vui lòng kiểm tra lại hệ thống", "");
            }
            m_isSending = false;
        }

        /// <summary>
        /// Writes to WinForms controls directly, so it must run on the UI thread. Refresh repaints
        /// the total at once, and the item shows the same number as lbl_count.
        /// </summary>
        public void AddItem(UC.UCresultWPF item) {
            _count++;
            lbl_count.Text = "Tổng: " + _count.ToString();
            lbl_count.Refresh();
            item.txtCount.Text = _count.ToString();
            _wpfResultList.AddItem(item);
        }

        public void OnNoLicense() {
            // Queues the update onto the form through TGMTthread.BeginInvokeSafe. The Contains
            // check appends the contact text to the title only once, and Program.totalSession is
            // then refreshed from SessionMgr.
            TGMTthread.BeginInvokeSafe(this, () => {
                if (!Text.Contains("0900.000.000")) Text += " | Liên hệ: 0900.000.000";
                Program.totalSession = SessionMgr.CountTotalSession();
            });
        }

        private void SearchItem() {
            // Passes the raw box text to the WPF list.
            _wpfResultList.SearchItem(this.txt_search.Text);
        }

        private void DisconnectCameras() {
            // Stops all four views, whether or not they were enabled.
            this.pnCamera0.Stop();
            this.pnCamera1.Stop();
            this.pnCamera2.Stop();
            this.pnCamera3.Stop();
        }

        private void UpdateUI() {
            // Half the panel width, with a 16:9 height plus 40; e.g. a width of 573 gives w = 286
            // and h = (int)(160.875) + 40 = 200.
            int w = panelCamera.Width / 2;
            int h = (int)(w / 16.0 * 9) + 40;
            // With exactly one active camera, that slot's view takes pnCamera0's place and fills
            // the full width, and the other three views are hidden.
            if (CountCamera() == 1) {
                // Takes the first position whose flag is set and whose source string is non-empty.
                int slot = Program.CameraFlags().Select((enabled, i) => enabled && Program.cameras[i] != "").ToList().IndexOf(true);
                UC.CameraView active = new[] { pnCamera0, pnCamera1, pnCamera2, pnCamera3 }[slot];
                // Moves the chosen view to pnCamera0's place and widens it to the whole panel; a
                // 573-wide panel gives a height of 322 + 40 = 362.
                active.Location = pnCamera0.Location;
                active.Width = panelCamera.Width;
                active.Height = (int)(active.Width / 16.0 * 9) + 40;

                pnCamera0.Visible = active == pnCamera0;
                pnCamera1.Visible = active == pnCamera1;
                pnCamera2.Visible = active == pnCamera2;
                pnCamera3.Visible = active == pnCamera3;
            }
            else {
                // Used for zero, two, three or four cameras, so all four views are shown even when
                // some slots are unconfigured.
                pnCamera0.Visible = pnCamera2.Visible = pnCamera1.Visible = pnCamera3.Visible = true;

                pnCamera0.Width = pnCamera1.Width = pnCamera2.Width = pnCamera3.Width = w;
                pnCamera0.Height = pnCamera1.Height = pnCamera2.Height = pnCamera3.Height = h;
                // pnCamera0 keeps its position. pnCamera1 sits to its right, pnCamera2 below it
                // and pnCamera3 below pnCamera1, which also resets any view moved by single-camera
                // mode.
                pnCamera1.Location = new System.Drawing.Point(pnCamera0.Location.X + pnCamera0.Width, pnCamera0.Location.Y);
                pnCamera2.Location = new System.Drawing.Point(pnCamera0.Location.X, pnCamera1.Location.Y + pnCamera1.Height);
                pnCamera3.Location = new System.Drawing.Point(pnCamera1.Location.X, pnCamera1.Location.Y + pnCamera1.Height);
            }
        }

        /// <summary>
        /// Returns 0..4 and counts the same enabled, non-empty condition that StartCamera checks;
        /// it relies on Program.cameras holding four entries, as LoadConfiguration builds it.
        /// </summary>
        private int CountCamera() {
            int retval = 0;
            if (Program.enableCamera0 && Program.cameras[0] != "") retval++;
            if (Program.enableCamera1 && Program.cameras[1] != "") retval++;
            if (Program.enableCamera2 && Program.cameras[2] != "") retval++;
            if (Program.enableCamera3 && Program.cameras[3] != "") retval++;
            return retval;
        }

        protected override void Dispose(bool disposing) {
            // components owns the three timers created with it, so disposing it releases them.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds the controls and wires the handlers: timerLoading at 10 ms, timerDirectory and
        /// timerReport at 60000 ms, plus the Load, SizeChanged, FormClosing and FormClosed events.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.progressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.lblMessage = new System.Windows.Forms.ToolStripStatusLabel();
            this.panelCamera = new System.Windows.Forms.Panel();
            this.timerLoading = new System.Windows.Forms.Timer(this.components);
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.testANPRToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btn_history = new System.Windows.Forms.ToolStripMenuItem();
            this.càiĐặtToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.giớiThiệuToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.timerDirectory = new System.Windows.Forms.Timer(this.components);
            this.timerReport = new System.Windows.Forms.Timer(this.components);
            this.panelRight = new System.Windows.Forms.Panel();
            this.panelResult = new System.Windows.Forms.Integration.ElementHost();
            this.panelSearch = new TGMTcontrols.GradientPanel();
            this.lbl_count = new System.Windows.Forms.Label();
            this.btn_search = new TGMTcontrols.DefaultButton();
            this.txt_search = new TGMTcontrols.RoundedTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panelTop = new TGMTcontrols.GradientPanel();
            this.label8 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pnCamera3 = new TrackingANPR.UC.CameraView();
            this.pnCamera2 = new TrackingANPR.UC.CameraView();
            this.pnCamera1 = new TrackingANPR.UC.CameraView();
            this.pnCamera0 = new TrackingANPR.UC.CameraView();
            this.statusStrip1.SuspendLayout();
            this.panelCamera.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.panelRight.SuspendLayout();
            this.panelSearch.SuspendLayout();
            this.panelTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            this.statusStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.progressBar1,
            this.lblMessage});
            this.statusStrip1.Location = new System.Drawing.Point(0, 639);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Padding = new System.Windows.Forms.Padding(1, 0, 19, 0);
            this.statusStrip1.Size = new System.Drawing.Size(1248, 22);
            this.statusStrip1.TabIndex = 18;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // progressBar1
            // 
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(100, 16);
            // 
            // lblMessage
            // 
            this.lblMessage.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(0, 17);
            // 
            // panelCamera
            // 
            this.panelCamera.Controls.Add(this.pnCamera3);
            this.panelCamera.Controls.Add(this.pnCamera2);
            this.panelCamera.Controls.Add(this.pnCamera1);
            this.panelCamera.Controls.Add(this.pnCamera0);
            this.panelCamera.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelCamera.Location = new System.Drawing.Point(0, 122);
            this.panelCamera.Name = "panelCamera";
            this.panelCamera.Size = new System.Drawing.Size(573, 517);
            this.panelCamera.TabIndex = 17;
            // 
            // timerLoading
            // 
            this.timerLoading.Interval = 10;
            this.timerLoading.Tick += new System.EventHandler(this.timerLoading_Tick);
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackColor = System.Drawing.Color.FromArgb(232, 240, 250);
            this.menuStrip1.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.testANPRToolStripMenuItem,
            this.btn_history,
            this.càiĐặtToolStripMenuItem,
            this.giớiThiệuToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1248, 28);
            this.menuStrip1.TabIndex = 19;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // testANPRToolStripMenuItem
            // 
            this.testANPRToolStripMenuItem.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold);
            this.testANPRToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(21, 66, 139);
            this.testANPRToolStripMenuItem.Name = "testANPRToolStripMenuItem";
            this.testANPRToolStripMenuItem.Size = new System.Drawing.Size(96, 24);
            this.testANPRToolStripMenuItem.Text = "Test ANPR";
            this.testANPRToolStripMenuItem.Click += new System.EventHandler(this.testANPRToolStripMenuItem_Click);
            // 
            // btn_history
            // 
            this.btn_history.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold);
            this.btn_history.ForeColor = System.Drawing.Color.FromArgb(21, 66, 139);
            this.btn_history.Name = "btn_history";
            this.btn_history.Size = new System.Drawing.Size(70, 24);
            this.btn_history.Text = "Lịch sử";
            this.btn_history.Click += new System.EventHandler(this.btn_history_Click);
            // 
            // càiĐặtToolStripMenuItem
            // 
            this.càiĐặtToolStripMenuItem.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold);
            this.càiĐặtToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(21, 66, 139);
            this.càiĐặtToolStripMenuItem.Name = "càiĐặtToolStripMenuItem";
            this.càiĐặtToolStripMenuItem.Size = new System.Drawing.Size(69, 24);
            this.càiĐặtToolStripMenuItem.Text = "Cài đặt";
            this.càiĐặtToolStripMenuItem.Click += new System.EventHandler(this.càiĐặtToolStripMenuItem_Click);
            // 
            // giớiThiệuToolStripMenuItem
            // 
            this.giớiThiệuToolStripMenuItem.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold);
            this.giớiThiệuToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(21, 66, 139);
            this.giớiThiệuToolStripMenuItem.Name = "giớiThiệuToolStripMenuItem";
            this.giớiThiệuToolStripMenuItem.Size = new System.Drawing.Size(89, 24);
            this.giớiThiệuToolStripMenuItem.Text = "Giới thiệu";
            this.giớiThiệuToolStripMenuItem.Click += new System.EventHandler(this.giớiThiệuToolStripMenuItem_Click);
            // 
            // timerDirectory
            // 
            this.timerDirectory.Interval = 60000;
            this.timerDirectory.Tick += new System.EventHandler(this.timerDirectory_Tick);
            // 
            // timerReport
            // 
            this.timerReport.Interval = 60000;
            this.timerReport.Tick += new System.EventHandler(this.timerReport_Tick);
            // 
            // panelRight
            // 
            this.panelRight.Controls.Add(this.panelResult);
            this.panelRight.Controls.Add(this.panelSearch);
            this.panelRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelRight.Location = new System.Drawing.Point(573, 122);
            this.panelRight.Name = "panelRight";
            this.panelRight.Size = new System.Drawing.Size(675, 517);
            this.panelRight.TabIndex = 0;
            // 
            // panelResult
            // 
            this.panelResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelResult.Location = new System.Drawing.Point(0, 75);
            this.panelResult.Name = "panelResult";
            this.panelResult.Size = new System.Drawing.Size(675, 442);
            this.panelResult.TabIndex = 38;
            this.panelResult.Text = "elementHost1";
            this.panelResult.Child = null;
            // 
            // panelSearch
            // 
            this.panelSearch.BorderColor = System.Drawing.Color.DarkGray;
            this.panelSearch.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelSearch.BorderThickness = 1;
            this.panelSearch.Color1 = System.Drawing.Color.FromArgb(250, 250, 250);
            this.panelSearch.Color2 = System.Drawing.Color.FromArgb(230, 230, 230);
            this.panelSearch.Controls.Add(this.lbl_count);
            this.panelSearch.Controls.Add(this.btn_search);
            this.panelSearch.Controls.Add(this.txt_search);
            this.panelSearch.Controls.Add(this.label1);
            this.panelSearch.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelSearch.GradientDirection = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.panelSearch.Location = new System.Drawing.Point(0, 0);
            this.panelSearch.Name = "panelSearch";
            this.panelSearch.Size = new System.Drawing.Size(675, 75);
            this.panelSearch.TabIndex = 37;
            // 
            // lbl_count
            // 
            this.lbl_count.AutoSize = true;
            this.lbl_count.BackColor = System.Drawing.Color.Transparent;
            this.lbl_count.Font = new System.Drawing.Font("Segoe UI Semibold", 35F, System.Drawing.FontStyle.Bold);
            this.lbl_count.ForeColor = System.Drawing.Color.FromArgb(36, 82, 125);
            this.lbl_count.Location = new System.Drawing.Point(270, 5);
            this.lbl_count.Name = "lbl_count";
            this.lbl_count.Size = new System.Drawing.Size(208, 62);
            this.lbl_count.TabIndex = 34;
            this.lbl_count.Text = "TỔNG: 0";
            // 
            // btn_search
            // 
            this.btn_search.Active1 = System.Drawing.Color.FromArgb(222, 222, 222);
            this.btn_search.Active2 = System.Drawing.Color.FromArgb(143, 157, 174);
            this.btn_search.BackColor = System.Drawing.Color.Transparent;
            this.btn_search.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_search.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.btn_search.ForeColor = System.Drawing.Color.FromArgb(37, 40, 43);
            this.btn_search.Icon = global::TrackingANPR.Properties.Resources.search32;
            this.btn_search.ImageLocation = new System.Drawing.Point(0, 0);
            this.btn_search.ImageSize = new System.Drawing.Size(20, 20);
            this.btn_search.Inactive1 = System.Drawing.Color.FromArgb(244, 244, 244);
            this.btn_search.Inactive2 = System.Drawing.Color.FromArgb(157, 169, 181);
            this.btn_search.Location = new System.Drawing.Point(231, 34);
            this.btn_search.Name = "btn_search";
            this.btn_search.Radius = 6;
            this.btn_search.Size = new System.Drawing.Size(33, 33);
            this.btn_search.Stroke = 1;
            this.btn_search.StrokeColor = System.Drawing.Color.FromArgb(162, 170, 177);
            this.btn_search.TabIndex = 33;
            this.btn_search.Transparency = false;
            this.btn_search.Click += new System.EventHandler(this.btn_search_Click);
            // 
            // txt_search
            // 
            this.txt_search.BackColor = System.Drawing.Color.Transparent;
            this.txt_search.BackgroundColor = System.Drawing.Color.White;
            this.txt_search.BorderColor = System.Drawing.Color.FromArgb(121, 133, 143);
            this.txt_search.Font = new System.Drawing.Font("Segoe UI", 11F);
            this.txt_search.ForeColor = System.Drawing.Color.Black;
            this.txt_search.Location = new System.Drawing.Point(12, 35);
            this.txt_search.Multiline = false;
            this.txt_search.Name = "txt_search";
            this.txt_search.NumberOnly = false;
            this.txt_search.Padding = new System.Windows.Forms.Padding(5);
            this.txt_search.Radius = 4;
            this.txt_search.Size = new System.Drawing.Size(213, 32);
            this.txt_search.TabIndex = 32;
            this.txt_search.TabStop = false;
            this.txt_search.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.txt_search.TextChanged += new System.EventHandler(this.txt_search_TextChanged);
            this.txt_search.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_search_KeyDown);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Segoe UI Semibold", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.FromArgb(36, 82, 125);
            this.label1.Location = new System.Drawing.Point(11, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(201, 25);
            this.label1.TabIndex = 0;
            this.label1.Text = "KẾT QUẢ NHẬN DIỆN";
            // 
            // panelTop
            // 
            this.panelTop.BackColor = System.Drawing.Color.FromArgb(217, 217, 217);
            this.panelTop.BorderColor = System.Drawing.Color.FromArgb(217, 217, 217);
            this.panelTop.BorderThickness = 1;
            this.panelTop.Color1 = System.Drawing.Color.FromArgb(230, 241, 245);
            this.panelTop.Color2 = System.Drawing.Color.FromArgb(236, 241, 247);
            this.panelTop.Controls.Add(this.label8);
            this.panelTop.Controls.Add(this.label2);
            this.panelTop.Controls.Add(this.pictureBox1);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.GradientDirection = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
            this.panelTop.Location = new System.Drawing.Point(0, 28);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(1248, 94);
            this.panelTop.TabIndex = 31;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.BackColor = System.Drawing.Color.Transparent;
            this.label8.Font = new System.Drawing.Font("Segoe UI Semibold", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.ForeColor = System.Drawing.Color.FromArgb(36, 82, 125);
            this.label8.Location = new System.Drawing.Point(114, 58);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(417, 25);
            this.label8.TabIndex = 32;
            this.label8.Text = "Giải pháp đếm xe và nhận diện biển số tự động";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("Segoe UI", 30F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.FromArgb(46, 79, 109);
            this.label2.Location = new System.Drawing.Point(111, 3);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(304, 54);
            this.label2.TabIndex = 31;
            this.label2.Text = "Tracking ANPR";
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.FromArgb(230, 241, 245);
            this.pictureBox1.Image = global::TrackingANPR.Properties.Resources.Gemini_Generate_car_128;
            this.pictureBox1.Location = new System.Drawing.Point(21, 7);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(80, 80);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 30;
            this.pictureBox1.TabStop = false;
            // 
            // pnCamera3
            // 
            this.pnCamera3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnCamera3.Location = new System.Drawing.Point(293, 181);
            this.pnCamera3.Name = "pnCamera3";
            this.pnCamera3.Size = new System.Drawing.Size(273, 177);
            this.pnCamera3.TabIndex = 54;
            // 
            // pnCamera2
            // 
            this.pnCamera2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnCamera2.Location = new System.Drawing.Point(-1, 183);
            this.pnCamera2.Name = "pnCamera2";
            this.pnCamera2.Size = new System.Drawing.Size(273, 177);
            this.pnCamera2.TabIndex = 53;
            // 
            // pnCamera1
            // 
            this.pnCamera1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnCamera1.Location = new System.Drawing.Point(293, -2);
            this.pnCamera1.Name = "pnCamera1";
            this.pnCamera1.Size = new System.Drawing.Size(273, 177);
            this.pnCamera1.TabIndex = 52;
            // 
            // pnCamera0
            // 
            this.pnCamera0.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnCamera0.Location = new System.Drawing.Point(1, 0);
            this.pnCamera0.Name = "pnCamera0";
            this.pnCamera0.Size = new System.Drawing.Size(273, 177);
            this.pnCamera0.TabIndex = 51;
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1248, 661);
            this.Controls.Add(this.panelCamera);
            this.Controls.Add(this.panelRight);
            this.Controls.Add(this.panelTop);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "FormMain";
            this.Text = "Tracking ANPR | Phần mềm đọc biển số xe máy - xe hơi từ Camera IP";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormMain_FormClosed);
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.SizeChanged += new System.EventHandler(this.FormMain_SizeChanged);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.panelCamera.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.panelRight.ResumeLayout(false);
            this.panelSearch.ResumeLayout(false);
            this.panelSearch.PerformLayout();
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
