/*
 * Holds the application's video settings in one lazily created shared instance: working and export
 * folders, double-click action, mouse capture, default format and compressors, and MPEG1 bitrates.
 * ReadSettings copies values from an ISettingsStore into the fields, keeping the current value
 * when an entry is missing, unparsable or out of range. WriteSettings stores the values back as
 * strings under the same group and name keys. Setting either folder path creates the directory,
 * and changing the working path raises VideoDefaultPathChanged. GetAVICompressors lists DirectShow
 * video compressors minus those matching a disabled list kept in resources.
 */
using System;
using System.Collections.Generic;
using JalleTec.Media.Core.Base.Utils;
using System.IO;
using JalleTec.Media.Core.Capture;
using DirectShowLib;
using StreamCatcher.Properties;
namespace StreamCatcher.Config
{
    /// <summary>
    /// Saved and loaded as its integer value, so reordering members changes what stored numbers
    /// mean.
    /// </summary>
    public enum DoubleClickActionType
    {
        OpenMediaInPreview,
        EditMedia,
        EditInfo
    }

    public class VideoConfiguration : ISettings
    {
        //constants for validating bitrate userinput
        private const int mMinMpeg1Rate = 192;
        /// <summary>
        /// Both bounds are inclusive when ReadSettings checks a stored bitrate: 192 and 15000 are
        /// accepted, 191 and 15001 are not.
        /// </summary>
        private const int mMaxMpeg1Rate = 15000;

        //defaults 
        private const VideoFormat DEFAULT_FORMAT = VideoFormat.MPEG1;

        private VideoConfiguration() { }

        //singelton instance
        private static VideoConfiguration mInstance;
        /// <summary>
        /// Creates the instance on the first call; after ReloadDefaultSettings clears it, the next
        /// call builds a fresh one with field defaults.
        /// </summary>
        public static VideoConfiguration GetInstance()
        {
            if (mInstance == null)
            {
                mInstance = new VideoConfiguration();
            }
            return mInstance;
        }

        //configuration data
        private string mDefaultWorkingPath;
        private string mDefaultExportPath;
        private DoubleClickActionType mDoubleClickAction;
        private bool mMouseCapture;
        private VideoFormat mDefaultFormat;
        private string mDefaultVideoCompressor;
        private string mDefaultAudioCompressor;

        //capturing settings
        private int mMpeg1BitrateMin = 192;
        /// <summary>
        /// A fresh instance reports these values until ReadSettings loads valid stored bitrates.
        /// </summary>
        private int mMpeg1BitrateAvg = 1150;
        private int mMpeg1BitrateMax = 1856;
        private int mFlvQuality = 90;
        
        //event triggered when user changes default path in settings
        public delegate void VideoDefaultPathChangedDelegate(String newPath);
        /// <summary>
        /// Raised only by the DefaultWorkingPath setter, with the new path, after the directory
        /// exists.
        /// </summary>
        public event VideoDefaultPathChangedDelegate VideoDefaultPathChanged;

        //public access to configration data

        public DoubleClickActionType DoubleClickAction
        {
            get { return mDoubleClickAction; }
            set { mDoubleClickAction = value; }
        }

        public bool MouseCapture
        {
            get { return mMouseCapture;}
            set { mMouseCapture = value; }
        }

        public VideoFormat DefaultFormat
        {
            get { return mDefaultFormat; }
            set { mDefaultFormat = value; }
        }

        public string DefaultVideoCompressor
        {
            get { return mDefaultVideoCompressor; }
            set { mDefaultVideoCompressor = value; }
        }

        public string DefaultAudioCompressor
        {
            get { return mDefaultAudioCompressor; }
            set { mDefaultAudioCompressor = value; }
        }


        public int MPEG1BitrateMin
        {
            get { return mMpeg1BitrateMin; }
            set { mMpeg1BitrateMin = value; }
        }
        public int MPEG1BitrateAvg
        {
            get { return mMpeg1BitrateAvg; }
            set { mMpeg1BitrateAvg = value; }
        }
        public int MPEG1BitrateMax
        {
            get { return mMpeg1BitrateMax; }
            set { mMpeg1BitrateMax = value; }
        }


        public int FlvQuality
        {
            get { return mFlvQuality; }
            set { mFlvQuality = value; }
        }

        /// <summary>
        /// While no working path is set, the getter returns the system-wide video default path, and
        /// WriteSettings then stores that path.
        /// </summary>
        public string DefaultWorkingPath
        {
            get 
            {
                if (mDefaultWorkingPath == null)
                {
                    return SystemConfiguration.GetInstance().VideoDefaultPath;
                }
                return mDefaultWorkingPath; 
            }
            set
            {
                String newPath = value;
                String oldPath = mDefaultWorkingPath;
                // The field changes before the directory check, so if CreateDirectory throws, the
                // new value stays stored and no event is raised; the value must not be null
                // because CreateDirectory rejects it.
                mDefaultWorkingPath = newPath;
                if(!Directory.Exists(mDefaultWorkingPath))
                {
                    Directory.CreateDirectory(mDefaultWorkingPath);
                }
                // Fires only for a non-null path that differs from the previous field value, not
                // from the fallback, by case-sensitive comparison: setting "X" twice fires once,
                // while "X" then "x" fires again.
                if (VideoDefaultPathChanged != null && newPath != null && !newPath.Equals(oldPath))
                {
                    VideoDefaultPathChanged(newPath);
                }
            }
        }

        /// <summary>
        /// Uses the same null fallback, and the setter also creates the directory, but changing
        /// this path raises no event.
        /// </summary>
        public string DefaultExportPath
        {
            get 
            {
                if (mDefaultExportPath == null)
                {
                    return SystemConfiguration.GetInstance().VideoDefaultPath;
                }
                return mDefaultExportPath;
            }
            set
            {
                mDefaultExportPath = value;
                if (!Directory.Exists(mDefaultExportPath))
                {
                    Directory.CreateDirectory(mDefaultExportPath);
                }
            }
        }

        //read configration data from store (this settings will be returned)
        public void ReadSettings(ISettingsStore settingsStore)
        {
            // Fields are set directly rather than through the path setters, so loading creates no
            // directories and raises no event.
            try
            {
                String prop = settingsStore.ReadString("foldersettings", "DefaultWorkingPath");
                if (prop != null)
                {
                    mDefaultWorkingPath = prop;
                }

                prop = settingsStore.ReadString("foldersettings", "DefaultExportPath");
                if (prop != null)
                {
                    mDefaultExportPath = prop;
                }

                prop = settingsStore.ReadString("previewsettings", "DoubleClickAction");
                int tmpInt;
                // Any parsed integer is cast as it is: "1" gives EditMedia.
                if (prop != null && int.TryParse(prop, out tmpInt))
                {
                    mDoubleClickAction = (DoubleClickActionType)tmpInt;
                }

                prop = settingsStore.ReadString("capturesettings", "MouseCapture");
                bool tmpBool;
                if (prop != null && bool.TryParse(prop, out tmpBool))
                {
                    // Text other than True/False keeps the previous value, as for the numbers.
                    mMouseCapture = tmpBool;
                }

                prop = settingsStore.ReadString("bitrate", "MPEG1Min");
                // Each bitrate is checked on its own against the inclusive range: "100" or "20000"
                // keeps the current value, and "1500" replaces it.
                if (prop != null && int.TryParse(prop, out tmpInt) && tmpInt >= mMinMpeg1Rate && tmpInt <= mMaxMpeg1Rate)
                {
                    mMpeg1BitrateMin = tmpInt;
                }

                prop = settingsStore.ReadString("bitrate", "MPEG1Avg");
                if (prop != null && int.TryParse(prop, out tmpInt) && tmpInt >= mMinMpeg1Rate && tmpInt <= mMaxMpeg1Rate)
                {
                    mMpeg1BitrateAvg = tmpInt;
                }

                prop = settingsStore.ReadString("bitrate", "MPEG1Max");
                if (prop != null && int.TryParse(prop, out tmpInt) && tmpInt >= mMinMpeg1Rate && tmpInt <= mMaxMpeg1Rate)
                {
                    mMpeg1BitrateMax = tmpInt;
                }

                prop = settingsStore.ReadString("format", "DefaultFormat");
                int videoFormat;
                if (prop != null && int.TryParse(prop, out videoFormat))
                {
                    DefaultFormat = (VideoFormat) videoFormat;
                }
                // Runs even when nothing was read, so NOT_SELECTED never survives ReadSettings and
                // becomes MPEG1.
                if (DefaultFormat == VideoFormat.NOT_SELECTED)
                {
                    DefaultFormat = DEFAULT_FORMAT;
                }
                // Read without a check, so whatever ReadString returns, null included, replaces
                // the current compressor names.
                mDefaultVideoCompressor = settingsStore.ReadString("format", "DefaultVideoCompressor");
                mDefaultAudioCompressor = settingsStore.ReadString("format", "DefaultAudioCompressor");                

            }
            catch (Exception e)
            {
                // An exception stops reading at that entry: earlier fields keep their new values
                // and later ones keep their old ones.
                Console.WriteLine("ReadSettings: " + e.Message);
            }

        }

        //write configration data to store
        public void WriteSettings(ISettingsStore settingsStore)
        {
            try
            {
                // Writes through the getters, so an unset path is saved as the system default
                // path.
                settingsStore.WriteString("foldersettings", "DefaultWorkingPath", DefaultWorkingPath);
                settingsStore.WriteString("foldersettings", "DefaultExportPath", DefaultExportPath);
                settingsStore.WriteString("previewsettings", "DoubleClickAction", ((int)mDoubleClickAction).ToString());
                settingsStore.WriteString("capturesettings", "MouseCapture", mMouseCapture.ToString());
                settingsStore.WriteString("bitrate", "MPEG1Min", mMpeg1BitrateMin.ToString());
                settingsStore.WriteString("bitrate", "MPEG1Avg", mMpeg1BitrateAvg.ToString());
                settingsStore.WriteString("bitrate", "MPEG1Max", mMpeg1BitrateMax.ToString());
                settingsStore.WriteString("format", "DefaultFormat", ((int)DefaultFormat).ToString());

                // Null compressor names are written as empty strings, so WriteString never
                // receives null here.
                string val = mDefaultVideoCompressor;
                if(val == null)
                {
                    val = "";
                }
                settingsStore.WriteString("format", "DefaultVideoCompressor", val);

                val = mDefaultAudioCompressor;
                if (val == null)
                {
                    val = "";
                }
                settingsStore.WriteString("format", "DefaultAudioCompressor", val);                                
            }
            catch (Exception e)
            {
                Console.WriteLine("WriteSettings: " + e.Message);
            }
        }
        
        //set default values
        public void ReloadDefaultSettings()
        {
            // Only drops the shared reference: the next GetInstance returns a new object with
            // field defaults and no VideoDefaultPathChanged subscribers, while references already
            // held still point to the old one.
            mInstance = null;
        }


        //remove disabled video codecs from list

        internal List<DsDeviceItem> GetAVICompressors()
        {
             List<DsDeviceItem> result = new List<DsDeviceItem>();

             List<DsDeviceItem> unfilteredList = DsUtils.GetCompressorsOfCat(FilterCategory.VideoCompressorCategory);
             string s = Resources.disabledAVIVideoCodecs;
             // The resource text is a '|'-separated list of name fragments; Split always yields at
             // least one entry, and an empty entry, such as one from a trailing '|', matches every
             // device because IndexOf of an empty string is 0.
             string[] disabled = s.Split(new Char[] { '|' });
             foreach (DsDeviceItem d in unfilteredList)
             {
                 bool keep = true;
                 foreach (string name in disabled)
                 {
                     // Fragments are matched as substrings of the lowercased device name, so only
                     // lowercase fragments can match, and a device with a null Device or Name is
                     // always dropped; for example, "Foo Codec" becomes "foo codec", which
                     // contains "foo", so that device is dropped.
                     if ((d.Device == null) || (d.Device.Name == null) || (d.Device.Name.ToLower().IndexOf(name) >= 0))
                     {
                         keep = false;
                     }
                 }

                 if (keep)
                 {
                     result.Add(d);
                 }
                 else if (d.Device != null)
                 {
                     // Dropped devices are disposed here, while kept ones are handed to the caller
                     // in the returned list.
                     d.Device.Dispose();
                 }
             }
             return result;
        }

    }
}
