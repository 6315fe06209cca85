using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TrackingANPR.Tests
{
    /// <summary>Runs each test in a fresh working folder, where the program keeps its files.</summary>
    public abstract class InTempFolder : IDisposable
    {
        readonly string m_previous = Environment.CurrentDirectory;
        readonly string m_dir = Path.Combine(Path.GetTempPath(), "anpr_" + Guid.NewGuid().ToString("N"));

        protected InTempFolder()
        {
            Directory.CreateDirectory(m_dir);
            Environment.CurrentDirectory = m_dir;
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = m_previous;
            TGMTcs.TGMTsqlite.GetInstance().LoadDatabase(":memory:");
            try
            {
                Directory.Delete(m_dir, true);
            }
            catch (IOException)
            {
                // a camera task still writing; the folder is left in the temp folder
            }
        }

        /// <summary>A light plate with dark text, as a camera sees one.</summary>
        protected static void DrawPlate(Graphics g, Rectangle plate, string text)
        {
            g.FillRectangle(Brushes.WhiteSmoke, plate);
            using (Font font = new Font("DejaVu Sans", plate.Height * 0.55f, FontStyle.Bold, GraphicsUnit.Pixel))
            using (StringFormat format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                g.DrawString(text, font, Brushes.Black, plate, format);
        }

        protected static T Find<T>(Control form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }
    }
}
