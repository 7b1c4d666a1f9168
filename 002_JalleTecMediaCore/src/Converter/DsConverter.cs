/*
 * Declares the two contracts of a transcoding graph. IConverter gives run, pause and stop controls
 * with progress and completion events. IDSConverter2 extends IDSGraphBase2 with the settings a
 * graph reads while it builds: files, profiles, compressors, transformer lists, audio format,
 * video bitrates, resizing, screen capture and file splitting. DSConverterGraph implements both,
 * so these settings are meant to be set before Run.
 */
using System;
using System.Drawing;
using DirectShowLib;
using System.Windows.Forms;
using System.Collections.Generic;
using JalleTec.Media.Core;
using JalleTec.Media.Core.Base.Utils.MediaAnalyzer;
using JalleTec.Media.Core.Base.Filter;
using JalleTec.Media.Core.Base.Utils;

namespace JalleTec.Media.Core.Converter
{
    /// <summary>
    /// Minimal control surface for one transcoding job; because it extends IDisposable, the caller
    /// owns the instance and disposes it when the job is done.
    /// </summary>
    public interface IConverter : IDisposable
    {
        /// <summary>
        /// Notifies clients of the progress of the transcoding. 
        /// </summary>
        event EventHandler<ProgressEventArgs> ProgressEvent;

        /// <summary>
        /// Notifies clients that the transcoding has been completed.
        /// </summary>
        event DSCompletedDelegate Completed;

        /// <summary>
        /// Builds the Transcoding graph and starts the transcoding. 
        /// </summary>
        void Run();

        /// <summary>
        /// Pauses the transcoding.
        /// </summary>
        void Pause();

        /// <summary>
        /// Stop transcoding.
        /// </summary>
        void Stop();
    }

    /// <summary>
    /// Settings surface for a converter graph; DSConverterGraph calls Init from Run when the graph
    /// is not yet initialized, so values set here before Run are seen during the build.
    /// </summary>
    public interface IDSConverter2 : JalleTec.Media.Core.Base.Utils.IDSGraphBase2
    {
        int AudioBitRate { get; set; }
        int AudioChannels { get; set; }
        IBaseFilter AudioCompressor { get; set; }
        int AudioSampleRate { get; set; }
        List<FilterItem> AudioTransformers { get; set; }

        JalleTec.Media.Core.Base.Filter.HDX4FilterConfigurator HDConfigurator { get; set; }

        /// <summary>
        /// DSConverterGraph.Run calls this itself while the graph is still uninitialized, so
        /// callers need not call it first.
        /// </summary>
        void Init();

        /// <summary>
        /// Read-only here; DSConverterGraph takes the input path only through its constructor.
        /// </summary>
        string InputFile { get; }
        string InputProfile { get; set; }
        McMp4MuxConfigurator Mp4MuxConfigurator { get; set; }
        /// <summary>
        /// Read-only; DSConverterGraph fixes it in its constructor, and Run uses it as the first
        /// split file name.
        /// </summary>
        string OutputFile { get; }
        List<FilterItem> OutputFilterItems { get; set; }
        string OutputProfile { get; set; }
        Size OutputSize { get; set; }

        ProfileAdvisor ProfileAdvisor { get; set; }

        /// <summary>
        /// DSConverterGraph resets this to 0.0 at the start of every Run.
        /// </summary>
        double Progress { get; }

        event EventHandler<ProgressEventArgs> ProgressEvent;

        EVPFResizeMode ResizeMode { get; set; }
        double SampleTime { get; set; }
        /// <summary>
        /// Gets and sets the screen-capture config.
        /// </summary>
        ScreenCaptureConfig ScreenCaptureConfig { get; set; }
        /// <summary>
        /// DSConverterGraph starts this at 0 and restarts the split counter at 1 on each Run.
        /// </summary>
        int SplitFileSize { get; set; }
        bool UseClock { get; set; }
        bool UseSampleGrabber { get; set; }
        bool VariableBitRate { get; set; }
        bool RemoveFrameRateConverter { get; set; }
        int VideoBitRateAvg { get; set; }
        int VideoBitRateMax { get; set; }
        /// <summary>
        /// DSConverterGraph starts the three video bitrates and VideoQuality at int.MinValue, not
        /// zero.
        /// </summary>
        int VideoBitRateMin { get; set; }
        int VideoQuality { get; set; }
        IBaseFilter VideoCompressor { get; set; }

        List<FilterItem> VideoTransformers { get; set; }
        string WmProfile { get; set; }
    }
}
