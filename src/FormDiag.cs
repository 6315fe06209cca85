/*
 * Lets a user pick a still image and runs the same plate steps the camera view uses. A segmentor
 * finds plate regions, and each region is widened by the camera view's expand ratio, cropped and
 * passed to the shared plate reader. Each text goes to a list with its region and reading scores,
 * and the image is shown with a green box per region. The segmentor is built once per form from
 * the model paths and input size held in Program, and GetInstance reuses one live form.
 */
using System;
using System.Drawing;
using TGMTcs;

namespace TrackingANPR {
    public class FormDiag : System.Windows.Forms.Form {
        private static FormDiag m_instance;
        private TGMT.PlateSegmentor _segmentor;

        private TGMTcontrols.GradientPanel panelTop;
        private TGMTcontrols.DefaultButton btn_open;
        private System.Windows.Forms.Label lbl_message;
        private System.Windows.Forms.PictureBox pic_image;
        private System.Windows.Forms.ListBox lst_result;

        public FormDiag() {
            InitializeComponent();
            _segmentor = new TGMT.PlateSegmentor(Program.weightPath, Program.classesPath, Program.inputWidth, Program.inputHeight);
        }

        public static FormDiag GetInstance() {
            if (m_instance == null || m_instance.IsDisposed) {
                m_instance = new FormDiag();
            }
            return m_instance;
        }

        private void btn_open_Click(object sender, EventArgs e) {
            using (System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog()) {
                dialog.Filter = "Ảnh|*.jpg;*.jpeg;*.png;*.bmp";
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                    LoadImage(dialog.FileName);
                }
            }
        }

        /// <summary>
        /// Finds the plates of the picture as a camera does, reads each, and shows the picture with
        /// their boxes and the list of texts.
        /// </summary>
        public void LoadImage(string path) {
            Bitmap bmp;
            // The file bitmap is cloned and disposed at once, so the image file is not kept open
            // while the form works on the copy.
            using (Bitmap file = new Bitmap(path)) bmp = TGMTimage.FastClone(file);
            TGMT.Segmented segmented = _segmentor.Segment(bmp);

            lst_result.Items.Clear();
            // Boxes are drawn on a second copy so that plates are always cropped from the unmarked
            // picture.
            Bitmap shown = TGMTimage.FastClone(bmp);
            foreach (TGMT.Polygon polygon in segmented.polygons) {
                Rectangle expand = TGMTtransform.Expand(bmp.Size, polygon.rect, UC.CameraView.EXPAND_RATIO);
                TGMT.VehiclePlate plate = PlateReaderMgr.GetInstance().Read(UC.CameraView.CropPlate(bmp, expand));
                lst_result.Items.Add(string.Format("{0}   (điểm vùng {1:0.00}, điểm đọc {2:0.00})", plate.text, polygon.confident, plate.score));
                // The box drawn is the raw region, while the crop above used the widened one.
                TGMTdraw.DrawRectangle(shown, polygon.rect, Color.Lime, false, 3);
            }
            // The previous picture is disposed before being replaced, so repeated loads don't pile
            // up bitmaps.
            if (pic_image.Image != null) pic_image.Image.Dispose();
            pic_image.Image = shown;
            lbl_message.Text = segmented.polygons.Length == 0 ? "Không tìm thấy biển số" : "Tìm thấy " + segmented.polygons.Length + " biển số";
        }

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            this.panelTop = new TGMTcontrols.GradientPanel();
            this.btn_open = new TGMTcontrols.DefaultButton();
            this.lbl_message = new System.Windows.Forms.Label();
            this.pic_image = new System.Windows.Forms.PictureBox();
            this.lst_result = new System.Windows.Forms.ListBox();
            this.panelTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_image)).BeginInit();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.BorderColor = System.Drawing.Color.DarkGray;
            this.panelTop.BorderThickness = 1;
            this.panelTop.Color1 = System.Drawing.Color.FromArgb(250, 250, 250);
            this.panelTop.Color2 = System.Drawing.Color.FromArgb(230, 230, 230);
            this.panelTop.Controls.Add(this.btn_open);
            this.panelTop.Controls.Add(this.lbl_message);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.GradientDirection = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(984, 50);
            // 
            // btn_open
            // 
            this.btn_open.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.btn_open.Location = new System.Drawing.Point(12, 9);
            this.btn_open.Name = "btn_open";
            this.btn_open.Size = new System.Drawing.Size(110, 32);
            this.btn_open.TabIndex = 0;
            this.btn_open.Text = "Mở ảnh";
            this.btn_open.Click += new System.EventHandler(this.btn_open_Click);
            // 
            // lbl_message
            // 
            this.lbl_message.AutoSize = true;
            this.lbl_message.BackColor = System.Drawing.Color.Transparent;
            this.lbl_message.Font = new System.Drawing.Font("Segoe UI Semibold", 11F, System.Drawing.FontStyle.Bold);
            this.lbl_message.ForeColor = System.Drawing.Color.FromArgb(36, 82, 125);
            this.lbl_message.Location = new System.Drawing.Point(140, 15);
            this.lbl_message.Name = "lbl_message";
            this.lbl_message.Text = "Chọn một ảnh để kiểm tra nhận diện biển số";
            // 
            // pic_image
            // 
            this.pic_image.BackColor = System.Drawing.Color.Black;
            this.pic_image.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pic_image.Name = "pic_image";
            this.pic_image.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pic_image.TabStop = false;
            // 
            // lst_result
            // 
            this.lst_result.Dock = System.Windows.Forms.DockStyle.Right;
            this.lst_result.Font = new System.Drawing.Font("Segoe UI", 11F);
            this.lst_result.Name = "lst_result";
            this.lst_result.Size = new System.Drawing.Size(330, 500);
            this.lst_result.TabIndex = 1;
            // 
            // FormDiag
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(984, 561);
            this.Controls.Add(this.pic_image);
            this.Controls.Add(this.lst_result);
            this.Controls.Add(this.panelTop);
            this.Name = "FormDiag";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Test ANPR";
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_image)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
