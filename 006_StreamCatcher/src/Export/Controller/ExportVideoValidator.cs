using JalleTec.Media.Core.Base.Utils;
using StreamCatcher.Export.Model;

namespace StreamCatcher.Export.Controller
{
    /// <summary>Checks the bitrate and quality settings of an export format.</summary>
    public static class ExportVideoValidator
    {
        /// <summary>The MPEG-1 bitrate range in kbit/s, as VideoConfiguration accepts it.</summary>
        private const int MinMpeg1Rate = 192;
        private const int MaxMpeg1Rate = 15000;

        /// <summary>
        /// MPEG-1 needs its bitrates in range, a variable bitrate also min &lt;= avg &lt;= max;
        /// Flash needs a quality of 0 to 100; other formats take no bitrate.
        /// </summary>
        public static bool IsValidBitrate(ExportFormat format, BitrateType type, int min, int avg, int max, int quality)
        {
            if (format == null)
            {
                return false;
            }
            switch (format.Format)
            {
                case VideoFormat.MPEG1:
                    if (avg < MinMpeg1Rate || avg > MaxMpeg1Rate)
                    {
                        return false;
                    }
                    return type == BitrateType.CBR || (min >= MinMpeg1Rate && max <= MaxMpeg1Rate && min <= avg && avg <= max);
                case VideoFormat.FLV:
                    return quality >= 0 && quality <= 100;
                default:
                    return true;
            }
        }
    }
}
