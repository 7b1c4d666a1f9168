/*
 * Describes one export target: a VideoFormat, a display name, a file extension, the list of
 * selectable resolutions and, for WMV only, a list of profiles. Static factories build the
 * presets: fixed resolution lists for MPEG1, AVI, FLV and "keep format", bare entries for MP3 and
 * WAV audio extraction, and WMV with profiles loaded from the .prx files under
 * Resources\Profiles\WmProfiles in the startup folder. Each .prx file is parsed as XML to read its
 * bitrate and frame size, and is named through the localizer from its file name. Files that fail
 * to parse are skipped, and the resulting list is sorted.
 */
using System;
using System.Collections.Generic;
using JalleTec.Media.Core.Base.Utils;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using StreamCatcher.Main;

namespace StreamCatcher.Export.Model
{
    public class ExportFormat
    {
        #region Fields

        private string mName;

        private VideoFormat mFormat;
        private List<Resolution> mResolutions;
        private string mExtension;
        /// <summary>
        /// Stays null unless assigned; only the WMV factory fills it.
        /// </summary>
        private List<IProfile> mProfiles;

        #endregion

        #region Propertys


        public string Extension
        {
            get { return mExtension; }
            set { mExtension = value; }
        }

        public List<IProfile> Profiles
        {
            get
            {
                return mProfiles;
            }
            set
            {
                mProfiles = value;
            }
        }

        public ExportFormat(VideoFormat format, string name)
        {
            Format = format;
            mName = name; 
            // The list must exist here because the factories' collection initializers (Resolutions
            // = { ... }) call Add on the existing list; without it they would throw
            // NullReferenceException.
            mResolutions = new List<Resolution>();
        }
        public string Name
        {
            get { return mName; }
            set { mName = value; }
        }

        public List<Resolution> Resolutions
        {
            get { return mResolutions; }
            set { mResolutions = value; }
        }

        public override string ToString()
        {
            return mName;
        }

        public VideoFormat Format
        {
            get { return mFormat; }
            set { mFormat = value; }
        }

        #endregion

        #region factory methods

        public static ExportFormat CreateExportFormatMPG1()
        {
            // The first entry uses Resolution.Keep with a localized label, and the MPEG1, AVI, FLV
            // and keep presets all start their lists with it.
            return new ExportFormat(VideoFormat.MPEG1, "MPEG1")
            {
                Resolutions = { 
                    new Resolution(Resolution.Keep, Resolution.Keep, StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.aufloesungBeibehalten")),
                    new Resolution(160, 120),
                    new Resolution(320, 240), 
                    new Resolution(352, 288), 
                    new Resolution(640, 480),
                    new Resolution(720, 576) 
                },
                Extension = "mpg"
            };
        }

        public static ExportFormat CreateExportFormatAVI()
        {
            return CreateExportFormatAVI(false);
        }

        public static ExportFormat CreateExportFormatAVI(bool hdResolutions)
        {
            ExportFormat lAviExportFormat = new ExportFormat(VideoFormat.AVI, "AVI");
            lAviExportFormat.Resolutions.Add(new Resolution(Resolution.Keep, Resolution.Keep, StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.aufloesungBeibehalten")));
            lAviExportFormat.Resolutions.Add(new Resolution(160, 120));
            lAviExportFormat.Resolutions.Add(new Resolution(320, 240));
            lAviExportFormat.Resolutions.Add(new Resolution(352, 288));
            lAviExportFormat.Resolutions.Add(new Resolution(640, 480));
            lAviExportFormat.Resolutions.Add(new Resolution(720, 576));
            // HD sizes 1280x720 and 1920x1080 are appended after the SD entries, so the list keeps
            // its ascending order.
            if (hdResolutions)
            {
                lAviExportFormat.Resolutions.Add(new Resolution(1280, 720));
                lAviExportFormat.Resolutions.Add(new Resolution(1920, 1080));
            }
            lAviExportFormat.Extension = "avi";

            return lAviExportFormat;
        }

        public static ExportFormat CreateExportFormatWMV()
        {
            return CreateExportFormatWMV(false);
        }

        /// <summary>
        /// Returns null instead of throwing when profile loading fails, so callers must check the
        /// result. The resolution list stays empty, because WMV choices come from Profiles.
        /// </summary>
        public static ExportFormat CreateExportFormatWMV(bool hdResolutions)
        {
            ExportFormat lWMVExportFormat = new ExportFormat(VideoFormat.WMV, "WMV");
            try
            {
                lWMVExportFormat = new ExportFormat(VideoFormat.WMV, "WMV");

                // add profiles
                lWMVExportFormat.Profiles = GetWMVProfiles();
            }
            catch (Exception)
            {
                lWMVExportFormat = null;
            }
            if (lWMVExportFormat != null)
            {
                lWMVExportFormat.Extension = "wmv";
            }

            return lWMVExportFormat;
        }

        public static List<IProfile> GetWMVProfiles()
        {
            return GetWinMediaProfiles(global::StreamCatcher.Services.MediaTypeConst.Video);
        }
        public static List<IProfile> GetWMAProfiles()
        {
            return GetWinMediaProfiles(global::StreamCatcher.Services.MediaTypeConst.Audio);
        }

        /// <summary>
        /// Looks up the display name under the key "general." plus the file name without its
        /// extension; for example, "x.prx" uses "general.x". A missing XML node makes the [0]
        /// lookup yield null, and a non-numeric value makes int.Parse throw. Both exceptions
        /// propagate to GetWinMediaProfiles, which logs them and skips the file.
        /// </summary>
        private static WMProfile CreateProfile(global::StreamCatcher.Services.MediaTypeConst mediaType, string fileName)
        {
            XmlDocument lDoc = new XmlDocument();
            lDoc.Load(fileName);
            string name = StreamCatcherApplication.GetLocalizer().GetLocalizedString("general." + System.IO.Path.GetFileNameWithoutExtension(fileName));
            if (mediaType == global::StreamCatcher.Services.MediaTypeConst.Video)
            {
                int biWidth, biHeight, bitrate=-1;
                // The test runs on the full path, so "cbr" anywhere in a directory name also
                // enables bitrate reading. Otherwise bitrate stays -1, which gives an empty
                // bitrate description.
                if (fileName.IndexOf("cbr") > -1)
                {
                    bitrate = int.Parse(lDoc.SelectNodes("/profile/streamconfig/wmmediatype/videoinfoheader/attribute::dwbitrate")[0].Value);
                }
                biWidth = int.Parse(lDoc.SelectNodes("/profile/streamconfig/wmmediatype/videoinfoheader/bitmapinfoheader/attribute::biwidth")[0].Value);
                biHeight = int.Parse(lDoc.SelectNodes("/profile/streamconfig/wmmediatype/videoinfoheader/bitmapinfoheader/attribute::biheight")[0].Value);


                return new JalleTec.Media.Core.Base.Utils.WMProfile(name, GetWMVBitrateDescription(bitrate), fileName, biWidth, biHeight);
            }
            else
            {
                int bitrate=-1;
                if (fileName.IndexOf("cbr") > -1)
                {
                    // Reads the bitrate from the streamconfig element that contains a
                    // waveformatex, which is the audio stream.
                    bitrate = int.Parse(lDoc.SelectNodes("/profile/streamconfig[wmmediatype/waveformatex]/attribute::bitrate")[0].Value);
                }
                return new JalleTec.Media.Core.Base.Utils.WMProfile(name, GetWMVBitrateDescription(bitrate), fileName);
            }

            
        }

        /// <summary>
        /// Accepts files whose extension contains "prx" and whose name lacks "noaudio". Names
        /// containing "vid" go to video and all others to audio. The name checks are
        /// case-sensitive.
        /// </summary>
        private static List<IProfile> GetWinMediaProfiles(global::StreamCatcher.Services.MediaTypeConst pMediaType)
        {
            List<IProfile> lWinMediaProfiles = new List<IProfile>();
            DirectoryInfo lWMvDir = new DirectoryInfo(Application.StartupPath + @"\Resources\Profiles\WmProfiles");
            WMProfile lWMProfile;

            foreach (FileInfo lFileInfo in lWMvDir.GetFiles())
            {
                if (lFileInfo.Extension.Contains("prx") && !lFileInfo.Name.Contains("noaudio"))
                {
                    try
                    {

                        if (pMediaType == global::StreamCatcher.Services.MediaTypeConst.Video && lFileInfo.Name.IndexOf("vid") > -1)
                        {
                            lWMProfile = CreateProfile(pMediaType, lFileInfo.FullName);
                            // A profile that the list already Contains is skipped, so equal
                            // entries from different files appear once.
                            if (!lWinMediaProfiles.Contains(lWMProfile))
                            {
                                lWinMediaProfiles.Add(lWMProfile);
                            }
                        }
                        else if (pMediaType == global::StreamCatcher.Services.MediaTypeConst.Audio && lFileInfo.Name.IndexOf("vid") < 0)
                        {
                            lWMProfile = CreateProfile(pMediaType, lFileInfo.FullName);        
                            if (!lWinMediaProfiles.Contains(lWMProfile))
                            {
                                lWinMediaProfiles.Add(lWMProfile);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        System.Console.WriteLine("ERROR: parsing " + lFileInfo.Name + ex.Message);
                    }
                }
            }
            // Sorted with the list's default comparer, so the order of the profiles does not
            // depend on the order of the files in the folder.
            lWinMediaProfiles.Sort();
            return lWinMediaProfiles;
        }

        /// <summary>
        /// Uses integer division by 1000. Trace: 256000 becomes 256, giving "256Kbit/s"; 1500000
        /// becomes 1500 and then 1, giving "1Mbit/s", with the fraction truncated; 999 becomes 0,
        /// giving "0Kbit/s". The values 0 and -1 mean no bitrate and give an empty string.
        /// </summary>
        private static string GetWMVBitrateDescription(int pBitrate)
        {
            if (pBitrate == 0 || pBitrate == -1)
                return String.Empty;

            pBitrate = pBitrate / 1000;
            if (pBitrate < 1000)
            {
                return pBitrate + "Kbit/s";
            }
            else
            {
                pBitrate = pBitrate / 1000;
                return pBitrate + "Mbit/s";
            }
        }

        public static ExportFormat CreateExportFormatFLV()
        {
            return new ExportFormat(VideoFormat.FLV, "FLV")
            {
                Resolutions = { new Resolution(Resolution.Keep, Resolution.Keep, StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.aufloesungBeibehalten")),
                    new Resolution(160, 120),
                    new Resolution(240, 180), 
                    new Resolution(320, 240), 
                    new Resolution(400, 300), 
                    new Resolution(480, 360), 
                    new Resolution(512, 384),      
                    new Resolution(720, 576), 
                    new Resolution(768, 576), 
                    new Resolution(800, 600), 
                    new Resolution(1024,768) 
                },
                Extension = "flv"
            };
        }

        // FormatBeibehalten
        public static ExportFormat CreateExportFormatKeep()
        {
            // Uses VideoFormat.Keep, a localized name and a single Keep resolution. Extension is
            // left null.
            return new ExportFormat(VideoFormat.Keep, StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.formatBeibehalten")) { Resolutions = { new Resolution(Resolution.Keep, Resolution.Keep, StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.aufloesungBeibehalten")) } }; 
        }

        #endregion

        #region static factory methods for audio extractions

        /// <summary>
        /// Audio extraction targets have an empty resolution list and no profiles, only a format
        /// and an extension.
        /// </summary>
        internal static ExportFormat CreateExportFormatAudioExtract_Mp3()
        {
            return new ExportFormat(VideoFormat.Mp3, "Mp3")
            {
                Extension = "mp3"
            };
        }

        internal static ExportFormat CreateExportFormatAudioExtract_WAV()
        {
            return new ExportFormat(VideoFormat.WAV, "WAV")
            {
                Extension = "wav"
            };
        }

        #endregion
    }
}
