using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using LineAnalyzerLib;
using Xunit;

namespace StreamCatcher.Tests.LineAnalyzerLib
{
    public class LineAnalyzerTests
    {
        [Fact]
        public void AnalyzeFindsTheEdgesOfADrawnRectangle()
        {
            // The analyzer only accepts 32-bit ARGB bitmaps, as the last test shows.
            using (var bmp = new Bitmap(80, 60, PixelFormat.Format32bppArgb))
            {
                using (var g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    // The fill covers x 20 to 59 and y 10 to 39. This puts the left border in the
                    // white column x 19 and the top border in the white row y 9.
                    g.FillRectangle(Brushes.Black, 20, 10, 40, 30);
                }

                IEnumerable<Line> xEdges, yEdges;
                new LineAnalyzer(100, 20, 2).Analyze(bmp, out xEdges, out yEdges);

                // Vertical runs stand at the left (x 19) and right (x 59) borders, horizontal runs
                // at the top (y 9) and bottom (y 39).
                Assert.Contains(xEdges, l => l.Start.X == 19 && l.Start.Y == 10);
                Assert.Contains(xEdges, l => l.Start.X == 59 && l.Start.Y == 10);
                Assert.Contains(yEdges, l => l.Start.Y == 9 && l.Start.X == 20);
                Assert.Contains(yEdges, l => l.Start.Y == 39 && l.Start.X == 20);
                // The second constructor argument is 20, and every reported run must be longer
                // than that.
                Assert.All(xEdges.Concat(yEdges), l => Assert.True(l.Length > 20));
            }
        }

        [Fact]
        public void RunsAreAsLongAsTheirPixelsAndARunAfterAOnePixelGapIsFound()
        {
            using (var bmp = new Bitmap(80, 40, PixelFormat.Format32bppArgb))
            {
                using (var g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    g.FillRectangle(Brushes.Black, 10, 10, 20, 15);
                    // The first fill covers x 10 to 29 and this one starts at x 31, leaving the
                    // single white column x 30 between them.
                    g.FillRectangle(Brushes.Black, 31, 10, 20, 15);
                }

                IEnumerable<Line> xEdges, yEdges;
                new LineAnalyzer(100, 5, 0).Analyze(bmp, out xEdges, out yEdges);

                // The top border (y 9) is strong at x 10 to 29 and 31 to 50, weak at x 30.
                Assert.Equal(new[] { 10, 31 }, yEdges.Where(l => l.Start.Y == 9).Select(l => l.Start.X));
                // Each run along the top border is exactly as long as its fill is wide.
                Assert.All(yEdges.Where(l => l.Start.Y == 9), l => Assert.Equal(20, l.Length));
                Line left = xEdges.Single(l => l.Start.X == 9);
                Assert.Equal(new Point(9, 10), left.Start);
                // The fill is 15 rows tall starting at y 10. The run ends at y 25, one past its
                // last row.
                Assert.Equal(new Point(9, 25), left.End);
            }
        }

        [Fact]
        public void AnalyzeRefusesOtherPixelFormats()
        {
            using (var bmp = new Bitmap(10, 10, PixelFormat.Format24bppRgb))
            {
                IEnumerable<Line> xEdges, yEdges;
                // A 24-bit RGB bitmap throws instead of being analysed.
                Assert.Throws<LineAnalyzerException>(() => new LineAnalyzer(1, 1, 1).Analyze(bmp, out xEdges, out yEdges));
            }
        }
    }
}
