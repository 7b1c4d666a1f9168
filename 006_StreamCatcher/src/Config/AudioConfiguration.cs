/*
 * Holds the audio recording and export settings as one lazily created shared object: output
 * folders, MP3 bitrate and stereo flag, capture device name, manual record channel, audio source
 * mode and peak level. ReadSettings loads values from an ISettingsStore by section and key and
 * keeps the field defaults wherever a key comes back null. WriteSettings stores the values back as
 * strings. While the two folder fields are unset, their getters fall back to SystemConfiguration's
 * audio default path, and their setters create the folder on disk. GetAVICompressors lists the
 * DirectShow audio compressors, minus any matched by a resource list.
 */
using System;
using System.Collections.Generic;
using JalleTec.Media.Core.Base.Utils;
using System.IO;
using DirectShowLib;

namespace StreamCatcher.Config
{
    public class AudioConfiguration : ISettings
    {
        /// <summary>
        /// Raised by the DefaultWorkingPath setter, but only when the new path is non-null and
        /// differs from the stored field. A fresh instance from GetInstance after
        /// ReloadDefaultSettings starts with no handlers.
        /// </summary>
        public event AudioDefaultPathChangedDelegate AudioDefaultPathChanged;
        /// <summary>
        /// Null means unset, and the getter then returns the system default path instead of this
        /// field.
        /// </summary>
        private string mDefaultWorkingPath;
        private string mDefaultExportPath;
        /// <summary>
        /// Defaults that ReadSettings overwrites only when the store returns a value for the
        /// matching key.
        /// </summary>
        private int mMp3Bitrate = 192;
        private bool mStereo = true;
        private string mAudioDeviceFriendlyName;
        private string mRecordChannel;
        private AudioSource mAudioSource;
        private int mPeakLevel = 100;
        private bool mAutoPeakLevel = true;
        /// <summary>
        /// Shared instance returned by GetInstance; ReloadDefaultSettings sets it back to null.
        /// </summary>
        private static AudioConfiguration mInstance;

        /// <summary>
        /// Private, so the only way to get instances is through GetInstance.
        /// </summary>
        private AudioConfiguration()
        {
        }

        /// <summary>
        /// Creates the instance on the first call. After ReloadDefaultSettings the next call
        /// returns a new object with field defaults, while references taken earlier still point to
        /// the old one.
        /// </summary>
        public static AudioConfiguration GetInstance()
        {
            if (mInstance == null)
            {
                mInstance = new AudioConfiguration();
            }
            return mInstance;
        }



        public int MP3Bitrate
        {
            get { return mMp3Bitrate; }
            set { mMp3Bitrate = value; }
        }

        public bool MP3Stereo
        {
            get { return mStereo; }
            set { mStereo = value; }
        }

        public string ManualRecordChannel
        {
            get { return mRecordChannel; }
            set { mRecordChannel = value; }
        }

        public string AudioDeviceFriendlyName
        {
            get { return mAudioDeviceFriendlyName; }
            set 
            { 
                mAudioDeviceFriendlyName = value;
                // Every assignment is copied into GlobalSettings, including the null that
                // ReadSettings passes when the device key is missing.
                GlobalSettings.GetInstance().DefaultAudioDeviceFriendlyName = mAudioDeviceFriendlyName;
            }
        }

        public AudioSource AudioSource
        {
            get { return mAudioSource; }
            set { mAudioSource = value; }
        }

        public int PeakLevel
        {
            get { return mPeakLevel; }
            set { mPeakLevel = value; }
        }

        public bool AutoPeakLevel
        {
            get { return mAutoPeakLevel; }
            set { mAutoPeakLevel = value; }
        }

        /// <summary>
        /// Keeps each audio compressor unless its Device or its Name is null, or its lower-cased
        /// name contains any entry of the '|'-separated resource string. For example, with entries
        /// "foo|bar", a device named "Foo Codec" becomes "foo codec" and is dropped. Rejected
        /// devices are disposed here, so the caller owns only the returned items.
        /// </summary>
        internal List<DsDeviceItem> GetAVICompressors()
        {
            List<DsDeviceItem> lList = new List<DsDeviceItem>();
            List<DsDeviceItem> compressors = DsUtils.GetCompressorsOfCat(FilterCategory.AudioCompressorCategory);

            string[] lDisabled = StreamCatcher.Properties.Resources.disabledAVIAudioCodecs.Split(new char[] { '|' });

            bool add;
            foreach(DsDeviceItem item in compressors)
            {
                add = true;
                foreach (string a in lDisabled)
                {
                    // There is no break, so a single matching entry is enough to reject the item.
                    // Entries are compared as they stand against the lower-cased name.
                    if (item.Device == null || item.Device.Name == null || item.Device.Name.ToLower().IndexOf(a) >= 0)
                    {
                        add = false;
                    }
                }
                if (add)
                {
                    lList.Add(item);
                }
                else if (item.Device != null)
                {
                    // A rejected item with a null Device has nothing to dispose.
                    item.Device.Dispose();
                }
            }
            
            return lList;
        }

        public string DefaultWorkingPath
        {
            get
            {
                // The fallback is not stored, so WriteSettings persists whatever path the system
                // configuration currently reports.
                if (mDefaultWorkingPath == null)
                {
                    return SystemConfiguration.GetInstance().AudioDefaultPath;
                }
                return mDefaultWorkingPath;
            }
            set
            {
                // The old value is the raw field, not the fallback, so the first assignment after
                // an empty load compares against null and raises the event for any non-null path.
                string lOldValue = mDefaultWorkingPath;
                string lValue = value;
                // The field is assigned before the directory check, so if CreateDirectory throws,
                // the new value stays stored and the event is skipped.
                mDefaultWorkingPath = lValue;
                if (!Directory.Exists(mDefaultWorkingPath))
                {
                    Directory.CreateDirectory(mDefaultWorkingPath);
                }
                if (AudioDefaultPathChanged != null && lValue != null && !lValue.Equals(lOldValue))
                {
                    AudioDefaultPathChanged(lValue);
                }
            }
        }

        public string DefaultExportPath
        {
            get
            {
                if (mDefaultExportPath == null)
                {
                    return SystemConfiguration.GetInstance().AudioDefaultPath;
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

        #region ISettings Members

        /// <summary>
        /// Assigns fields directly, so loading creates no folders and raises no
        /// AudioDefaultPathChanged. Int32.Parse or bool.Parse throw FormatException on malformed
        /// text, and any fields read before that point keep their new values.
        /// </summary>
        public void ReadSettings(ISettingsStore settingsStore)
        {
            string lValue = settingsStore.ReadString("foldersettings", "DefaultWorkingPath");
            if (lValue != null)
            {
                mDefaultWorkingPath = lValue;
            }
            lValue = settingsStore.ReadString("foldersettings", "DefaultExportPath");
            if (lValue != null)
            {
                mDefaultExportPath = lValue;
            }
            lValue = settingsStore.ReadString("mp3settings", "Bitrate");
            if (lValue != null)
            {
                mMp3Bitrate = Int32.Parse(lValue);
            }
            lValue = settingsStore.ReadString("mp3settings", "Stereo");
            if (lValue != null)
            {
                mStereo = bool.Parse(lValue);
            }
            lValue = settingsStore.ReadString("audiosource", "AudioSource");
            if (lValue != null)
            {
                // Matches the names that WriteSettings produces with mAudioSource.ToString(); any
                // other text leaves the current source unchanged.
                if (lValue.Equals("AUTO"))
                {
                    mAudioSource = AudioSource.AUTO;
                }
                else if (lValue.Equals("MANUAL"))
                {
                    mAudioSource = AudioSource.MANUAL;
                }
            }
            lValue = settingsStore.ReadString("audiosource", "RecordChannel");
            if (lValue != null)
            {
                mRecordChannel = lValue;
            }
            lValue = settingsStore.ReadString("audiosource", "AudioDevice");
            // Goes through the property without a null check, so a missing key clears the device
            // name both here and in GlobalSettings.
            this.AudioDeviceFriendlyName = lValue;
            lValue = settingsStore.ReadString("audiosource", "PeakLevel");
            if (lValue != null)
            {
                mPeakLevel = Int32.Parse(lValue);
            }
            lValue = settingsStore.ReadString("audiosource", "AutoPeakLevel");
            if (lValue != null)
            {
                mAutoPeakLevel = bool.Parse(lValue);
            }
        }

        /// <summary>
        /// Paths are written through their getters, so a fallback path is saved as if it had been
        /// set explicitly. Any exception is printed and swallowed, and keys written before the
        /// failure remain in the store.
        /// </summary>
        public void WriteSettings(ISettingsStore settingsStore)
        {
            try
            {
                settingsStore.WriteString("foldersettings", "DefaultWorkingPath", DefaultWorkingPath);
                settingsStore.WriteString("foldersettings", "DefaultExportPath", DefaultExportPath);
                // The number and bool.ToString output ("True"/"False") round-trip through
                // Int32.Parse and bool.Parse in ReadSettings.
                settingsStore.WriteString("mp3settings", "Bitrate", mMp3Bitrate.ToString());
                settingsStore.WriteString("mp3settings", "Stereo", mStereo.ToString());
                settingsStore.WriteString("audiosource", "AudioSource", mAudioSource.ToString());
                settingsStore.WriteString("audiosource", "RecordChannel", mRecordChannel);
                settingsStore.WriteString("audiosource", "AudioDevice", mAudioDeviceFriendlyName);
                settingsStore.WriteString("audiosource", "PeakLevel", mPeakLevel.ToString());
                settingsStore.WriteString("audiosource", "AutoPeakLevel", mAutoPeakLevel.ToString());
            } catch (Exception e) {
                System.Console.WriteLine("WriteSettings: " + e.Message);
            }
        }

        #endregion

        /// <summary>
        /// Only drops the shared reference; this object keeps its values, and the next GetInstance
        /// builds a new one.
        /// </summary>
        public void ReloadDefaultSettings()
        {
            mInstance = null;
        }

        public delegate void AudioDefaultPathChangedDelegate(string newPath);
    }
}
