using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using DirectShowLib;

namespace JalleTec.Media.Core.Base.Utils
{
    /// <summary>The "Stereo Mix" input of the sound card, which Vista and later list only while it is enabled.</summary>
    public static class AudioDeviceUtils
    {
        private const string StereoMix = "Stereo Mix";

        /// <summary>The input names of the audio capture devices.</summary>
        private static List<string> GetAudioInputNames()
        {
            List<string> names = new List<string>();
            foreach (DsDevice device in DsDevice.GetDevicesOfCat(FilterCategory.AudioInputDevice))
            {
                object source;
                Guid iid = typeof(IBaseFilter).GUID;
                device.Mon.BindToObject(null, null, ref iid, out source);
                IBaseFilter filter = source as IBaseFilter;
                if (filter == null)
                {
                    continue;
                }
                foreach (IPin pin in DsUtils.GetDSPinList(filter, PinDirection.Input))
                {
                    PinInfo info;
                    pin.QueryPinInfo(out info);
                    names.Add(info.name);
                    DsUtils.ReleaseComObject(info.filter);
                }
                DsUtils.ReleaseComObject(filter);
            }
            return names;
        }

        public static bool HasStereoMixVista
        {
            get { return GetAudioInputNames().Exists(n => n.IndexOf(StereoMix, StringComparison.OrdinalIgnoreCase) >= 0); }
        }

        /// <summary>A listed Stereo Mix input is an enabled one.</summary>
        public static bool StereoMixStateActivatedVista
        {
            get { return HasStereoMixVista; }
        }

        public static void ActivateStereoMixStateVista()
        {
            if (!HasStereoMixVista)
            {
                throw new InvalidOperationException(StereoMix + " is not available on this sound card.");
            }
        }
    }

    public static class JpegImageSaveUtil
    {
        /// <summary>Saves the image as a JPEG file with the quality (0-100).</summary>
        public static void SaveJPGWithCompressionSetting(Image image, string fileName, long quality)
        {
            ImageCodecInfo jpeg = Array.Find(ImageCodecInfo.GetImageEncoders(), c => c.FormatID == ImageFormat.Jpeg.Guid);
            using (EncoderParameters parameters = new EncoderParameters(1))
            {
                parameters.Param[0] = new EncoderParameter(Encoder.Quality, quality);
                image.Save(fileName, jpeg, parameters);
            }
        }
    }

    /// <summary>The addresses open in Internet Explorer windows, from the shell's window list.</summary>
    public static class UrlCrawler
    {
        public static List<string> GetUrls()
        {
            List<string> urls = new List<string>();
            foreach (SHDocVw.InternetExplorer window in new SHDocVw.ShellWindows())
            {
                string url = window.LocationURL;
                if (!string.IsNullOrEmpty(url) && url.StartsWith("http", StringComparison.OrdinalIgnoreCase) && !urls.Contains(url))
                {
                    urls.Add(url);
                }
            }
            return urls;
        }
    }
}
