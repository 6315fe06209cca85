/*
 * Shows a fixed-size about dialog with a picture, fixed texts and the running version, and closes
 * from its one button; GetInstance hands out one shared copy.
 */
using System;
using TGMTcs;

namespace TrackingANPR {
    public class FormAbout : System.Windows.Forms.Form {
        /// <summary>
        /// Replaced only when null or disposed, so callers reuse one live form and get a new one
        /// after the old one is disposed.
        /// </summary>
        private static FormAbout m_instance;

        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lbl_name;
        private System.Windows.Forms.Label lbl_slogan;
        private System.Windows.Forms.Label lbl_version;
        private System.Windows.Forms.Label lbl_contact;
        private TGMTcontrols.DefaultButton btn_close;

        public FormAbout() {
            InitializeComponent();
            // Runs after InitializeComponent, so it overwrites the designer's placeholder text
            // with the version read at run time.
            lbl_version.Text = "Phiên bản: " + TGMTutil.GetVersion();
        }

        public static FormAbout GetInstance() {
            if (m_instance == null || m_instance.IsDisposed) {
                m_instance = new FormAbout();
            }
            return m_instance;
        }

        private void btn_close_Click(object sender, EventArgs e) {
            this.Close();
        }

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lbl_name = new System.Windows.Forms.Label();
            this.lbl_slogan = new System.Windows.Forms.Label();
            this.lbl_version = new System.Windows.Forms.Label();
            this.lbl_contact = new System.Windows.Forms.Label();
            this.btn_close = new TGMTcontrols.DefaultButton();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::TrackingANPR.Properties.Resources.Gemini_Generate_car_128;
            this.pictureBox1.Location = new System.Drawing.Point(20, 20);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(80, 80);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabStop = false;
            // 
            // lbl_name
            // 
            this.lbl_name.AutoSize = true;
            this.lbl_name.Font = new System.Drawing.Font("Segoe UI", 24F, System.Drawing.FontStyle.Bold);
            this.lbl_name.ForeColor = System.Drawing.Color.FromArgb(46, 79, 109);
            this.lbl_name.Location = new System.Drawing.Point(112, 16);
            this.lbl_name.Name = "lbl_name";
            this.lbl_name.Text = "Tracking ANPR";
            // 
            // lbl_slogan
            // 
            this.lbl_slogan.AutoSize = true;
            this.lbl_slogan.Font = new System.Drawing.Font("Segoe UI Semibold", 11F, System.Drawing.FontStyle.Bold);
            this.lbl_slogan.ForeColor = System.Drawing.Color.FromArgb(36, 82, 125);
            this.lbl_slogan.Location = new System.Drawing.Point(116, 66);
            this.lbl_slogan.Name = "lbl_slogan";
            this.lbl_slogan.Text = "Giải pháp đếm xe và nhận diện biển số tự động";
            // 
            // lbl_version
            // 
            this.lbl_version.AutoSize = true;
            this.lbl_version.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lbl_version.Location = new System.Drawing.Point(116, 110);
            this.lbl_version.Name = "lbl_version";
            this.lbl_version.Text = "Phiên bản:";
            // 
            // lbl_contact
            // 
            this.lbl_contact.AutoSize = true;
            this.lbl_contact.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lbl_contact.Location = new System.Drawing.Point(116, 136);
            this.lbl_contact.Name = "lbl_contact";
            this.lbl_contact.Text = "Liên hệ: 0900.000.000";
            // 
            // btn_close
            // 
            this.btn_close.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.btn_close.Location = new System.Drawing.Point(360, 170);
            this.btn_close.Name = "btn_close";
            this.btn_close.Size = new System.Drawing.Size(90, 32);
            this.btn_close.Text = "Đóng";
            this.btn_close.Click += new System.EventHandler(this.btn_close_Click);
            // 
            // FormAbout
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(236, 241, 247);
            this.ClientSize = new System.Drawing.Size(470, 218);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.lbl_name);
            this.Controls.Add(this.lbl_slogan);
            this.Controls.Add(this.lbl_version);
            this.Controls.Add(this.lbl_contact);
            this.Controls.Add(this.btn_close);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAbout";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Giới thiệu";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
