/*
 * Detects horizontal and vertical edge lines in a bitmap and shows them over that image in a
 * maximized form. Analyze builds a LineAnalyzer from the three values given to the constructor,
 * keeps both edge sets in fields, and attaches its own Paint handler to the new ViewForm. That
 * handler draws the stored lines in lime only while DrawEdges is true. TakeScreenShot supplies a
 * bitmap of the primary screen and, when extra debugging is on, also saves it as a PNG beside the
 * executable.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.IO;
using LineAnalyzerLib;
using StreamCatcher.Recorder.View;

namespace StreamCatcher.Recorder.Controller
{
    class Analyzer
    {
        private int _threshold;
        private int _minLength;
        private int _maxIgnoredPoints;
        /// <summary>
        /// Edge sets from the most recent Analyze call. Every form this instance created paints
        /// from these fields, so a later Analyze changes what earlier forms draw too.
        /// </summary>
        private IEnumerable<Line> _xEdges;
        private IEnumerable<Line> _yEdges;
        /// <summary>
        /// Read on each paint, so toggling it shows up only when the form next repaints.
        /// </summary>
        private bool _drawEdges;

        public bool DrawEdges
        {
            get
            {
                return this._drawEdges;
            }
            set
            {
                this._drawEdges = value;
            }
        }

        public Analyzer(int threshold, int minLength, int maxIgnoredPoints)
        {
            _threshold = threshold;
            _minLength = minLength;
            _maxIgnoredPoints = maxIgnoredPoints;
        }

        public static Bitmap TakeScreenShot()
        {
            Console.WriteLine("TakeScreenShot-Screensize: " 
                + Screen.PrimaryScreen.Bounds.Width
                + " x "
                + Screen.PrimaryScreen.Bounds.Height
                );

            Console.WriteLine("TakeScreenShot-TopLeft: "
                + Screen.PrimaryScreen.Bounds.X
                + " x "
                + Screen.PrimaryScreen.Bounds.Y
                );

            // Sized to the primary screen only, so other monitors are not captured. The caller
            // owns the returned bitmap.
            Bitmap screenShot = new Bitmap(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height, PixelFormat.Format32bppArgb);
            using (Graphics gfxScreenShot = Graphics.FromImage(screenShot))
            {
                // Copies from the primary screen's bounds origin to the bitmap's (0,0), so the
                // image starts at the screen's top-left corner.
                gfxScreenShot.CopyFromScreen(Screen.PrimaryScreen.Bounds.X, Screen.PrimaryScreen.Bounds.Y, 0, 0, Screen.PrimaryScreen.Bounds.Size, CopyPixelOperation.SourceCopy);
            }

            if (Program.EnableAdditionalDebugging)
            {
                string screenshotPath = Path.Combine(Application.StartupPath, "Screenshot.png");
                screenShot.Save(screenshotPath, ImageFormat.Png);
            }

            return screenShot;
        }

        private void DrawEdgesOnGraphics(Graphics graphics, IEnumerable<Line> edges, Color color)
        {
            Pen pen = new Pen(color, 1);
            foreach (Line line in edges)
            {
                graphics.DrawLine(pen, line.Start, line.End);
            }
        }

        public ViewForm Analyze(Bitmap bitmap)
        {
            LineAnalyzer analyzer = new LineAnalyzer(_threshold, _minLength, _maxIgnoredPoints);
            // Both out parameters overwrite the fields that viewForm_Paint reads.
            analyzer.Analyze(bitmap, out _xEdges, out _yEdges);

            ViewForm viewForm = new ViewForm(_xEdges, _yEdges);
            // The handler is attached before Show, so the first paint can already draw edges when
            // DrawEdges is set.
            viewForm.Paint += viewForm_Paint;
            viewForm.BackgroundImage = bitmap;
            viewForm.Show();
            viewForm.WindowState = FormWindowState.Maximized;
            return viewForm;
        }

        private void viewForm_Paint(object sender, PaintEventArgs e)
        {
            if (_drawEdges)
            {
                Color color = Color.Lime;
                DrawEdgesOnGraphics(e.Graphics, _xEdges, color);
                DrawEdgesOnGraphics(e.Graphics, _yEdges, color);
            }
        }
    }
}
