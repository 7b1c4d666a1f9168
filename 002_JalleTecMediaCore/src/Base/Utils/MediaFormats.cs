using System;
using System.Collections.Generic;
using System.Drawing;
using DirectShowLib;

namespace JalleTec.Media.Core.Base.Utils
{
    /// <summary>
    /// The output formats. Several callers name the same format differently; those names share
    /// one value (MPEG1 = Mpeg1 = MPEG1VideoCD, FLV = FlashVideo = SWF_Flash, WMV = Wmv = WM8MBit,
    /// AVI = AVI_DV, MPEG2VideoDVD = Mpeg2, MP3 = Mp3 = AviAudioExtractMp3, WAV = AviAudioExtractWav).
    /// </summary>
    public enum VideoFormat
    {
        NOT_SELECTED = 0,
        MPEG1, Mpeg1 = MPEG1, MPEG1VideoCD = MPEG1,
        Vcd,
        MPEG2VideoDVD, Mpeg2 = MPEG2VideoDVD,
        SVCD,
        MPEG2VideoEuropeCD,
        FLV, FlashVideo = FLV, SWF_Flash = FLV,
        WMV, Wmv = WMV, WM8MBit = WMV,
        WM5, WM7, WM9, WM10,
        AVI, AVI_DV = AVI,
        DivX,
        HDMP4, STDMP4, MP4,
        Custom,
        YUY2,
        Keep,
        MP3, Mp3 = MP3, AviAudioExtractMp3 = MP3,
        WAV, AviAudioExtractWav = WAV,
        VIDEO_SVCD_NTSC_FILM, VIDEO_SVCD_NTSC_VIDEO, VIDEO_SVCD_PAL_FILM, VIDEO_SVCD_PAL_VIDEO,
        VIDEO_VCD_NTSC, VIDEO_VCD_PAL, VIDEO_DVD_NTSC, VIDEO_DVD_PAL, VIDEO_DVD_9,
        VIDEO_BLUERAY_1080p, VIDEO_BLUERAY_1080i, VIDEO_BLUERAY_720p, VIDEO_720x480, VIDEO_640x352
    }

    public enum AudioFormat
    {
        WAV,
        MP3,
        Wma
    }

    /// <summary>The MP3 qualities offered, from the smallest file to the best sound.</summary>
    public enum EAudioQuality
    {
        Mono64,
        Stereo96,
        Stereo112,
        Stereo128,
        Stereo192,
        Stereo256
    }

    /// <summary>An audio bitrate (bit/s) with its channel count.</summary>
    public class AudioQuality
    {
        private AudioQuality(int bitRate, int channels)
        {
            BitRate = bitRate;
            Channels = channels;
        }

        public int BitRate { get; private set; }

        public int Channels { get; private set; }

        public static AudioQuality CreateMp3AudioQuality(EAudioQuality quality)
        {
            switch (quality)
            {
                case EAudioQuality.Mono64: return new AudioQuality(64000, 1);
                case EAudioQuality.Stereo96: return new AudioQuality(96000, 2);
                case EAudioQuality.Stereo112: return new AudioQuality(112000, 2);
                case EAudioQuality.Stereo128: return new AudioQuality(128000, 2);
                case EAudioQuality.Stereo192: return new AudioQuality(192000, 2);
                default: return new AudioQuality(256000, 2);
            }
        }

        public override string ToString()
        {
            return string.Format("{0} kbit/s {1}", BitRate / 1000, Channels == 1 ? "Mono" : "Stereo");
        }
    }

    /// <summary>
    /// A frame size; a preset can carry a name, a screen position (negative when it has none) and
    /// whether it is offered. Keep as width or height means "keep the source size".
    /// </summary>
    public class Resolution
    {
        public static int Keep
        {
            get { return -1; }
        }

        public Resolution()
        {
            Position = new Point(-1, -1);
        }

        public Resolution(int width, int height) : this()
        {
            Width = width;
            Height = height;
        }

        public Resolution(int width, int height, string description) : this(width, height)
        {
            Description = description;
        }

        public int Width { get; set; }

        public int Height { get; set; }

        public string Description { get; set; }

        public bool Active { get; set; }

        public Point Position { get; set; }

        public override bool Equals(object obj)
        {
            Resolution other = obj as Resolution;
            return other != null && other.Width == Width && other.Height == Height && other.Description == Description;
        }

        public override int GetHashCode()
        {
            return Width * 31 + Height;
        }

        public override string ToString()
        {
            string size = Width == Keep || Height == Keep ? "" : Width + "x" + Height;
            if (string.IsNullOrEmpty(Description))
            {
                return size;
            }
            return size.Length == 0 ? Description : Description + " (" + size + ")";
        }
    }

    /// <summary>The video part of a conversion's settings.</summary>
    public class VideoSettings
    {
        public VideoSettings()
        {
            FrameRate = 25;
        }

        public VideoFormat VideoFormat { get; set; }

        public BitrateType BitrateType { get; set; }

        public int BitrateAverage { get; set; }

        public int BitrateMaximum { get; set; }

        public int BitrateMinimum { get; set; }

        public int Quality { get; set; }

        public int FrameRate { get; set; }

        public IBaseFilter Compressor { get; set; }

        public Resolution Resolution { get; set; }

        public EVPFResizeMode ResizeMode { get; set; }

        /// <summary>True when the output is high definition (at least 720 lines) and must be scaled.</summary>
        public bool HDResizing
        {
            get { return Resolution != null && Resolution.Height >= 720; }
        }

        public VideoSettings Clone()
        {
            VideoSettings clone = (VideoSettings)MemberwiseClone();
            if (Resolution != null)
            {
                clone.Resolution = new Resolution(Resolution.Width, Resolution.Height, Resolution.Description)
                {
                    Active = Resolution.Active,
                    Position = Resolution.Position
                };
            }
            return clone;
        }
    }

    /// <summary>A named encoding profile.</summary>
    public interface IProfile : IComparable<IProfile>
    {
        string Name { get; }

        string Description { get; }
    }

    /// <summary>A Windows Media profile file (.prx); video profiles carry their frame size.</summary>
    public class WMProfile : IProfile
    {
        public WMProfile(string name, string description, string path)
        {
            Name = name;
            Description = description;
            Path = path;
        }

        public WMProfile(string name, string description, string path, int width, int height) : this(name, description, path)
        {
            Width = width;
            Height = height;
        }

        public string Name { get; private set; }

        public string Description { get; private set; }

        public string Path { get; private set; }

        public int Width { get; private set; }

        public int Height { get; private set; }

        public int CompareTo(IProfile other)
        {
            return string.Compare(Name, other.Name, StringComparison.CurrentCulture);
        }

        public override bool Equals(object obj)
        {
            WMProfile other = obj as WMProfile;
            return other != null && string.Equals(other.Path, Path, StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            return (Path ?? "").ToLowerInvariant().GetHashCode();
        }

        public override string ToString()
        {
            string text = Name;
            if (!string.IsNullOrEmpty(Description))
            {
                text += " " + Description;
            }
            if (Width > 0 && Height > 0)
            {
                text += " (" + Width + "x" + Height + ")";
            }
            return text;
        }
    }
}
