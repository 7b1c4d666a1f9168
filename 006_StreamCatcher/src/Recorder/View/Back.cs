using System;
using System.Drawing;
using System.Windows.Forms;
using StreamCatcher.Utils;

namespace StreamCatcher.Recorder.View
{
    /// <summary>
    /// A dark, half transparent layer over the screen with a clear area: the part of the screen
    /// that is chosen or captured. A frame is drawn around the marked area. Clicks and window
    /// searches pass through the layer to the windows below.
    /// </summary>
    public class Back : Form
    {
        private Rectangle mArea = Rectangle.Empty;
        private Rectangle mMarked = Rectangle.Empty;

        public Back()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Bounds = SystemInformation.VirtualScreen;
            BackColor = Color.Black;
            Opacity = 0.5;
            TopMost = true;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            WinAPI.SetWindowLong(Handle, WinAPI.GWL_EXSTYLE, WinAPI.GetWindowLong(Handle, WinAPI.GWL_EXSTYLE) | WinAPI.WS_EX_TRANSPARENT);
        }

        /// <summary>Clears the area (screen coordinates) and frames the marked rectangle.</summary>
        public void SetTransparentAreaBounds(Rectangle area, Rectangle marked)
        {
            mArea = area;
            mMarked = marked;
            Region region = new Region(new Rectangle(Point.Empty, Size));
            region.Exclude(RectangleToClient(area));
            Region = region;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!mMarked.IsEmpty)
            {
                Rectangle frame = RectangleToClient(mMarked);
                frame.Inflate(2, 2);
                using (Pen pen = new Pen(Color.Lime, 3))
                {
                    e.Graphics.DrawRectangle(pen, frame);
                }
            }
        }
    }
}
