/*
 * Finds straight horizontal and vertical edges in a 32bpp ARGB bitmap. Analyze reads the raw
 * bytes, AnalyzeEdges turns them into two grids of colour differences to the right and lower
 * neighbour, and FindEdgesX and FindEdgesY scan those grids for strong runs, measured by
 * followLineX and followLineY with short gaps bridged. Accepted runs come back as LineX (vertical)
 * or LineY (horizontal) behind the Line interface. The three constructor settings are the only
 * state.
 */
namespace LineAnalyzerLib
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Imaging;

    public class LineAnalyzer
    {
        /// <summary>
        /// A difference counts as an edge pixel only if strictly greater than this; differences
        /// range from 0 to 255.
        /// </summary>
        private readonly int threshold;

        /// <summary>
        /// A run is kept only if its length is strictly greater than this.
        /// </summary>
        private readonly int minLength;

        /// <summary>
        /// How many consecutive weak pixels a run may bridge before it ends.
        /// </summary>
        private readonly int maxIgnoredPoints;

        public LineAnalyzer(int threshold, int minLength, int maxIgnoredPoints)
        {
            this.threshold = threshold;
            this.minLength = minLength;
            this.maxIgnoredPoints = maxIgnoredPoints;
        }

        /// <summary>
        /// Other pixel formats are rejected because AnalyzeEdges assumes four bytes per pixel.
        /// xEdges comes from right-neighbour differences and holds vertical lines; yEdges comes
        /// from lower-neighbour differences and holds horizontal lines.
        /// </summary>
        public void Analyze(Bitmap bitmap, out IEnumerable<Line> xEdges, out IEnumerable<Line> yEdges)
        {
            if (bitmap.PixelFormat != PixelFormat.Format32bppArgb)
            {
                throw new LineAnalyzerException("Pixelformat nicht unterstützt");
            }

            var data = bitmap.GetRawDataFromBitmap();

            int[,] xEdgesData, yEdgesData;
            this.AnalyzeEdges(data, bitmap.Width, bitmap.Height, out xEdgesData, out yEdgesData);

            xEdges = this.FindEdgesX(xEdgesData, bitmap.Width, bitmap.Height);
            yEdges = this.FindEdgesY(yEdgesData, bitmap.Width, bitmap.Height);
        }

        /// <summary>
        /// Scans each row left to right; a pixel above threshold starts a run measured by
        /// followLineY, and an accepted run becomes a LineY with x advanced past it so its inner
        /// pixels do not start overlapping lines.
        /// </summary>
        private List<Line> FindEdgesY(int[,] yEdgesData, int width, int height)
        {
            var edges = new List<Line>();
            for (var y = 0; y < height - 1; y++)
            {
                for (var x = 0; x < width - 1; x++)
                {
                    var t = yEdgesData[x, y];
                    var l = 0;
                    if (t > this.threshold)
                    {
                        l = this.followLineY(yEdgesData, x, y, width);
                    }

                    if (l > this.minLength)
                    {
                        edges.Add(new LineY(x, y, l));
                        x += l;
                    }
                }
            }

            return edges;
        }
        private int followLineY(int[,] yEdgesData, int startX, int startY, int width)
        {
            // The loop counts the start pixel, so a single strong pixel alone returns 1.
            var res = 0;
            var skip = 0;

            for (var x = startX; x < width - 1; x++)
            {
                var e = yEdgesData[x, startY];

                if (e > this.threshold)
                {
                    res++;
                    skip = 0;
                }
                else if (skip < this.maxIgnoredPoints && res > 0)
                {
                    // A weak pixel is bridged only after a strong one and while fewer than
                    // maxIgnoredPoints weak pixels have been bridged in a row.
                    res++;
                    skip++;
                }
                else
                {
                    // Bridged pixels at the tail are taken back off. Example with threshold 10,
                    // maxIgnoredPoints 1 and values 50, 5, 50, 5, 5: res goes 1, 2, 3, 4, then the
                    // last pixel ends the run and res becomes 4 - 1 = 3.
                    res = res - skip;
                    break;
                }
            }

            return res;
        }

        /// <summary>
        /// Mirror of FindEdgesY over columns: walks each column top to bottom, emits LineX values
        /// and skips y past each accepted run.
        /// </summary>
        private List<Line> FindEdgesX(int[,] xEdgesData, int width, int height)
        {
            var edges = new List<Line>();
            for (var x = 0; x < width - 1; x++)
            {
                for (var y = 0; y < height - 1; y++)
                {
                    var t = xEdgesData[x, y];
                    var l = 0;
                    if (t > this.threshold)
                    {
                        l = this.followLineX(xEdgesData, x, y, height);
                    }

                    if (l > this.minLength)
                    {
                        edges.Add(new LineX(x, y, l));
                        y += l;
                    }
                }
            }

            return edges;
        }

        /// <summary>
        /// Same run measurement as followLineY, but down the column at startX.
        /// </summary>
        private int followLineX(int[,] xEdgesData, int startX, int startY, int height)
        {
            var res = 0;
            var skip = 0;

            for (var y = startY; y < height - 1; y++)
            {
                var e = xEdgesData[startX, y];

                if (e > this.threshold)
                {
                    res++;
                    skip = 0;
                }
                else if (skip < this.maxIgnoredPoints && res > 0)
                {
                    res++;
                    skip++;
                }
                else
                {
                    res = res - skip;
                    break;
                }
            }

            return res;
        }

        /// <summary>
        /// The last row and column have no neighbour to compare with, so their entries stay 0.
        /// </summary>
        private void AnalyzeEdges(byte[] data, int width, int height, out int[,] xEdgesData, out int[,] yEdgesData)
        {
            xEdgesData = new int[width, height];
            yEdgesData = new int[width, height];

            // For 32bpp the row stride is width times 4 with no padding.
            var stride = width * 4;

            for (var y = 0; y < height - 1; y++)
            {
                for (var x = 0; x < width - 1; x++)
                {
                    // The first three bytes of each pixel are compared and the fourth is ignored.
                    // GDI+ stores 32bpp pixels as B, G, R, A.
                    var b = data[(x * 4) + (y * stride)];
                    var g = data[(x * 4) + (y * stride) + 1];
                    var r = data[(x * 4) + (y * stride) + 2];

                    var nextX = x + 1;
                    var nextY = y + 1;

                    var bX = data[(nextX * 4) + (y * stride)];
                    var gX = data[(nextX * 4) + (y * stride) + 1];
                    var rX = data[(nextX * 4) + (y * stride) + 2];

                    var bY = data[(x * 4) + (nextY * stride)];
                    var gY = data[(x * 4) + (nextY * stride) + 1];
                    var rY = data[(x * 4) + (nextY * stride) + 2];

                    // Example: (r,g,b) = (10,20,30) next to (40,20,0) gives (30 + 0 + 30) / 3 =
                    // 20; the mean keeps results within 0 to 255.
                    var eX = (Math.Abs(r - rX) + Math.Abs(g - gX) + Math.Abs(b - bX)) / 3;
                    var eY = (Math.Abs(r - rY) + Math.Abs(g - gY) + Math.Abs(b - bY)) / 3;
                    
                    xEdgesData[x, y] = eX;
                    yEdgesData[x, y] = eY;
                }
            }
        }

        /// <summary>
        /// Renders an edge grid as a grey image, writing each value to B, G and R with full alpha;
        /// the byte cast loses nothing since values never exceed 255.
        /// </summary>
        private Bitmap CreateBitmapFromData(int width, int height, int[,] yEdgesData)
        {
            var length = width * height * 4;
            var stride = width * 4;
            var data = new byte[length];

            for (var y = 0; y < height - 1; y++)
            {
                for (var x = 0; x < width - 1; x++)
                {
                    data[(x * 4) + (y * stride)] = (byte)yEdgesData[x, y];
                    data[(x * 4) + (y * stride) + 1] = (byte)yEdgesData[x, y];
                    data[(x * 4) + (y * stride) + 2] = (byte)yEdgesData[x, y];
                    data[(x * 4) + (y * stride) + 3] = 255;
                }
            }

            return BitmapHelper.CreateBitmapFromRawData(data, width, height, PixelFormat.Format32bppArgb);
        }
    }

    /// <summary>
    /// Start is the first pixel of a run and End lies Length pixels further along its axis.
    /// </summary>
    public interface Line
    {
        Point Start { get; }

        Point End { get; }
        
        int Length { get; }
    }

    /// <summary>
    /// A vertical run at fixed startX growing in y, built by FindEdgesX.
    /// </summary>
    struct LineX : Line
    {
        private int startX;
        private int startY;
        private int length;

        public LineX(int startX, int startY, int length)
        {
            this.startX = startX;
            this.startY = startY;
            this.length = length;
        }

        public int Length { get { return this.length; } }

        public Point Start
        {
            get { return new Point(this.startX, this.startY); }
        }

        public Point End
        {
            // End is startY + length, so it is exclusive of the last pixel.
            get { return new Point(this.startX, this.startY + this.length); }
        }
    }

    /// <summary>
    /// A horizontal run at fixed startY growing in x, built by FindEdgesY.
    /// </summary>
    struct LineY : Line
    {
        private int startX;

        private int startY;

        private int length;

        public LineY(int startX, int startY, int length)
        {
            this.startX = startX;
            this.startY = startY;
            this.length = length;
        }

        public int Length { get { return this.length; } }

        public Point Start
        {
            get { return new Point(this.startX, this.startY); }
        }

        /// <summary>
        /// As in LineX, End is one past the last pixel of the run.
        /// </summary>
        public Point End
        {
            get { return new Point(this.startX + this.length, this.startY); }
        }
    }
}
