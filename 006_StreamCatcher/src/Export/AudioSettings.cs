using DirectShowLib;
using JalleTec.Media.Core.Base.Utils;

namespace StreamCatcher.Export
{
    /// <summary>The audio part of a conversion's settings: format, bitrate (bit/s), channel count and compressor.</summary>
    public class AudioSettings
    {
        public AudioSettings()
        {
            AudioFormat = AudioFormat.MP3;
            BitrateAverage = 128000;
            AudioType = 2;
        }

        public AudioFormat AudioFormat { get; set; }

        public int BitrateAverage { get; set; }

        /// <summary>The number of channels.</summary>
        public int AudioType { get; set; }

        public IBaseFilter Compressor { get; set; }

        public AudioSettings Clone()
        {
            return (AudioSettings)MemberwiseClone();
        }
    }
}
