/*
 * Lists the plate readings saved for one day and shows the saved frame of the one picked. Each
 * change of date reloads the sessions from SessionMgr into m_sessions and the list view. Each time
 * the form becomes visible, the date is reset to today and the sessions are reloaded. A selected
 * row indexes m_sessions directly, so the rows must stay in the same order as that list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using TrackingANPR.SQL;

namespace TrackingANPR {
    public class FormHistory : System.Windows.Forms.Form {
        private static FormHistory m_instance;
        /// <summary>
        /// Kept in step with lv_sessions row by row; the selection handler looks up the session by
        /// the row's index.
        /// </summary>
        private List<Session> m_sessions = new List<Session>();

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DateTimePicker dtp_date;
        private System.Windows.Forms.Label lbl_count;
        private System.Windows.Forms.ListView lv_sessions;
        private System.Windows.Forms.ColumnHeader col_time;
        private System.Windows.Forms.ColumnHeader col_camera;
        private System.Windows.Forms.ColumnHeader col_plate;
        private System.Windows.Forms.ColumnHeader col_score;
        private System.Windows.Forms.PictureBox pic_frame;

        public FormHistory() {
            InitializeComponent();
        }

        public static FormHistory GetInstance() {
            if (m_instance == null || m_instance.IsDisposed) {
                m_instance = new FormHistory();
            }
            return m_instance;
        }

        private void FormHistory_VisibleChanged(object sender, EventArgs e) {
            // Each time the dialog opens it lists today's plates.
            if (!this.Visible) return;
            // Setting the date raises ValueChanged and loads once if the day changed; the call
            // below still loads when the date is already today and no event fires.
            dtp_date.Value = DateTime.Today;
            LoadSessions();
        }

        private void dtp_date_ValueChanged(object sender, EventArgs e) {
            LoadSessions();
        }

        private void LoadSessions() {
            // The same day is passed as both ends of the range, so one day is listed.
            m_sessions = SessionMgr.GetSessions(dtp_date.Value, dtp_date.Value);
            lv_sessions.BeginUpdate();
            lv_sessions.Items.Clear();
            foreach (Session session in m_sessions) {
                lv_sessions.Items.Add(new System.Windows.Forms.ListViewItem(new string[] {
                    session.Time.ToString("HH:mm:ss"), "CAMERA " + session.CameraID, session.Text, session.TextScore.ToString("0.00") }));
            }
            lv_sessions.EndUpdate();
            lbl_count.Text = "Tổng: " + m_sessions.Count;
            // Clearing the rows leaves no selection, so the frame of the old selection is cleared
            // too.
            ShowFrame(null);
        }

        private void lv_sessions_SelectedIndexChanged(object sender, EventArgs e) {
            if (lv_sessions.SelectedIndices.Count == 0) return;
            // The stored frame path is joined to saveDir and its backslashes are turned into the
            // platform's separator before the file is checked.
            string path = Program.saveDir + m_sessions[lv_sessions.SelectedIndices[0]].ImageFramePath;
            path = path.Replace('\\', Path.DirectorySeparatorChar);
            // A picture that is gone leaves the picture empty.
            ShowFrame(File.Exists(path) ? path : null);
        }

        private void ShowFrame(string path) {
            Image old = pic_frame.Image;
            if (path == null) {
                pic_frame.Image = null;
            }
            else {
                // The file bitmap is copied and disposed so the file is not kept open; the old
                // image is disposed only after the new one is set.
                using (Bitmap bmp = new Bitmap(path)) pic_frame.Image = new Bitmap(bmp);
            }
            if (old != null) old.Dispose();
        }

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            this.label1 = new System.Windows.Forms.Label();
            this.dtp_date = new System.Windows.Forms.DateTimePicker();
            this.lbl_count = new System.Windows.Forms.Label();
            this.lv_sessions = new System.Windows.Forms.ListView();
            this.col_time = new System.Windows.Forms.ColumnHeader();
            this.col_camera = new System.Windows.Forms.ColumnHeader();
            this.col_plate = new System.Windows.Forms.ColumnHeader();
            this.col_score = new System.Windows.Forms.ColumnHeader();
            this.pic_frame = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pic_frame)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Segoe UI Semibold", 11F, System.Drawing.FontStyle.Bold);
            this.label1.ForeColor = System.Drawing.Color.FromArgb(36, 82, 125);
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Text = "Ngày:";
            // 
            // dtp_date
            // 
            this.dtp_date.CustomFormat = "dd/MM/yyyy";
            this.dtp_date.Font = new System.Drawing.Font("Segoe UI", 11F);
            this.dtp_date.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtp_date.Location = new System.Drawing.Point(70, 12);
            this.dtp_date.Name = "dtp_date";
            this.dtp_date.Size = new System.Drawing.Size(140, 27);
            this.dtp_date.TabIndex = 0;
            this.dtp_date.ValueChanged += new System.EventHandler(this.dtp_date_ValueChanged);
            // 
            // lbl_count
            // 
            this.lbl_count.AutoSize = true;
            this.lbl_count.Font = new System.Drawing.Font("Segoe UI Semibold", 11F, System.Drawing.FontStyle.Bold);
            this.lbl_count.ForeColor = System.Drawing.Color.FromArgb(36, 82, 125);
            this.lbl_count.Location = new System.Drawing.Point(230, 15);
            this.lbl_count.Name = "lbl_count";
            this.lbl_count.Text = "Tổng: 0";
            // 
            // lv_sessions
            // 
            this.lv_sessions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.lv_sessions.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.col_time,
            this.col_camera,
            this.col_plate,
            this.col_score});
            this.lv_sessions.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lv_sessions.FullRowSelect = true;
            this.lv_sessions.HideSelection = false;
            this.lv_sessions.Location = new System.Drawing.Point(12, 50);
            this.lv_sessions.MultiSelect = false;
            this.lv_sessions.Name = "lv_sessions";
            this.lv_sessions.Size = new System.Drawing.Size(420, 500);
            this.lv_sessions.TabIndex = 1;
            this.lv_sessions.View = System.Windows.Forms.View.Details;
            this.lv_sessions.SelectedIndexChanged += new System.EventHandler(this.lv_sessions_SelectedIndexChanged);
            // 
            // col_time, col_camera, col_plate, col_score
            // 
            this.col_time.Text = "Thời gian";
            this.col_time.Width = 90;
            this.col_camera.Text = "Camera";
            this.col_camera.Width = 90;
            this.col_plate.Text = "Biển số";
            this.col_plate.Width = 140;
            this.col_score.Text = "Điểm";
            this.col_score.Width = 70;
            // 
            // pic_frame
            // 
            this.pic_frame.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.pic_frame.BackColor = System.Drawing.Color.Black;
            this.pic_frame.Location = new System.Drawing.Point(444, 50);
            this.pic_frame.Name = "pic_frame";
            this.pic_frame.Size = new System.Drawing.Size(540, 500);
            this.pic_frame.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pic_frame.TabStop = false;
            // 
            // FormHistory
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(236, 241, 247);
            this.ClientSize = new System.Drawing.Size(996, 562);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dtp_date);
            this.Controls.Add(this.lbl_count);
            this.Controls.Add(this.lv_sessions);
            this.Controls.Add(this.pic_frame);
            this.Name = "FormHistory";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Lịch sử";
            this.VisibleChanged += new System.EventHandler(this.FormHistory_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.pic_frame)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
