using System.Drawing;
using System.Drawing.Drawing2D;

namespace StreamCatcher.UI.Utils
{
    public static class GDIUtils
    {
        /// <summary>The rectangle with rounded corners, radii clockwise from the top left (0 = square).</summary>
        public static Region GetRoundedRect(Rectangle bounds, int topLeft, int topRight, int bottomRight, int bottomLeft)
        {
            using (GraphicsPath path = new GraphicsPath())
            {
                AddCorner(path, bounds.Left, bounds.Top, topLeft, 180);
                AddCorner(path, bounds.Right - 2 * topRight, bounds.Top, topRight, 270);
                AddCorner(path, bounds.Right - 2 * bottomRight, bounds.Bottom - 2 * bottomRight, bottomRight, 0);
                AddCorner(path, bounds.Left, bounds.Bottom - 2 * bottomLeft, bottomLeft, 90);
                path.CloseFigure();
                return new Region(path);
            }
        }

        private static void AddCorner(GraphicsPath path, int x, int y, int radius, float startAngle)
        {
            if (radius > 0)
            {
                path.AddArc(x, y, 2 * radius, 2 * radius, startAngle, 90);
            }
            else
            {
                // A square corner: the corner point itself.
                path.AddLine(x, y, x, y);
            }
        }
    }
}
