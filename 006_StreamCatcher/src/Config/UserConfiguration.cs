using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using JalleTec.Media.Core.Base.Utils;
using StreamCatcher.Config.View;
using StreamCatcher.Localization;
using StreamCatcher.Services;

namespace StreamCatcher.Config
{
    /// <summary>
    /// The user's settings: its own values in the main settings file, and the video, audio,
    /// window and picture configurations, each in its own file. It hands out the configurations'
    /// singletons, so VideoConfiguration.GetInstance() and this class's VideoConfiguration are one.
    /// </summary>
    public class UserConfiguration : ISettings
    {
        public delegate void SkinChangedDelegate();
        public event SkinChangedDelegate SkinChanged;

        /// <summary>The free edition's cap on a recording, in minutes.</summary>
        public static int MaxRecordingTime
        {
            get { return 5; }
        }

        /// <summary>
        /// GetSkinName indexes this array by SkinType's numeric value, so its order must follow the
        /// enum's.
        /// </summary>
        private static readonly string[] SkinNames =
        {
            "DBSkin", "Office 2007 Black", "Office 2007 Blue", "Office 2007 Silver", "Black", "Blue", "Caramel", "Money Twins",
            "Lilian", "The Asphalt World", "iMaginary", "Coffee", "Liquid Sky", "London Liquid Sky", "Glass Oceans", "Stardust"
        };

        private static UserConfiguration mInstance;

        private SkinType mSkin = SkinType.Default;
        private LanguageType mSelectedLanguage = LanguageType.DE;
        private DetectionModes mDetectionMode = DetectionModes.EdgeDetection;
        private CustomKey mRecordFirstKey = new CustomKey(Keys.Control);
        private CustomKey mRecordSecondKey = new CustomKey(Keys.F9);
        private BindingList<Resolution> mResolutions;
        private List<string> mLastUrlList = new List<string>();
        /// <summary>
        /// Both disk-space limits are in megabytes.
        /// </summary>
        private float mMinDiskSpaceWarning = 500;
        private float mMinDiskSpaceAbort = 50;
        private int mCountdowntimerLength = 3;
        private bool mAskAfterRecordingWhetherToSave = true;

        private UserConfiguration()
        {
            mResolutions = CreateDefaultResolutions();
        }

        public static UserConfiguration GetInstance()
        {
            if (mInstance == null)
            {
                mInstance = new UserConfiguration();
            }
            return mInstance;
        }

        public VideoConfiguration VideoConfiguration
        {
            get { return VideoConfiguration.GetInstance(); }
        }

        public AudioConfiguration AudioConfiguration
        {
            get { return AudioConfiguration.GetInstance(); }
        }

        public WindowConfiguration WindowConfiguration
        {
            get { return WindowConfiguration.GetInstance(); }
        }

        public PictureConfiguration PictureConfiguration
        {
            get { return PictureConfiguration.GetInstance(); }
        }

        public SkinType Skin
        {
            get { return mSkin; }
            set
            {
                mSkin = value;
                if (SkinChanged != null)
                {
                    // Raised on every set, even with an unchanged value, but not when ReadSettings
                    // loads the skin, which writes the field directly.
                    SkinChanged();
                }
            }
        }

        public LanguageType SelectedLanguage
        {
            get { return mSelectedLanguage; }
        }

        public DetectionModes DetectionMode
        {
            get { return mDetectionMode; }
        }

        public CustomKey RecordFirstKey
        {
            get { return mRecordFirstKey; }
        }

        public CustomKey RecordSecondKey
        {
            get { return mRecordSecondKey; }
        }

        /// <summary>The capture sizes offered on the toolbar, the presets followed by the user's own.</summary>
        public BindingList<Resolution> Resolutions
        {
            get { return mResolutions; }
        }

        /// <summary>The addresses last entered for image extraction, the oldest first.</summary>
        public List<string> LastUrlList
        {
            get { return mLastUrlList; }
        }

        /// <summary>Free megabytes below which a recording warns.</summary>
        public float MinDiskSpaceWarning
        {
            get { return mMinDiskSpaceWarning; }
        }

        /// <summary>Free megabytes below which a recording does not start.</summary>
        public float MinDiskSpaceAbort
        {
            get { return mMinDiskSpaceAbort; }
        }

        /// <summary>Seconds of countdown before a recording starts.</summary>
        public int CountdowntimerLength
        {
            get { return mCountdowntimerLength; }
            set { mCountdowntimerLength = value; }
        }

        public bool AskAfterRecordingWhetherToSave
        {
            get { return mAskAfterRecordingWhetherToSave; }
        }

        public string GetSkinName()
        {
            // A SkinType value outside 0 to 15 throws IndexOutOfRangeException.
            return SkinNames[(int)mSkin];
        }

        public DevExpress.Skins.Skin GetCurrentSkin()
        {
            // This is the skin of DevExpress's default look and feel, not necessarily the one
            // mSkin names.
            return DevExpress.Skins.CommonSkins.GetSkin(DevExpress.LookAndFeel.UserLookAndFeel.Default);
        }

        /// <summary>
        /// Media types other than these three change no path.
        /// </summary>
        public void SetDefaultWorkingPathForMediaType(MediaTypeConst mediaType, string path)
        {
            switch (mediaType)
            {
                case MediaTypeConst.Video:
                    VideoConfiguration.DefaultWorkingPath = path;
                    break;
                case MediaTypeConst.Audio:
                    AudioConfiguration.DefaultWorkingPath = path;
                    break;
                case MediaTypeConst.Image:
                    PictureConfiguration.DefaultWorkingPath = path;
                    break;
            }
        }

        private static BindingList<Resolution> CreateDefaultResolutions()
        {
            BindingList<Resolution> resolutions = new BindingList<Resolution>();
            // Five presets, width then height, all active; e.g. 1280 by 720.
            int[,] sizes = { { 320, 240 }, { 640, 480 }, { 800, 600 }, { 1024, 768 }, { 1280, 720 } };
            for (int i = 0; i < sizes.GetLength(0); i++)
            {
                resolutions.Add(new Resolution(sizes[i, 0], sizes[i, 1]) { Active = true });
            }
            return resolutions;
        }

        /// <summary>The store of a configuration's own file.</summary>
        private static XMLSettingStore OpenStore(string fileName)
        {
            XMLSettingStore store = new XMLSettingStore(fileName);
            // The file is loaded before the store is handed out, so ReadSettings sees its values.
            store.LoadSettings();
            return store;
        }

        public void ReadSettings(ISettingsStore settingsStore)
        {
            SystemConfiguration system = SystemConfiguration.GetInstance();
            // The four configurations are read first and outside the try, so their files load even
            // when a main value below is damaged, and their own exceptions are not caught here.
            VideoConfiguration.ReadSettings(OpenStore(system.VideoSettingsFileName));
            AudioConfiguration.ReadSettings(OpenStore(system.AudioSettingsFileName));
            WindowConfiguration.ReadSettings(OpenStore(system.WindowSettingsFileName));
            PictureConfiguration.ReadSettings(OpenStore(system.PictureSettingsFileName));

            try
            {
                string value = settingsStore.ReadString("usersettings", "Skin");
                // Enum.Parse throws on an unknown name, which skips every value after it.
                if (value != null) mSkin = (SkinType)Enum.Parse(typeof(SkinType), value);
                value = settingsStore.ReadString("usersettings", "Language");
                if (value != null) mSelectedLanguage = (LanguageType)Enum.Parse(typeof(LanguageType), value);
                value = settingsStore.ReadString("usersettings", "DetectionMode");
                if (value != null) mDetectionMode = (DetectionModes)Enum.Parse(typeof(DetectionModes), value);
                value = settingsStore.ReadString("usersettings", "CountdowntimerLength");
                if (value != null) mCountdowntimerLength = int.Parse(value);
                value = settingsStore.ReadString("usersettings", "AskAfterRecordingWhetherToSave");
                if (value != null) mAskAfterRecordingWhetherToSave = bool.Parse(value);
                value = settingsStore.ReadString("usersettings", "MinDiskSpaceWarning");
                // Invariant culture on both reading and writing, so "500.5" round-trips under a
                // culture with a decimal comma.
                if (value != null) mMinDiskSpaceWarning = float.Parse(value, CultureInfo.InvariantCulture);
                value = settingsStore.ReadString("usersettings", "MinDiskSpaceAbort");
                if (value != null) mMinDiskSpaceAbort = float.Parse(value, CultureInfo.InvariantCulture);
                value = settingsStore.ReadString("hotkeys", "RecordFirstKey");
                // Keys are stored as their integer value, e.g. Keys.F9 as "120".
                if (value != null) mRecordFirstKey = new CustomKey((Keys)int.Parse(value));
                value = settingsStore.ReadString("hotkeys", "RecordSecondKey");
                if (value != null) mRecordSecondKey = new CustomKey((Keys)int.Parse(value));

                // "width|height|left|top|active|name" per entry, in order.
                Dictionary<string, string> resolutions = settingsStore.GetGroupedSettings("resolutions");
                if (resolutions != null && resolutions.Count > 0)
                {
                    // The presets are cleared only when the group has entries, so a file without
                    // resolutions keeps them; a damaged entry after this leaves only the entries
                    // read before it.
                    mResolutions.Clear();
                    // Reading stops at the first missing index: with Resolution0 and Resolution2
                    // but no Resolution1, only the first is loaded.
                    for (int i = 0; resolutions.ContainsKey("Resolution" + i); i++)
                    {
                        // The limit of 6 keeps any '|' in the name within parts[5], e.g.
                        // "640|480|0|0|True|My|size" gives the name "My|size"; fewer than six
                        // parts throws.
                        string[] parts = resolutions["Resolution" + i].Split(new[] { '|' }, 6);
                        // An empty name becomes null, matching WriteSettings, which writes a null
                        // description as "".
                        Resolution resolution = new Resolution(int.Parse(parts[0]), int.Parse(parts[1]), parts[5].Length == 0 ? null : parts[5]);
                        resolution.Position = new System.Drawing.Point(int.Parse(parts[2]), int.Parse(parts[3]));
                        resolution.Active = bool.Parse(parts[4]);
                        mResolutions.Add(resolution);
                    }
                }

                Dictionary<string, string> urls = settingsStore.GetGroupedSettings("lasturls");
                // Cleared even when the group is missing, so then the list ends up empty.
                mLastUrlList.Clear();
                for (int i = 0; urls != null && urls.ContainsKey("Url" + i); i++)
                {
                    mLastUrlList.Add(urls["Url" + i]);
                }
            }
            catch (Exception ex)
            {
                // A damaged value keeps the defaults from there on.
                Console.WriteLine("UserConfiguration.ReadSettings: " + ex.Message);
            }
        }

        public void WriteSettings(ISettingsStore settingsStore)
        {
            SystemConfiguration system = SystemConfiguration.GetInstance();
            // Each configuration's file is saved here; saving settingsStore itself is left to the
            // caller.
            WriteToOwnFile(VideoConfiguration, system.VideoSettingsFileName);
            WriteToOwnFile(AudioConfiguration, system.AudioSettingsFileName);
            WriteToOwnFile(WindowConfiguration, system.WindowSettingsFileName);
            WriteToOwnFile(PictureConfiguration, system.PictureSettingsFileName);

            settingsStore.WriteString("usersettings", "Skin", mSkin.ToString());
            settingsStore.WriteString("usersettings", "Language", mSelectedLanguage.ToString());
            settingsStore.WriteString("usersettings", "DetectionMode", mDetectionMode.ToString());
            settingsStore.WriteString("usersettings", "CountdowntimerLength", mCountdowntimerLength.ToString());
            settingsStore.WriteString("usersettings", "AskAfterRecordingWhetherToSave", mAskAfterRecordingWhetherToSave.ToString());
            settingsStore.WriteString("usersettings", "MinDiskSpaceWarning", mMinDiskSpaceWarning.ToString(CultureInfo.InvariantCulture));
            settingsStore.WriteString("usersettings", "MinDiskSpaceAbort", mMinDiskSpaceAbort.ToString(CultureInfo.InvariantCulture));
            settingsStore.WriteString("hotkeys", "RecordFirstKey", ((int)mRecordFirstKey.Key).ToString());
            settingsStore.WriteString("hotkeys", "RecordSecondKey", ((int)mRecordSecondKey.Key).ToString());
            for (int i = 0; i < mResolutions.Count; i++)
            {
                Resolution r = mResolutions[i];
                settingsStore.WriteString("resolutions", "Resolution" + i,
                    string.Join("|", new[] { r.Width.ToString(), r.Height.ToString(), r.Position.X.ToString(), r.Position.Y.ToString(), r.Active.ToString(), r.Description ?? "" }));
            }
            for (int i = 0; i < mLastUrlList.Count; i++)
            {
                settingsStore.WriteString("lasturls", "Url" + i, mLastUrlList[i]);
            }
        }

        private static void WriteToOwnFile(ISettings settings, string fileName)
        {
            // Unlike OpenStore, the file is not loaded before writing.
            XMLSettingStore store = new XMLSettingStore(fileName);
            settings.WriteSettings(store);
            store.SaveSettings();
        }

        public void ReloadDefaultSettings()
        {
            // The four configurations keep their own singletons, and SkinChanged handlers stay on
            // the old instance.
            mInstance = null;
        }
    }
}
