/*
 * Edits the settings of four camera slots and of the email report. The constructor fills the
 * controls from Program's fields. Save writes every value to the ini file through the TGMTini
 * instance and back into Program, rebuilds the mailer, and sets DialogResult to OK, which closes a
 * dialog shown with ShowDialog. Cancel is the form's CancelButton, so it and Escape leave without
 * writing anything. The three helper methods return each column's controls in slot order, so index
 * i in both loops maps to camera slot i.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TGMTcs;

namespace TrackingANPR {
    public class FormOption : Form {
        private Label label1;
        private Label label2;
        private Label label3;
        private Label lbl_camera0;
        private TextBox txt_camera0;
        private TextBox txt_resolution0;
        private CheckBox chk_enableCamera0;
        private Label lbl_camera1;
        private TextBox txt_camera1;
        private TextBox txt_resolution1;
        private CheckBox chk_enableCamera1;
        private Label lbl_camera2;
        private TextBox txt_camera2;
        private TextBox txt_resolution2;
        private CheckBox chk_enableCamera2;
        private Label lbl_camera3;
        private TextBox txt_camera3;
        private TextBox txt_resolution3;
        private CheckBox chk_enableCamera3;
        private Label label4;
        private CheckBox chk_enableEmail;
        private Label label5;
        private TextBox txt_emailSender;
        private Label label6;
        private TextBox txt_passwordSender;
        private Label label7;
        private TextBox txt_emailReceiver;
        private TGMTcontrols.DefaultButton btn_save;
        private TGMTcontrols.DefaultButton btn_cancel;

        public FormOption() {
            InitializeComponent();
            // The dialog opens with the current values.
            for (int i = 0; i < 4; i++) {
                CameraTextBoxes()[i].Text = Program.cameras[i];
                ResolutionTextBoxes()[i].Text = Program.resolutions[i];
                EnableCheckBoxes()[i].Checked = Program.CameraFlags()[i];
            }
            chk_enableEmail.Checked = Program.enableEmail;
            txt_emailSender.Text = Program.emailSender;
            txt_passwordSender.Text = Program.passwordSender;
            txt_emailReceiver.Text = Program.emailReceiver;
        }

        /// <summary>
        /// Builds a new array on each call, in slot order 0 to 3; the loops call it once per step.
        /// </summary>
        private TextBox[] CameraTextBoxes() {
            return new[] { txt_camera0, txt_camera1, txt_camera2, txt_camera3 };
        }

        private TextBox[] ResolutionTextBoxes() {
            return new[] { txt_resolution0, txt_resolution1, txt_resolution2, txt_resolution3 };
        }

        private CheckBox[] EnableCheckBoxes() {
            return new[] { chk_enableCamera0, chk_enableCamera1, chk_enableCamera2, chk_enableCamera3 };
        }

        /// <summary>
        /// Writes the values to config.ini under the keys that FormMain.LoadConfiguration reads,
        /// and sets the Program fields so that the cameras and the report use them at once.
        /// </summary>
        private void btn_save_Click(object sender, EventArgs e) {
            TGMTini ini = TGMTini.GetInstance();
            for (int i = 0; i < 4; i++) {
                // Addresses and resolutions are trimmed before storing, while the password below
                // is kept exactly as typed, so its spaces survive.
                string camera = CameraTextBoxes()[i].Text.Trim();
                string resolution = ResolutionTextBoxes()[i].Text.Trim();
                bool enabled = EnableCheckBoxes()[i].Checked;
                ini.WriteString("camera" + i, camera);
                ini.WriteString("resolution" + i, resolution);
                // The flag is written as "True" or "False" by bool.ToString.
                ini.WriteString("enableCamera" + i, enabled.ToString());
                Program.cameras[i] = camera;
                Program.resolutions[i] = resolution;
            }
            // The enable flags are separate fields in Program rather than an array, so they are
            // set one by one here instead of by index in the loop.
            Program.enableCamera0 = chk_enableCamera0.Checked;
            Program.enableCamera1 = chk_enableCamera1.Checked;
            Program.enableCamera2 = chk_enableCamera2.Checked;
            Program.enableCamera3 = chk_enableCamera3.Checked;

            Program.enableEmail = chk_enableEmail.Checked;
            Program.emailSender = txt_emailSender.Text.Trim();
            Program.passwordSender = txt_passwordSender.Text;
            Program.emailReceiver = txt_emailReceiver.Text.Trim();
            ini.WriteString("enableEmail", Program.enableEmail.ToString());
            ini.WriteString("emailSender", Program.emailSender);
            ini.WriteString("passwordSender", Program.passwordSender);
            ini.WriteString("emailReceiver", Program.emailReceiver);
            // Called only after all email fields are set, so the mailer is rebuilt from the new
            // values.
            Program.InitMailer();
            this.DialogResult = DialogResult.OK;
        }

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.lbl_camera0 = new Label();
            this.txt_camera0 = new TextBox();
            this.txt_resolution0 = new TextBox();
            this.chk_enableCamera0 = new CheckBox();
            this.lbl_camera1 = new Label();
            this.txt_camera1 = new TextBox();
            this.txt_resolution1 = new TextBox();
            this.chk_enableCamera1 = new CheckBox();
            this.lbl_camera2 = new Label();
            this.txt_camera2 = new TextBox();
            this.txt_resolution2 = new TextBox();
            this.chk_enableCamera2 = new CheckBox();
            this.lbl_camera3 = new Label();
            this.txt_camera3 = new TextBox();
            this.txt_resolution3 = new TextBox();
            this.chk_enableCamera3 = new CheckBox();
            this.label4 = new Label();
            this.chk_enableEmail = new CheckBox();
            this.label5 = new Label();
            this.txt_emailSender = new TextBox();
            this.label6 = new Label();
            this.txt_passwordSender = new TextBox();
            this.label7 = new Label();
            this.txt_emailReceiver = new TextBox();
            this.btn_save = new TGMTcontrols.DefaultButton();
            this.btn_cancel = new TGMTcontrols.DefaultButton();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Segoe UI Semibold", 11F, FontStyle.Bold);
            this.label1.ForeColor = Color.FromArgb(36, 82, 125);
            this.label1.Location = new Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Text = "CAMERA";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(100, 40);
            this.label2.Name = "label2";
            this.label2.Text = "Địa chỉ (ảnh hoặc thư mục ảnh)";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(420, 40);
            this.label3.Name = "label3";
            this.label3.Text = "Độ phân giải";
            // 
            // lbl_camera0
            // 
            this.lbl_camera0.AutoSize = true;
            this.lbl_camera0.Location = new Point(12, 69);
            this.lbl_camera0.Name = "lbl_camera0";
            this.lbl_camera0.Text = "Camera 1";
            // 
            // txt_camera0
            // 
            this.txt_camera0.Location = new Point(100, 66);
            this.txt_camera0.Name = "txt_camera0";
            this.txt_camera0.Size = new Size(310, 25);
            // 
            // txt_resolution0
            // 
            this.txt_resolution0.Location = new Point(420, 66);
            this.txt_resolution0.Name = "txt_resolution0";
            this.txt_resolution0.Size = new Size(100, 25);
            // 
            // chk_enableCamera0
            // 
            this.chk_enableCamera0.AutoSize = true;
            this.chk_enableCamera0.Location = new Point(535, 68);
            this.chk_enableCamera0.Name = "chk_enableCamera0";
            this.chk_enableCamera0.Text = "Bật";
            // 
            // lbl_camera1
            // 
            this.lbl_camera1.AutoSize = true;
            this.lbl_camera1.Location = new Point(12, 103);
            this.lbl_camera1.Name = "lbl_camera1";
            this.lbl_camera1.Text = "Camera 2";
            // 
            // txt_camera1
            // 
            this.txt_camera1.Location = new Point(100, 100);
            this.txt_camera1.Name = "txt_camera1";
            this.txt_camera1.Size = new Size(310, 25);
            // 
            // txt_resolution1
            // 
            this.txt_resolution1.Location = new Point(420, 100);
            this.txt_resolution1.Name = "txt_resolution1";
            this.txt_resolution1.Size = new Size(100, 25);
            // 
            // chk_enableCamera1
            // 
            this.chk_enableCamera1.AutoSize = true;
            this.chk_enableCamera1.Location = new Point(535, 102);
            this.chk_enableCamera1.Name = "chk_enableCamera1";
            this.chk_enableCamera1.Text = "Bật";
            // 
            // lbl_camera2
            // 
            this.lbl_camera2.AutoSize = true;
            this.lbl_camera2.Location = new Point(12, 137);
            this.lbl_camera2.Name = "lbl_camera2";
            this.lbl_camera2.Text = "Camera 3";
            // 
            // txt_camera2
            // 
            this.txt_camera2.Location = new Point(100, 134);
            this.txt_camera2.Name = "txt_camera2";
            this.txt_camera2.Size = new Size(310, 25);
            // 
            // txt_resolution2
            // 
            this.txt_resolution2.Location = new Point(420, 134);
            this.txt_resolution2.Name = "txt_resolution2";
            this.txt_resolution2.Size = new Size(100, 25);
            // 
            // chk_enableCamera2
            // 
            this.chk_enableCamera2.AutoSize = true;
            this.chk_enableCamera2.Location = new Point(535, 136);
            this.chk_enableCamera2.Name = "chk_enableCamera2";
            this.chk_enableCamera2.Text = "Bật";
            // 
            // lbl_camera3
            // 
            this.lbl_camera3.AutoSize = true;
            this.lbl_camera3.Location = new Point(12, 171);
            this.lbl_camera3.Name = "lbl_camera3";
            this.lbl_camera3.Text = "Camera 4";
            // 
            // txt_camera3
            // 
            this.txt_camera3.Location = new Point(100, 168);
            this.txt_camera3.Name = "txt_camera3";
            this.txt_camera3.Size = new Size(310, 25);
            // 
            // txt_resolution3
            // 
            this.txt_resolution3.Location = new Point(420, 168);
            this.txt_resolution3.Name = "txt_resolution3";
            this.txt_resolution3.Size = new Size(100, 25);
            // 
            // chk_enableCamera3
            // 
            this.chk_enableCamera3.AutoSize = true;
            this.chk_enableCamera3.Location = new Point(535, 170);
            this.chk_enableCamera3.Name = "chk_enableCamera3";
            this.chk_enableCamera3.Text = "Bật";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new Font("Segoe UI Semibold", 11F, FontStyle.Bold);
            this.label4.ForeColor = Color.FromArgb(36, 82, 125);
            this.label4.Location = new Point(12, 214);
            this.label4.Name = "label4";
            this.label4.Text = "BÁO CÁO EMAIL";
            // 
            // chk_enableEmail
            // 
            this.chk_enableEmail.AutoSize = true;
            this.chk_enableEmail.Location = new Point(100, 242);
            this.chk_enableEmail.Name = "chk_enableEmail";
            this.chk_enableEmail.Text = "Gửi báo cáo mỗi giờ qua email";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(12, 275);
            this.label5.Name = "label5";
            this.label5.Text = "Email gửi";
            // 
            // txt_emailSender
            // 
            this.txt_emailSender.Location = new Point(100, 272);
            this.txt_emailSender.Name = "txt_emailSender";
            this.txt_emailSender.Size = new Size(310, 25);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(12, 309);
            this.label6.Name = "label6";
            this.label6.Text = "Mật khẩu";
            // 
            // txt_passwordSender
            // 
            this.txt_passwordSender.Location = new Point(100, 306);
            this.txt_passwordSender.Name = "txt_passwordSender";
            this.txt_passwordSender.Size = new Size(310, 25);
            this.txt_passwordSender.PasswordChar = '*';
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new Point(12, 343);
            this.label7.Name = "label7";
            this.label7.Text = "Email nhận";
            // 
            // txt_emailReceiver
            // 
            this.txt_emailReceiver.Location = new Point(100, 340);
            this.txt_emailReceiver.Name = "txt_emailReceiver";
            this.txt_emailReceiver.Size = new Size(310, 25);
            // 
            // btn_save
            // 
            this.btn_save.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            this.btn_save.Location = new Point(390, 390);
            this.btn_save.Name = "btn_save";
            this.btn_save.Size = new Size(90, 32);
            this.btn_save.Text = "Lưu";
            this.btn_save.Click += new System.EventHandler(this.btn_save_Click);
            // 
            // btn_cancel
            // 
            this.btn_cancel.DialogResult = DialogResult.Cancel;
            this.btn_cancel.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            this.btn_cancel.Location = new Point(490, 390);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new Size(90, 32);
            this.btn_cancel.Text = "Hủy";
            // 
            // FormOption
            // 
            this.AutoScaleDimensions = new SizeF(7F, 17F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(236, 241, 247);
            this.CancelButton = this.btn_cancel;
            this.Font = new Font("Segoe UI", 10F);
            this.ClientSize = new Size(600, 436);
            this.Controls.AddRange(new Control[] {
            this.label1,
            this.label2,
            this.label3,
            this.lbl_camera0,
            this.txt_camera0,
            this.txt_resolution0,
            this.chk_enableCamera0,
            this.lbl_camera1,
            this.txt_camera1,
            this.txt_resolution1,
            this.chk_enableCamera1,
            this.lbl_camera2,
            this.txt_camera2,
            this.txt_resolution2,
            this.chk_enableCamera2,
            this.lbl_camera3,
            this.txt_camera3,
            this.txt_resolution3,
            this.chk_enableCamera3,
            this.label4,
            this.chk_enableEmail,
            this.label5,
            this.txt_emailSender,
            this.label6,
            this.txt_passwordSender,
            this.label7,
            this.txt_emailReceiver,
            this.btn_save,
            this.btn_cancel});
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormOption";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Cài đặt";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
