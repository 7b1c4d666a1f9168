using System;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using StreamCatcher.Config.View;

namespace StreamCatcher.Config
{
    /// <summary>
    /// Screenshot and image settings: the picture folder, the default image format and JPEG
    /// quality, the size classes of extracted images (kilobytes) and the screenshot hotkeys.
    /// </summary>
    public class PictureConfiguration : ISettings
    {
        private static PictureConfiguration mInstance;

        private string mDefaultWorkingPath;
        private ImageFormat mDefaultImageFormat = ImageFormat.Jpeg;
        private int mJpegQuality = 90;
        private int mPictureSizeSmall = 50;
        /// <summary>
        /// Sizes in kilobytes.
        /// </summary>
        private int mPictureSizeMedium = 200;

        private PictureConfiguration()
        {
        }

        public static PictureConfiguration GetInstance()
        {
            if (mInstance == null)
            {
                mInstance = new PictureConfiguration();
            }
            return mInstance;
        }

        /// <summary>Falls back to the system picture folder while unset; setting it creates the folder.</summary>
        public string DefaultWorkingPath
        {
            get { return mDefaultWorkingPath ?? SystemConfiguration.GetInstance().PictureDefaultPath; }
            set
            {
                mDefaultWorkingPath = value;
                // The folder is created as soon as the path is set; the field already holds the
                // new path if creating the folder throws.
                if (!Directory.Exists(mDefaultWorkingPath))
                {
                    Directory.CreateDirectory(mDefaultWorkingPath);
                }
            }
        }

        public ImageFormat DefaultImageFormat
        {
            get { return mDefaultImageFormat; }
        }

        public int JpegQuality
        {
            get { return mJpegQuality; }
        }

        public int PictureSizeSmall
        {
            get { return mPictureSizeSmall; }
        }

        public int PictureSizeMedium
        {
            get { return mPictureSizeMedium; }
        }

        /// <summary>
        /// The screenshot hotkeys are fixed (Control with F6, F7 or F8); they are neither read nor
        /// written with the settings.
        /// </summary>
        public CustomKey DialogScreenshotFirstKey { get { return new CustomKey(Keys.Control); } }
        public CustomKey DialogScreenshotSecondKey { get { return new CustomKey(Keys.F6); } }
        public CustomKey WindowScreenshotFirstKey { get { return new CustomKey(Keys.Control); } }
        public CustomKey WindowScreenshotSecondKey { get { return new CustomKey(Keys.F7); } }
        public CustomKey ScreenScreenshotFirstKey { get { return new CustomKey(Keys.Control); } }
        public CustomKey ScreenScreenshotSecondKey { get { return new CustomKey(Keys.F8); } }

        public void ReadSettings(ISettingsStore settingsStore)
        {
            string value = settingsStore.ReadString("picturesettings", "DefaultWorkingPath");
            if (value != null)
            {
                // The field is set directly, so reading a stored path does not create its folder.
                mDefaultWorkingPath = value;
            }
            value = settingsStore.ReadString("picturesettings", "DefaultImageFormat");
            if (value != null)
            {
                // Only these four formats are recognised, by the name ImageFormat's ToString gives
                // (e.g. "Jpeg"); any other stored name falls back to JPEG.
                mDefaultImageFormat = Array.Find(new[] { ImageFormat.Jpeg, ImageFormat.Bmp, ImageFormat.Gif, ImageFormat.Png }, f => f.ToString() == value) ?? ImageFormat.Jpeg;
            }
            int number;
            // A missing or non-numeric value keeps the current number; a number that parses is
            // taken as stored, without bounds.
            if (int.TryParse(settingsStore.ReadString("picturesettings", "JpegQuality"), out number)) mJpegQuality = number;
            if (int.TryParse(settingsStore.ReadString("picturesettings", "PictureSizeSmall"), out number)) mPictureSizeSmall = number;
            if (int.TryParse(settingsStore.ReadString("picturesettings", "PictureSizeMedium"), out number)) mPictureSizeMedium = number;
        }

        public void WriteSettings(ISettingsStore settingsStore)
        {
            // The effective path is written, so while none is set the system default is saved and
            // is read back later as the user's own.
            settingsStore.WriteString("picturesettings", "DefaultWorkingPath", DefaultWorkingPath);
            settingsStore.WriteString("picturesettings", "DefaultImageFormat", mDefaultImageFormat.ToString());
            settingsStore.WriteString("picturesettings", "JpegQuality", mJpegQuality.ToString());
            settingsStore.WriteString("picturesettings", "PictureSizeSmall", mPictureSizeSmall.ToString());
            settingsStore.WriteString("picturesettings", "PictureSizeMedium", mPictureSizeMedium.ToString());
        }

        public void ReloadDefaultSettings()
        {
            // Only the static reference is dropped; the next GetInstance builds an instance with
            // defaults, while references already held keep the old values.
            mInstance = null;
        }
    }
}
