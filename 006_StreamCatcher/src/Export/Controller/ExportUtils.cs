/*
 * Builds converter graphs for exports and configures them from a ConverterConfiguration.
 * GetConverter creates the graph first, then ConfigureConverter applies codec, bitrate, profile
 * and filter settings, and the output size is set last. When the configuration names no output
 * profile, GetOutputProfile finds one for the video format, either through the profile advisor or
 * as a fixed XML file under the profiles folder. On the video path, the profile found is written
 * back into the configuration passed in, so the caller's config object is changed.
 */
using System;
using System.IO;

using JalleTec.Media.Core.Base.Utils;
using JalleTec.Media.Core.Converter;

using StreamCatcher.Config;
using StreamCatcher.Export.Model;
using StreamCatcher.Main;
using StreamCatcher.Services;

namespace StreamCatcher.Export.Controller
{
  public class ExportUtils
  {
    /// <summary>
    /// Prevent instantiation.
    /// </summary>
    private ExportUtils()
    {
    }

    /// <summary>
    /// Creates the graph for the configured output file and then configures it. inputResolution is
    /// used only to decide whether an output size must be set.
    /// </summary>
    public static DSConverterGraph GetConverter(ConverterConfiguration config, Resolution inputResolution)
    {
      // create new DSConverterGraph
      DSConverterGraph dsconv = CreateConverter(config);
      // configure the graph
      ConfigureConverter(dsconv, config, inputResolution);

      return dsconv;
    }

    /// <summary>
    /// Takes the input size from the capture width and height, and attaches the capture
    /// configuration after all other settings have been applied.
    /// </summary>
    public static DSConverterGraph GetConverter(ConverterConfiguration config, ScreenCaptureConfig captureConfig)
    {
      DSConverterGraph dsconv = GetConverter(config, new Resolution(captureConfig.Width, captureConfig.Height));
      dsconv.ScreenCaptureConfig = captureConfig;
      return dsconv;
    }

    /// <summary>
    /// Parents the graph to the main program form, so StreamCatcherApplication.MainController must
    /// already be set. Before InitMainProgramForm has run that property is null, and this call
    /// throws a NullReferenceException.
    /// </summary>
    private static DSConverterGraph CreateConverter(ConverterConfiguration config)
    {
      // create new DSConverterGraph
      return new DSConverterGraph(StreamCatcherApplication.MainController.MainProgramForm, null, config.OutputFileName);
    }

    /// <summary>
    /// Codec and profile settings are applied first and the resolution last. Any IDSConverter2 can
    /// be passed, not only a newly created graph.
    /// </summary>
    public static void ConfigureConverter(IDSConverter2 dsConverter, ConverterConfiguration config, Resolution inputResolution)
    {
      // config converter object
      ConfigConverter(dsConverter, config);
      // set resolution
      SetResolution(dsConverter, config, inputResolution);
    }

    /// <summary>
    /// Audio exports set only the bitrate, channel count and profile on the converter. Video
    /// exports choose settings by format and may add a color space filter. The split size applies
    /// to both.
    /// </summary>
    private static void ConfigConverter(IDSConverter2 dsConverter, ConverterConfiguration config)
    {
			if (config.MediaType == MediaTypeConst.Audio) {
				dsConverter.AudioBitRate = Convert.ToInt32(config.AudioSettings.BitrateAverage);
				// The AudioType enum value is cast straight to the channel count, so its numeric
				// values must equal channel counts.
				dsConverter.AudioChannels = (int)config.AudioSettings.AudioType;
				dsConverter.OutputProfile = config.OutputProfile;
				// An empty or null profile falls back to the default for the configured video
				// format. Unlike the video branch, the config itself is not updated here.
				if (dsConverter.OutputProfile == null || dsConverter.OutputProfile == string.Empty) {
					dsConverter.OutputProfile = GetOutputProfile(config.VideoSettings.VideoFormat);
				}
				// WMA output also needs the Windows Media profile file path from config.Profile.
				if (config.AudioSettings.AudioFormat == JalleTec.Media.Core.Base.Utils.AudioFormat.Wma) {
					dsConverter.WmProfile = config.Profile.Path;
				}
			}
			else {
				// video bitrates
				if (config.VideoSettings.VideoFormat == JalleTec.Media.Core.Base.Utils.VideoFormat.Mpeg1 || config.VideoSettings.VideoFormat == JalleTec.Media.Core.Base.Utils.VideoFormat.Mpeg2) {
						// MPEG-1 and MPEG-2 take average, maximum and minimum bitrates.
						// VariableBitRate is true only for BitrateType.VBR.
						dsConverter.VariableBitRate = config.VideoSettings.BitrateType == BitrateType.VBR;
						dsConverter.VideoBitRateAvg = config.VideoSettings.BitrateAverage;
						dsConverter.VideoBitRateMax = config.VideoSettings.BitrateMaximum;
						dsConverter.VideoBitRateMin = config.VideoSettings.BitrateMinimum;
				}
						// swf quality
				else if (config.VideoSettings.VideoFormat == JalleTec.Media.Core.Base.Utils.VideoFormat.SWF_Flash) {
						// Flash output uses a quality value instead of bitrates.
						dsConverter.VideoQuality = config.VideoSettings.Quality;
				}
				else if (config.VideoSettings.VideoFormat == JalleTec.Media.Core.Base.Utils.VideoFormat.Wmv) {
					dsConverter.WmProfile = config.Profile.Path;
				}
				// output profile
				if (config.OutputProfile == null || config.OutputProfile == string.Empty) {
					// Stores the default found back in config, so a later call with the same
					// config skips the lookup.
					config.OutputProfile = GetOutputProfile(config.VideoSettings.VideoFormat);
				}

				// A profile wins when there is one; only when none exists for the format are the
				// video and audio compressors set directly. For example, YUY2 is not in
				// GetOutputProfile's switch, so it always reaches the compressor branch.
				if (config.OutputProfile != null) {
					dsConverter.OutputProfile = config.OutputProfile;
				}
				else {
					// video codec
					dsConverter.VideoCompressor = config.VideoSettings.Compressor;
					// audio codec
					dsConverter.AudioCompressor = config.AudioSettings.Compressor;

				}
				// quick fix to enable YUY2 decompression with no color converter
				// set the color converter filter
				if (config.VideoSettings.VideoFormat == JalleTec.Media.Core.Base.Utils.VideoFormat.YUY2 && config.VideoSettings.Compressor == null) {
					// Raw YUY2 with no compressor gets a color space converter filter with four
					// fixed parameters added to the video transformers.
					FilterItem fi = new FilterItem("MC Color Space Converter", new Guid("272d77a0-a852-4851-ada4-9091fead4c86"));
					fi.Params.Add(new FilterParam(new Guid("2B58E1BA-19DA-4baa-9A9F-F9677F18C6D0"), "844715353"));
					fi.Params.Add(new FilterParam(new Guid("9877AE81-D659-4bc9-8ADE-4BE1DB13C7AD"), "0"));
					fi.Params.Add(new FilterParam(new Guid("38E52AC6-50EA-4aaa-8E50-020A9AAE8A48"), "1"));
					fi.Params.Add(new FilterParam(new Guid("E9880528-0032-4c66-B442-7F8A6E7FE2C5"), "0"));
					dsConverter.VideoTransformers.Add(fi);
				}
				else if (config.VideoSettings.HDResizing) {
						// With HD resizing the same filter is added without parameters. The YUY2
						// case is checked first, so the filter is never added twice.
						FilterItem fi = new FilterItem("MC Color Space Converter", new Guid("272d77a0-a852-4851-ada4-9091fead4c86"));
						dsConverter.VideoTransformers.Add(fi);
				}

			}
			// A value of zero or less leaves the converter's own split setting untouched.
			if (config.SplitFileSize > 0) {
				dsConverter.SplitFileSize = config.SplitFileSize;
			}
    }


    /// <summary>
    /// Sets an output size only when both configured dimensions are positive, neither is
    /// Resolution.Keep, and width or height differs from the source. Example: a 1280x720 source
    /// with 640x480 configured sets 640x480 and the resize mode; with 1280x720 configured, nothing
    /// is set.
    /// </summary>
    private static void SetResolution(IDSConverter2 dsConverter, ConverterConfiguration config, Resolution source)
    {
      // output video resolution
      if (config.VideoSettings.Resolution != null
        && config.VideoSettings.Resolution.Width > 0
        && config.VideoSettings.Resolution.Height > 0
        && config.VideoSettings.Resolution.Width != Resolution.Keep
        && config.VideoSettings.Resolution.Height != Resolution.Keep)
      {
        // set output size only if input resolution is not output resolution (performance boost)
        if (source.Width != config.VideoSettings.Resolution.Width ||
          source.Height != config.VideoSettings.Resolution.Height)
        {
          dsConverter.OutputSize = new System.Drawing.Size(config.VideoSettings.Resolution.Width, config.VideoSettings.Resolution.Height);
          dsConverter.ResizeMode = config.VideoSettings.ResizeMode;
        }
      }
    }

    /// <summary>
    /// Returns a profile path for the format, or null for any format not listed, such as YUY2.
    /// </summary>
    public static string GetOutputProfile(VideoFormat format)
    {
      bool hasAudio = true;
      string result = null;
      switch (format)
      {
        case VideoFormat.Mpeg1:
          result = ProfileConfiguration.GetInstance().Advisor.GetProfileFromMediaAndAVStreams(JalleTec.Media.Core.Base.Utils.MediaAnalyzer.ProfileType.Output, JalleTec.Media.Core.Base.Utils.MediaAnalyzer.MediaDescriptorIDs.Mpeg1, JalleTec.Media.Core.Base.Utils.MediaAnalyzer.StreamDescriptorIDs.Mpeg1Video, hasAudio ? JalleTec.Media.Core.Base.Utils.MediaAnalyzer.StreamDescriptorIDs.Mpeg2Audio : JalleTec.Media.Core.Base.Utils.MediaAnalyzer.StreamDescriptorIDs.NoAudio);
          break;
        case VideoFormat.Vcd:
          result = ProfileConfiguration.GetInstance().Advisor.GetProfileFromMediaAndAVStreams(JalleTec.Media.Core.Base.Utils.MediaAnalyzer.ProfileType.Output, JalleTec.Media.Core.Base.Utils.MediaAnalyzer.MediaDescriptorIDs.VCD, JalleTec.Media.Core.Base.Utils.MediaAnalyzer.StreamDescriptorIDs.Mpeg1Video, hasAudio ? JalleTec.Media.Core.Base.Utils.MediaAnalyzer.StreamDescriptorIDs.Mpeg2Audio : JalleTec.Media.Core.Base.Utils.MediaAnalyzer.StreamDescriptorIDs.NoAudio);
          break;
        case VideoFormat.Wmv:
          result = ProfileConfiguration.GetInstance().Advisor.GetProfileFromMediaAndAVStreams(JalleTec.Media.Core.Base.Utils.MediaAnalyzer.ProfileType.Output, JalleTec.Media.Core.Base.Utils.MediaAnalyzer.MediaDescriptorIDs.Asf, JalleTec.Media.Core.Base.Utils.MediaAnalyzer.StreamDescriptorIDs.WMV, hasAudio ? JalleTec.Media.Core.Base.Utils.MediaAnalyzer.StreamDescriptorIDs.WMA : JalleTec.Media.Core.Base.Utils.MediaAnalyzer.StreamDescriptorIDs.NoAudio);
          break;
        case VideoFormat.SWF_Flash:
          result = ProfileConfiguration.GetInstance().Advisor.GetProfileFromMediaAndAVStreams(JalleTec.Media.Core.Base.Utils.MediaAnalyzer.ProfileType.Output, JalleTec.Media.Core.Base.Utils.MediaAnalyzer.MediaDescriptorIDs.Flash, JalleTec.Media.Core.Base.Utils.MediaAnalyzer.StreamDescriptorIDs.H263, hasAudio ? JalleTec.Media.Core.Base.Utils.MediaAnalyzer.StreamDescriptorIDs.Mp3 : JalleTec.Media.Core.Base.Utils.MediaAnalyzer.StreamDescriptorIDs.NoAudio);
          break;
        case VideoFormat.AviAudioExtractMp3:
          // The two audio-extract formats use fixed XML files in the Output subfolder instead of
          // asking the advisor.
          result = Path.Combine(SystemConfiguration.GetInstance().ProfilesFolder, @"Output\AudioExtractMp3Enc.xml");
          break;
        case VideoFormat.AviAudioExtractWav:
          result = Path.Combine(SystemConfiguration.GetInstance().ProfilesFolder, @"Output\AudioExtractWavEnc.xml");
          break;
      }
      // Any non-null result is passed through Path.Combine with the profiles folder; null is
      // returned as is.
      if (result != null)
        result = Path.Combine(SystemConfiguration.GetInstance().ProfilesFolder, result);
      return result;
    }
  }
}
