// Stand-in for the maker's TGMTcontrols library: Windows Forms controls painted plainly with the
// properties the designer code sets.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace TGMTcontrols
{
    static class Shapes
    {
        public static GraphicsPath RoundedRect(Rectangle rect, int radius)
        {
            GraphicsPath path = new GraphicsPath();
            int d = Math.Max(1, Math.Min(radius * 2, Math.Min(rect.Width, rect.Height)));
            path.AddArc(rect.X, rect.Y, d, d, 180, 90);
            path.AddArc(rect.Right - d, rect.Y, d, d, 270, 90);
            path.AddArc(rect.Right - d, rect.Bottom - d, d, d, 0, 90);
            path.AddArc(rect.X, rect.Bottom - d, d, d, 90, 90);
            path.CloseFigure();
            return path;
        }
    }

    public class GradientPanel : Panel
    {
        public Color Color1 { get; set; } = Color.White;
        public Color Color2 { get; set; } = Color.White;
        public LinearGradientMode GradientDirection { get; set; }
        public int BorderThickness { get; set; }
        public Color BorderColor { get; set; } = Color.DarkGray;

        public GradientPanel()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (Width <= 0 || Height <= 0)
                return;
            using (LinearGradientBrush brush = new LinearGradientBrush(ClientRectangle, Color1, Color2, GradientDirection))
                e.Graphics.FillRectangle(brush, ClientRectangle);
            if (BorderThickness > 0)
            {
                using (Pen pen = new Pen(BorderColor, BorderThickness))
                    e.Graphics.DrawRectangle(pen, 0, 0, Width - BorderThickness, Height - BorderThickness);
            }
        }
    }

    public class DefaultButton : Button
    {
        bool m_pressed;

        public Color Active1 { get; set; } = Color.FromArgb(222, 222, 222);
        public Color Active2 { get; set; } = Color.FromArgb(143, 157, 174);
        public Color Inactive1 { get; set; } = Color.FromArgb(244, 244, 244);
        public Color Inactive2 { get; set; } = Color.FromArgb(157, 169, 181);
        public int Radius { get; set; } = 6;
        public int Stroke { get; set; } = 1;
        public Color StrokeColor { get; set; } = Color.FromArgb(162, 170, 177);
        public Image Icon { get; set; }
        public Size ImageSize { get; set; }
        public Point ImageLocation { get; set; }
        public bool Transparency { get; set; }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            m_pressed = true;
            Invalidate();
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            m_pressed = false;
            Invalidate();
            base.OnMouseUp(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.Clear(Parent != null ? Parent.BackColor : BackColor);
            Rectangle rect = new Rectangle(0, 0, Width - 1, Height - 1);
            using (GraphicsPath path = Shapes.RoundedRect(rect, Radius))
            {
                if (!Transparency)
                {
                    using (LinearGradientBrush brush = new LinearGradientBrush(ClientRectangle,
                        m_pressed ? Active1 : Inactive1, m_pressed ? Active2 : Inactive2, LinearGradientMode.Vertical))
                        g.FillPath(brush, path);
                }
                if (Stroke > 0)
                {
                    using (Pen pen = new Pen(StrokeColor, Stroke))
                        g.DrawPath(pen, path);
                }
            }
            Size size = ImageSize.IsEmpty && Icon != null ? Icon.Size : ImageSize;
            if (Icon != null)
            {
                Point location = ImageLocation != Point.Empty ? ImageLocation
                    : new Point((Width - size.Width) / 2, (Height - size.Height) / 2);
                g.DrawImage(Icon, new Rectangle(location, size));
            }
            TextRenderer.DrawText(g, Text, Font, ClientRectangle, ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }

    /// <summary>A single-line text box on BackgroundColor inside a rounded BorderColor outline.</summary>
    [DefaultEvent("TextChanged")]
    public class RoundedTextBox : UserControl
    {
        readonly TextBox m_textBox = new TextBox();

        public Color BackgroundColor { get { return m_textBox.BackColor; } set { m_textBox.BackColor = value; Invalidate(); } }
        public Color BorderColor { get; set; } = Color.Gray;
        public int Radius { get; set; }
        public bool Multiline { get; set; }
        public bool NumberOnly { get; set; }
        public HorizontalAlignment TextAlign { get { return m_textBox.TextAlign; } set { m_textBox.TextAlign = value; } }

        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text { get { return m_textBox.Text; } set { m_textBox.Text = value; } }

        public new event EventHandler TextChanged
        {
            add { m_textBox.TextChanged += value; }
            remove { m_textBox.TextChanged -= value; }
        }

        public new event KeyEventHandler KeyDown
        {
            add { m_textBox.KeyDown += value; }
            remove { m_textBox.KeyDown -= value; }
        }

        public RoundedTextBox()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw, true);
            m_textBox.BorderStyle = BorderStyle.None;
            m_textBox.Multiline = false;
            m_textBox.KeyPress += (sender, e) =>
            {
                if (NumberOnly && !char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
                    e.Handled = true;
            };
            Controls.Add(m_textBox);
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            m_textBox.Font = Font;
        }

        protected override void OnForeColorChanged(EventArgs e)
        {
            base.OnForeColorChanged(e);
            m_textBox.ForeColor = ForeColor;
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            int inset = Math.Max(Padding.Left, Radius / 2) + 1;
            m_textBox.SetBounds(inset, (Height - m_textBox.Height) / 2, Math.Max(1, Width - 2 * inset), m_textBox.Height);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            using (GraphicsPath path = Shapes.RoundedRect(new Rectangle(0, 0, Width - 1, Height - 1), Radius))
            using (SolidBrush brush = new SolidBrush(BackgroundColor))
            using (Pen pen = new Pen(BorderColor))
            {
                e.Graphics.FillPath(brush, path);
                e.Graphics.DrawPath(pen, path);
            }
        }
    }

    /// <summary>NCircle dots on a ring; Next() moves the coloured one, and while Enabled it moves every Interval ms.</summary>
    public class ProcessingControl : Control
    {
        readonly Timer m_timer = new Timer();
        int m_index;

        public Color IndexColor { get; set; } = Color.SteelBlue;
        public Color Others { get; set; } = Color.LightGray;
        public int NCircle { get; set; } = 8;
        public int Radius { get; set; } = 4;
        public int Interval { get { return m_timer.Interval; } set { m_timer.Interval = Math.Max(1, value); } }

        public ProcessingControl()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
            m_timer.Tick += (sender, e) => Next();
        }

        public void Next()
        {
            m_index = (m_index + 1) % Math.Max(1, NCircle);
            Invalidate();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            m_timer.Enabled = Enabled;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            float ring = Math.Min(Width, Height) / 2f - Radius - 1;
            for (int i = 0; i < NCircle; i++)
            {
                double angle = 2 * Math.PI * i / NCircle;
                float x = Width / 2f + ring * (float)Math.Cos(angle) - Radius;
                float y = Height / 2f + ring * (float)Math.Sin(angle) - Radius;
                using (SolidBrush brush = new SolidBrush(i == m_index ? IndexColor : Others))
                    e.Graphics.FillEllipse(brush, x, y, 2 * Radius, 2 * Radius);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                m_timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
