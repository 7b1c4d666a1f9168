using DirectShowLib;
using JalleTec.Media.Core.Base.Utils;

namespace JalleTec.Media.Core.Base.Filter
{
    public enum Mp4CompatibilityMode
    {
        None,
        iPod,
        SonyPSP,
        ISMA
    }

    /// <summary>Configures a filter after it was created, beyond its plain parameters.</summary>
    public class FilterConfigurator
    {
        /// <summary>
        /// The base leaves the filter as created. FilterManager.CreateFilter calls this after the
        /// parameters, so a configurator's settings win.
        /// </summary>
        public virtual void Configure(IBaseFilter filter)
        {
        }
    }

    public class HDX4FilterConfigurator : FilterConfigurator
    {
    }

    public class McMp4MuxConfigurator : FilterConfigurator
    {
        public int Format { get; set; }

        public Mp4CompatibilityMode CompatibilityMode { get; set; }
    }

    public class WMAsfWriterConfigurator : FilterConfigurator
    {
        public string OutputFile { get; set; }

        public string WmProfile { get; set; }

        public override void Configure(IBaseFilter filter)
        {
            // The filter must implement IFileSinkFilter or the cast throws; a failing HRESULT
            // throws through CheckHR.
            DsUtils.CheckHR(((IFileSinkFilter)filter).SetFileName(OutputFile, null));
        }
    }

    public class AudioCompressorConfigurator : FilterConfigurator
    {
        public static void ConfigureAudioEncoderWithDefaultValues(IBaseFilter filter)
        {
        }
    }

    public class MP3AudioCompressorConfigurator : FilterConfigurator
    {
    }
}
