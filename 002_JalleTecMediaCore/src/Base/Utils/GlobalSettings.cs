using System;
using DirectShowLib;

namespace JalleTec.Media.Core.Base.Utils
{
    /// <summary>Settings shared by the media libraries: the audio device to record from.</summary>
    public class GlobalSettings
    {
        private static GlobalSettings mInstance;

        private GlobalSettings()
        {
        }

        public static GlobalSettings GetInstance()
        {
            if (mInstance == null)
            {
                mInstance = new GlobalSettings();
            }
            return mInstance;
        }

        /// <summary>The friendly name of the audio input device; null or empty means the first one.</summary>
        public string DefaultAudioDeviceFriendlyName { get; set; }

        public bool HasDefaultAudioDevice
        {
            get { return DefaultAudioDevice != null; }
        }

        /// <summary>The named audio input device, or the first one where no name is set.</summary>
        public DsDevice DefaultAudioDevice
        {
            get
            {
                foreach (DsDevice device in DsDevice.GetDevicesOfCat(FilterCategory.AudioInputDevice))
                {
                    if (string.IsNullOrEmpty(DefaultAudioDeviceFriendlyName) || device.Name == DefaultAudioDeviceFriendlyName)
                    {
                        return device;
                    }
                }
                return null;
            }
        }
    }
}
