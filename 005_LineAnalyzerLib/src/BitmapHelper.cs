/*
 * Copies pixel bytes between a Bitmap and a managed byte array in either direction, each time
 * locking the bitmap's bits, copying Stride times Height bytes with Marshal.Copy and unlocking
 * again.
 */
namespace LineAnalyzerLib
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Runtime.InteropServices;

    static class BitmapHelper
    {
        public static byte[] GetRawDataFromBitmap(this Bitmap bmp)
        {
            Rectangle rect = new Rectangle(0, 0, bmp.Width, bmp.Height);
            System.Drawing.Imaging.BitmapData bmpData =
                bmp.LockBits(rect, ImageLockMode.ReadWrite, bmp.PixelFormat);

            IntPtr ptr = bmpData.Scan0;

            // Stride can include row padding, so the array holds whole padded rows in the bitmap's
            // own layout.
            int numBytes = bmpData.Stride * bmp.Height;
            byte[] data = new byte[numBytes];
            Marshal.Copy(ptr, data, 0, numBytes);
            bmp.UnlockBits(bmpData);

            return data;
        }

        public static Bitmap CreateBitmapFromRawData(byte[] rgbValues, int width, int height, PixelFormat format)
        {
            var bmp = new Bitmap(width, height, format);

            Rectangle rect = new Rectangle(0, 0, bmp.Width, bmp.Height);
            var data = bmp.LockBits(rect, ImageLockMode.ReadWrite, bmp.PixelFormat);

            var ptr = data.Scan0;
            int numBytes = data.Stride * bmp.Height;

            // rgbValues must hold at least Stride times Height bytes in that same row layout, or
            // the copy fails.
            Marshal.Copy(rgbValues, 0, ptr, numBytes);
            bmp.UnlockBits(data);

            return bmp;
        }
    }
}
