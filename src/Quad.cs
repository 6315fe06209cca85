using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace TrackingANPR
{
    /// <summary>A camera's region of interest from ROI.txt: four corners in order.</summary>
    public class Quad
    {
        public List<Point> points;

        public Quad(int x1, int y1, int x2, int y2, int x3, int y3, int x4, int y4)
        {
            points = new List<Point> { new Point(x1, y1), new Point(x2, y2), new Point(x3, y3), new Point(x4, y4) };
        }

        /// <summary>The smallest rectangle holding the four corners.</summary>
        public Rectangle GetBounding()
        {
            int left = points.Min(p => p.X), top = points.Min(p => p.Y);
            return new Rectangle(left, top, points.Max(p => p.X) - left, points.Max(p => p.Y) - top);
        }
    }
}
