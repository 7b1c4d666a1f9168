/*
 * Captures a screen rectangle into a bitmap, saves it to disk in the chosen format and raises
 * ScreenShotCompleted with the saved file's path. Capture(EScreenShotArea) turns an area into a
 * rectangle (the virtual screen, or window bounds from CapturerUtils) and hands it to
 * Capture(Rectangle). SaveImage adds an extension to Path, and CreateUniqueFileName numbers the
 * name so that existing files are not reused. The bitmap is disposed before the event fires, so
 * handlers receive only the file path.
 */
using System;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace JalleTec.Media.Core.Capture
{
    public class ScreenShotCompletedEventArgs
    {
        private String mPath;

        public String Path
        {
            get { return mPath; }
            set { mPath = value; }
        }

        public ScreenShotCompletedEventArgs(String pPath)
        {
            mPath = pPath;
        }
    }

    public class ScreenShotCapturer
    {
        private CapturerUtils mUtils;
        private ImageFormat mCaptureFormat;
        private long mJpegCompression;
        private String mPath;

        public event ScreenShotCompletedDelegate ScreenShotCompleted;

        #region Getter Setter

        public ImageFormat CaptureFormat
        {
            get { return mCaptureFormat; }
            set { mCaptureFormat = value; }
        }

        public long JpegCompression
        {
            get { return mJpegCompression; }
            set
            {
                // Accepts 0 through 100 inclusive; SaveImage passes the value to the JPEG encoder
                // as its Quality parameter.
                if ((value < 0) || value > 100)
                {
                    throw new System.ArgumentException("Compression rate must be between 1 and 100");
                }
                mJpegCompression = value;
            }
        }

        public string Path
        {
            get { return mPath; }
            set { mPath = value; }
        }

        #endregion Getter Setter

        public ScreenShotCapturer()
        {
            mUtils = new CapturerUtils();
            mCaptureFormat = ImageFormat.Jpeg;
            mJpegCompression = 90;
        }

        public void Capture(Rectangle rc)
        {
            String savedFile;
            // The bitmap has the rectangle's size, so a rectangle with zero width or height makes
            // this constructor throw.
            using (Bitmap image = new Bitmap(rc.Width, rc.Height))
            {
                using (Graphics graphics = Graphics.FromImage(image))
                {
                    // Copies from the rectangle's screen position to the bitmap's origin; on the
                    // virtual screen, X and Y can be negative when monitors sit left of or above
                    // the primary one.
                    graphics.CopyFromScreen(rc.X, rc.Y, 0, 0, rc.Size, CopyPixelOperation.SourceCopy);
                }
                savedFile = SaveImage(image);
            }

            // savedFile is empty when CaptureFormat matched none of the formats in SaveImage.
            if (ScreenShotCompleted != null)
            {
                ScreenShotCompleted(this, new ScreenShotCompletedEventArgs(savedFile));
            }
        }

        public void Capture(EScreenShotArea pArea)
        {
            Capture(GetRectangle4ScreenShotArea(pArea));
        }

        #region Private Method

        private Rectangle GetRectangle4ScreenShotArea(EScreenShotArea pArea)
        {
            // An area value that matches no case returns this empty rectangle.
            Rectangle rc = new Rectangle();
            switch (pArea)
            {
                case EScreenShotArea.FULLSCREEN:
                    rc = SystemInformation.VirtualScreen;
                    break;
                case EScreenShotArea.DIALOG:
                    rc = mUtils.GetForegroundWindowBounds();
                    break;
                case EScreenShotArea.WINDOW:
                    rc = mUtils.GetTopOwnerWindowBounds();
                    break;
            }
            return rc;

        }

        private String SaveImage(Image pImage)
        {
            String savedFile = String.Empty;

            // Only Bmp, Jpeg, Gif and Png are written; any other format writes no file and returns
            // the empty string.
            if (mCaptureFormat == ImageFormat.Bmp)
            {
                // Path is treated as a name without an extension; for example, "C:\shots\cap"
                // becomes "C:\shots\cap.bmp".
                savedFile = CreateUniqueFileName(mPath + ".bmp");
                pImage.Save(savedFile, ImageFormat.Bmp);
            }
            else if (mCaptureFormat == ImageFormat.Jpeg)
            {
                EncoderParameters param = new EncoderParameters(1);
                param.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, mJpegCompression);
                savedFile = CreateUniqueFileName(mPath + ".jpg");
                pImage.Save(savedFile, GetEncoderInfo("image/jpeg"), param);
            }
            else if (mCaptureFormat == ImageFormat.Gif)
            {
                savedFile = CreateUniqueFileName(mPath + ".gif");
                pImage.Save(savedFile, mCaptureFormat);
            }
            else if (mCaptureFormat == ImageFormat.Png)
            {
                savedFile = CreateUniqueFileName(mPath + ".png");
                pImage.Save(savedFile, ImageFormat.Png);
            }

            return savedFile;
        }

        private String CreateUniqueFileName(String fileName)
        {
            String str = fileName;
            String oriName = System.IO.Path.GetFileNameWithoutExtension(fileName);
            String path = System.IO.Path.GetDirectoryName(fileName);
            String extName = System.IO.Path.GetExtension(fileName);
            // If "cap.jpg" exists, the name tried next is "cap 2.jpg", then "cap 3.jpg", until a
            // free name is found.
            int i = 2;
            while (File.Exists(str))
            {
                str = System.IO.Path.Combine(path, oriName + " " + i++ + extName);
            }
            return str;
        }

        private ImageCodecInfo GetEncoderInfo(String mimeType)
        {
            int j;
            ImageCodecInfo[] encoders;
            // Searches the installed GDI+ encoders linearly for the first one whose MIME type
            // matches exactly.
            encoders = ImageCodecInfo.GetImageEncoders();
            for (j = 0; j < encoders.Length; ++j)
            {
                if (encoders[j].MimeType == mimeType)
                    return encoders[j];
            }
            // Reached only when no encoder has the MIME type; the null is then passed on to
            // Image.Save.
            return null;
        }


        #endregion Private Method

    }
}
