using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;

namespace TrackingANPR {
    public class FormROI : System.Windows.Forms.Form {
        private const string ROI_PATH = "ROI.txt";
        private Bitmap m_frame;
        private int m_camID;
        // The corners in the frame's own pixels.
        private List<Point> m_points = new List<Point>();
        private Pen _penDash = new Pen(Color.Blue, 2) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dash };

        private TGMTcontrols.GradientPanel panelTop;
        private System.Windows.Forms.Label lbl_message;
        private TGMTcontrols.DefaultButton btn_save;
        private TGMTcontrols.DefaultButton btn_cancel;
        private System.Windows.Forms.PictureBox pic_frame;

        public FormROI() {
            InitializeComponent();
        }

        /// <summary>Shows the camera's frame to pick its region on.</summary>
        public System.Windows.Forms.DialogResult ShowDialog(Bitmap frame, int camID) {
            m_frame = frame;
            m_camID = camID;
            m_points.Clear();
            // The frame is shown whole, at most 960x540, keeping its aspect ratio.
            float scale = Math.Min(1f, Math.Min(960f / frame.Width, 540f / frame.Height));
            pic_frame.Size = new Size((int)(frame.Width * scale), (int)(frame.Height * scale));
            pic_frame.Image = frame;
            this.ClientSize = new Size(Math.Max(pic_frame.Width, 620), pic_frame.Bottom);
            return ShowDialog();
        }

        private void pic_frame_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
            // A fifth click starts a new outline.
            if (m_points.Count == 4) m_points.Clear();
            m_points.Add(new Point(e.X * m_frame.Width / pic_frame.Width, e.Y * m_frame.Height / pic_frame.Height));
            lbl_message.Text = "Đã chọn " + m_points.Count + "/4 điểm";
            pic_frame.Invalidate();
        }

        private void pic_frame_Paint(object sender, System.Windows.Forms.PaintEventArgs e) {
            if (m_frame == null || m_points.Count == 0) return;
            Point[] shown = m_points.Select(p => new Point(p.X * pic_frame.Width / m_frame.Width, p.Y * pic_frame.Height / m_frame.Height)).ToArray();
            foreach (Point p in shown) e.Graphics.FillEllipse(Brushes.Red, p.X - 4, p.Y - 4, 8, 8);
            if (shown.Length > 1) e.Graphics.DrawLines(_penDash, shown);
            if (shown.Length == 4) e.Graphics.DrawLine(_penDash, shown[3], shown[0]);
        }

        private void btn_save_Click(object sender, EventArgs e) {
            if (m_points.Count > 0 && m_points.Count < 4) {
                lbl_message.Text = "Vui lòng chọn đủ 4 điểm";
                return;
            }
            // Every other camera's line stays; this camera's line is replaced, or removed when no
            // point is chosen.
            List<string> lines = File.Exists(ROI_PATH) ? File.ReadAllLines(ROI_PATH).ToList() : new List<string>();
            lines.RemoveAll(line => line.Split(' ')[0] == m_camID.ToString());
            if (m_points.Count == 4) {
                lines.Add(m_camID + " " + string.Join(" ", m_points.Select(p => p.X + " " + p.Y)));
            }
            File.WriteAllLines(ROI_PATH, lines);
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            this.panelTop = new TGMTcontrols.GradientPanel();
            this.lbl_message = new System.Windows.Forms.Label();
            this.btn_save = new TGMTcontrols.DefaultButton();
            this.btn_cancel = new TGMTcontrols.DefaultButton();
            this.pic_frame = new System.Windows.Forms.PictureBox();
            this.panelTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_frame)).BeginInit();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.BorderColor = System.Drawing.Color.DarkGray;
            this.panelTop.BorderThickness = 1;
            this.panelTop.Color1 = System.Drawing.Color.FromArgb(250, 250, 250);
            this.panelTop.Color2 = System.Drawing.Color.FromArgb(230, 230, 230);
            this.panelTop.Controls.Add(this.lbl_message);
            this.panelTop.Controls.Add(this.btn_save);
            this.panelTop.Controls.Add(this.btn_cancel);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.GradientDirection = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(640, 50);
            // 
            // lbl_message
            // 
            this.lbl_message.AutoSize = true;
            this.lbl_message.BackColor = System.Drawing.Color.Transparent;
            this.lbl_message.Font = new System.Drawing.Font("Segoe UI Semibold", 11F, System.Drawing.FontStyle.Bold);
            this.lbl_message.ForeColor = System.Drawing.Color.FromArgb(36, 82, 125);
            this.lbl_message.Location = new System.Drawing.Point(12, 15);
            this.lbl_message.Name = "lbl_message";
            this.lbl_message.Text = "Bấm chọn 4 góc của vùng nhận diện";
            // 
            // btn_save
            // 
            this.btn_save.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.btn_save.Location = new System.Drawing.Point(420, 9);
            this.btn_save.Name = "btn_save";
            this.btn_save.Size = new System.Drawing.Size(90, 32);
            this.btn_save.TabIndex = 0;
            this.btn_save.Text = "Lưu";
            this.btn_save.Click += new System.EventHandler(this.btn_save_Click);
            // 
            // btn_cancel
            // 
            this.btn_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_cancel.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.btn_cancel.Location = new System.Drawing.Point(520, 9);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(90, 32);
            this.btn_cancel.TabIndex = 1;
            this.btn_cancel.Text = "Hủy";
            // 
            // pic_frame
            // 
            this.pic_frame.Cursor = System.Windows.Forms.Cursors.Cross;
            this.pic_frame.Location = new System.Drawing.Point(0, 50);
            this.pic_frame.Name = "pic_frame";
            this.pic_frame.Size = new System.Drawing.Size(640, 360);
            this.pic_frame.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pic_frame.TabStop = false;
            this.pic_frame.Paint += new System.Windows.Forms.PaintEventHandler(this.pic_frame_Paint);
            this.pic_frame.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pic_frame_MouseDown);
            // 
            // FormROI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_cancel;
            this.ClientSize = new System.Drawing.Size(640, 410);
            this.Controls.Add(this.pic_frame);
            this.Controls.Add(this.panelTop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormROI";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Vùng nhận diện";
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_frame)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
