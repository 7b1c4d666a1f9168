using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LineAnalyzerLib;

namespace StreamCatcher.Recorder.View
{
    /// <summary>
    /// Shows the screenshot with the edges that were found; the area around the mouse, bounded by
    /// the nearest edges (or the screen), is framed, and a click selects it. Escape closes the form.
    /// </summary>
    public class ViewForm : Form
    {
        public delegate void AreaSelectedHandler(Rectangle area);
        public event AreaSelectedHandler AreaSelected;

        private readonly List<Line> mVerticalEdges;
        private readonly List<Line> mHorizontalEdges;
        private Rectangle mArea = Rectangle.Empty;

        /// <summary>xEdges are the vertical edges, yEdges the horizontal ones.</summary>
        public ViewForm(IEnumerable<Line> xEdges, IEnumerable<Line> yEdges)
        {
            mVerticalEdges = new List<Line>(xEdges);
            mHorizontalEdges = new List<Line>(yEdges);
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            Bounds = Screen.PrimaryScreen.Bounds;
            BackgroundImageLayout = ImageLayout.None;
            DoubleBuffered = true;
            KeyPreview = true;
            TopMost = true;
            Cursor = Cursors.Cross;
        }

        /// <summary>The area around the point (screenshot coordinates) that the nearest edges bound.</summary>
        public Rectangle FindArea(Point p)
        {
            Size size = BackgroundImage != null ? BackgroundImage.Size : ClientSize;
            int left = 0, right = size.Width, top = 0, bottom = size.Height;
            foreach (Line line in mVerticalEdges)
            {
                if (line.Start.Y <= p.Y && p.Y <= line.End.Y)
                {
                    if (line.Start.X <= p.X && line.Start.X > left) left = line.Start.X;
                    if (line.Start.X > p.X && line.Start.X < right) right = line.Start.X;
                }
            }
            foreach (Line line in mHorizontalEdges)
            {
                if (line.Start.X <= p.X && p.X <= line.End.X)
                {
                    if (line.Start.Y <= p.Y && line.Start.Y > top) top = line.Start.Y;
                    if (line.Start.Y > p.Y && line.Start.Y < bottom) bottom = line.Start.Y;
                }
            }
            return Rectangle.FromLTRB(left, top, right, bottom);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Rectangle area = FindArea(e.Location);
            if (area != mArea)
            {
                mArea = area;
                Invalidate();
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            Rectangle area = FindArea(e.Location);
            area.Offset(Bounds.Location);
            Close();
            if (AreaSelected != null)
            {
                AreaSelected(area);
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Escape)
            {
                Close();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!mArea.IsEmpty)
            {
                using (Pen pen = new Pen(Color.Lime, 3))
                {
                    e.Graphics.DrawRectangle(pen, mArea);
                }
            }
        }
    }
}
